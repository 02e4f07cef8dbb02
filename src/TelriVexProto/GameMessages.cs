// TelriVex (game 18) JSON messages, read with JsonUtility: public fields only. The SC_* classes
// arrive in a game message's privatedata and are handed on by LobbyManager in a TelriVexEvent (the
// room list in a TelriVexRoomListEvent). Each carries the fields the game's screen (UIGame18Root)
// and room page (UIRoomTelriVexPage) read, in the shape of the other slot games' messages.
using System;

namespace TelriVexProto
{
    /// <summary>Spin result, sub 1.</summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public long curJetton;
        public int timestamp;
        /// <summary>The bet in tenths (25 is 2.5).</summary>
        public int iBet;
        public winPayLine[] winPayLineInfo;
        public long iTotalWinScore;
        /// <summary>The spin won the free game.</summary>
        public bool bHaveSmallGame;
        public int autoTimes;
        public long periode;
    }

    /// <summary>Free-game spin, sub 2.</summary>
    [Serializable]
    public class SC_SUBS_GAME_SMALLGAME_START
    {
        public int logicSeq;
        public long curJetton;
        public int timestamp;
        public int curUseFreeTimes;
        public int curTotalFreeTimes;
        public winPayLine[] winPayLineInfo;
        public long iTotalWinScore;
    }

    /// <summary>A player leaves or is sent out, sub 8.</summary>
    [Serializable]
    public class SC_SUBS_LEAVE
    {
        public bool result;
        public string levelPlayerId;
        public long jetton;
        public string reason;
        public bool bMustOut;
    }

    /// <summary>Bet change, sub 10.</summary>
    [Serializable]
    public class SC_SUBS_BROAD_CHANGE_BET
    {
        public int bet;
        public int logicSeq;
    }

    /// <summary>Auto-play count, sub 15.</summary>
    [Serializable]
    public class SC_SUBS_SET_AUTO_TIMES
    {
        public int autoTimes;
        public int logicSeq;
    }

    /// <summary>Balance, sub 17.</summary>
    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public long allPacketJetton;
    }

    /// <summary>Room list, sub 7.</summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public int roomType;
        public RoomUnit[] roomList;
        public string willShowMessage;
        public long showJetton;
    }
}
