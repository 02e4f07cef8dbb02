using System;

namespace TexaspokerProto
{
	/// <summary>
	/// A round message of a Texas table; the lobby reads only its sequence number.
	/// </summary>
	[Serializable]
	public class SC_SUBS_SEND_HAND_CARD
	{
		public int logicSeq;
	}
}
