/// <summary>
/// AduQ game message steps: LobbyManager tags the shown-card message with them. The value is the
/// sub-id the message is registered under ("10"/13).
/// </summary>
public enum GameOfAdu_Q_State
{
    ADU_Q_DEAL = 13,
}
