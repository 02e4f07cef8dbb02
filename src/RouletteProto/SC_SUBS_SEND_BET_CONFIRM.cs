
namespace RouletteProto
{
    /// <summary>
    /// The bets confirmed, broadcast, sub 2. The lobby only hands it on (RouletteEvent); no code
    /// reads a field of it yet.
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SEND_BET_CONFIRM
    {
    }
}
