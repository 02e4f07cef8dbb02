// The lobby server's JSON messages (namespace ClientProto), read and written with JsonUtility:
// public fields only. CS_* are client requests (the sender sets cmd, the wire number), SC_* the
// server's replies. Each class carries the fields the code reads or sets.
// This file: room lists, entering and leaving rooms, seats.
using System;

namespace ClientProto
{
    /// <summary>
    /// Room list of one room type of a game, cmd 28.
    /// </summary>
    [Serializable] public class CS_CMD_QUERY_ROOMLIST : Request<CS_CMD_QUERY_ROOMLIST_body> { }

    [Serializable]
    public class CS_CMD_QUERY_ROOMLIST_body
    {
        public string gameid;
        public int roomtype;
    }

    [Serializable] public class SC_CMD_QUERY_ROOMLIST : Reply<SC_CMD_QUERY_ROOMLIST_body> { }

    [Serializable]
    public class SC_CMD_QUERY_ROOMLIST_body
    {
        public string gameid;
        /// <summary>
        /// The room type listed; the hall shows tab roomType - 2.
        /// </summary>
        public int roomType;
        public RoomList roomList = new RoomList();
        public RoomPlayerCount playerCount = new RoomPlayerCount();
        public bool haveJackpot;
        public long jackpotCoin;
        public string jackpotName;
        /// <summary>
        /// The player's balance outside the game.
        /// </summary>
        public long allCoin;
        /// <summary>
        /// A notice to show: a number is a LocKeys key, other text is shown as it is.
        /// </summary>
        public string willShowMessage;
    }

    /// <summary>
    /// The rooms of a room list. Room ids are given as text lists like "1-20,25" (a range or one id per
    /// comma-separated item).
    /// </summary>
    [Serializable]
    public class RoomList
    {
        /// <summary>
        /// All rooms.
        /// </summary>
        public string roomId;
        /// <summary>
        /// Rooms marked fast.
        /// </summary>
        public string fastRoom;
        /// <summary>
        /// Entry i lists the rooms of seat tier i.
        /// </summary>
        public string[] maxMemberRoomId;
        public roomMinMax[] minMax;
        public roomBlind[] blind;
    }

    /// <summary>
    /// Minimum and maximum take-in coin of the rooms listed in room.
    /// </summary>
    [Serializable]
    public class roomMinMax
    {
        public string room;
        public long min;
        public long max;
    }

    /// <summary>
    /// Small and big blind of the rooms listed in room.
    /// </summary>
    [Serializable]
    public class roomBlind
    {
        public string room;
        public int small;
        public int big;
    }

    /// <summary>
    /// Player counts of consecutive rooms: count is a comma-separated list whose first entry is room startRoomId (an empty entry means 0).
    /// </summary>
    [Serializable]
    public class RoomPlayerCount
    {
        public string startRoomId;
        public string count;
    }

    /// <summary>
    /// Player counts of one room type, cmd 56.
    /// </summary>
    [Serializable] public class CS_CMD_QUERY_ROOM_PLAYER_COUNT : Request<CS_CMD_QUERY_ROOM_PLAYER_COUNT_body> { }

    [Serializable]
    public class CS_CMD_QUERY_ROOM_PLAYER_COUNT_body
    {
        public string gameid;
        public int roomtype;
    }

    [Serializable] public class SC_CMD_QUERY_ROOM_PLAYER_COUNT : Reply<SC_CMD_QUERY_ROOM_PLAYER_COUNT_body> { }

    [Serializable]
    public class SC_CMD_QUERY_ROOM_PLAYER_COUNT_body
    {
        public RoomPlayerCount roomList = new RoomPlayerCount();
        public long jackpotCoin;
        public string jackpotName;
    }

    /// <summary>
    /// Enter a room, cmd 31.
    /// </summary>
    [Serializable] public class CS_CMD_ROOM_ENTER : Request<CS_CMD_ROOM_ENTER_body> { }

    [Serializable]
    public class CS_CMD_ROOM_ENTER_body
    {
        public string gameid;
        public string roomid;
        /// <summary>
        /// Coin taken to the table; -1 when none is chosen.
        /// </summary>
        public long takeInJetton;
    }

    [Serializable] public class SC_CMD_ROOM_ENTER : Reply<SC_CMD_ROOM_ENTER_body> { }

    /// <summary>
    /// The room entered; LobbyManager keeps it (GetRoomEnterBody) for the game screens.
    /// </summary>
    [Serializable]
    public class SC_CMD_ROOM_ENTER_body
    {
        public bool result;
        public string errmsg;
        public string gameid;
        public string roomid;
        public FixRoomInfo roomInfo = new FixRoomInfo();
        /// <summary>
        /// The players seated in the room.
        /// </summary>
        public RoomMember[] memberlist;
        /// <summary>
        /// True when the player comes back to a table he sat at.
        /// </summary>
        public bool isReconnect;
        public bool isCountDownStart;
    }

