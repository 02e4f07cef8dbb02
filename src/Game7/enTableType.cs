namespace Game7
{
    /// <summary>
    /// The roulette table kinds of game "7", by how many numbers the wheel holds. The broadcast
    /// texts start with the same number ("24", "36", "50"); the server's roomType 2, 3 and 4 name
    /// them in the round history.
    /// </summary>
    public enum enTableType
    {
        T24,
        T36,
        T50
    }
}
