
namespace RouletteProto
{
    /// <summary>
    /// One bet of a past round, as the history detail lists it. time and winTime are in
    /// milliseconds; odds is text.
    /// </summary>
    [System.Serializable]
    public class HistoryBet
    {
        public long time;
        public long win;
        public long winTime;
        public string odds;
        public oneBet bet;
    }
}
