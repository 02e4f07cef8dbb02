using System;

namespace DominoProto
{
	/// <summary>A bet request; betType as in SC_SUBS_SEND_BET.</summary>
	[Serializable] public class CS_SUBS_SEND_BET : TexaspokerProto.CS_SUBS_SEND_BET { }

	/// <summary>
	/// One seat's bet: betType 1 fold, 2 check, 3 all-in, 4 call, 5 bet, 7 blind, 8 raise.
	/// </summary>
	[Serializable]
	public class SC_SUBS_SEND_BET : TexaspokerProto.SC_SUBS_SEND_BET
	{
		public int iCharId;
		public int betType;
		public long betCount;
		public long totalJetton;
		public long allPacketJetton;
	}
}
