/// <summary>
/// GlobalEventNotify ids of the slot-game lobby pages (callers cast them to int).
/// </summary>
public enum ELobbyEvents
{
    /// <summary>A game message; the single-game global replies go out under 9 too.</summary>
    evt_LobbyGlobalMsg = 9,
    /// <summary>The room list has been drawn. Nothing listens for it in the tree, so it has a number of its own.</summary>
    evt_UIActive = 102,
}
