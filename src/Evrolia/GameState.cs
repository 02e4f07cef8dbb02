namespace Evrolia
{
    /// <summary>
    /// The Five Dragons table's game state: the screen UIGame17Root shows (the base game, the
    /// free game, the choice of dragon, the jackpot board, the gamble). The server sends it as a
    /// number in TableInfo.gameStatus; it counts from 1 as the other games' state enums do
    /// (GameState5, JokerPokerProto.JokerGameStatus), so a zero field matches no state.
    /// </summary>
    internal enum GameState
    {
        enGameState_Init = 1,
        enGameState_In_CommonGame,
        enGameState_In_SmallGame,
        enGameState_In_Select_Dragons,
        enGameState_In_TURNOVER_DRAGON,
        enGameState_In_GAMBLE,
    }
}
