/// <summary>
/// A Super Dragon (game 19) server message as LobbyManager hands it on GlobalEventNotify id 9:
/// m_iGame_MSG_ID is the message's sub-id, and the one payload field of that sub-id is set. The
/// history detail (17) comes from the single-game global message. (The enum SuperDragonEvent holds
/// the game's sound cues.)
/// </summary>
public class SuperDragonEvent2
{
    public int m_iGame_MSG_ID;
    /// <summary>Sub 1, spin result.</summary>
    public SuperDragonProto.SC_SUBS_GAME_START gameStart;
    /// <summary>Sub 8, a player leaves or is sent out.</summary>
    public SuperDragonProto.SC_SUBS_LEAVE leave;
    /// <summary>Sub 10, bet changed.</summary>
    public SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET changeBet;
    /// <summary>Sub 15, auto-play count.</summary>
    public SuperDragonProto.SC_SUBS_SET_AUTO_TIMES setAutoTimes;
    /// <summary>Sub 18, balance.</summary>
    public SuperDragonProto.SC_SUBS_REFRESH_BALANCE refreshBalance;
    /// <summary>Sub 19, reels held.</summary>
    public SuperDragonProto.SC_SUBS_HOLD_REEL holdReel;
    /// <summary>17, one round's record for the record page.</summary>
    public SuperDragonProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL detailhistory;
}
