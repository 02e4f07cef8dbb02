/// <summary>
/// Roulette message states as LobbyManager.Teardown tags its RouletteEvents; each value is the sub-id the
/// same message has under game "7".
/// </summary>
public enum BasicNewRoulette_PushState
{
    CS_GAME_DEALING = 10,
    CS_QUERY_ROW_HISTORY = 14,
}
