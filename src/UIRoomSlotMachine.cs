/// <summary>
/// The game ids of the slot games as the lobby's room pages send them (PlayerPrefKeys.GameTypeKeys
/// gives the same numbers).
/// </summary>
internal static class UIRoomSlotMachine
{
    /// <summary>Five Dragons.</summary>
    internal const string GameDragonId = "17";
    /// <summary>TelriVex.</summary>
    internal const string GameTelriVexId = "18";
    /// <summary>Super Dragon.</summary>
    internal const string GameSuperDragonId = "19";
}
