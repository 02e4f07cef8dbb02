/// <summary>
/// GlobalEventNotify ids as LobbyManager's Dispatch dialect names them; each equals the literal id
/// the same message goes out under elsewhere.
/// </summary>
public static class GlobalEvent
{
    /// <summary>Account info changed (the new head icon is already in LoginManager).</summary>
    public const int HandHeadIconChanged = 3;
    /// <summary>A game message wrapped in its game's event class.</summary>
    public const int HandPrivateGameMsg = 9;
    public const int HandQueryBankEvent = 20;
    public const int HandQueryBankTransWinLoseEvent = 23;
    /// <summary>The Prisalix (OGLK) room list; UIRoomOGLKPage listens under 31.</summary>
    public const int HandPrisalixRoomListEvent = 31;
    public const int HandExternalGameMsg = 33;
    public const int HandSlotInfoEvent = 35;
    /// <summary>The Big2 room list. Nothing listens for it in the tree, so it has a number of its own.</summary>
    public const int HandBig2RoomListEvent = 101;
}
