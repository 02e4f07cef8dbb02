/// <summary>
/// GlobalEventNotify ids as LobbyManager's QueryNotify dialect names them; each equals the literal
/// id the same message goes out under elsewhere.
/// </summary>
public static class EGobalEvent
{
    /// <summary>Account info changed (the new head icon is already in LoginManager).</summary>
    public const int SC_CHANGE_HEAD_SUCCESSFULL = 3;
    /// <summary>A game message wrapped in its game's event class.</summary>
    public const int ACK_NOTIFY_GAME_SUBMSG = 9;
    public const int ACK_HISTORY = 11;
    public const int ACK_NOTIFY_GAME_TABLEUSERINFO = 12;
    /// <summary>The balance changed.</summary>
    public const int ASK_QUERY_BALANCE = 18;
    public const int SC_OPEN_ALL_ROOM = 37;
    /// <summary>
    /// The quick-seat info was stored. Nothing listens for it in the tree, so it has a number of
    /// its own (the same as GlobalEventType.EventType_GameRoomRefresh).
    /// </summary>
    public const int ACK_QUICKSEAT = 100;
}
