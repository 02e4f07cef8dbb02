namespace Poker7Proto
{
    /// <summary>
    /// The Seven Poker table state in SC_SUBS_GAME_STATUS / SC_SUBS_GAME_START.gameStatus, carried
    /// on the wire as its number; the members are the ones UIGame6Root compares with. A member whose
    /// name ends in a digit takes that digit; enGameState_CompareCard follows the last one.
    /// </summary>
    public enum Poker7GameStatus
    {
        enGameState_waitStart_0 = 0,
        enGameState_waitBet_1 = 1,
        enGameState_CompareCard_2 = 2,
        enGameState_waitBet_3 = 3,
        enGameState_sendCard_4 = 4,
        enGameState_CompareCard = 5,
    }
}
