namespace JokerPokerProto
{
    /// <summary>
    /// The Joker Poker table state in TableInfo.gameStatus, carried on the wire as its number;
    /// UIGame30Root reads it as its GameState2 and switches on these members. They count from 1 in
    /// this order, as the other game-state enums do (GameState5).
    /// </summary>
    public enum JokerGameStatus
    {
        enGameState_Init = 1,
        enGameState_In_DRAW,
        enGameState_In_RESULT,
        enGameState_In_GAMBOL,
    }
}
