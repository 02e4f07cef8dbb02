
namespace RouletteProto
{
    /// <summary>
    /// The ball is thrown, sub 10. The lobby only hands it on (RouletteEvent); no code reads a
    /// field of it yet.
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_DEALING
    {
    }
}
