// Five Dragons (game 17) JSON messages that JsonClassInfo.cs lacks, read and written with
// JsonUtility: public fields only. CS_* are sent by UIGame17Root, SC_* arrive in a game message's
// privatedata and are handed on by LobbyManager in a Dragons5Event. The bet, auto and balance
// messages are Super Dragon's (SuperDragonProto).
using System;

namespace Dragons5Proto
{
    /// <summary>
    /// One row of the reels: the row index and its symbol names, reel by reel.
    /// </summary>
    [Serializable]
    public class SymbolList
    {
        public int row;
        public string[] Symbol;
    }

    [Serializable] public class CS_SUBS_SET_AUTO_TIMES : SuperDragonProto.CS_SUBS_SET_AUTO_TIMES { }
    [Serializable] public class SC_SUBS_SET_AUTO_TIMES : SuperDragonProto.SC_SUBS_SET_AUTO_TIMES { }
    [Serializable] public class CS_SUBS_BROAD_CHANGE_BET : SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET { }
    [Serializable] public class SC_SUBS_BROAD_CHANGE_BET : SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET { }
    [Serializable] public class SC_SUBS_REFRESH_BALANCE : SuperDragonProto.SC_SUBS_REFRESH_BALANCE { }

    /// <summary>
    /// Gamble round opened, sub 12.
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAMBLE_SELECT_START
    {
        public long GambleAmount;
        public int[] cardHistory;
        public int logicSeq;
    }

    /// <summary>
    /// Gamble card choice, sub 13 (the suit as a GambleCardSuit number).
    /// </summary>
    [Serializable]
    public class CS_SUBS_GAMBLE_SELECT
    {
        public int selectNextCardSuit;
    }

    [Serializable]
    public class SC_SUBS_GAMBLE_SELECT
    {
        public int[] cardHistory;
        public int selectNextCardSuit;
        public int cardValue;
        public long GambleAmount;
        public int logicSeq;
    }
}
