
namespace RouletteProto
{
    /// <summary>
    /// One past round of the player, in the row history of games 7, 12 and 13. roomType is the
    /// roulette table kind (2: 24, 3: 36, 4: 50 numbers); historyUniqueId is what the detail
    /// request names.
    /// </summary>
    [System.Serializable]
    public class GameHistory
    {
        public int periode;
        public string type;
        public long amount;
        public long finalJetton;
        public string gameId;
        public int roomType;
        public int historyUniqueId;
    }
}
