
namespace RouletteProto
{
    /// <summary>
    /// Betting stops, sub 9. The lobby only hands it on (RouletteEvent); no code reads a field of
    /// it yet.
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_STOP_BET
    {
    }
}
