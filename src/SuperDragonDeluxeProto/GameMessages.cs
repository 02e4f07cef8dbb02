// Super Dragon Deluxe (game 20) JSON messages, read with JsonUtility: public fields only. The SC_*
// classes arrive in a game message's privatedata and are handed on by LobbyManager in a
// SuperDragonDeluxeEvent (the room list in a RoomListEvent). They carry the fields UIGame20Root and
// UIRoomSDDeluxePage read, in the shape of Super Dragon's messages (SuperDragonProto): the two
// games share the hold, bet and auto model.
using System;

namespace SuperDragonDeluxeProto
{
    /// <summary>Spin result, sub 1.</summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public SymbolList[] iLineBolck;
        public int[] winPayLineInfo;
        public int winType;
        public long iTotalWinScore;
        public long curJetton;
        public int iBet;
        public int autoTimes;
        public long periode;
        public int timestamp;
        public int logicSeq;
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
    }

    /// <summary>Balance, sub 18.</summary>
    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public long allPacketJetton;
    }

    /// <summary>Reels held, sub 19.</summary>
    [Serializable]
    public class SC_SUBS_HOLD_REEL
    {
        public int[] haveHoldReel;
        public int logicSeq;
    }

    /// <summary>Room list, sub 7.</summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public int roomType;
        public int[] roomTypeList;
        public RoomUnit[] roomList;
        public string willShowMessage;
        public long showJetton;
    }

    /// <summary>
    /// The payout of one win type (type indexes the odds texts).
    /// </summary>
    [Serializable]
    public class GameOddsUnit
    {
        public int type;
        public int odds;
    }
}
