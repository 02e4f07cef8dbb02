// Super Dragon Deluxe (game 20) table and requests, read and written with JsonUtility: public
// fields only. TableInfo comes in the room-enter reply (roomInfo.fixRoomPrivate); the CS_* are sent
// by UIGame20Root as a game message's body. The shapes are Super Dragon's (SuperDragonProto): the
// two games share the hold, bet and auto model.
using System;

namespace SuperDragonDeluxeProto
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
    /// One reel of the result: its symbol numbers from top to bottom (0 none, 1 blue, 2 gray,
    /// 3 red, 4 gold).
    /// </summary>
    [Serializable]
    public class SymbolList
    {
        public int[] Symbol;
    }

    /// <summary>
    /// Hold a reel while it spins, sub 19.
    /// </summary>
    [Serializable]
    public class CS_SUBS_HOLD_REEL
    {
        public int reel;
    }

    /// <summary>
    /// Bet change, sub 10. The bet is ten times the shown bet.
    /// </summary>
    [Serializable]
    public class CS_SUBS_BROAD_CHANGE_BET
    {
        public int bet;
    }

    /// <summary>
    /// Auto-play count, sub 15.
    /// </summary>
    [Serializable]
    public class CS_SUBS_SET_AUTO_TIMES
    {
        public int autoTimes;
    }

    /// <summary>
    /// The table as the room-enter reply carries it, for a fresh start or a reconnect.
    /// </summary>
    [Serializable]
    public class TableInfo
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
        public GameOddsUnit[] gameOddsList;
        public int[] haveHoldReelList;
    }

    /// <summary>
    /// TableInfo.sceneInfo while the spin result is shown.
    /// </summary>
    [Serializable]
    public class CommonGame_Show_Scene
    {
        public int remaindAutoTimes;
    }

    /// <summary>
    /// One room of the room list: playerName is the seated player, empty when the seat is free.
    /// </summary>
    [Serializable]
    public class RoomUnit
    {
        public int roomId;
        public string playerName;
        public bool bIsCanPlay;
    }
}