    /// <summary>
    /// A room.
    /// </summary>
    [Serializable]
    public class FixRoomInfo
    {
        public string roomId;
        public int roomtype;
        /// <summary>
        /// Number of seats.
        /// </summary>
        public int maxmember;
        /// <summary>
        /// The game's own room settings as JSON, read into a class of the game's proto.
        /// </summary>
        public string fixRoomPrivate;
    }

    /// <summary>
    /// Jackpot payout multipliers of a Texas poker room, shown on the jackpot page, and the three jackpot buy tiers.
    /// </summary>
    [Serializable]
    public class FixRoomTexasInfo
    {
        public int buyjackpot1;
        public int buyjackpot2;
        public int buyjackpot3;
        public int royalFlushTimes;
        public int straightFlushTimes;
        public int fourKindTimes;
        public int fullHouseTimes;
    }

    /// <summary>
    /// A seated player.
    /// </summary>
    [Serializable]
    public class RoomMember
    {
        public string id;
        public string name;
        public string icon;
        /// <summary>
        /// Seat index.
        /// </summary>
        public int chair;
        /// <summary>
        /// Coin on the table.
        /// </summary>
        public long jetton;
        public string ip;
        public bool bReady;
    }

    /// <summary>
    /// Leave the room for the lobby, cmd 32.
    /// </summary>
    [Serializable]
    public class CS_CMD_ROOM_BACKLOBBY
    {
        public int cmd;
    }

    [Serializable] public class SC_CMD_ROOM_BACKLOBBY : Reply<SC_CMD_ROOM_BACKLOBBY_body> { }

    [Serializable]
    public class SC_CMD_ROOM_BACKLOBBY_body
    {
        public bool result;
        /// <summary>
        /// The balance after leaving; -999999999 or less means none is sent.
        /// </summary>
        public long jetton;
        /// <summary>
        /// Why the player was sent back, turned into a text by GameManager.
        /// </summary>
        public string reason;
    }

    /// <summary>
    /// Stand up from the seat, cmd 30.
    /// </summary>
    [Serializable]
    public class CS_CMD_ROOM_STANDUP
    {
        public int cmd;
    }

    /// <summary>
    /// A player sat down.
    /// </summary>
    [Serializable] public class SC_CMD_ROOM_SITDOWN : Reply<SC_CMD_ROOM_SITDOWN_body> { }

    [Serializable]
    public class SC_CMD_ROOM_SITDOWN_body
    {
        public bool result;
        public int chair;
        public RoomMember member = new RoomMember();
        public int logicSeq;
    }

    /// <summary>
    /// A player stood up.
    /// </summary>
    [Serializable] public class SC_CMD_ROOM_STANDUP : Reply<SC_CMD_ROOM_STANDUP_body> { }

    [Serializable]
    public class SC_CMD_ROOM_STANDUP_body
    {
        public bool result;
        public int chair;
        public bool isSpectator;
        /// <summary>
        /// Numeric text; above 0 the player's own stand-up shows it as a tip.
        /// </summary>
        public string reason;
        public int logicSeq;
    }

    /// <summary>
    /// Start (or cancel) of the countdown before a round.
    /// </summary>
    [Serializable] public class SC_CMD_ROOM_COUNTDOWN : Reply<SC_CMD_ROOM_COUNTDOWN_body> { }

    [Serializable]
    public class SC_CMD_ROOM_COUNTDOWN_body
    {
        public bool isCancel;
        public int time;
        public int logicSeq;
    }

    /// <summary>
    /// Sit down at any free seat, cmd 45.
    /// </summary>
    [Serializable] public class CS_CMD_AUTO_SITDOWN : Request<CS_CMD_AUTO_SITDOWN_body> { }

    [Serializable]
    public class CS_CMD_AUTO_SITDOWN_body
    {
        public string gameid;
        public int roomType;
        public int playerCount;
        public int isFast;
    }

    [Serializable] public class SC_CMD_AUTO_SITDOWN : Reply<SC_CMD_AUTO_SITDOWN_body> { }

    [Serializable]
    public class SC_CMD_AUTO_SITDOWN_body
    {
        public bool result;
        /// <summary>
        /// Shown as a tip when result is false.
        /// </summary>
        public string reason;
    }

    /// <summary>
    /// Quick-seat settings of a game, cmd 57.
    /// </summary>
    [Serializable] public class CS_CMD_QUICKSEAT_INFO : Request<CS_CMD_QUICKSEAT_INFO_body> { }

    [Serializable]
    public class CS_CMD_QUICKSEAT_INFO_body
    {
        public string gameid;
    }

    [Serializable] public class SC_CMD_QUICKSEAT_INFO : Reply<SC_CMD_QUICKSEAT_INFO_body> { }

    /// <summary>
    /// Kept by LobbyManager (QuickSeatInfo); no field of it is read.
    /// </summary>
    [Serializable]
    public class SC_CMD_QUICKSEAT_INFO_body
    {
    }
}
