using System;

namespace DominoProto
{
	[Serializable] public class CmpPlayer : TexaspokerProto.CmpPlayer { }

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

	[Serializable] public class JackpotRes : TexaspokerProto.JackpotRes { }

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
