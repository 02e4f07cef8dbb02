// Super Dragon Deluxe (game 20) round records: the record page asks for one round through the
// single-game global message (sub 17) and reads the reply that LobbyManager hands on in a
// SuperDragonDeluxeEvent. The record fields keep the server's short JSON names.
using System;

namespace SuperDragonDeluxeProto
{
    [Serializable]
    public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body
    {
        public int roomId;
        public long periode;
    }

    [Serializable]
    public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL
    {
        public int cmd;
        public CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body body;
    }

    /// <summary>The reply: the round's record in the game's record type.</summary>
    [Serializable]
    public class SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body<TRecord> : CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body
    {
        public TRecord recode;
    }

    [Serializable]
    public class SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL<TRecord>
    {
        public SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body<TRecord> body;
    }

    [Serializable] public class SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL : SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL<GameRecord> { }

    /// <summary>
    /// One round: gi game id, pe player, we win, tp time (seconds since 1970), be the base game
    /// (JSON of a BaseGameRecord).
    /// </summary>
    [Serializable]
    public class GameRecord
    {
        public string gi;
        public string pe;
        public long we;
        public long tp;
        public string be;
    }

    /// <summary>
    /// The base game of a round: bet (ten times the shown bet), lb the reel rows, te the win.
    /// </summary>
    [Serializable]
    public class BaseGameRecord
    {
        public int bet;
        public string[] lb;
        public int te;
    }
}
