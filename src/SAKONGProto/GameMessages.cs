// The Sakong game's JSON messages (namespace SAKONGProto), read with JsonUtility: the same as
// BandarQProto's, whose fields (logicSeq, uniqueId) each class takes over.
using System;

namespace SAKONGProto
{
    /// <summary>
    /// Sakong sub 1, the hand cards (SakongEvent.sendHandCard). None of these classes adds a field,
    /// so a field added to its BandarQ base changes the Sakong message too.
    /// </summary>
    [Serializable] public class SC_SUBS_SEND_HAND_CARD : BandarQProto.SC_SUBS_SEND_HAND_CARD { }
    [Serializable] public class SC_SUBS_SEND_BET : BandarQProto.SC_SUBS_SEND_BET { }
    [Serializable] public class SC_SUBS_WILL_SAME_GAME : BandarQProto.SC_SUBS_WILL_SAME_GAME { }
    [Serializable] public class SC_SUBS_WILL_LOBBY : BandarQProto.SC_SUBS_WILL_LOBBY { }
    [Serializable] public class SC_SUBS_WILL_STANDUP : BandarQProto.SC_SUBS_WILL_STANDUP { }
    /// <summary>
    /// Sub 6, the compared cards; subs 2 to 5 are the four classes above, in order.
    /// </summary>
    [Serializable] public class SC_SUBS_COMP_CARDS_RES : BandarQProto.SC_SUBS_COMP_CARDS_RES { }
    [Serializable] public class SC_SUBS_GAME_START : BandarQProto.SC_SUBS_GAME_START { }
    [Serializable] public class SC_SUBS_GAME_STATUS : BandarQProto.SC_SUBS_GAME_STATUS { }
    [Serializable] public class SC_SUBS_GAME_STOP_BET : BandarQProto.SC_SUBS_GAME_STOP_BET { }
    [Serializable] public class SC_SUBS_GAME_DEALING : BandarQProto.SC_SUBS_GAME_DEALING { }
    /// <summary>
    /// Sub 11, add chips; subs 7 to 10 are the four classes above, in order.
    /// </summary>
    [Serializable] public class SC_SUBS_ADD_CHIPS : BandarQProto.SC_SUBS_ADD_CHIPS { }
    [Serializable] public class SC_SUBS_IS_ONLINE : BandarQProto.SC_SUBS_IS_ONLINE { }
}
