
namespace RouletteProto
{
    /// <summary>
    /// The round phase of a roulette table (game "7"), as the server sends it in gameStatus. No
    /// code
    /// reads a value by name yet.
    /// </summary>
    public enum RouletteGameStatus
    {
    }
}
