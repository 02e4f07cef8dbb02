using System;

namespace DominoProto
{
	/// <summary>
	/// The server's "are you there" probe; the client echoes uniqueId back.
	/// </summary>
	[Serializable] public class SC_SUBS_IS_ONLINE : TexaspokerProto.SC_SUBS_IS_ONLINE { }
}
