namespace Game5
{
    /// <summary>The hand types of the Domino result messages (cardType).</summary>
    public enum RESULT_TYPE
    {
        SINGLE_RESULT = 1,
        BIG_SERIES_RESULT = 2,
        SMALL_SERIES_RESULT = 3,
        TWIN_SERIES_RESULT = 4,
        SIX_RESULT = 5,
    }
}
