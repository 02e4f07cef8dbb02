
namespace RouletteProto
{
    /// <summary>
    /// The room list, sub 11. The lobby only hands it on (RouletteEvent); no code reads a field of
    /// it yet.
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
    }
}
