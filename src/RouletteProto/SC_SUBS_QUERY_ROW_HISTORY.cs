
namespace RouletteProto
{
    /// <summary>
    /// The player's past rounds, sub 14 (also the reply of the dice games 12 and 13).
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_ROW_HISTORY
    {
        public GameHistory[] his;
    }
}
