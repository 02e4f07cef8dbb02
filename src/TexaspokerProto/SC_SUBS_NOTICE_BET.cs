using System;

namespace TexaspokerProto
{
	/// <summary>
	/// Whose turn it is, as a round message and nested in SC_SUBS_GAME_STATUS; the lobby reads only
	/// its sequence number.
	/// </summary>
	[Serializable]
	public class SC_SUBS_NOTICE_BET
	{
		public int logicSeq;
	}
}
