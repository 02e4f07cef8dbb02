using System;

namespace DominoProto
{
	/// <summary>
	/// One seat of the table snapshot; throughCardShow is -1 when the seat has shown no tile.
	/// </summary>
	[Serializable]
	public class ChairStatus : TexaspokerProto.ChairStatus
	{
		public int throughCardShow;
	}

	/// <summary>
	/// Full table snapshot (sub 8, and inside the room settings); gameStatus 2 is a hand in play,
	/// leftCheckCardTime4 is in milliseconds.
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public int gameUniqueId;
		public int gameStatus;
		public int logicSeq;
		public int button;
		/// <summary>
		/// Starts at -1000 rather than 0, so a zero balance sent by the server cannot be confused
		/// with the default.
		/// </summary>
		public long myAllPackageMoney = -1000;
		public ChairStatus[] chairStatusList;
		public long[] potShow;
		public int curOpChair;
		public int curOpRemainSec;
		public int curOpAllSce;
		public SC_SUBS_NOTICE_BET noticeBet;
		public int leftSendCardTime;
		public int leftCheckCardTime;
		public int leftCheckCardTime4;
		public int gamePlayingStatus;
	}
}
