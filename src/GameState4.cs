/// <summary>
/// The round phase of the Sicbo table (game "13"), as the server sends it in gameStatus.
/// </summary>
public enum GameState4
{
    enGameState_noStart = 0,
    enGameState_bet = 1,
    enGameState_waitDealing = 2,
    enGameState_dealing = 3,
    enGameState_result = 4,
}
