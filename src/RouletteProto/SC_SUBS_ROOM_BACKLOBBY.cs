
namespace RouletteProto
{
    /// <summary>
    /// A player left for the lobby, sub 12. The lobby only hands it on (RouletteEvent); no code
    /// reads a field of it yet.
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
    }
}
