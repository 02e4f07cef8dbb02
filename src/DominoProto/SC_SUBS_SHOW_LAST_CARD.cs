using System;

namespace DominoProto
{
	/// <summary>
	/// Empty request to show (throw) the fourth tile.
	/// </summary>
	[Serializable]
	public class CS_SUBS_SHOW_LAST_CARD
	{
	}

	/// <summary>
	/// A seat shows its fourth tile.
	/// </summary>
	[Serializable]
	public class SC_SUBS_SHOW_LAST_CARD
	{
		public int iCharId;
		public int card;
	}
}
