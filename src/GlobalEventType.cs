/// <summary>
/// GlobalEventNotify ids as LobbyManager's SendEvent dialect names them (callers cast them to int);
/// each equals the literal id the same message goes out under elsewhere.
/// </summary>
public enum GlobalEventType
{
    /// <summary>A game message wrapped in its game's event class.</summary>
    EventType_GameNotify = 9,
    EventType_GameHistory = 11,
    EventType_LobbyDetail = 28,
    /// <summary>The Prisalix (OGLK) room list; UIRoomOGLKPage listens under 31.</summary>
    EventType_GameOGRoomList = 31,
    /// <summary>The quick-seat info was stored; the same as EGobalEvent.ACK_QUICKSEAT.</summary>
    EventType_GameRoomRefresh = 100,
}
