/// <summary>
/// Keys of the common text table (FenbeNex.Language). The server sends numbers of this table as
/// reason and error codes (kick reasons, room-enter errors, chat phrases' mLocID), and the lobby
/// computes card-type names as 153 + type - 1 (153 to 162 for the Texas hand types), so numbers are
/// fixed: append new keys, never renumber.
/// </summary>
public enum LocKeys
{
    /// <summary>
    /// 0 is no key: a server reason code of 0 or less means "no reason" and is never looked up.
    /// </summary>
    KEY_NOTICE_TITLE = 1,
    KEY_LOGINPAGE_CONNECT_ERROR,
    KEY_RECONNECT_FAIL_TO_LOGIN_PAGE,
    KEY_LOAD_SCENE_ERROR,
    KEY_STILL_AT_GAME,
    KEY_ESCAPE_TABLE,
    KEY_BACKPAGE_BACK_MAKESURE,
    KEY_REGISTER_LOCAL_TIPS_0,
    KEY_REGISTER_LOCAL_TIPS_1,
    KEY_REGISTER_LOCAL_TIPS_2,
    KEY_REGISTER_LOCAL_TIPS_3,
    KEY_REGISTER_LOCAL_TIPS_4,
    KEY_REGISTER_LOCAL_TIPS_5,
    KEY_REGISTER_LOCAL_TIPS_6,
    KEY_REGISTER_LOCAL_TIPS_8,
    KEY_REGISTER_LOCAL_TIPS_9,
    KEY_REGISTER_LOCAL_TIPS_10,
    KEY_REGISTER_LOCAL_TIPS_11,
    KEY_REGISTER_SUCCESS,
    KEY_NICKNAME_ALREADY_EXIST,
    KEY_SETTING_TITLE,
    KEY_SETTING_SOUND,
    KEY_SETTING_MUSIC,
    KEY_SETTING_LANGUAGE,
    KEY_SETTING_LOG_OUT,
    KEY_BANK_READ_MAIL_FAIL,
    KEY_BANK_READ_DELETE_OK,
    KEY_BANK_READ_DELETE_FAIL,
    KEY_BANK_SEND_MAIL_OK,
    KEY_PROFILE_CHECK_OLDPASS,
    KEY_PROFILE_CHECK_NEWPASS,
    KEY_PROFILE_CHECK_CONFIRMPASS,
    KEY_PROFILE_CHECK_OLD_AND_NEW,
    KEY_PROFILE_CHANGE_PASSWORD_OK,
    KEY_PROFILE_CHANGE_PASSWORD_FAIL,
    KEY_ROOMLIST_TAP_SAMLLEST,
    KEY_ROOMLIST_TAP_SAMLL,
    KEY_ROOMLIST_TAP_MEDIUM,
    KEY_ROOMLIST_TAP_LARGE,
    KEY_ROOMLIST_TAP_VIP,
    KEY_LOBBY_POKERITEM_TITLE,
    KEY_LOBBY_POKERITEM_VALUE,
    KEY_GAME5_GAME_NAME_UP,
    KEY_GAME6_GAMENAME,
    KEY_GAME6_GAMENAME_DOWN,
    KEY_GAME7_GAME_NAME,
    KEY_MARQUEE_MSG_JACKPOT,
    KEY_MARQUEE_MSG_WINBIG,
    KEY_GAME4_TABLE,
    KEY_GAME4_SIT_DOWN,
    KEY_GAME4_STAND_UP,
    KEY_GAME4_SITDOWN_FAIL_FULL,
    KEY_GAME4_HISTORY_ROOMID_PRE,
    KEY_GAME4_BUY_JACKPOT_TIPS_0,
    KEY_GAME4_BUY_JACKPOT_TIPS_1,
    KEY_GAME4_BUY_JACKPOT_TIPS_2,
    KEY_GAME4_BUY_JACKPOT_TIPS_3,
    KEY_GAME4_BUY_JACKPOT_TIPS_4,
    /// <summary>
    /// The login error code 329 is the "client too old" answer, and the server's numeric codes are
    /// keys of this table, so this text sits under the same number.
    /// </summary>
    KEY_VERSION_IS_OLD = 329
}
