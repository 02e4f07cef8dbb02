/// <summary>
/// A Five Dragons (game 17) server message as LobbyManager hands it to the game screen on
/// GlobalEventNotify id 9: Id is the message's sub-id, and the one payload field of that sub-id is
/// set (none for 14, gamble closed, and 19, continue). The history detail (17) comes from the
/// single-game global message.
/// </summary>
public class Dragons5Event
{
    public int Id;
    /// <summary>Sub 1, spin result.</summary>
    public Dragons5Proto.SC_SUBS_GAME_START scStart;
    /// <summary>Sub 2, free-game spin.</summary>
    public Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START scSmallStart;
    /// <summary>Sub 3, jackpot pool.</summary>
    public Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL message3;
    /// <summary>Sub 4, jackpot game opened.</summary>
    public Dragons5Proto.SC_SUBS_GAME_START_JACKPOT jackpotStart;
    /// <summary>Sub 5, jackpot dragon turned over.</summary>
    public Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON message5;
    /// <summary>Sub 6, free-game dragon chosen.</summary>
    public Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON scSmallDragon;
    /// <summary>Sub 8, a player leaves or is sent out.</summary>
    public Dragons5Proto.SC_SUBS_LEAVE leaveInfo;
    /// <summary>Sub 10, bet changed.</summary>
    public Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET BroadChangeBet;
    /// <summary>Sub 12, gamble opened.</summary>
    public Dragons5Proto.SC_SUBS_GAMBLE_SELECT_START message12;
    /// <summary>Sub 13, gamble card result.</summary>
    public Dragons5Proto.SC_SUBS_GAMBLE_SELECT GambleSelect;
    /// <summary>Sub 15, auto-play count.</summary>
    public Dragons5Proto.SC_SUBS_SET_AUTO_TIMES setAutoTimes;
    /// <summary>Sub 18, balance.</summary>
    public Dragons5Proto.SC_SUBS_REFRESH_BALANCE refreshBalance;
    /// <summary>17, one round's record for the record page.</summary>
    public Dragons5Proto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL detailhistory;
}
