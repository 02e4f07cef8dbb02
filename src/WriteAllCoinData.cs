/*
 * Static helpers that turn lottery and bet-type ids into display names and write money and odds
 * values into UI Text labels. Money goes through CoinFormatter.MoneyMinus, and odds arrive as
 * integers scaled by 10000.
 */
using UnityEngine;
using UnityEngine.UI;
public class WriteAllCoinData : MonoBehaviour
{
    #region 获取彩种名称
    /// <summary>
    /// 获取彩种名称
    /// </summary>
    public static string GetCoinLotteryName(int id)
    {
        // An id with no case returns an empty string.
        string lotteryName = string.Empty;
        switch (id)
        {
            case 3: lotteryName = "CHINA4D"; break;
            case 1: lotteryName = "INDOLOTERE 11.30"; break;
            case 2: lotteryName = "KOREA"; break;
            case 4: lotteryName = "SINGAPORE"; break;
            case 5: lotteryName = "SINGAPORE49"; break;
            case 6: lotteryName = "INDOLOTERE 17.30"; break;
            default: break;
        }
        return lotteryName;
    }
    #endregion
    /// <summary>
    /// 获取玩法名称
    /// </summary>
    public static string GetBetTypeLabel(int id)
    {
        // An unmatched id keeps the "4D/3D/2D" default, the same label as id 1.
        string betTypeName = "4D/3D/2D";
        switch (id)
        {
            case 1: betTypeName = "4D/3D/2D"; break;
            case 2: betTypeName = "4D/3D/2D SPECIAL"; break;
            case 3: betTypeName = "COLOK JITU"; break;
            case 4: betTypeName = "COLOK BEBAS"; break;
            case 5: betTypeName = "COLOK BEBAS 2D"; break;
            case 6: betTypeName = "COLOK NAGA"; break;
            case 7: betTypeName = "SHIO"; break;
            case 8: betTypeName = "TENGAH TEPI"; break;
            case 9: betTypeName = "DASAR"; break;
            case 10: betTypeName = "50-50"; break;
            case 11: betTypeName = "SILANG HOMO"; break;
            case 12: betTypeName = "KEMBANG KEMPIS"; break;
            case 13: betTypeName = "KOMBINASI"; break;
            case 14: betTypeName = "QUICK BET"; break;
            default: break;
        }
        return betTypeName;
    }
    /// <summary>
    /// 写入差额的value值
    /// </summary>
    public void SetCoinTexts(Text weichongbi, Text what, Text huiliu, long allvalue, long money, long allGet)
    {
        // Each of the three labels gets its own amount, formatted the same way.
        weichongbi.text = CoinFormatter.MoneyMinus(allvalue);
        what.text = CoinFormatter.MoneyMinus(money);
        huiliu.text = CoinFormatter.MoneyMinus(allGet);

    }
    #region
    /// <summary>
    /// 写入金额的方法
    /// </summary>
    public static void SetCoinAmount(Text label, long amount)
    {
        label.text = CoinFormatter.MoneyMinus(amount);
    }



    /// <summary>
    /// 写入赔率的方法
    /// </summary>
    public static void SetOddsText(Text label, int scaledOdds)
    {
        // Converts from the 10000 scale, e.g. 15000 becomes 1.5 and is shown as "1.500" with three
        // decimals.
        float odds = scaledOdds / 10000.0f;
        label.text = odds.ToString("f3");
    }
    /// <summary>
    /// 写入赔率倍数的方法
    /// </summary>
    public static void SetOddsMultiplierLabel(Text label, int scaledOdds)
    {
        string oddsText = (scaledOdds / 10000.0f).ToString();
        // Example: 15000 gives "1.5", length 3, written as "1.5x". 123456 gives "12.3456", length
        // 7, written as "12.3456x".
        if (oddsText.Length <= 5)
        {
            label.text = (scaledOdds / 10000.0f) + "x";
        }
        else
        {
            label.text = oddsText + "x";
        }
        // The text is centered whichever branch ran.
        label.alignment = TextAnchor.MiddleCenter;
    }
    public static LotteryProto.roomOdds CreateRoomOddsFromRange(int wlotteryid, int treeid)
    {
        LotteryProto.roomOdds r = new LotteryProto.roomOdds();
        return r;
    }


    /// <summary>
    /// 写入金额的方法
    /// </summary>
    public static void SetCoinAmountText(Text label, long amount)
    {
        label.text = CoinFormatter.MoneyMinus(amount);
    }
    #endregion

}
