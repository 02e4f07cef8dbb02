/// <summary>
/// GlobalEventNotify ids as LobbyManager's Fire dialect names them; each equals the literal id the
/// same message goes out under elsewhere.
/// </summary>
public static class GlobalEventName
{
    public const int EVENT_T_JACKPOT_REFRESH = 4;
    /// <summary>Sent when a room-enter reply arrives, before it is read.</summary>
    public const int EVENT_C_CLOSESELECTEDUI = 8;
    /// <summary>A game message wrapped in its game's event class.</summary>
    public const int EVENT_T_GAME_MSG = 9;
    public const int EVENT_S_HISTORY = 11;
    /// <summary>The room was entered again while the game state is active.</summary>
    public const int EVENT_RECONNECT = 14;
    public const int EVENT_T_REFRESH_JETTON = 22;
    public const int EVENT_S_JOINROOM = 40;
    /// <summary>The Big2 room list; the same as GlobalEvent.HandBig2RoomListEvent.</summary>
    public const int EVENT_BIG2_JOINROOM = 101;
}
