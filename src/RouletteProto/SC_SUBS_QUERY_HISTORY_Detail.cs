
namespace RouletteProto
{
    /// <summary>
    /// The bets of one past round, sub 15 (also the reply of the dice games 12 and 13): the bets,
    /// the drawn balls or dice and the game id.
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_HISTORY_Detail
    {
        public HistoryBet[] betLists;
        public int[] ball;
        public string gameId;
    }
}
