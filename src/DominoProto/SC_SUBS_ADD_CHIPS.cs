using System;

namespace DominoProto
{
	/// <summary>
	/// Request to add chips to the seat.
	/// </summary>
	[Serializable]
	public class CS_SUBS_ADD_CHIPS
	{
		public long addToJetton;
	}

	/// <summary>
	/// Chips added for one seat; allPacketJetton is the balance the server reports with it.
	/// </summary>
	[Serializable]
	public class SC_SUBS_ADD_CHIPS
	{
		public int iCharId;
		public long addToJetton;
		public long allPacketJetton;
		public int logicSeq;
	}
}
