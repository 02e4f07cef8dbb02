using ClientProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the lottery transaction history (UIGame40HisTrans): date, bet reference, country,
/// game and the total staked and won in that transaction.
/// </summary>
public class UIGame40HisTransItem : MonoBehaviour
{
    [SerializeField]
    private Text dateText;
    [SerializeField]
    private Text refText;
    [SerializeField]
    private Text countryText;
    [SerializeField]
    private Text gameText;
    [SerializeField]
    private Text betText;
    [SerializeField]
    private Text winText;

    public void SetData(oneMoveListHistory_Lottery history)
    {
        if (history == null)
        {
            return;
        }
        // The date comes as yyyyMMdd, e.g. 20180816.
        dateText.text = history.date.ToString();
        refText.text = history.strRef;
        countryText.text = WriteAllCoinData.GetCoinLotteryName(history.countryType);
        gameText.text = WriteAllCoinData.GetBetTypeLabel(history.roomType);
        long bet = 0;
        long win = 0;
        if (history.betDetail != null)
        {
            foreach (oneBetHistory_Lottery one in history.betDetail)
            {
                bet += one.betJetton;
                win += one.win;
            }
        }
        betText.text = CoinFormatter.MoneyMinus(bet);
        winText.text = CoinFormatter.MoneyMinus(win);
    }
}
