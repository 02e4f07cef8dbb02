namespace RouletteProto
{
    /// <summary>
    /// The round phase of a roulette table (game "7"), as the server sends it in gameStatus. No
    /// code reads a value by name.
    /// </summary>
    public enum RouletteGameStatus
    {
    }

    /// <summary>
    /// One bet: the kind (a number per game; the detail rows of games 7, 12 and 13 read it), its
    /// start and the chips.
    /// </summary>
    [System.Serializable]
    public class oneBet
    {
        public int betType;
        public int betStart;
        public long betCount;
    }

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

    /// <summary>
    /// The player's past rounds, sub 14 (also the reply of the dice games 12 and 13).
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_ROW_HISTORY
    {
        public GameHistory[] his;
    }

    /// <summary>
    /// The road map, sub 13: the same lists as sicbo's, whose road map was made from roulette's.
    /// </summary>
    [System.Serializable] public class SC_SUBS_QUERY_HISTORY : SICBOProto.SC_SUBS_QUERY_HISTORY { }

    // The messages below the lobby only hands on (RouletteEvent); no code reads a field of them.
    [System.Serializable] public class SC_SUBS_SEND_BET { }          // a bet placed, broadcast, sub 1
    [System.Serializable] public class SC_SUBS_SEND_BET_CONFIRM { }  // the bets confirmed, sub 2
    [System.Serializable] public class SC_SUBS_SEND_BET_UNDO { }     // the last bet undone, sub 3
    [System.Serializable] public class SC_SUBS_SEND_BET_CLEAR { }    // the pending bets cleared, sub 4
    [System.Serializable] public class SC_SUBS_SEND_SAME_GAME { }    // the last round's bets repeated, sub 5
    [System.Serializable] public class SC_SUBS_SEND_BET_2X { }       // the pending bets doubled, sub 6
    [System.Serializable] public class SC_SUBS_GAME_RESULET { }      // the round's result, sub 7
    [System.Serializable] public class SC_SUBS_GAME_STOP_BET { }     // betting stops, sub 9
    [System.Serializable] public class SC_SUBS_GAME_DEALING { }      // the ball is thrown, sub 10
    [System.Serializable] public class SC_SUBS_QUERY_ROOMLIST { }    // the room list, sub 11
    [System.Serializable] public class SC_SUBS_ROOM_BACKLOBBY { }    // a player left for the lobby, sub 12
    [System.Serializable] public class SC_SUBS_BET_ERROR { }         // a bet refused, sub 16
}
