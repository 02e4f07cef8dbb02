
/*
 * Declares the JSON shapes for a draw game. SC_SUBS_GAME_START, SC_SUBS_GAME_STOP_BET and
 * SC_SUBS_GAME_DEALING each carry gameStatus, gameUniqueId, a waitTime in milliseconds and
 * logicSeq. A bet is one oneBet (betType, betStart, betCount). The client sends a single bet, and
 * the server broadcasts it, while the confirm, undo, x2 and repeat messages carry whole lists. The
 * result lists winBet entries, which add winJetton to the oneBet fields. SC_SUBS_GAME_STATUS gives
 * the full current state including lastResult, and PveRoomPRISALIXInfo nests it with limits and
 * odds. History rows carry a historyUniqueId that the detail request sends back.
 */
namespace PRISALIXProto
{
    /// <summary>
    /// 游戏开始摇奖
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_START
    {
        public GameState3 gameStatus;  //当前游戏状态
        public string gameUniqueId;   //桌子ID
        /// <summary>
        /// For example, a waitTime of 5000 means five seconds left before the start.
        /// </summary>
        public int waitTime;     //开始倒计时 剩余毫秒
        public string vedioAddress;
        public int logicSeq;
    }

    /// <summary>
    /// 游戏结束投注
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_STOP_BET
    {
        public GameState3 gameStatus;  //当前游戏状态
        public string gameUniqueId;   //桌子ID
        public int waitTime;     //停止倒计时 剩余毫秒
        public int logicSeq;
    }

    /// <summary>
    /// 游戏开奖
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_DEALING
    {
        public GameState3 gameStatus;  //当前游戏状态
        public string gameUniqueId;   //桌子ID
        public int waitTime;     //派彩状态 剩余毫秒
        public int logicSeq;
    }

    /// <summary>
    /// 投注
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_SEND_BET
    {
        /// <summary>
        /// Same three fields as oneBet. The broadcast SC_SUBS_SEND_BET returns the bet as a oneBet
        /// with the bettor's playerid and updated totalJetton.
        /// </summary>
        public BetOddsType betType;
        public int betStart;   //起始分布
        public long betCount;   //下注筹码数字
    }
    /// <summary>
    /// 投注广播
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SEND_BET
    {
        public string playerid;
        public oneBet bet;
        public long totalJetton;  //总分
        public int logicSeq;
    }

    /// <summary>
    /// 确认后的广播
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SEND_BET_CONFIRM
    {
        public string playerid;
        /// <summary>
        /// An array, unlike the single bet in SC_SUBS_SEND_BET. ChairStatus keeps confirmed bets
        /// apart from notSureBetList.
        /// </summary>
        public oneBet[] betConfirm;
        public int logicSeq;
    }

    /// <summary>
    /// undo后的广播
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SEND_BET_UNDO
    {
        public string playerid;
        /// <summary>
        /// Undo, x2 and repeat-last each carry a whole newBetLists array rather than one changed
        /// bet.
        /// </summary>
        public oneBet[] newBetLists;
        public int logicSeq;
    }

    /// <summary>
    /// x2后的广播
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SEND_BET_2X
    {
        public string playerid;
        public oneBet[] newBetLists;
        /// <summary>
        /// Only the x2 and repeat-last broadcasts have errorMsg; bet errors otherwise come as
        /// SC_SUBS_BET_ERROR.
        /// </summary>
        public string errorMsg;
        public int logicSeq;
    }

    /// <summary>
    /// clear后的广播
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SEND_BET_CLEAR
    {
        /// <summary>
        /// Carries no bet list at all, only who cleared and logicSeq.
        /// </summary>
        public string playerid;
        public int logicSeq;
    }


    /// <summary>
    /// 重复上局投注
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SEND_SAME_GAME
    {
        public string playerid;
        public oneBet[] newBetLists;
        public string errorMsg;
        public int logicSeq;
    }


    /// <summary>
    /// 玩家结算数据
    /// </summary>
    [System.Serializable]
    public class CmpPlayer
    {
        public string playerid;
        public string nickName;
        public long bet;  //本局下注
        public long confirmBet;
        public long winLose;  //本局输赢
        public long totalJetton;
    }

    /// <summary>
    /// 赢的注
    /// </summary>
    [System.Serializable]
    public class winBet
    {
        /// <summary>
        /// Repeats the oneBet fields and adds winJetton, so a winning entry can be matched to the
        /// bet it came from by betType and betStart.
        /// </summary>
        public BetOddsType betType;
        public int betStart;   //起始分布
        public long betCount;   //下注筹码数字
        public long winJetton;
    }
    /// <summary>
    /// 游戏结果
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_RESULET
    {
        public CmpPlayer nowPlayer;  //当前玩家的数据
        public int[] ball;  //开奖数字
        public winBet[] winBet;
        public int waitTime;
        public int logicSeq;
    }

    /// <summary>
    /// PVE房间信息
    /// </summary>
    [System.Serializable]
    public class PveRoomPRISALIXInfo
    {
        public long blindMin;
        public long blindMax;

