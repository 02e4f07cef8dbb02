/// <summary>
/// Sicbo message states as LobbyManager.Teardown tags its SicboEvents; the value is the sub-id the same
/// message has under game "13".
/// </summary>
public enum SdbGameState
{
    Sdb_BetErr = 17,
}
