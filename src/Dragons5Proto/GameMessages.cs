// Five Dragons (game 17) JSON messages that JsonClassInfo.cs lacks, read and written with
// JsonUtility: public fields only. CS_* are sent by UIGame17Root, SC_* arrive in a game message's
// privatedata and are handed on by LobbyManager in a Dragons5Event. Each class carries the fields
// the code reads or sets.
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

    /// <summary>
    /// Auto-play count, sub 15.
    /// </summary>
    [Serializable]
    public class CS_SUBS_SET_AUTO_TIMES
    {
        public int autoTimes;
    }

    [Serializable]
    public class SC_SUBS_SET_AUTO_TIMES
    {
        public int autoTimes;
        public int logicSeq;
    }

    /// <summary>
    /// Bet change, sub 10. The bet is ten times the shown bet.
    /// </summary>
    [Serializable]
    public class CS_SUBS_BROAD_CHANGE_BET
    {
        public int bet;
    }

    [Serializable]
    public class SC_SUBS_BROAD_CHANGE_BET
    {
        public int bet;
        public int logicSeq;
    }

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

    /// <summary>
    /// Balance refresh, sub 18: sent empty as the request, the reply carries the balance.
    /// </summary>
    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public long allPacketJetton;
    }
}
