/// <summary>
/// Super Dragon (game 19) requests sent through the single-game global message (cmd 302): the
/// number is both the request's cmd and the message's subMsgId, and LobbyManager tags the reply's
/// SuperDragonEvent2 with it.
/// </summary>
public enum ESuperDragonCMD
{
    /// <summary>One round's record, for the record page.</summary>
    CMD_SUPERDRAGON_QUERY_ROOM_HISTORY_DETAIL = 17,
}
