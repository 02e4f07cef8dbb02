// The lobby server's JSON messages (namespace ClientProto), read and written with JsonUtility:
// public fields only. CS_* are client requests (the sender sets cmd, the wire number), SC_* the
// server's replies. Each class carries the fields the code reads or sets.
// This file: the jackpot.
using System;

namespace ClientProto
{
    /// <summary>
    /// Jackpot value, cmd 38. The reply is handed on as an SC_CMD_JACKPOT_PUSH.
    /// </summary>
    [Serializable]
    public class CS_CMD_QUERY_JACKPOT
    {
        public int cmd;
    }

    [Serializable] public class SC_CMD_QUERY_JACKPOT : Reply<SC_CMD_QUERY_JACKPOT_body> { }

    [Serializable]
    public class SC_CMD_QUERY_JACKPOT_body
    {
        public long jackpot;
        public string name;
    }

    /// <summary>
    /// The jackpot value, pushed by the server (cmd 44) or built from an SC_CMD_QUERY_JACKPOT.
    /// </summary>
    [Serializable] public class SC_CMD_JACKPOT_PUSH : Request<SC_CMD_JACKPOT_PUSH_body> { }

    [Serializable]
    public class SC_CMD_JACKPOT_PUSH_body
    {
        public long coin;
        public string name;
    }

    /// <summary>
    /// A jackpot purchase was refused; passed on to the listeners as it is.
    /// </summary>
    [Serializable]
    public class SC_CMD_JACKPOT_BUY_FALSE
    {
    }

    /// <summary>
    /// Jackpot winners of a game, cmd 53.
    /// </summary>
    [Serializable] public class CS_CMD_QUERY_JACKPOT_WINLIST : Request<CS_CMD_QUERY_JACKPOT_WINLIST_body> { }

    [Serializable]
    public class CS_CMD_QUERY_JACKPOT_WINLIST_body
    {
        public string gameid;
    }

    /// <summary>
    /// Passed on to the listeners as it is.
    /// </summary>
    [Serializable]
    public class SC_CMD_QUERY_JACKPOT_WINLIST
    {
    }
}
