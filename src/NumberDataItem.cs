using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the winning-number popup (UIGame40LotteryNumberData): the bet kind of the row and the
/// winning number it is settled on. Row index i is game id i + 1 (0 4D/3D/2D, 1 SPECIAL, 2 COLOK
/// JITU ... 6 SHIO ... 12 KOMBINASI, as WriteAllCoinData.GetBetTypeLabel names them).
/// </summary>
public class NumberDataItem : MonoBehaviour
{
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text numberText;

    /// <summary>
    /// The special row (index 1) shows the three prize numbers; the shio row (index 6) the winning
    /// animal of shioWinBetType (501 and up, as the shio bet types); every other row the first prize.
    /// </summary>
    public void Set(string num1st, int idx, string num2, string num3, int shioWinBetType)
    {
        titleText.text = WriteAllCoinData.GetBetTypeLabel(idx + 1);
        string number = num1st ?? string.Empty;
        if (idx == 1 && !string.IsNullOrEmpty(num2))
        {
            number = num1st + "/" + num2 + "/" + num3;
        }
        else if (idx == 6 && shioWinBetType >= 501)
        {
            // The animals' text keys follow the shio bet types in order, as in GameSlipItem.
            number = LMMonoSingleton<LocManager>.GetInstance().GetText((GameTextKey)(shioWinBetType - 501 + 43));
        }
        numberText.text = number;
    }
}
