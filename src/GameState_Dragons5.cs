/// <summary>
/// Five Dragons (game 17) message numbers as LobbyManager.Teardown names them; each is the sub-id of the
/// same message elsewhere (the balance refresh goes out and comes back under 18).
/// </summary>
public enum GameState_Dragons5
{
    CS_REFRESH_BALANCE = 18,
}
