// TelriVex (game 18) JSON messages that UIGame18Root reads from the room-enter data or sends,
// read and written with JsonUtility: public fields only. They take the shape of the same messages
// of the other slot games (Dragons5Proto, SuperDragonProto), whose server is the same.
using System;

namespace TelriVexProto
{
    /// <summary>The table as the room-enter data carries it (fixRoomPrivate).</summary>
    [Serializable]
    public class TableInfo
    {
        public long gameUniqueId;
        public int logicSeq;
        public int playerState;
        /// <summary>The scene to restore for the player's state (a CommonGame_Show_Scene).</summary>
        public string sceneInfo;
        /// <summary>The last game message of the table, replayed on entering.</summary>
        public string lastSubMessage;
        public float roomType;
        /// <summary>The bet in tenths (25 is 2.5).</summary>
        public int betCnt;
        public int[] betArry;
        public long curTimestamp;
    }

    /// <summary>A spin (sub 1) or a free spin (sub 2); the bet in tenths.</summary>
    [Serializable]
    public class CS_SUBS_GAME_START
    {
        public int iBet;
        public bool bIsAuto;
    }

    /// <summary>A bet change (sub 10): the new bet in tenths.</summary>
    [Serializable]
    public class CS_SUBS_BROAD_CHANGE_BET
    {
        public int bet;
    }

    /// <summary>The count of automatic spins (sub 15); 0 ends auto play.</summary>
    [Serializable]
    public class CS_SUBS_SET_AUTO_TIMES
    {
        public int autoTimes;
    }

    /// <summary>The balance request (sub 17).</summary>
    [Serializable]
    public class CS_SUBS_REFRESH_BALANCE
    {
    }

    [Serializable]
    public class CommonGame_Show_Scene
    {
        public int remaindAutoTimes;
    }

    /// <summary>A room of the room list.</summary>
    [Serializable]
    public class RoomUnit
    {
        public int roomId;
        /// <summary>The nickname of the player in the room; empty when the room is free.</summary>
        public string playerName;
    }
}
