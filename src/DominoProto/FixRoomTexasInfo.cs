using System;

namespace DominoProto
{
	/// <summary>
	/// The domino room settings carried as JSON in the room's fixRoomPrivate: the buy-in limits, the
	/// small blind, the three jackpot buy values, the jackpot multipliers and the table snapshot.
	/// </summary>
	[Serializable]
	public class FixRoomTexasInfo
	{
		public long minGold;
		public long maxGold;
		public int smallStake;
		public int buyjackpot1;
		public int buyjackpot2;
		public int buyjackpot3;
		public int royalFlushTimes;
		public int straightFlushTimes;
		public int fourKindTimes;
		public int fullHouseTimes;
		public SC_SUBS_GAME_STATUS gameStatus;
	}
}
