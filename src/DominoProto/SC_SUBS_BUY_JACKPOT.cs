using System;

namespace DominoProto
{
	[Serializable] public class CS_SUBS_BUY_JACKPOT : TexaspokerProto.CS_SUBS_BUY_JACKPOT { }
	[Serializable] public class SC_SUBS_BUY_JACKPOT : TexaspokerProto.SC_SUBS_BUY_JACKPOT { }
}
