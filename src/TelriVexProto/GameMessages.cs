// TelriVex (game 18) JSON messages, read with JsonUtility: public fields only. The SC_* classes
// arrive in a game message's privatedata and are handed on by LobbyManager in a TelriVexEvent (the
// room list in a TelriVexRoomListEvent); TableInfo comes in the room-enter data, the CS_* are sent by
// UIGame18Root. The messages of the same shape are Super Dragon's or Five Dragons'.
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

    [Serializable] public class SC_SUBS_LEAVE : Dragons5Proto.SC_SUBS_LEAVE { }
    [Serializable] public class SC_SUBS_BROAD_CHANGE_BET : SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET { }
    [Serializable] public class SC_SUBS_SET_AUTO_TIMES : SuperDragonProto.SC_SUBS_SET_AUTO_TIMES { }
    /// <summary>Balance, sub 17.</summary>
    [Serializable] public class SC_SUBS_REFRESH_BALANCE : SuperDragonProto.SC_SUBS_REFRESH_BALANCE { }
    [Serializable] public class SC_SUBS_QUERY_ROOMLIST : SuperDragonProto.SC_SUBS_QUERY_ROOMLIST<RoomUnit> { }
    [Serializable] public class RoomUnit : Dragons5Proto.RoomUnit { }

    /// <summary>The table as the room-enter data carries it (fixRoomPrivate); the bet in tenths (25 is 2.5).</summary>
    [Serializable] public class TableInfo : SuperDragonProto.TableInfo { }
    [Serializable] public class CommonGame_Show_Scene : Dragons5Proto.CommonGame_Show_Scene { }
    /// <summary>A spin (sub 1) or a free spin (sub 2); the bet in tenths.</summary>
    [Serializable] public class CS_SUBS_GAME_START : SuperDragonProto.CS_SUBS_GAME_START { }
    [Serializable] public class CS_SUBS_BROAD_CHANGE_BET : SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET { }
    /// <summary>The count of automatic spins (sub 15); 0 ends auto play.</summary>
    [Serializable] public class CS_SUBS_SET_AUTO_TIMES : SuperDragonProto.CS_SUBS_SET_AUTO_TIMES { }

    /// <summary>The balance request (sub 17).</summary>
    [Serializable] public class CS_SUBS_REFRESH_BALANCE { }
}
