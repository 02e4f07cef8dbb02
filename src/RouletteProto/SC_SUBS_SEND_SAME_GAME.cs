
namespace RouletteProto
{
    /// <summary>
    /// The last round's bets repeated, sub 5. The lobby only hands it on (RouletteEvent); no code
    /// reads a field of it yet.
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SEND_SAME_GAME
    {
    }
}
