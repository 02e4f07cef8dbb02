// Super Dragon (game 19) JSON messages, read and written with JsonUtility: public fields only.
// CS_* are sent by UIGame19Root, SC_* arrive in a game message's privatedata and are handed on by
// LobbyManager in a SuperDragonEvent2 (the room list in a RoomListPacket). Super Dragon Deluxe,
// TelriVex and Five Dragons take over the messages of the same shape.
using System;

namespace SuperDragonProto
{
    /// <summary>
    /// Spin request, sub 1. iBet is ten times the shown bet.
    /// </summary>
    [Serializable]
    public class CS_SUBS_GAME_START
    {
        public int iBet;
        public bool bIsAuto;
    }

    /// <summary>
    /// One reel of the result: its symbol numbers from top to bottom.
    /// </summary>
    [Serializable]
    public class SymbolList
    {
        public int[] Symbol;
    }

    /// <summary>
    /// Spin result, sub 1.
    /// </summary>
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

    /// <summary>
    /// Hold a reel while it spins, sub 19.
    /// </summary>
    [Serializable]
    public class CS_SUBS_HOLD_REEL
    {
        public int reel;
    }

    [Serializable]
    public class SC_SUBS_HOLD_REEL
    {
        public int[] haveHoldReel;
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
    /// Balance refresh, sub 18: sent empty as the request, the reply carries the balance.
    /// </summary>
    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public long allPacketJetton;
    }

    /// <summary>A player leaves or is sent out, sub 8. A jetton at or below -999999999 carries no balance.</summary>
    [Serializable] public class SC_SUBS_LEAVE : Dragons5Proto.SC_SUBS_LEAVE { }

    /// <summary>
    /// The payout of one win type (type indexes the rule page's odds texts).
    /// </summary>
    [Serializable]
    public class GameOddsUnit
    {
        public int type;
        public int odds;
    }

    /// <summary>
    /// The table as the room-enter reply carries it (roomInfo.fixRoomPrivate), for a fresh start
    /// or a reconnect.
    /// </summary>
    [Serializable]
    public class TableInfo<TOdds>
    {
        public long gameUniqueId;
        public int logicSeq;
        public int playerState;
        public string sceneInfo;
        public string lastSubMessage;
        public float roomType;
        public int betCnt;
        public int[] betArry;
        public long curTimestamp;
        public TOdds[] gameOddsList;
        public int[] haveHoldReelList;
    }

    [Serializable] public class TableInfo : TableInfo<GameOddsUnit> { }

    /// <summary>TableInfo.sceneInfo while the spin result is shown.</summary>
    [Serializable] public class CommonGame_Show_Scene : Dragons5Proto.CommonGame_Show_Scene { }

    /// <summary>A room of the room list: playerName is the seated player, empty when the seat is free.</summary>
    [Serializable] public class RoomUnit : Dragons5Proto.RoomUnit { }

    /// <summary>
    /// Room list, sub 7.
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST<TRoom>
    {
        public int roomType;
        public int[] roomTypeList;
        public TRoom[] roomList;
        public string willShowMessage;
        public long showJetton;
    }

    [Serializable] public class SC_SUBS_QUERY_ROOMLIST : SC_SUBS_QUERY_ROOMLIST<RoomUnit> { }
}
