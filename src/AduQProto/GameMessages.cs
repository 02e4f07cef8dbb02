// The AduQ game's JSON messages (namespace AduQProto) beside those in PvPProto.cs, read with
// JsonUtility: the same as BandarQProto's, whose field (logicSeq) each class takes over.
using System;

namespace AduQProto
{
    [Serializable] public class SC_SUBS_SEND_HAND_CARD : BandarQProto.SC_SUBS_SEND_HAND_CARD { }
    [Serializable] public class SC_SUBS_SEND_BET : BandarQProto.SC_SUBS_SEND_BET { }
    [Serializable] public class SC_SUBS_WILL_SAME_GAME : BandarQProto.SC_SUBS_WILL_SAME_GAME { }
    [Serializable] public class SC_SUBS_WILL_LOBBY : BandarQProto.SC_SUBS_WILL_LOBBY { }
    [Serializable] public class SC_SUBS_WILL_STANDUP : BandarQProto.SC_SUBS_WILL_STANDUP { }
    [Serializable] public class SC_SUBS_COMP_CARDS_RES : BandarQProto.SC_SUBS_COMP_CARDS_RES { }
    [Serializable] public class SC_SUBS_GAME_STATUS : BandarQProto.SC_SUBS_GAME_STATUS { }
    [Serializable] public class SC_SUBS_GAME_DEALING : BandarQProto.SC_SUBS_GAME_DEALING { }
    [Serializable] public class SC_SUBS_ADD_CHIPS : BandarQProto.SC_SUBS_ADD_CHIPS { }

    /// <summary>
    /// One player's seat in SC_SUBS_GAME_START.playerIdList.
    /// </summary>
    [Serializable]
    public class ChairStatus
    {
    }

    /// <summary>
    /// The table's state in SC_SUBS_GAME_STOP_BET.gameStatus, sent as a number.
    /// </summary>
    public enum GameStatus
    {
    }
}
