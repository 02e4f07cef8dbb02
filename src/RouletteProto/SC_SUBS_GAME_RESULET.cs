
namespace RouletteProto
{
    /// <summary>
    /// The round's result, sub 7. The lobby only hands it on (RouletteEvent); no code reads a field
    /// of it yet.
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_RESULET
    {
    }
}
