using System;

namespace DominoProto
{
	/// <summary>
	/// One seat's entry in a hand-history record; betState 1 is a fold.
	/// </summary>
	[Serializable] public class hisMemberInfo : TexaspokerProto.hisMemberInfo { }

	/// <summary>
	/// Record of one finished hand as the server sends it.
	/// </summary>
	[Serializable]
	public class GameHistory
	{
		public int uniqueId;
		public int roomType;
		public int roomId;
		public int mxPlayer;
		public int time;
		public int selfChair;
		public int Button;
		public int JackPot;
		public int smallBlindCount;
		public hisMemberInfo[] memList;
	}
}
