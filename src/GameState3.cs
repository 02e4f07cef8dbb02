/// <summary>
/// The round phase of the Prisalix table (game "12"), as the server sends it in gameStatus.
/// </summary>
public enum GameState3
{
    enGameState_noStart = 0,
    enGameState_bet = 1,
    enGameState_waitDealing = 2,
    enGameState_dealing = 3,
    enGameState_result = 4,
}
