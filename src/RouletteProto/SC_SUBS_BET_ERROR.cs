
namespace RouletteProto
{
    /// <summary>
    /// A bet refused, sub 16. The lobby only hands it on (RouletteEvent); no code reads a field of
    /// it yet.
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_BET_ERROR
    {
    }
}
