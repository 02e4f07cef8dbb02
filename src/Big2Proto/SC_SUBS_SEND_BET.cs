using System;

namespace Big2Proto
{
	/// <summary>
	/// A round message of a Big Two table; the lobby reads only its sequence number.
	/// </summary>
	[Serializable]
	public class SC_SUBS_SEND_BET
	{
		public int logicSeq;
	}
}
