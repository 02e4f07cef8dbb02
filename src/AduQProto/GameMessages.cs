// The AduQ game's JSON messages (namespace AduQProto) beside those in PvPProto.cs, read with
// JsonUtility: public fields only. SC_SUBS_* are the server's game messages, carried in
// SC_CMD_GAME_MESSAGE.body.privatedata. Each class carries the fields the code reads: logicSeq
// (the server's step number, checked by LobbyManager.CheckLogicSeq).
using System;

namespace AduQProto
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
    public class SC_SUBS_GAME_STATUS
    {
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
