/// <summary>
/// The server's command numbers: the "cmd" of every message on the socket. A request's number is
/// the one its sending code writes into cmd, and a reply carries the number of its request. The
/// numbers from 109 to 136 are written by no request's code: they follow the highest number the
/// lobby writes, and requests send four of them by name (113 a game message, 114 sit down, 119 a
/// slot game's room page, 135 the lottery's winning numbers).
/// </summary>
public enum CommandCodes
{
    CMD_LOGIN = 1,
    CMD_REGISTER = 2,
    CMD_CHAT = 17,
    CMD_QUERY_ROOMLIST = 28,
    CMD_ROOM_STANDUP = 30,
    CMD_ROOM_ENTER = 31,
    CMD_ROOM_BACKLOBBY = 32,
    CMD_CHANGE_HEAD = 35,
    CMD_CHANGE_PASSWD = 36,
    CMD_CHANGE_NICKNAME = 37,
    CMD_QUERY_JACKPOT = 38,
    CMD_QUERY_MAILBOX = 39,
    /// <summary>Reading and deleting a mail both go out as 40.</summary>
    CMD_READ_MAIL = 40,
    CMD_SEND_MAIL = 42,
    /// <summary>A server push; the client rewrites jackpot query replies into its shape with cmd 44.</summary>
    CMD_JACKPOT_PUSH = 44,
    CMD_AUTO_SITDOWN = 45,
    CMD_QUERY_CURRENTFIXROOM = 46,
    CMD_QUERY_GAMEHISTORY = 49,
    CMD_RECONNECT_LOGIN = 52,
    CMD_QUERY_JACKPOT_WINLIST = 53,
    CMD_QUERY_ROOMPLAYERCOUNT = 56,
    CMD_QUERY_QUICKSEAT_INFO = 57,
    CMD_QUERY_BANK = 58,
    CMD_INSERT_BANK = 62,
    CMD_DOING_BANK_DEPOSIT = 63,
    CMD_DOING_BANK_WTIHDRAW = 64,
    CMD_QUERY_RULES_NEWS = 66,
    CMD_QUERY_TRANS_ALL = 67,
    CMD_QUERY_TRANS_WINLOSE = 70,
    CMD_QUERY_BANK_NAME_LENGTH = 71,
    CMD_CHECK_BALANCE = 81,
    CMD_GET_URL_AD = 83,
    CMD_QUERY_TRANS_ALL_NUMBERGAME = 88,
    CMD_QUERY_TRANS_WINLOSE_NUMBERGAME = 89,
    CMD_QUERY_GAMEHISTORY_LOTTERY = 106,
    CMD_QUERY_WINNUMBER_WINNER_LOTTERY = 108,

    CMD_GAMELIST = 109,
    CMD_SERVERLIST = 110,
    CMD_ASSET_CHG = 111,
    CMD_KICK_RELOGIN = 112,
    /// <summary>A game's own message: gameid and subcmd say which game and which of its messages.</summary>
    CMD_GAME_MESSAGE = 113,
    CMD_ROOM_SITDOWN = 114,
    CMD_ROOM_COUNTDOWN = 115,
    CMD_ADD_CHIPS = 116,
    CMD_MARQUEE_MSG = 117,
    CMD_ROLLING_BROADMSG = 118,
    CMD_LOBBY_WORD_GAME = 119,
    CMD_LOBBY_WORD_7POKER = 120,
    CMD_LOBBY_WORD_BIG2 = 121,
    CMD_LOBBY_WORD_DRAGONS5 = 122,
    CMD_LOBBY_QUERY_MAIL_ISREAD = 123,
    CMD_QUERY_BANK_STATUS = 124,
    CMD_QUERY_BANK_BONUS = 125,
    CMD_QUERY_BANK_DEPOSIT = 126,
    CMD_QUERY_BANK_WITHDRAW = 127,
    CMD_QUERY_BANK_RULES = 128,
    CMD_QUERY_GAMEHISTORY_SAKONG = 129,
    CMD_QUERY_GAMEHISTORY_POKER7 = 130,
    CMD_QUERY_GAMEHISTORY_BandarQ = 131,
    CMD_QUERY_GAMEHISTORY_BandarDadu = 132,
    CMD_QUERY_GAMEHISTORY_ADUQ = 133,
    CMD_LEAVE_NUMBERGAME_LOBBY = 134,
    CMD_QUERY_WINNUMBER_LOTTERY = 135,
    CMD_QUERY_TRANSATION_DETAIL_LOTTERY = 136,

    CMD_LOBBY_QUERY_SOLTINFO = 301,
    /// <summary>A message for one game's server part; gameId and subMsgId travel in the body.</summary>
    CMD_SINGLG_GAME_GLOBAL_MSG = 302,
}
