/*
 * Defines the serializable JSON shapes for Dragons5 messages and history records. The types have
 * public fields and no behavior. Types marked C-S go from client to server, and S-C types go the
 * other way. The spin and small-game replies nest PayLineData arrays, the room list nests RoomUnit
 * and RoomTyJackPot, and TableInfo carries the table state with its scene kept as a string. The
 * second namespace block holds per-round records whose fields map older short keys through
 * FormerlySerializedAs, and the history detail pair wraps a cmd number around a body ending in a
 * GameRecord.
 */
using UnityEngine.Serialization;

namespace Dragons5Proto
{
    /// <summary>
    /// 每条连线结果数据
    /// </summary>
    [System.Serializable]
    public class PayLineData
    {
        /// <summary>
        /// Instances arrive in the winPayLineInfo arrays of SC_SUBS_GAME_START and
        /// SC_SUBS_GAME_SMALLGAME_START.
        /// </summary>
        public int iLineNum;     //每条赢钱的线路Index
        public string WinSymbol; //赢钱用的线路
        /// <summary>
        /// A long, like the iTotalWinScore of the replies holding these entries, so a single line's
        /// win is not held to int range.
        /// </summary>
        public long winScore;    //赢得钱
        public int WildCnt;
        public int SelectMultiplier;
    }
    /// <summary>
    /// C-S 基础消息
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_GAME_START
    {
        /// <summary>
        /// The reply SC_SUBS_GAME_START carries iBet and iLineCnt back alongside the spin result.
        /// </summary>
        public int LineCount;
        public int iBet;
        public bool bIsAuto;
    }

    /// <summary>
    /// S-C 基础消息
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_START
    {
        /// <summary>
        /// iLineBolck and winPayLineInfo have the same types in SC_SUBS_GAME_SMALLGAME_START, so
        /// code reading a base spin and a small-game spin can share handling of both.
        /// </summary>
        public SymbolList[] iLineBolck;       //图标数组
        public PayLineData[] winPayLineInfo;  //每条赢钱的线路
        public long iTotalWinScore;             //赢得总钱数
        public bool bHaveJackPot;             //是否触发JackPot
        public bool bHaveSmallGame;           //是否触发SmallGame
        /// <summary>
        /// The Grand, Major, Minor and Mini amounts recur as longs in the pool update, the
        /// small-game messages and TableInfo. The room list splits them, with Grand and Major on
        /// SC_SUBS_QUERY_ROOMLIST and Minor and Mini on each RoomUnit.
        /// </summary>
        public long GrandScore;                 //当前多少 JackPot 金额
        public long MajorScore;
        public long MinorScore;
        public long MiniScore;
        public int logicSeq;                  //消息Seq
        /// <summary>
        /// An int here, while TableInfo.curTimestamp is a long.
        /// </summary>
        public int timestamp;                //时间戳
        public int autoTimes;
        public int iBet;
        public int iLineCnt;
        /// <summary>
        /// A long here and in the history detail request and reply, while GameRecord stores Periode
        /// as a string.
        /// </summary>
        public long periode;
        public bool bOpenGamble;
        public long curJetton;
    }

    /// <summary>
    /// S-C 基础消息
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_START_JACKPOT
    {          
        public int[] showDragonSeq;  // 15->25 显示的龙的个数 
        public int logicSeq;                  //消息Seq
    }

    /// <summary>
    /// S-C 基础消息
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_UPDATE_JACKPOT_POOL
    {
        /// <summary>
        /// Holds only the four pool amounts and logicSeq, so it changes the jackpot figures without
        /// carrying any spin result.
        /// </summary>
        public long GrandScore;                 //当前多少 JackPot 金额
        public long MajorScore;
        public long MinorScore;
        public long MiniScore;
        public int logicSeq;                  //消息Seq
    }

    /// <summary>
    /// C-S Jackpot 翻牌
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
    {
        /// <summary>
        /// The reply SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON repeats dragonSeqIndex, posX and posY
        /// next to the outcome of the turn.
        /// </summary>
        public int dragonSeqIndex;
        public int posX;
        public int posY;
    }

