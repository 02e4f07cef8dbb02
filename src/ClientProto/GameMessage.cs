// The lobby server's JSON messages (namespace ClientProto), read and written with JsonUtility:
// public fields only. CS_* are client requests (the sender sets cmd, the wire number), SC_* the
// server's replies. Each class carries the fields the code reads or sets.
// This file: the wrappers that carry a game's own messages (the game proto classes) as JSON text.
using System;

namespace ClientProto
{
    /// <summary>
    /// A message that carries its wire number cmd (the requests, and the jackpot push); the body
    /// holds its fields.
    /// </summary>
    [Serializable]
    public class Request<TBody> where TBody : new()
    {
        public int cmd;
        public TBody body = new TBody();
    }

    /// <summary>
    /// A reply: the body holds the reply's fields.
    /// </summary>
    [Serializable]
    public class Reply<TBody> where TBody : new()
    {
        public TBody body = new TBody();
    }

    /// <summary>
    /// A game request: cmd is CommandCodes.CMD_GAME_MESSAGE, subcmd the game's own request number and
    /// body.privatedata the game proto request as JSON (PageManager.SendGameCommand*).
    /// </summary>
    [Serializable]
    public class CS_CMD_GAME_MESSAGE
    {
        public int cmd;
        public string gameid;
        public int subcmd;
        public CS_CMD_GAME_MESSAGE_body body = new CS_CMD_GAME_MESSAGE_body();
    }

    [Serializable]
    public class CS_CMD_GAME_MESSAGE_body
    {
        public string privatedata;
    }

    /// <summary>
    /// A game message from the server: routed by gameid and subcmd; body.privatedata holds the game
    /// proto message as JSON.
    /// </summary>
    [Serializable]
    public class SC_CMD_GAME_MESSAGE
    {
        public string gameid;
        public int subcmd;
        public SC_CMD_GAME_MESSAGE_body body = new SC_CMD_GAME_MESSAGE_body();
    }

    [Serializable]
    public class SC_CMD_GAME_MESSAGE_body
    {
        public string privatedata;
    }

    /// <summary>
    /// A request to a single-player game outside its table (history details), cmd 302 (0x12E,
    /// CMD.CS_CMD_SINGLEGAMEMSG): subMsgId is the game's request number and subMsg the request as JSON.
    /// </summary>
    [Serializable] public class CS_CMD_SINGLG_GAME_GLOBAL_MSG : Request<CS_CMD_SINGLG_GAME_GLOBAL_MSG_body> { }

    [Serializable]
    public class CS_CMD_SINGLG_GAME_GLOBAL_MSG_body
    {
        public string gameId;
        public int subMsgId;
        public string subMsg;
    }

    /// <summary>
    /// The reply to CS_CMD_SINGLG_GAME_GLOBAL_MSG, routed by body.gameId and body.subMsgId.
    /// </summary>
    [Serializable] public class SC_CMD_SINGLG_GAME_GLOBAL_MSG : Reply<SC_CMD_SINGLG_GAME_GLOBAL_MSG_body> { }

    [Serializable]
    public class SC_CMD_SINGLG_GAME_GLOBAL_MSG_body
    {
        public string gameId;
        public int subMsgId;
        public string subMsg;
    }

    /// <summary>
    /// Wire numbers named by the code.
    /// </summary>
    public enum CMD
    {
        /// <summary>
        /// CS_CMD_SINGLG_GAME_GLOBAL_MSG (0x12E).
        /// </summary>
        CS_CMD_SINGLEGAMEMSG = 302,
    }
}
