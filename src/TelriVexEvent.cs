/// <summary>
/// A TelriVex (game 18) server message as LobbyManager hands it on GlobalEventNotify id 9: Id is
/// the message's sub-id, and the one payload field of that sub-id is set (none for 18). The history
/// detail (19) comes from the single-game global message.
/// </summary>
public class TelriVexEvent
{
    public int Id;
    /// <summary>Sub 1, spin result.</summary>
    public TelriVexProto.SC_SUBS_GAME_START GameStart;
    /// <summary>Sub 2, free-game spin.</summary>
    public TelriVexProto.SC_SUBS_GAME_SMALLGAME_START TELRIVEX_SC_GAME_SMALLGAME_START;
    /// <summary>Sub 8, a player leaves or is sent out.</summary>
    public TelriVexProto.SC_SUBS_LEAVE leave;
    /// <summary>Sub 10, bet changed.</summary>
    public TelriVexProto.SC_SUBS_BROAD_CHANGE_BET msg;
    /// <summary>Sub 15, auto-play count.</summary>
    public TelriVexProto.SC_SUBS_SET_AUTO_TIMES AutoTimes;
    /// <summary>Sub 17, balance.</summary>
    public TelriVexProto.SC_SUBS_REFRESH_BALANCE RefreshBalance;
    /// <summary>19, one round's record for the record page.</summary>
    public TelriVexProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL detailhistory;
}
