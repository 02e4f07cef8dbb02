using UnityEngine.Serialization;

namespace JokerPokerProto
{
    /// <summary>
    /// 请求游戏记录
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_QUERY_ROOM_GAME_LOG
    {
        public int room_id;
        public long periode;
    }

    /// <summary>
    /// 返回游戏记录
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_ROOM_GAME_LOG
    {
        public int room_id;
        public long periode;
        /// <summary>
        /// The record arrives as a single string whose format is decided elsewhere.
        /// </summary>
        public string detail;
    }

    /// <summary>
    /// 查询奖池金额
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_JACKPOT
    {
        public long onlineJackpotScore;
        public long localJackpotScore;
    }

    /// <summary>
    /// 刷新余额结果
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public long nowCoin;
	    public long allPacketJetton;
	    public int logicSeq;
    }

    /// <summary>
    /// GM-S GM
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_GM_MESSAGE
    {
        /// <summary>
        /// Both GM messages carry raw card codes with no validation here.
        /// </summary>
        public int[] wantCardList;
    }

    /// <summary>
    /// S-GM GM
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GM_MESSAGE
    {
        public int cardType;
        public int[] keyCardList;
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_GAME_START
    {
        public int iBet; //当前下注分数
    }

    /// <summary>
    /// 开始游戏结果
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_START
    {
        public int[] cardList; //发送给前端的牌
        public long onlineJackpotScore;
        public long localJackpotScore;
        public int logicSeq;
        public int iBet; //这局玩家下了多少分
        public long periode;
        /// <summary>
        /// The hand type comes as a string here, while SC_SUBS_HOLD_CARD's winCardType is an int.
        /// The two forms are not directly comparable.
        /// </summary>
        public string curCardType; //可以判断获得的Card Type
        public int JokerCnt;
        public long allPacketJetton;
    }

    /// <summary>
    /// C-S 请求几张留牌
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_HOLD_CARD
    {
        /// <summary>
        /// Positions into cardList from the start reply, not card values.
        /// </summary>
        public int[] holdCardIndexList; //请求留牌结果
    }
    /// <summary>
    /// S-C 服务器计算几张留牌
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_HOLD_CARD
    {
        public int[] cardList; //整局结果的牌
        public long onlineJackpotScore;
        public long localJackpotScore;
        public int logicSeq;
        public int iBet; //玩家下了多少分
        public long periode;
        public int[] gambleButton;
        public long iWinScore; //本局游戏玩家赢得总金额
        public int winCardType; //结果是什么牌型
        public int[] winCardList; //获胜的牌组合
        public int[] clientHoldSeq;
        public int winJackPotType;
        public long winJackPotScore;
        public long allPacketJetton;
    }


    /// <summary>
    /// S_C Gamble 预览当前游戏
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAMBLE_SELECT_START
    {
        public long GambleAmount;  //这次翻倍的赌注
        public int[] cardHistory; // 最近的牌历史显示
        public int logicSeq;
    }

    /// <summary>
    /// C-S Gamble 抓一张牌
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_GAMBLE_SELECT
    {
        /// <summary>
        /// The flag value decides which side is bet. Inverting it swaps the player's choice.
        /// </summary>
        public bool IsBig;  //true大 false小
        public int gambleBetType;
    }


    /// <summary>
    /// S-C Gamble 抓一张牌
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAMBLE_SELECT
    {
        public bool IsBig;  //true大 false小

        public long GambleAmount;  //这次翻倍的赌注
        public long bet;
        public long curWin;
        public long gambolWin;
        public int cardValue;   //发给客户端翻倍抓到卡的值
	    public int[] cardHistory; // 最近的牌
        public int logicSeq;
        public bool bPlayNext;  // 表示可以继续游戏
        public int[] gambleButton; // 更新Bet 按钮

        public long allPacketJetton;
    }


    /// <summary>
    /// 每游戏记录描述
    /// </summary>
    [System.Serializable]
    public class HistoryDetail
    {
        public int roomId;  // 房间ID
        public int cardType; //牌型
        public string nickName; //昵称
        public int Bet; //每手牌下注分数
        public long score; //赢得分数
        public int timeStamp; //时间戳
        public int[] cardList; //牌列表
        public bool bHaveJoker;
        public int[] WinCardList;//获胜牌列表
        /// <summary>
        /// An int here, while other messages use long for periode, so very large period ids would
        /// not fit.
        /// </summary>
        public int periode;
    }

    /// <summary>
    /// 请求游戏记录
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL
    {
        public int roomId;
    }

    /// <summary>
    /// 返回游戏记录
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_ROOM_HISTROY_DETAIL
    {
        public int roomId;
        public HistoryDetail[] histroyList;
    }

    /// <summary>
    /// 一组牌
    /// </summary>
    [System.Serializable]
    public class HistorySnapshot
    {
        public int cardType; //牌种类
        public bool bHaveJoker;
        public int timeStamp;   //下注时间戳
    }

    /// <summary>
    /// 房间内的历史牌
    /// </summary>
    [System.Serializable]
    public class HistorySnapshotNew
    {
        /// <summary>
        /// The short keys "c" and "t" still load into these fields through FormerlySerializedAs.
        /// </summary>
        [FormerlySerializedAs("c")]
        public int CardType; //牌种类
        [FormerlySerializedAs("t")]
        public int TimeStamp; //下注时间戳
    }


    /// <summary>
    /// 房间描述
    /// </summary>
    [System.Serializable]
    public class RoomUnit
    {
        public int roomId; //房间ID
        public string playerName;  //庄家昵称
        public long localJackPotScore;
        public bool bIsCanPlay; //是否可以玩
        public HistorySnapshotNew[] history;
    }

    /// <summary>
    /// 
    /// </summary>
    [System.Serializable]
    public class RoomTyJackPot
    {
        public int roomType;
        public int[] jackpotList;
    }
    
    /// <summary>
    /// 牌型赔率
    /// </summary>
    [System.Serializable]
    public class GameOddsUnit
    {
        public int cardType;
        public int odds;
    }

    /// <summary>
    /// 房间列表
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public int roomType;                //当前请求的是哪个区域的 0 1 2
        public long OnlineJackPotScore;                 //当前多少 JackPot 金额
        public RoomUnit[] roomList;  //房间列表信息
        public string willShowMessage;
        public int[] roomTypeList;  //区域支持的房间列表 {0,1,2}
        public long showJetton;
        public RoomTyJackPot[] jackpotRoomType;
        public GameOddsUnit[] gameOddsList;
    }


    /// <summary>
    /// 房间内的筹码信息状态
    /// </summary>
    [System.Serializable]
    public class ChairStatus
    {
        public int lineCnt;
        public int betCnt;  //当前选择的筹码
    }
    /// <summary>
    /// 场景显示  如果在比牌状态需要显示比牌信息
    /// </summary>
    [System.Serializable]
    public class Gamble_Scene
    {
        public int[] cardColorHistory;
        public int[] haveShowCard;  //已经显示的小牌
        /// <summary>
        /// An int here, but a long in the gamble select messages. Amounts above int range would not
        /// fit in this scene.
        /// </summary>
        public int GambleAmount;
        public int GambleWin;
        public int[] gambleButton;
    }
    
    /// <summary>
    /// 场景显示  抽牌状态
    /// </summary>
    [System.Serializable]
    public class Draw_Scene
    {
        public int[] cardList;  // 手牌
        public int iBet;  //当前下的分数
        public long periode;
    }

    /// <summary>
    /// 时时的游戏状态
    /// </summary>
    [System.Serializable]
    public class TableInfo
    {
        public int gameUniqueId;   //当前牌桌唯一ID
        public long onlineJackpotScore;
        public long localJackpotScore;
        /// <summary>
        /// An enum serialized as its integer value. Keep the member order in step with the server's
        /// codes.
        /// </summary>
        public JokerGameStatus gameStatus;  //当前游戏状态
        public int logicSeq;
        public int playerState;
        public string lastSubMessage;
        /// <summary>
        /// A nested JSON string, parsed again into Gamble_Scene or Draw_Scene depending on
        /// gameStatus.
        /// </summary>
        public string sceneInfo;  //场景信息
        public int betCnt;  //当前选择的筹码
        public int roomType;
        public int[] betArry;
        public int[] gambleButton;
        public bool bIsReset;
        public GameOddsUnit[] gameOddsList;
        public string mLastHoldMsg;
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
    }
}
