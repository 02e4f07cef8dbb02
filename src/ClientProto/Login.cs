// The lobby server's JSON messages (namespace ClientProto), read and written with JsonUtility:
// public fields only. CS_* are client requests (the sender sets cmd, the wire number), SC_* the
// server's replies. Each class carries the fields the code reads or sets.
// This file: login, register, reconnect, heartbeat, logout and the login-time queries.
using System;

namespace ClientProto
{
    /// <summary>
    /// The logged-in player, as the login reply gives it (LoginManager.GetAccountInfo). id is compared
    /// with the ids in room and game messages to find the player's own seat.
    /// </summary>
    [Serializable]
    public class AccountBaseInfo
    {
        public string id;
        public string name;
        /// <summary>
        /// Head icon id, changed by SC_CMD_CHANGE_HEAD.
        /// </summary>
        public string icon;
        /// <summary>
        /// Balance, kept up to date by LoginManager.SetCoinAmount.
        /// </summary>
        public long coin;
        /// <summary>
        /// Sent back in CS_CMD_RECONNECT_LOGIN.
        /// </summary>
        public string token;
    }

    /// <summary>
    /// Login request, cmd 1. The reply is SC_CMD_LOGIN.
    /// </summary>
    [Serializable] public class CS_CMD_LOGIN : Request<CS_CMD_LOGIN_body> { }

    [Serializable]
    public class CS_CMD_LOGIN_body
    {
        public string account;
        public string password;
        /// <summary>
        /// Client version; the server answers errmsg "329" when it is too old.
        /// </summary>
        public int version;
        public bool isLoginTwice;
        public string deviceToken;
        public string appId;
        /// <summary>
        /// True when the app was downloaded from the web site.
        /// </summary>
        public bool website;
        public string media;
        public eConfigLanguage language;
    }

    /// <summary>
    /// Login reply.
    /// </summary>
    [Serializable] public class SC_CMD_LOGIN : Reply<SC_CMD_LOGIN_body> { }

    [Serializable]
    public class SC_CMD_LOGIN_body
    {
        public bool result;
        /// <summary>
        /// The player, when result is true.
        /// </summary>
        public AccountBaseInfo data = new AccountBaseInfo();
        /// <summary>
        /// Why the login failed; "329" means the client is too old (see updateUrl).
        /// </summary>
        public string errmsg;
        public string updateUrl;
        public string gameDownloadUrlBase;
        public bool isShowCashier;
        public bool isShowChat;
        public bool isShowChat_game5;
        public bool isChips;
        /// <summary>
        /// Ids of the games this account may open.
        /// </summary>
        public int[] gameId;
        /// <summary>
        /// Games shown with the "new" mark.
        /// </summary>
        public int[] newIconGameId;
        public int centerGameId;
        public string logoUrl;
    }

    /// <summary>
    /// Register request, cmd 2. The reply is SC_CMD_REGISTER.
    /// </summary>
    [Serializable] public class CS_CMD_REGISTER : Request<CS_CMD_REGISTER_body> { }

    [Serializable]
    public class CS_CMD_REGISTER_body
    {
        public string account;
        public string password;
        public string email;
        public string phone;
        public bool website;
        public string appid;
        public string media;
        public eConfigLanguage language;
    }

    [Serializable] public class SC_CMD_REGISTER : Reply<SC_CMD_REGISTER_body> { }

    [Serializable]
    public class SC_CMD_REGISTER_body
    {
        public bool result;
        public string errmsg;
    }

    /// <summary>
    /// Game list pushed after login; LoginManager keeps the body.
    /// </summary>
    [Serializable] public class SC_CMD_GAMELIST : Reply<SC_CMD_GAMELIST_body> { }

    /// <summary>
    /// Kept by LoginManager (GetGameListData); no field of it is read.
    /// </summary>
    [Serializable]
    public class SC_CMD_GAMELIST_body
    {
    }

    /// <summary>
    /// Server list pushed after login; LoginManager keeps the body.
    /// </summary>
    [Serializable] public class SC_CMD_SERVERLIST : Reply<SC_CMD_SERVERLIST_body> { }

    /// <summary>
    /// Kept by LoginManager (GetServerListBody); no field of it is read.
    /// </summary>
    [Serializable]
    public class SC_CMD_SERVERLIST_body
    {
    }

    /// <summary>
    /// Asks whether the player still sits in a room of a game, cmd 46.
    /// </summary>
    [Serializable] public class CS_CMD_QUERY_CURRENTFIXROOM : Request<CS_CMD_QUERY_CURRENTFIXROOM_body> { }

    [Serializable]
    public class CS_CMD_QUERY_CURRENTFIXROOM_body
    {
        public string gameid;
    }

    /// <summary>
    /// When isInRoom, the client enters gameid/roomid again.
    /// </summary>
    [Serializable] public class SC_CMD_QUERY_CURRENTFIXROOM : Reply<SC_CMD_QUERY_CURRENTFIXROOM_body> { }

    [Serializable]
    public class SC_CMD_QUERY_CURRENTFIXROOM_body
    {
        public bool isInRoom;
        public string gameid;
        public string roomid;
    }

    /// <summary>
    /// Asks for the advert page of this app, cmd 83.
    /// </summary>
    [Serializable]
    public class CS_GET_URL_AD
    {
        public int cmd;
        public string appId;
    }

    /// <summary>
    /// The advert page is opened with url when isShow is true and url is not empty.
    /// </summary>
    [Serializable]
    public class SC_GET_URL_AD
    {
        public bool isShow;
        public string url;
    }

    /// <summary>
    /// Tells the server the chosen language, cmd 102.
    /// </summary>
    [Serializable]
    public class CS_LANGUAGE_CHOOSE
    {
        public int cmd;
        public eConfigLanguage language;
    }

    /// <summary>
    /// Heartbeat, cmd 50, sent while connected.
    /// </summary>
    [Serializable]
    public class CS_HEARTBEAT
    {
        public int cmd;
        /// <summary>
        /// The running game's last table-logic sequence number.
        /// </summary>
        public int logicSeq;
        /// <summary>
        /// 1 while in the game state, else 0.
        /// </summary>
        public int isInRoom;
    }

    /// <summary>
    /// Asks the server to resend the current game state after a reconnect, cmd 51.
    /// </summary>
    [Serializable]
    public class CS_CMD_REVERT_GAME
    {
        public int cmd;
    }

    /// <summary>
    /// Logs in again on a new connection with the token of the first login, cmd 52.
    /// </summary>
    [Serializable] public class CS_CMD_RECONNECT_LOGIN : Request<CS_CMD_RECONNECT_LOGIN_body> { }

    [Serializable]
    public class CS_CMD_RECONNECT_LOGIN_body
    {
        public string gameid;
        public string playerId;
        public string token;
    }

    [Serializable] public class SC_CMD_RECONNECT_LOGIN : Reply<SC_CMD_RECONNECT_LOGIN_body> { }

    [Serializable]
    public class SC_CMD_RECONNECT_LOGIN_body
    {
        public bool result;
        /// <summary>
        /// False when the player is no longer bound to a game server: a player in a game goes back home.
        /// </summary>
        public bool isBindServer;
    }

    /// <summary>
    /// Logout request, cmd 82.
    /// </summary>
    [Serializable]
    public class CS_CMD_LOGIN_OUT
    {
        public int cmd;
    }

    /// <summary>
    /// The server closes this login (another login, kick). reason is a LocKeys number when above 0, otherwise reasonStr is shown.
    /// </summary>
    [Serializable]
    public class SC_CMD_KICK_RELOGIN
    {
        public int reason;
        public string reasonStr;
    }
}
