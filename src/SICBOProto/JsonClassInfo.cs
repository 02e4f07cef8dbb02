// The Sicbo game's (game "13") JSON messages, read and written with JsonUtility: public fields
// only. SC_* are the server's messages (the table also sends some of them as requests), CS_* the
// client's. The classes whose fields and types match PRISALIXProto's are PRISALIXProto's.
using System;

namespace SICBOProto
{
    /// <summary>
    /// One bet: the kind, its start (face, sum or packed faces, see OddsType) and the chips.
    /// </summary>
    [Serializable]
    public class oneBet
    {
        public OddsType betType;
        public int betStart;
        public long betCount;
    }

    /// <summary>
    /// A bet placed, sub 1.
    /// </summary>
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public OddsType betType;
        public int betStart;
        public long betCount;
    }

    /// <summary>
    /// A bet placed, broadcast, sub 1.
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public string playerid;
        public oneBet bet;
        public long totalJetton;
        public int logicSeq;
    }

    /// <summary>
    /// The bets confirmed, broadcast, sub 2.
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_CONFIRM
    {
        public string playerid;
        public oneBet[] betConfirm;
        public int logicSeq;
    }

    /// <summary>
    /// The last bet undone, sub 3: the player's whole pending list after the undo.
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_UNDO
    {
        public string playerid;
        public oneBet[] newBetLists;
        public int logicSeq;
    }

    [Serializable] public class SC_SUBS_SEND_BET_CLEAR : PRISALIXProto.SC_SUBS_SEND_BET_CLEAR { }

    /// <summary>
    /// The last round's bets repeated, sub 5: the new pending list, or an error text.
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_SAME_GAME : SC_SUBS_SEND_BET_UNDO
    {
        public string errorMsg;
    }

    /// <summary>The pending bets doubled, sub 6: the new pending list, or an error text.</summary>
    [Serializable] public class SC_SUBS_SEND_BET_2X : SC_SUBS_SEND_SAME_GAME { }

    [Serializable] public class CmpPlayer : PRISALIXProto.CmpPlayer { }

    /// <summary>
    /// A winning bet in a result.
    /// </summary>
    [Serializable]
    public class winBet
    {
        public OddsType betType;
        public long winJetton;
    }

    /// <summary>
    /// The round's result, sub 7: the three dice (1 to 6; 0 while not known) and the player's wins.
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_RESULET
    {
        public CmpPlayer nowPlayer;
        public int[] ball;
        public winBet[] winBet;
        public int logicSeq;
    }

    /// <summary>A round starts, sub 8. waitTime is in milliseconds.</summary>
    [Serializable] public class SC_SUBS_GAME_START : PRISALIXProto.SC_SUBS_GAME_START { }

    /// <summary>
    /// Betting stops, sub 9.
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_STOP_BET
    {
        public GameState4 gameStatus;
        public string gameUniqueId;
        public int logicSeq;
    }

    /// <summary>
    /// The dice are thrown, sub 10.
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_DEALING
    {
        public GameState4 gameStatus;
        public string gameUniqueId;
        public int logicSeq;
    }

    [Serializable] public class oneRoom : PRISALIXProto.oneRoom { }

    /// <summary>The room list, sub 11, with a notice to show (a LocKeys number or a text).</summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public oneRoom[] roomList;
        public string willShowMessage;
    }

    [Serializable] public class SC_SUBS_ROOM_BACKLOBBY : PRISALIXProto.SC_SUBS_ROOM_BACKLOBBY { }

    [Serializable] public class historyBall : PRISALIXProto.historyBall { }

    /// <summary>
    /// The road map: the last sums and their odd/even and big/small grids.
    /// </summary>
    [Serializable]
    public class BigBallList
    {
        public int[] balls;
        public historyBall[] evenLists;
        public historyBall[] bigLists;
    }

    /// <summary>
    /// The road map, sub 13 (the table also sends it, empty, as the request).
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_HISTORY
    {
        public BigBallList bigBallList;
    }

    [Serializable] public class historyBallLists : PRISALIXProto.historyBallLists { }

    /// <summary>The dice of the last rounds, sub 16 (the table also sends it, empty, as the request).</summary>
    [Serializable] public class SC_SUBS_QUERY_BALL_HISTORY : PRISALIXProto.SC_SUBS_QUERY_BALL_LIST { }

    /// <summary>
    /// The request for the player's past rounds, sub 14; the reply is RouletteProto's.
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROW_HISTORY
    {
    }

    [Serializable] public class SC_SUBS_BET_ERROR : PRISALIXProto.SC_SUBS_BET_ERROR { }

    /// <summary>
    /// A player's seat: the pending and confirmed bets and the balance.
    /// </summary>
    [Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        public oneBet[] notSureBetList;
        public oneBet[] confirmBetLists;
        public long jetton;
    }

    /// <summary>
    /// The table's state when the player enters. Times are in milliseconds.
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public string gameUniqueId;
        public GameState4 gameStatus;
        public LeopardType leopardType;
        public int logicSeq;
        public ChairStatus nowPlayer;
        public oneBet[] allConfirmBetLists;
        public int curOpRemainSec;
        public int curOpAllSce;
        public string vedioAddress;
        /// <summary>
        /// Null before the first result.
        /// </summary>
        public SC_SUBS_GAME_RESULET lastResult;
    }

    /// <summary>
    /// The room's private info (ClientProto FixRoomInfo.fixRoomPrivate): stakes, chip buttons,
    /// limits and odds per OddsType, and the table's state.
    /// </summary>
    [Serializable]
    public class PveRoomSICBOInfo
    {
        public int blindMin;
        public int blindMax;
        public int[] blindShow;
        public int[] blindMinLists;
        public int[] blindMaxLists;
        public float[] odds;
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    [Serializable] public class GameHistory : PRISALIXProto.GameHistory { }
}
