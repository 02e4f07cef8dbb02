using System;

namespace DominoProto
{
	/// <summary>
	/// A new hand: the dealer chair (button) and every seat taking part, with their blinds.
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_START : TexaspokerProto.SC_SUBS_GAME_START
	{
		public int button;
		public int gameUniqueId;
		public ChairStatus[] playerIdList;
	}
}
