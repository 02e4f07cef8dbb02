using System;

namespace DominoProto
{
	/// <summary>
	/// Whose turn it is and what that seat may do: check or call, bet or raise, the amounts and
	/// which pot-sized raises (1, 3, 5 times the pot) are allowed.
	/// </summary>
	[Serializable]
	public class SC_SUBS_NOTICE_BET : TexaspokerProto.SC_SUBS_NOTICE_BET
	{
		public int iCharId;
		public int remaindSec;
		public bool bShowCheck;
		public bool bShowBet;
		public long callValue;
		public long iAllInVal;
		public long iAllInMost;
		public long iTurnJetton;
		public long iMyJetton;
		public long iCurTurnMaxJetton;
		public long iRaiseLeast;
		public long iPot;
		public bool bCanPot1;
		public bool bCanPot3;
		public bool bCanPot5;
	}
}
