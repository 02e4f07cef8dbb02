
/*
 * Describes the JSON shapes for the lottery game: bets sent in batches as oneBet arrays, the bet
 * result, a game status carrying per-room odds, disc values and special-number odds, country lists
 * with video entries, and history rows. The odds, odds_1, odds_2 and disc fields marked as scaled
 * are integers over 100, so a received 250 stands for 2.5 and a disc of 15 for 0.15. Periods
 * travel as strings in oneBet and GameHistory.
 */
namespace LotteryProto
{
    /// <summary>
    /// 下注数组
    /// </summary>
    [System.Serializable]
    public class oneBet
    {
        /// <summary>
        /// countryType and roomType select where the bet is placed. oneCountry.roomTypeList gives
        /// the room types found under each countryType.
        /// </summary>
        public int countryType;
        public int roomType;       //下的哪个房间类型
        public int betType;
        public string periode;
        public string betNumber;
        public int odds;           //赔率 除以100是真正的赔率
        public int odds_1;         //赔率 除以100是真正的赔率
        public int odds_2;         //赔率 除以100是真正的赔率
        public int disc;           // DISC 除以100 是真正的DISC
        public long betJetton;       // 下注用的筹码
        public int betType_2;
        //----------以下是历史记录需要的多的数据
        public long betActualJetton;
        public string bet_time;

    }

    /// <summary>
    /// 发送投注
    /// </summary>
    [System.Serializable]
    public class CS_SUBS_SEND_BET
    {
        /// <summary>
        /// An array, so several bets go in one request. SC_SUBS_SEND_BET answers with betLists
        /// again, together with isOk and error.
        /// </summary>
        public oneBet[] betLists;
    }

    /// <summary>
    /// 下注结果
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_SEND_BET
    {
        public string playerid;
        public oneBet[] betLists;
        public string strRef;
        public long totalJetton;
        public int logicSeq;
        public bool isOk;  //下注成功还是不成功标识
        public string error;  //错误描述
        public string statusWord;
    }

    /// <summary>
    /// 座位上的状态
    /// </summary>
    [System.Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        public long jetton;
    }

    /// <summary>
    /// 动物状态集合
    /// </summary>
    [System.Serializable]
    public class SHIOStatus
    {
        public string name;
        public int[] number;
        public int odds;
    }

    /// <summary>
    /// 通用赔率
    /// </summary>
    [System.Serializable]
    public class roomOdds
    {
        public int betType;
        public int odds;         //赔率 除以100是真正的赔率
        public int odds_1;         //赔率 除以100是真正的赔率
        public int odds_2;         //赔率 除以100是真正的赔率
    }

    /// <summary>
    /// 单个指定赔率
    /// </summary>
    [System.Serializable]
    public class specalNumRoomOddsDetail
    {
        /// <summary>
        /// specalNum is a string. specalNumRoomOdds groups these details under one betType, and
        /// oneRoom uses that group both for blockNum and for specailOdds.
        /// </summary>
        public int odds;         //赔率 除以100是真正的赔率
        public string specalNum;
    }

    /// <summary>
    /// 特殊数字块的额外赔率
    /// </summary>
    [System.Serializable]
    public class specalNumRoomOdds
    {
        public int betType;
        public specalNumRoomOddsDetail[] detail;
    }

    /// <summary>
    /// 改盘数字
    /// </summary>
    [System.Serializable]
    public class roomDisc
    {
        public int disc_4d;  //4D
        public int disc_3d;
        public int disc_2d;
        public int disc_normal;
    }

    /// <summary>
    /// 每个房间的Odds
    /// </summary>
    [System.Serializable]
    public class oneRoom
    {
        public int roomType;
        /// <summary>
        /// Each roomOdds entry keys its three scaled odds values by betType, so a room can hold one
        /// entry per bet type.
        /// </summary>
        public roomOdds[] odds;
        public roomDisc disc;
        public specalNumRoomOdds[] blockNum;  //特殊数字块的额外显示
        public specalNumRoomOdds[] specailOdds;  //特殊字段的额外显示
        /// <summary>
        /// minBet and maxBet are ints, while oneBet.betJetton is a long.
        /// </summary>
        public int minBet;
        public int maxBet;
        public int multiple;
    }

    /// <summary>
    /// 游戏状态
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public string gameUniqueId;   //桌子ID
        public int logicSeq;
        public ChairStatus nowPlayer;  //当前玩家的数据
        public int countryType;
        public string dateStr;  // 年月日 为 20180816 的字符串
        public oneRoom[] roomLists;
        public SHIOStatus[] shioGameNumber;
        public bool isPlayModeA;  //是否是A盘
        /// <summary>
        /// The same oneCountry type fills SC_SUBS_QUERY_COUNTRYLIST.countryList.
        /// </summary>
        public oneCountry[] countryList;
    }

    /// <summary>
    /// 单个历史记录
    /// </summary>
    [System.Serializable]
    public class oneBetHistory
    {
        public int betType;
        public long betJetton;    //原始筹码
        /// <summary>
        /// An int array here, in place of the separate odds, odds_1 and odds_2 fields that oneBet
        /// uses.
        /// </summary>
        public int[] odds;    //赔率
        public int disc;      //改盘情况
        public long win;   //赢了多少
    }

    /// <summary>
    /// 可以选着查看每一行历史
    /// </summary>
    [System.Serializable]
    public class oneMoveListHistory
    {
        /// <summary>
        /// An int here, while GameHistory.date is a string.
        /// </summary>
        public int date;
        public string strRef;  //下注流水
        public int countryType;   //哪个区域
        public int roomType;   // 哪个房间区域下的注
        public oneBetHistory[] betDetail;  // 下注分布情况
    }

    /// <summary>
    /// 区域信息
    /// </summary>
    [System.Serializable]
    public class oneCountry
    {
        public int countryType;
        public int[] roomTypeList;  //某个大区域 的下的所有房间
        public string showName;  // 显示名字
    }

    /// <summary>
    /// 区域列表
    /// </summary>
    [System.Serializable]
    public class SC_SUBS_QUERY_COUNTRYLIST
    {
        public oneCountry[] countryList;
        public int[] haveCountryTypes;
        public string willShowMessage;
        public oneVeido[] vidioShow;  //视频信息
        public bool result; //请求是否被拒绝
        public string reason; // 拒绝的原因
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
    /// 历史记录单条
    /// </summary>
    [System.Serializable]
    public class GameHistory
    {
        public string periode;
        public string date;
        public string type;
        public long amount;
        public long balance;
        public string countryName;
        public string ref_str; // 下注流水
    }

    [System.Serializable]
    public class oneVeido
    {
        public string countryName;
        public int countryType;
        public VideoStatus videoStatus;  //视频状态
        public string timeVedioAddress;
        public string[] timeVedioTime;
    }
}
