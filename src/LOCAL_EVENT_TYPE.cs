/// <summary>
/// GlobalEventNotify ids the seven-poker table (UIGame5Root) listens under (callers cast them to
/// uint). The handlers of the add-chips and start ids are missing from the tree, and nothing sends
/// a jackpot win, so those three have numbers of their own.
/// </summary>
public enum LOCAL_EVENT_TYPE
{
    LET_JACKPOT_NTF = 4,
    /// <summary>The room's member data changed.</summary>
    LET_UPDATE_ROOM_EVENT = 6,
    LET_UPDATE_ROOM_SIT_DOWN_EVENT = 12,
    LET_UPDATE_ROOM_STAND_UP_EVENT = 13,
    /// <summary>The room was entered again; the handler reads the room-enter reply.</summary>
    LET_RESETPOT_NTF = 14,
    /// <summary>The same as GlobalEventNotify.EnumEventID.EVENT_ID_SOCKET_BROATCAST_SELF_RSP.</summary>
    LET_JACKPOT_WIN_NTF = 107,
    LET_UPDATE_ROOM_ADD_CHIPS_EVENT = 108,
    LET_UPDATE_ROOM_START_POKER = 109,
}
