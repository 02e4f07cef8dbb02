using System;

namespace DominoProto
{
	/// <summary>
	/// Replaces the pots: potList holds the amounts, potShow the amounts drawn as chip piles.
	/// </summary>
	[Serializable]
	public class SC_SUBS_UPDATE_POTLIST : TexaspokerProto.SC_SUBS_UPDATE_POTLIST
	{
		public long[] potShow;
	}
}
