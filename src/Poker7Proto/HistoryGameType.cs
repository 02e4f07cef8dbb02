namespace Poker7Proto
{
    /// <summary>
    /// The kind of a Seven Poker history record (GameHistory.type), carried on the wire as its
    /// number. No member is named in the code.
    /// </summary>
    public enum HistoryGameType
    {
    }
}