        public long[] blindShow;  //投注按钮
        public long[] blindMinLists;
        public long[] blindMaxLists;

        /// <summary>
        /// Floats here, unlike the int odds elsewhere and the string odds of HistoryBet.
        /// </summary>
        public float[] odds;  //各个Odds
        /// <summary>
        /// The same SC_SUBS_GAME_STATUS that is sent on its own, nested here beside the room
        /// limits.
        /// </summary>
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    /// <summary>
    /// 用户状态信息
    /// </summary>
    [System.Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        public oneBet[] notSureBetList;
        public oneBet[] confirmBetLists;
        public long jetton;
    }
    /// <summary>
    /// 游戏状态
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public string gameUniqueId;   //桌子ID
        public GameState3 gameStatus;  //当前游戏状态
        public int logicSeq;
        public ChairStatus nowPlayer;  //当前玩家的数据
        public oneBet[] allConfirmBetLists;
        public int curOpRemainSec;  //当前操作剩余时间
        public int curOpAllSce;  //当前操作总时间
        public string vedioAddress;  //摇奖视频地址
        /// <summary>
        /// Nests a whole SC_SUBS_GAME_RESULET, so the status message also carries the previous
        /// ball, winBet and nowPlayer data.
        /// </summary>
        public SC_SUBS_GAME_RESULET lastResult;
    }

    /// <summary>
    /// 历史记录号码
    /// </summary>
    [System.Serializable]
    public class historyBallLists
    {
        /// <summary>
        /// periode is an int in this game's history types, stored beside the RoomTypeCode and the
        /// drawn balls.
        /// </summary>
        public int periode;
        public RoomTypeCode roomType;
        public int[] ball;
    }

    /// <summary>
    /// 历史记录号码
    /// </summary>
    [System.Serializable]
    public class historyBall
    {
        /// <summary>
        /// One drawn number with the column and row it occupies.
        /// </summary>
        public int ball;   // 数字
        public int column;  //column
        public int row;  //row
    }

    /// <summary>
    /// 协议用
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_QUERY_BALL_LIST
    {
        /// <summary>
        /// Has no fields, so serializing it yields an empty JSON object; the message type alone
        /// makes the request.
        /// </summary>
        public CS_SUBS_QUERY_BALL_LIST() { }
    }

    [System.Serializable]
    public class SC_SUBS_QUERY_BALL_LIST
    {
        public historyBallLists[] his;
    }

    /// <summary>
    /// 房间信息
    /// </summary>
    [System.Serializable]
    public class oneRoom
    {
        public int roomType;
        public int roomId;   //房间号数字
        public long blindMin;  //Min
        public long blindMax;  //Max
        public int playerCount;   //当前玩家总数
        public int[] balls;
    }

    /// <summary>
    /// 房间列表
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public oneRoom[] roomList;
        public string willShowMessage;
    }

    [System.Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public string levelPlayerId;      //离开者ID
        public long jetton;          //当前金额
        public string reason;               //退出原因
    }

    /// <summary>
    /// 单个投注
    /// </summary>
    [System.Serializable]
    public class oneBet
    {
        public BetOddsType betType;
        public int betStart;   //起始分布
        public long betCount;   //下注筹码数字
    }
    /// <summary>
    /// 单个历史记录
    /// </summary>
    [System.Serializable]
    public class HistoryBet
    {
        public long time;
        public int win;
        public long winTime;
        public string odds;
        public oneBet bet;
    }

    /// <summary>
    /// 历史记录单条
    /// </summary>
    [System.Serializable]
    public class GameHistory
    {
        public int periode;
        public string type;
        public RoomTypeCode roomType;
        public long amount;
        public int[] ball;  //开奖号码
        public long finalJetton;  //最终金额
        /// <summary>
        /// The same id is sent in CS_SUBS_QUERY_HISTORY_Detail and also appears on OneDetailBet.
        /// </summary>
        public int historyUniqueId;  //历史记录的ID号 查询历史记录需要
    }


    /// <summary>
    /// 请求详情历史记录
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_QUERY_HISTORY_Detail
    {
        public int historyUniqueId;  //历史记录的ID号
    }

    [System.Serializable]
    public class OneDetailBet
    {
        public int periode;
        public int historyUniqueId;  //历史记录的ID号
        public string type;
        public int[] ball;  //开奖号码
        public HistoryBet[] betLists;
    }

    [System.Serializable]
    public class SaveHisDetail
    {
        /// <summary>
        /// Wraps the detail list in an object field, so the collection serializes as one JSON
        /// object.
        /// </summary>
        public OneDetailBet[] hisLists;
    }
    /// <summary>
    /// 详情历史记录
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_HISTORY_Detail
    {
        public int periode;
        public string type;
        public int[] ball;  //开奖号码
        public HistoryBet[] betLists;
    }


    /// <summary>
    /// 请求历史记录
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_ROW_HISTORY
    {
        public GameHistory[] his;  //所有GameHistory
    }

    /// <summary>
    /// 投注错误
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_BET_ERROR
    {
        public string errorMsg;
        public int logicSeq;
    }
}
