namespace Evrolia
{
    /// <summary>The Five Dragons table's game state (TableInfo.gameStatus), counted from 1.</summary>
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
