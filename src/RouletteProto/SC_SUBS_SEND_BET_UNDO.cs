
namespace RouletteProto
{
    /// <summary>
    /// The last bet undone, sub 3. The lobby only hands it on (RouletteEvent); no code reads a
    /// field of it yet.
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SEND_BET_UNDO
    {
    }
}
