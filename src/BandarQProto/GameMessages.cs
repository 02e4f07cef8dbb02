// The BandarQ game's JSON messages (namespace BandarQProto), read with JsonUtility: public fields
// only. SC_SUBS_* are the server's game messages, carried in SC_CMD_GAME_MESSAGE.body.privatedata.
// Each class carries the fields the code reads: logicSeq (the server's step number, checked by
// LobbyManager.CheckLogicSeq) and, for the online probe, uniqueId.
using System;

namespace BandarQProto
{
    [Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_WILL_SAME_GAME
    {
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_WILL_LOBBY
    {
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_WILL_STANDUP
    {
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int logicSeq;
    }

    /// <summary>
    /// The room's data in the room-enter reply (fixRoomPrivate) of the Bandar games: the table's
    /// state.
    /// </summary>
    [Serializable]
    public class PveRoomBandarQInfo
    {
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    [Serializable]
    public class SC_SUBS_GAME_STOP_BET
    {
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_GAME_DEALING
    {
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_ADD_CHIPS
    {
        public int logicSeq;
    }

    /// <summary>
    /// The server's online probe; the client echoes uniqueId back as sub-id 12.
    /// </summary>
    [Serializable]
    public class SC_SUBS_IS_ONLINE
    {
        public int uniqueId;
    }

    [Serializable]
    public class SC_SUBS_SHOW_CARD
    {
    }
}
