namespace PointGame
{
    /// <summary>
    /// The special domino hands a result shows with its own banner: the hand types of the result
    /// messages (cardType; 1 is a plain hand, shown by its points).
    /// </summary>
    public enum EnumLogicDominoWinShowInfo
    {
        ECOR_BIG_SERIES = 2,
        ECOR_SMALL_SERIES = 3,
        ECOR_TWIN_SERIES = 4,
        ECOR_SIX_GOD = 5,
    }
}
