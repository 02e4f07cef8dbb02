using System;

namespace TexaspokerProto
{
	/// <summary>
	/// A bet request; betCount is the amount.
	/// </summary>
	[Serializable]
	public class CS_SUBS_SEND_BET
	{
		public int betType;
		public long betCount;
	}

	/// <summary>
	/// One seat's bet, as the server relays it.
	/// </summary>
	[Serializable]
	public class SC_SUBS_SEND_BET
	{
		public int logicSeq;
	}
}
