// TelriVex (game 18) round records: the record page asks for one round through the single-game
// global message (sub 19) and reads the reply that LobbyManager hands on in a TelriVexEvent. The
// record fields keep the server's short JSON names.
using System;

namespace TelriVexProto
{
    [Serializable] public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body : SuperDragonDeluxeProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body { }
    [Serializable] public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL : SuperDragonDeluxeProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { }

    [Serializable] public class SC_SUBS_QUERY_ROOM_HISTROY_DETAIL : SuperDragonDeluxeProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL<GameRecord> { }

    /// <summary>
    /// One round as Super Dragon Deluxe's, with ft the free games (JSON of FreeGameRecord each), go
    /// the gambles, jn the jackpot.
    /// </summary>
    [Serializable]
    public class GameRecord : SuperDragonDeluxeProto.GameRecord
    {
        public string[] ft;
        public string[] go;
        public string jn;
    }

    /// <summary>
    /// The base game of a round: bet (ten times the shown bet), lb the reel rows, wo the win lines
    /// (JSON of a winPayLine each), te the win, hsg whether free games followed.
    /// </summary>
    [Serializable]
    public class BaseGameRecord
    {
        public int bet;
        public string[] lb;
        public string[] wo;
        public long te;
        public bool hsg;
    }

    /// <summary>
    /// One free game: cfs its number, tcfs the free games won so far, cft the free-game count, lb the
    /// reel rows, wo the win lines, tw the win, rts the round multiplier, bsg a retrigger.
    /// </summary>
    [Serializable]
    public class FreeGameRecord
    {
        public int cfs;
        public int tcfs;
        public int cft;
        public string[] lb;
        public string[] wo;
        public long tw;
        public int rts;
        public bool bsg;
    }

    /// <summary>
    /// One win line: its win and the cells that make it.
    /// </summary>
    [Serializable]
    public class winPayLine
    {
        public long winScore;
        public winSymbol[] symbolList;
    }

    /// <summary>
    /// One cell of a win line (the record's JSON does not name this type).
    /// </summary>
    [Serializable]
    public class winSymbol
    {
        public int posX;
        public int posY;
        public string Symbol;
    }
}