    /// <summary>
    /// S-C Jackpot 翻牌
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
    {
        public bool bAward;
        public int dragonSeqIndex;
        public int posX;
        public int posY;
        public int dragon;
        public int JackPotDragon;
        public long jackPotScore;
        public int logicSeq;                  //消息Seq
        public long totalWin;  //这次jackPot总获取
        /// <summary>
        /// bOpenGamble and curJetton also end SC_SUBS_GAME_START and SC_SUBS_GAME_SMALLGAME_START,
        /// so every result reply of the base, small and jackpot games reports both.
        /// </summary>
        public bool bOpenGamble;
        public long curJetton;
    }

    /// <summary>
    /// C-S FreeGame
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON
    {
        public string SelectWildName;
    };

    /// <summary>
    /// S-C FreeGame
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON
    {
        public string SelectWildName;
        public int PayLineNum;
        public int rmaindSelectDragonTimes;
        public int iBet;
        public long GrandScore;                 //当前多少 JackPot 金额
        public long MajorScore;
        public long MinorScore;
        public long MiniScore;
        /// <summary>
        /// The free-spin counter names differ by message: curFreeTimes here, curUseFreeTimes in
        /// SC_SUBS_GAME_SMALLGAME_START and curFreeTimes again in FreeGame_Scene, so each must be
        /// read by its own name.
        /// </summary>
        public int curFreeTimes;
        public int curTotalFreeTimes;
        public int logicSeq;                  //消息Seq
        public bool bOpenGamble;
    }

    /// <summary>
    /// S-C 基础消息
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_SMALLGAME_START
    {
        public int curUseFreeTimes;  //当前使用次数
        public int curTotalFreeTimes;  //总共次数
        public int rmaindSelectDragonTimes; //剩余选龙次数
        public int PayLineNum;     //图标走线
        public long GrandScore;                 //当前多少 JackPot 金额
        public long MajorScore;
        public long MinorScore;
        public long MiniScore;
        public SymbolList[] iLineBolck;       //图标数组
        public PayLineData[] winPayLineInfo;  //每条赢钱的线路
        public long iTotalWinScore;             //赢得总钱数
        /// <summary>
        /// Declared int here, although SC_SUBS_GAME_START has a bool of the same name, so in this
        /// message the JSON value is a number rather than true or false.
        /// </summary>
        public int bHaveJackPot;             //是否触发JackPot
        public bool bAddSmallGame;           //是否再获得小游戏次数
        public int logicSeq;                  //消息Seq
        public int timestamp;                //时间戳
        public int RedEnvelopeTimes;   // 红包玩法播放次数
        public bool bOpenGamble;
        public long curJetton;
    }


    /// <summary>
    /// 房间信息
    /// </summary>
    [System.Serializable]
    public class RoomUnit
    {
        public int roomId;                 //房间ID
        public string playerName;          //庄家昵称
        public long MinorScore;
        public long MiniScore;
        public bool bIsCanPlay;
    }

    /// <summary>
    /// SC_SUBS_QUERY_ROOMLIST.jackpotRoomType holds one of these per room type. jackpotList is
    /// int[], narrower than the long tier amounts used elsewhere.
    /// </summary>
    [System.Serializable]
    public class RoomTyJackPot
    {
        public int roomType;
        public int[] jackpotList;
    }

    /// <summary>
    /// 房间列表
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public int roomType;
        public long GrandScore;                  //当前多少Grand金额
        public long MajorScore;                 //当前多少 Major 金额
        public RoomUnit[] roomList;  //房间列表信息
        public string willShowMessage;
        public int[] roomTypeList;  //区域支持的房间列表 {0,1,2}
        public long showJetton;

