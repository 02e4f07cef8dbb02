namespace Evrolia
{
    /// <summary>
    /// A guess on the gamble page, sent as a number in CS_SUBS_GAMBLE_SELECT.selectNextCardSuit and
    /// read back from SC_SUBS_GAMBLE_SELECT.selectNextCardSuit. The four suits are numbered as the
    /// suit part of a card value (cardValue / 16, 0 to 3); a suit pays four times. Red and black
    /// follow them and pay twice.
    /// </summary>
    internal enum GambleCardSuit
    {
        Diamond = 0,
        Club = 1,
        Heart = 2,
        Spade = 3,
        Red = 4,
        Black = 5,
    }
}
