using System;

namespace DominoProto
{
	[Serializable] public class CS_SUBS_ADD_CHIPS : TexaspokerProto.CS_SUBS_ADD_CHIPS { }
	[Serializable] public class SC_SUBS_ADD_CHIPS : TexaspokerProto.SC_SUBS_ADD_CHIPS { }
}