        public RoomTyJackPot[] jackpotRoomType;
    }


    /// <summary>
    /// 房间内的筹码信息状态
    /// </summary>
    [System.Serializable]
    public class ChairStatus
    {
        /// <summary>
        /// The same lineCnt and betCnt pair also sits on TableInfo.
        /// </summary>
        public int lineCnt;
        public int betCnt;  //这里是betArry_lineNum 的切片Index
    }

    /// <summary>
    /// 恢复现场
    /// </summary>
    [System.Serializable]
    public class CommonGame_Show_Scene
    {
        public int remaindAutoTimes;  //如果游戏是Auto 则这里显示剩余自动次数
    }

    /// <summary>
    /// 场景显示  如果在比牌状态需要显示比牌信息
    /// </summary>
    [System.Serializable]
    public class Gamble_Scene
    {
        public int[] cardColorHistory;  //历史颜色
        public int[] haveShowCard;  //已经显示的小牌
        public long GambleAmount;
    }

    /// <summary>
    /// FreeGame 正在游戏中 显示现场
    /// </summary>
    [System.Serializable]
    public class FreeGame_Scene
    {
        public long totalWin;       //赢钱数

        public int curFreeTimes;  //当前使用次数
        public int TotalFreeTimes;  //总共次数

        public int rmaindSelectDragonTimes; //剩余选龙次数
        public string selectDragonName; //选着的龙类型
    }

    /// <summary>
    /// TurnOverDragon_Scene lists these in haveTurnOver, one entry per cell, with its position and
    /// the Dragon value found there.
    /// </summary>
    [System.Serializable]
    public class HaveTurnOverDragon
    {
        public int posX;
        public int posY;
        public int Dragon;
    }

    /// <summary>
    /// TurnOver 游戏中 显示现场
    /// </summary>
    [System.Serializable]
    public class TurnOverDragon_Scene
    {
        public long totalWin;       //赢钱数
        public HaveTurnOverDragon[] haveTurnOver;  //应该显示的Over Dragon
    }

    [System.Serializable]
    public class TableInfo
    {
        public long gameUniqueId;
        public long GrandScore;                 //当前多少 JackPot 金额
        public long MajorScore;
        public long MinorScore;
        public long MiniScore;
        public DragonGameStatus gameStatus;
        public int logicSeq;
        public int playerState;
        public string lastSubMessage;
        /// <summary>
        /// A plain string, so deserializing TableInfo leaves the scene as unparsed text, and
        /// turning it into a typed object takes a second step.
        /// </summary>
        public string sceneInfo;  //恢复现场
        public int lineCnt;  //当前线路选择数 1~9
        public int betCnt;   //当前下注选择
        public int roomType;
        public int[] betArry;
        // 龙是否在Gamble大小过程中
        public bool bOpenGamble;
        public long curTimestamp;
    }


    /// <summary>
    /// S-C Leave
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_LEAVE
    {
        public bool result;
        public string levelPlayerId;      //离开者ID
        public long jetton;          //当前金额
        public string reason;               //退出原因
        //是否必须退出
        public bool bMustOut;
    }
}

// 每局数据记录
namespace Dragons5Proto 
{
    // 基本游戏结算
    [System.Serializable]
    public class BaseGameRecord
    {    
        /// <summary>
        /// FormerlySerializedAs lets Unity's serializer fill LineBlocks from data stored under the
        /// key lb, while newly written data uses the field's own name. Keys are mapped per class,
        /// so lb, wo and pm name different fields in BaseGameRecord and FreeGameRecord.
        /// </summary>
        [FormerlySerializedAs("lb")]
        public string[] LineBlocks; //每列图标
        [FormerlySerializedAs("wo")]
        public string[] WinSymbols; //赢钱图标
        [FormerlySerializedAs("te")]
        public long TotalWin;       //这局游戏赢的钱
        [FormerlySerializedAs("hj")]
        public bool HaveJackpot;		//是否触发Jackpot游戏
        [FormerlySerializedAs("hsg")]
        public bool HaveSmallGame;    //是否触发小游戏
        [FormerlySerializedAs("pm")]
        public int PayLineNum; // 线路数
        /// <summary>
        /// Unlike its neighbours it has no former key, so it is read only under the name bet.
        /// </summary>
        public int bet; // 下注分数
    };

    // 小游戏
    [System.Serializable]
    public class FreeGameRecord
    {     
        [FormerlySerializedAs("cfs")]
        public int CurFreeTimes;  //小游戏当前是第几次
        [FormerlySerializedAs("tcfs")]
        public int TotalFreeTimes;  //小游戏总次数
        [FormerlySerializedAs("cft")]
        public int RemainSelectDragonTimes;   //剩余选龙次数

