/// <summary>
/// A Super Dragon Deluxe (game 20) server message as LobbyManager hands it on GlobalEventNotify
/// id 9: Id is the message's sub-id, and the one payload field of that sub-id is set. The history
/// detail (17) comes from the single-game global message.
/// </summary>
public class SuperDragonDeluxeEvent
{
    public int Id;
    /// <summary>Sub 1, spin result.</summary>
    public SuperDragonDeluxeProto.SC_SUBS_GAME_START gameBegin;
    /// <summary>Sub 8, a player leaves or is sent out.</summary>
    public SuperDragonDeluxeProto.SC_SUBS_LEAVE LeaveData;
    /// <summary>Sub 10, bet changed.</summary>
    public SuperDragonDeluxeProto.SC_SUBS_BROAD_CHANGE_BET changeBet;
    /// <summary>Sub 15, auto-play count.</summary>
    public SuperDragonDeluxeProto.SC_SUBS_SET_AUTO_TIMES autoTimes;
    /// <summary>Sub 18, balance.</summary>
    public SuperDragonDeluxeProto.SC_SUBS_REFRESH_BALANCE refreshBalance;
    /// <summary>Sub 19, reels held.</summary>
    public SuperDragonDeluxeProto.SC_SUBS_HOLD_REEL HoldReel;
    /// <summary>17, one round's record for the record page.</summary>
    public SuperDragonDeluxeProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL detailhistory;
}
