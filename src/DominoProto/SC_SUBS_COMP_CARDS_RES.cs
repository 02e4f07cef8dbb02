using System;

namespace DominoProto
{
	/// <summary>
	/// One player's showdown entry.
	/// </summary>
	[Serializable]
	public class CmpPlayer
	{
		public int CharId;
		public string playerid;
		public string nickName;
		public bool directOver;
		public long winJetton;
		public long feeJetton;
		public int cardType;
		public int[] cardList;
		public int[] holeCards;
		public long totalJetton;
		public long allPacketJetton;
	}

	/// <summary>
	/// Result of comparing hands for one pot; winNoticeType 0 means no special win.
	/// </summary>
	[Serializable]
	public class PotCmpRes
	{
		public CmpPlayer[] CmpPlayerList;
		public int[] WinnerList;
		public int[] ShowKeyCard;
		public int winNoticeType;
	}

	[Serializable]
	public class JackpotRes
	{
		public int CharId;
		public int winJetton;
	}

	/// <summary>
	/// Showdown: per-pot results, every player's result and any jackpot wins.
	/// </summary>
	[Serializable]
	public class SC_SUBS_COMP_CARDS_RES
	{
		public PotCmpRes[] GameResult;
		public CmpPlayer[] AllPlayerCmpRes;
		public JackpotRes[] AllJackpotWinRes;
		public int logicSeq;
	}
}
