// The lobby server's JSON messages (namespace ClientProto), read and written with JsonUtility:
// public fields only. CS_* are client requests (the sender sets cmd, the wire number), SC_* the
// server's replies. Each class carries the fields the code reads or sets.
// This file: the lottery (number game) histories and results.
using System;

namespace ClientProto
{
    /// <summary>
    /// Lottery bet history of a country, cmd 106.
    /// </summary>
    [Serializable]
    public class CS_SUBS_QUERY_LOTTERY_HISTORY
    {
        public int cmd;
        public int countryType;
        public bool isBetList;
    }

    [Serializable]
    public class SC_SUBS_QUERY_LOTTERY_HISTORY
    {
        public oneMoveListHistory_Lottery[] betList;
        public int countryType;
        public bool isBetList;
        public bool isOK;
        public string error;
    }

    /// <summary>
    /// One entry of the lottery history, handed to the history page as it is.
    /// </summary>
    [Serializable]
    public class oneMoveListHistory_Lottery
    {
        public int date;
        /// <summary>
        /// The bet reference (transaction number).
        /// </summary>
        public string strRef;
        public int countryType;
        public int roomType;
        public oneBetHistory_Lottery[] betDetail;
    }

    /// <summary>
    /// The bets of one lottery transaction.
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_LOTTERY_TRANSATION_DETAIL
    {
        public oneBetHistory_Lottery[] betList;
        public bool isGameFinish;
    }

    /// <summary>
    /// One placed lottery bet. odds, odds_1, odds_2 and disc are sent times 10000 (disc 3500 is 35%);
    /// win is sent times 10000 as well.
    /// </summary>
    [Serializable]
    public class oneBetHistory_Lottery
    {
        public int betType;
        public int betType2;
        public string betNumber;
        public long betJetton;
        public long actualBetJetton;
        public int odds;
        public int odds_1;
        public int odds_2;
        public int disc;
        public long win;
        /// <summary>
        /// Win/lose text shown instead of win when not empty.
        /// </summary>
        public string wlShow;
    }

    /// <summary>
    /// Winners of one draw, cmd 108.
    /// </summary>
    [Serializable]
    public class CS_WIN_WINNER_Lottery
    {
        public int cmd;
        public int countryType;
        public string periode;
    }

    [Serializable]
    public class SC_WIN_WINNER_LOTTERY
    {
        /// <summary>
        /// 1 INDOLOTERE 11.30, 2 KOREA, 3 CHINA4D, 4 SINGAPORE, 5 SINGAPORE49, 6 INDOLOTERE 17.30.
        /// </summary>
        public int countryType;
        public string periode;
        public oneWinnerDetail_Lottery[] detail;
    }

    [Serializable]
    public class oneWinnerDetail_Lottery
    {
        /// <summary>
        /// "2D_FRONT", "2D_MIDDLE" or "2D_REAR".
        /// </summary>
        public string gameShow;
        public string winner;
    }

    /// <summary>
    /// The winning numbers of a draw; passed on to the listeners as it is.
    /// </summary>
    [Serializable]
    public class SC_WIN_NUMBER_LOTTERY
    {
        public int countryType;
        public string periode;
        public winNumber_Lottery winNumber;
    }

    /// <summary>
    /// The winning numbers of a draw and which bet kinds won.
    /// </summary>
    [Serializable]
    public class winNumber_Lottery
    {
        public string number1st;
        public string number2st;
        public string number3st;
        public bool d3d3d2Specail;
        public bool d4d3d2;
        public bool jitu;
        public bool bebas;
        public bool bebas2d;
        public bool naga;
        public bool shio;
        public bool tepi;
        public bool dasar;
        public bool s5050;
        public bool silangHomo;
        public bool kembangKempis;
        public bool kombinasi;
        public int shioWinBetType;
    }
}
