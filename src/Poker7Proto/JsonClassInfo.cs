/*
 * Declares the JSON shapes for the Poker7 table. The messages cover moving chips in through
 * CS_SUBS_CALL_IN and its reply, the full-set choice, the game start, hand and public card deals,
 * a bet request answered by SC_SUBS_SEND_BET, and the card comparison result with its CmpPlayer
 * settlement. SC_SUBS_GAME_STATUS bundles the current status, the player's ChairStatus and the
 * last gameResult, and PveRoomPoker7Info nests it with room settings. History rows, a room list,
 * back-to-lobby and balance replies complete the set, and two oneRoom fields keep older short keys
 * through FormerlySerializedAs.
 */
using UnityEngine.Serialization;

namespace Poker7Proto
{
    /// <summary>
    /// 玩家信息
    /// </summary>
    [System.Serializable]
    public class SetPlayerinfo
    {
        public string Id; //当前 id
        public long totalJetton;
        public int chairId;   // 牌桌位置号
    }

    /// <summary>
    /// C-S 基础消息
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_CALL_IN
    {
        public long nowCoin; //当前筹码数量
        /// <summary>
        /// The reply SC_SUBS_CALL_IN returns nowCoin together with allPacketJetton after the
        /// transfer.
        /// </summary>
        public int callCoinCount; // 当前转换筹码的数
    }


    /// <summary>
    /// S-C 基础消息
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_CALL_IN
    {
        public long nowCoin; //当前筹码数量
        public long allPacketJetton;//这次传输后转换筹码的数值
        public int logicSeq;
    }

    /// <summary>
    /// C-S 基础消息
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_SET_FULL
    {
        /// <summary>
        /// The reply SC_SUBS_SET_FULL returns card with logicSeq.
        /// </summary>
        public int card;
    }

    /// <summary>
    /// S-C 基础消息
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_START
    {
        public ChairStatus nowPlayer;  //当前玩家数据
        public Poker7GameStatus gameStatus;  //当前状态
        public int gameUniqueId;   //当前牌桌唯一ID
        /// <summary>
        /// murniWinGet also comes with each SC_SUBS_SEND_BET, while the status message names its
        /// array mWinGet.
        /// </summary>
        public int[] murniWinGet;
        public int logicSeq;
    }

    /// <summary>
    /// S-C 基础消息
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SET_FULL
    {
        public int card;
        public int logicSeq;
    }
    
    /// <summary>
    /// 发牌数量
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int cardLength;
        public int[] cardList;
        public int logicSeq;
    }

    /// <summary>
    /// 公共牌信息
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SEND_PUBLIC_CARDS
    {
        public int[] publicCardList;
        public int logicSeq;
    }


    // ----
    /// <summary>
    /// 投注
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_SEND_BET
    {
        /// <summary>
        /// The request holds only betType; the reply adds betCount, betLists, both jetton totals,
        /// mGameState and murniWinGet.
        /// </summary>
        public int betType;
    }

    /// <summary>
    /// 服务器发往客户端投注结果
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int iCharId;
        public int betType;
	    public int betCount;   //投注个数
	    public int[] betLists;  //投注列表
        public long totalJetton;  // 自己剩余金额
        public long allPacketJetton;
        public int mGameState;
        public int[] murniWinGet;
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
        /// <summary>
        /// An int, while the win amounts beside it are longs.
        /// </summary>
        public int bet;  //本局下注
        public long winJetton;  //本局输赢
        public long fullWin;
        public long jpWin;
        public long murniWin;
        public long shadowWin;
        public long totalJetton;
        public long allPacketJetton;
    }

    // S-C 开牌结果
    [System.Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public CmpPlayer nowPlayer;
        public int[] cardList;
        public int[] ShowKeyCard;
        public int cardType; //牌的类型
        public int jPCardType;
        public int logicSeq;
    }

    /// <summary>
    /// 用户状态信息
    /// </summary>
    [System.Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        public int betJetton;  //当前下注总值
        public int[] betLists;
        public long totalJetton; // 场内的剩余筹码
        public long allPacketJetton;
        public int betType;  //投注状态，这个主要用于新进入游戏的玩家
        public int[] holeCards;  //手牌，这个主要用于新进入游戏的玩家
        /// <summary>
        /// Also present on SC_SUBS_GAME_STATUS.fullSet, next to this ChairStatus.
        /// </summary>
        public int fullSet;
    }
    /// <summary>
    /// 游戏状态
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int gameUniqueId;
        public Poker7GameStatus gameStatus;  //当前状态
        public int logicSeq;

        public ChairStatus nowPlayer;   //场景数据

        /// <summary>
        /// Counted in seconds, unlike the prisalix waitTime, which is in milliseconds.
        /// </summary>
        public int curOpRemainSec;  //当前的Status 剩余时间总秒数
        public int curOpAllSce;  //当前的Status 时间总秒数


        public int[] mWinGet;
        public int[] bBet;

        public int fullSet;  //主要用于重连恢复场景


        /// <summary>
        /// Nests a whole SC_SUBS_COMP_CARDS_RES, so the status message also carries the cards and
        /// settlement of the comparison.
        /// </summary>
        public SC_SUBS_COMP_CARDS_RES gameResult;  //开牌结果
    }

    [System.Serializable]
    public class PveRoomPoker7Info
    {
        public int blind;
        public int coinToCash;
        public int callInCoin;
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    /// <summary>
    /// 单个历史记录
    /// </summary>
    [System.Serializable]
    public class GameHistory
    {
        public int uniqueId;
        public int roomId;  //房间ID
        public int time;  // 时间戳
        public HistoryGameType type;  //类型
        public string tipe;    //牌型
        public string name;   //昵称
        public int bet;  // 下注钱数
        public long score;  //赢取金额
        public int[] cardList;
        public int[] ShowKeyCard;
    }

    /// <summary>
    /// 房间信息
    /// </summary>
    [System.Serializable]
    public class oneRoom
    {
        public int roomId;
        public string nowName;
        public int royal;
        /// <summary>
        /// Unity's serializer fills FiveOfAKind from data under k5 and FourOfAKind from k4, while
        /// newly written data uses the field names.
        /// </summary>
        [FormerlySerializedAs("k5")]
        public int FiveOfAKind;
        public int str;   //str
        [FormerlySerializedAs("k4")]
        public int FourOfAKind;
        public int[] hisToday;
        public int[] hisYesterday;
    }

    /// <summary>
    /// 请求房间列表
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public int roomType;
        public oneRoom[] roomList;
        public string willShowMessage;
        public int[] roomTypeList;
    }

    [System.Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public string levelPlayerId;      //离开者ID
        public long jetton;          //当前金额
        public string reason;               //退出原因
    }

    [System.Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        /// <summary>
        /// Same fields as SC_SUBS_CALL_IN, returned when the balance is refreshed instead of after
        /// a transfer.
        /// </summary>
        public long nowCoin;  //当前筹码数量
	    public long allPacketJetton;  //这次传输后转换筹码的数值
	    public int logicSeq;
    }


}
