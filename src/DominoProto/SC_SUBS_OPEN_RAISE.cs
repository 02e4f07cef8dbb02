using System;

namespace DominoProto
{
	[Serializable] public class CS_SUBS_OPEN_RAISE : TexaspokerProto.CS_SUBS_OPEN_RAISE { }
}
