/// <summary>
/// Prisalix message states as LobbyManager.Teardown tags its PrisalixEvent2s; the value is the sub-id the
/// same message has under game "12".
/// </summary>
public enum PRISALIX_State
{
    CS_SEND_BET_CONFIRM = 2,
}
