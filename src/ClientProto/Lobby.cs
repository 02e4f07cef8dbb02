// The lobby server's JSON messages (namespace ClientProto), read and written with JsonUtility:
// public fields only. CS_* are client requests (the sender sets cmd, the wire number), SC_* the
// server's replies. Each class carries the fields the code reads or sets.
// This file: chat, broadcasts, notices, lobby words and game histories.
using System;

namespace ClientProto
{
    /// <summary>
    /// Chat line or emotion at the table, cmd 17.
    /// </summary>
    [Serializable] public class CS_CMD_CHAT : Request<CS_CMD_CHAT_body> { }

    [Serializable]
    public class CS_CMD_CHAT_body
    {
        public chatContent content = new chatContent();
    }

    [Serializable]
    public class chatContent
    {
        /// <summary>
        /// 3 = emotion, 2 = text.
        /// </summary>
        public int type;
        /// <summary>
        /// The text, or the emotion's name.
        /// </summary>
        public string tent;
    }

    /// <summary>
    /// A chat line of a player at the table.
    /// </summary>
    [Serializable] public class SC_CMD_CHAT : Reply<SC_CMD_CHAT_body> { }

    [Serializable]
    public class SC_CMD_CHAT_body
    {
        public string playerId;
        public chatContent content = new chatContent();
    }

    /// <summary>
    /// A marquee line built from a template: tmpId 209 is the jackpot announcement (name, room id, money, card type).
    /// </summary>
    [Serializable] public class SC_CMD_MARQUEE_MSG : Reply<SC_CMD_MARQUEE_MSG_body> { }

    [Serializable]
    public class SC_CMD_MARQUEE_MSG_body
    {
        public int tmpId;
        public string gameid;
        public string[] szParamList;
    }

    /// <summary>
    /// A broadcast line shown as it is.
    /// </summary>
    [Serializable] public class SC_CMD_ROLLING_BROADMSG : Reply<SC_CMD_ROLLING_BROADMSG_body> { }

    [Serializable]
    public class SC_CMD_ROLLING_BROADMSG_body
    {
        public string msg;
    }

    /// <summary>
    /// Announcement (or rules) text, cmd 66.
    /// </summary>
    [Serializable] public class CS_CMD_RULES_NEWS : Request<CS_CMD_RULES_NEWS_body> { }

    [Serializable]
    public class CS_CMD_RULES_NEWS_body
    {
        public bool isRules;
    }

    [Serializable] public class SC_CMD_RULES_NEWS : Reply<SC_CMD_RULES_NEWS_body> { }

    [Serializable]
    public class SC_CMD_RULES_NEWS_body
    {
        public bool result;
        public bool isRules;
        public string content;
    }

    /// <summary>
    /// Lobby room page of a slot game, sent with CMD_LOBBY_WORD_GAME.
    /// </summary>
    [Serializable] public class CS_CMD_LOBBY_WORD_GAME : Request<CS_CMD_LOBBY_WORD_GAME_body> { }

    [Serializable]
    public class CS_CMD_LOBBY_WORD_GAME_body
    {
        public string gameId;
    }

    [Serializable] public class SC_CMD_LOBBY_WORD_GAME : Reply<SC_CMD_LOBBY_WORD_GAME_body> { }

    /// <summary>
    /// Passed on to the room pages as it is; no field of it is read here.
    /// </summary>
    [Serializable]
    public class SC_CMD_LOBBY_WORD_GAME_body
    {
    }

    /// <summary>
    /// A notice text shown in a message box.
    /// </summary>
    [Serializable]
    public class SC_SUBS_LOBBY_WORD_7POKER
    {
        public string word;
    }

    /// <summary>
    /// Slot game information for the lobby, cmd 301.
    /// </summary>
    [Serializable]
    public class CS_CMD_LOBBY_QUERY_SOLTINFO
    {
        public int cmd;
    }

    [Serializable] public class SC_CMD_LOBBY_QUERY_SOLTINFO : Reply<SC_CMD_LOBBY_QUERY_SOLTINFO_body> { }

    [Serializable]
    public class SC_CMD_LOBBY_QUERY_SOLTINFO_body
    {
        /// <summary>
        /// Passed on to the listeners (SlotInfoData); no entry of it is read here.
        /// </summary>
        public string[] soltList;
    }

    /// <summary>
    /// Past rounds of a game, cmd 49.
    /// </summary>
    [Serializable]
    public class CS_CMD_QUERY_GAMEHISTORY
    {
        public int cmd;
        public string gameid;
    }

    [Serializable] public class SC_CMD_QUERY_GAMEHISTORY : Reply<SC_CMD_QUERY_GAMEHISTORY_body> { }

    [Serializable]
    public class SC_CMD_QUERY_GAMEHISTORY_body
    {
        /// <summary>
        /// One round per entry, each the game's history record as JSON.
        /// </summary>
        public string[] hisList;
    }

    /// <summary>
    /// Leaving the lobby of a number game; passed on to the listeners as it is.
    /// </summary>
    [Serializable]
    public class SC_SUBS_LEAVE_NUMBERGAME_LOBBY
    {
    }
}
