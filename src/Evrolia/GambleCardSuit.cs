namespace Evrolia
{
    /// <summary>A gamble guess: the suits as in a card value (cardValue / 16) pay four times; red and black pay twice.</summary>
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