        [FormerlySerializedAs("pm")]
        public int PayLineNum;    // 小游戏的线路数

        [FormerlySerializedAs("lb")]
        public string[] LineBlocks;              // 小游戏内的图标数组
        [FormerlySerializedAs("wo")]
        public string[] WinSymbols;              // 小游戏内的赢钱图标数组
        /// <summary>
        /// The former key here is tw, while BaseGameRecord maps its TotalWin from te.
        /// </summary>
        [FormerlySerializedAs("tw")]
        public long TotalWin;     // 小游戏赢的总钱数

        [FormerlySerializedAs("bsg")]
        public bool AddSmallGame;     // 小游戏内是否出现了增加小游戏次数的标志

        [FormerlySerializedAs("rt")]
        public int RedEnvelopeTimes;         //玩小游戏时的红包次数
    };
    // 比倍游戏
    [System.Serializable]
    public class GambolRecord
    {	
        [FormerlySerializedAs("c")]
	    public int CardColor;
        [FormerlySerializedAs("w")]
	    public long WinAmount;
    };
    
    // 翻龙游戏
    [System.Serializable]
    public class DragonUnit
    {
        /// <summary>
        /// The key e also maps JackPotWinRecord.WinLevel, and w maps both GambolRecord.WinAmount
        /// and JackPotWinRecord.WinScore. Each class resolves its own keys, so these do not
        /// collide.
        /// </summary>
        [FormerlySerializedAs("e")]
        public int DragonId;
        [FormerlySerializedAs("x")]
        public int PosX;
        [FormerlySerializedAs("y")]
        public int PosY;
    };

    // jackpot游戏
    [System.Serializable]
    public class JackPotWinRecord
    {
        [FormerlySerializedAs("J")]
        public string JackpotType;     // Jackpot类型
        [FormerlySerializedAs("e")]
	    public int WinLevel;     // 中奖等级
        [FormerlySerializedAs("w")]
        public long WinScore;   // 中了jackpot后的钱数
        /// <summary>
        /// Each entry is a DragonUnit with DragonId, PosX and PosY.
        /// </summary>
        [FormerlySerializedAs("sq")]
        public DragonUnit[] DragonSequence;  //翻开的龙
    };


    [System.Serializable]
    public class GameRecord
    {	
        /// <summary>
        /// UniqueId is an int, while GameId is a string, even though TableInfo.gameUniqueId is a
        /// long.
        /// </summary>
        [FormerlySerializedAs("ui")]
	    public int UniqueId;
        [FormerlySerializedAs("gi")]
        public string GameId;  //gameUniqueId
        [FormerlySerializedAs("pe")]
        public string Periode;  //periodsId
        [FormerlySerializedAs("ee")]
        public long EntryScore;    //startScore
        [FormerlySerializedAs("we")]
        public long WinScore;
        [FormerlySerializedAs("ie")]
        public long InitialScore;
        [FormerlySerializedAs("tp")]
        public long TotalPayout;     //总派彩
        [FormerlySerializedAs("be")]
        public string BetInfo;      //下注分数
        [FormerlySerializedAs("ft")]
        public string[] FreeTimesLog;  //小游戏记录
        [FormerlySerializedAs("go")]
        public string[] GambleOutcomes;    //比倍记录
        [FormerlySerializedAs("jn")]
        public string JackpotName;    // Jackpot记录
    }

    [System.Serializable]
    public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body
    {
        public int roomId;
        public long periode;
    }

    [System.Serializable]
    public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL
    {
        /// <summary>
        /// Unlike most messages here, this request nests its data under body next to a cmd number.
        /// The reply SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL uses the same layout.
        /// </summary>
        public int cmd;		// 协议
        public CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body body;
    }

    [System.Serializable]
    public class SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body
    {
        public int roomId;
        public long periode;
        /// <summary>
        /// Holds one GameRecord, paired with the roomId and periode given beside it.
        /// </summary>
        public GameRecord recode;
    }

    [System.Serializable]
    public class SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL
    {
        public int cmd;		// 协议
        public SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body body;
    }
}
