/*
 * Fills one row of a bet list for bet codes starting at 801, writing group, pick, odds, stake,
 * discounted amount, net amount and win/lose text into Text fields assigned in the Inspector. Each
 * bet code is split twice: (code - 801) / 4 picks the group label from typeA, and (code - 801) % 4
 * picks the pick label through getTypeText. The history methods (AddBetHistory, BindHistoryItem)
 * work out the win/lose text from the record itself. The result methods (SetBetResult,
 * BindResultText) take that text from the caller. Each of these four methods activates the row's
 * GameObject, so a row that was hidden before is shown once it is filled.
 */
using ClientProto;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

public class DetailsDataItem5050 : MonoBehaviour, IBetResultView
{
	/// <summary>
	/// Group labels are indexed by (betType - 801) / 4, so codes 801 to 816 map to indices 0 to 3.
	/// For example, 805 gives 4 / 4 = 1, which is KOP. Code 817 or above gives index 4 or more,
	/// which is past the end of the array.
	/// </summary>
	private string[] typeA = new string[4] { "AS", "KOP", "HEAD", "TAIL" };

	private string[] typeB = new string[4] { "SMALL", "ODD", "EVEN", "BIG" };

	/// <summary>
	/// The pick label is written to a child named Label if one exists. Without that child, it is
	/// written to a Text component on this object itself.
	/// </summary>
	[SerializeField]
	private GameObject guessME;

	/// <summary>
	/// Only element 0 is written, and it must carry a Text component.
	/// </summary>
	[SerializeField]
	private GameObject[] oddsText;

	[SerializeField]
	private Text betText;

	[SerializeField]
	private Text disText;

	[SerializeField]
	private Text subText;

	[SerializeField]
	private Text typeT;

	[SerializeField]
	private Text textWl;

	public int curItemId;

	/// <summary>
	/// The body is empty, so a call through IBetResultView leaves the row unchanged.
	/// </summary>
	public void SetBetPlaceholder(oneBet oB, int roomType)
	{
	}

	/// <summary>
	/// Fills the row from a history record. For example, betType 806 gives (806 - 801) / 4 = 1, the
	/// KOP group, and 5 % 4 = 1, the Small pick. roomType selects the odds formatter and isSim
	/// decides whether a result is shown. isAdd0 is not read.
	/// </summary>
	public void AddBetHistory(oneBetHistory_Lottery oB, int roomType, bool isAdd0, bool isSim)
	{
		switch (typeA[(oB.betType - 801) / 4])
		{
		// AS and KOP show the raw array string, while HEAD and TAIL are localised through
		// LocManager.
		case "AS":
		case "KOP":
			typeT.text = typeA[(oB.betType - 801) / 4];
			break;
		case "HEAD":
			typeT.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Head);
			break;
		case "TAIL":
			typeT.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Tail);
			break;
		}
		typeT.horizontalOverflow = HorizontalWrapMode.Overflow;
		// Transform.Find returns null when no child named Label exists, and in that case the Text
		// on guessME itself is used.
		if (guessME.transform.Find("Label") == null)
		{
			guessME.GetComponent<Text>().text = getTypeText((oB.betType - 801) % 4);
		}
		else
		{
			guessME.transform.Find("Label").GetComponent<Text>().text = getTypeText((oB.betType - 801) % 4);
		}
		// Room types 8 through 12 use SetOddsText, and every other room type uses
		// SetOddsMultiplierLabel.
		if (roomType == 8 || roomType == 9 || roomType == 10 || roomType == 11 || roomType == 12)
		{
			WriteAllCoinData.SetOddsText(oddsText[0].GetComponent<Text>(), oB.odds);
		}
		else
		{
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0].GetComponent<Text>(), oB.odds);
		}
		betText.text = CoinFormatter.MoneyMinus(oB.betJetton);
		// Unless the Screen preference is 1, a stake of 1000 or more is shortened with a k suffix,
		// so 5000 shows as 5k and replaces the formatted value. A missing Screen key reads as 0,
		// so it also gets the short form.
		if (PlayerPrefs.GetInt("Screen") != 1 && oB.betJetton >= 1000)
		{
			betText.text = oB.betJetton / 1000 + "k";
		}
		// Hides the background Image on the stake label's parent.
		betText.transform.parent.GetComponent<Image>().enabled = false;
		// History rows choose the font size by amount only: a million or more gets 30, and
		// anything smaller gets 40.
		if (oB.betJetton >= 1000000)
		{
			betText.fontSize = 30;
		}
		else
		{
			betText.fontSize = 40;
		}
		double num = 0.0;
		// disc and negative odds are scaled by 10000. Take betJetton 2000 and disc 9500: odds of 0
		// or more give 2000 × 0.95 = 1900, while odds of -2000 give 2000 × (1 + 0.2) × 0.95 =
		// 2280. The int cast truncates the float result.
		num = ((oB.odds >= 0) ? ((float)oB.betJetton * ((float)oB.disc / 10000f)) : ((float)oB.betJetton * (1f - (float)oB.odds / 10000f) * ((float)oB.disc / 10000f)));
		disText.text = CoinFormatter.MoneyMinus((int)num);
		subText.text = CoinFormatter.MoneyMinus(oB.actualBetJetton);
		// Simulated rows empty the result text, so a reused row shows no earlier result.
		if (!isSim)
		{
			// Green is set before branching so that a row which showed LOSE earlier does not keep
			// the red colour.
			textWl.color = new Color(0.24f, 0.6f, 0f, 1f);
			// A non-empty wlShow is shown as is and takes precedence over win.
			if (oB.wlShow != string.Empty)
			{
				textWl.text = oB.wlShow;
			}
			else if (oB.win > 0)
			{
				// win is scaled by 10000, so a win of 250000 shows as +25.
				textWl.text = "+" + CoinFormatter.MoneyMinus(oB.win / 10000);
			}
			else
			{
				textWl.text = "LOSE";
				textWl.color = new Color(0.87f, 0.18f, 0.18f, 1f);
			}
		}
		else
		{
			textWl.text = string.Empty;
		}
		base.gameObject.SetActive(value: true);
	}

	/// <summary>
	/// Maps the remainder (betType - 801) % 4 to a localised pick: 0 is Big, 1 Small, 2 Odd and 3
	/// Even. Any other value, including a negative remainder, returns an empty string.
	/// </summary>
	private string getTypeText(int type)
	{
		string result = string.Empty;
		switch (type)
		{
		case 0:
			result = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Big);
			break;
		case 1:
			result = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Small);
			break;
		case 2:
			result = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_ODD);
			break;
		case 3:
			result = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Even);
			break;
		}
		return result;
	}

	/// <summary>
	/// Fills the row from a oneBet and shows the caller's tex as the result, always in green. The
	/// room type is read from oB.roomType rather than passed in.
	/// </summary>
	public void SetBetResult(oneBet oB, string tex)
	{
		typeT.horizontalOverflow = HorizontalWrapMode.Overflow;
		switch (typeA[(oB.betType - 801) / 4])
		{
		case "AS":
		case "KOP":
			typeT.text = typeA[(oB.betType - 801) / 4];
			break;
		case "HEAD":
			typeT.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Head);
			break;
		case "TAIL":
			typeT.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Tail);
			break;
		}
		if (guessME.transform.Find("Label") == null)
		{
			guessME.GetComponent<Text>().text = getTypeText((oB.betType - 801) % 4);
		}
		else
		{
			guessME.transform.Find("Label").GetComponent<Text>().text = getTypeText((oB.betType - 801) % 4);
		}
		if (oB.roomType == 8 || oB.roomType == 9 || oB.roomType == 10 || oB.roomType == 11 || oB.roomType == 12)
		{
			WriteAllCoinData.SetOddsText(oddsText[0].GetComponent<Text>(), oB.odds);
		}
		else
		{
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0].GetComponent<Text>(), oB.odds);
		}
		betText.text = CoinFormatter.MoneyMinus(oB.betJetton);
		betText.transform.parent.GetComponent<Image>().enabled = false;
		// Result rows choose the font size by both the Screen preference and the amount. Screen 1
		// uses 30 for a million or more and 40 below, otherwise 20 and 30. The stake is never
		// shortened to k here.
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			if (oB.betJetton >= 1000000)
			{
				betText.fontSize = 30;
			}
			else
			{
				betText.fontSize = 40;
			}
		}
		else if (oB.betJetton >= 1000000)
		{
			betText.fontSize = 20;
		}
		else
		{
			betText.fontSize = 30;
		}
		double num = 0.0;
		num = ((oB.odds >= 0) ? ((float)oB.betJetton * ((float)oB.disc / 10000f)) : ((float)oB.betJetton * (1f - (float)oB.odds / 10000f) * ((float)oB.disc / 10000f)));
		disText.text = CoinFormatter.MoneyMinus((int)num);
		// In oneBet the net amount is named betActualJetton, whereas history records use
		// actualBetJetton.
		subText.text = CoinFormatter.MoneyMinus(oB.betActualJetton);
		base.gameObject.SetActive(value: true);
		textWl.color = new Color(0.24f, 0.6f, 0f, 1f);
		textWl.text = tex;
	}

	/// <summary>
	/// Repeats SetBetResult step for step, so a change to one needs the same change in the other.
	/// </summary>
	public void BindResultText(oneBet oB, string tex)
	{
		typeT.horizontalOverflow = HorizontalWrapMode.Overflow;
		switch (typeA[(oB.betType - 801) / 4])
		{
		case "AS":
		case "KOP":
			typeT.text = typeA[(oB.betType - 801) / 4];
			break;
		case "HEAD":
			typeT.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Head);
			break;
		case "TAIL":
			typeT.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Tail);
			break;
		}
		if (guessME.transform.Find("Label") == null)
		{
			guessME.GetComponent<Text>().text = getTypeText((oB.betType - 801) % 4);
		}
		else
		{
			guessME.transform.Find("Label").GetComponent<Text>().text = getTypeText((oB.betType - 801) % 4);
		}
		if (oB.roomType == 8 || oB.roomType == 9 || oB.roomType == 10 || oB.roomType == 11 || oB.roomType == 12)
		{
			WriteAllCoinData.SetOddsText(oddsText[0].GetComponent<Text>(), oB.odds);
		}
		else
		{
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0].GetComponent<Text>(), oB.odds);
		}
		betText.text = CoinFormatter.MoneyMinus(oB.betJetton);
		betText.transform.parent.GetComponent<Image>().enabled = false;
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			if (oB.betJetton >= 1000000)
			{
				betText.fontSize = 30;
			}
			else
			{
				betText.fontSize = 40;
			}
		}
		else if (oB.betJetton >= 1000000)
		{
			betText.fontSize = 20;
		}
		else
		{
			betText.fontSize = 30;
		}
		double num = 0.0;
		num = ((oB.odds >= 0) ? ((float)oB.betJetton * ((float)oB.disc / 10000f)) : ((float)oB.betJetton * (1f - (float)oB.odds / 10000f) * ((float)oB.disc / 10000f)));
		disText.text = CoinFormatter.MoneyMinus((int)num);
		subText.text = CoinFormatter.MoneyMinus(oB.betActualJetton);
		base.gameObject.SetActive(value: true);
		textWl.color = new Color(0.24f, 0.6f, 0f, 1f);
		textWl.text = tex;
	}

	/// <summary>
	/// The body is empty, so a call leaves the row unchanged.
	/// </summary>
	public void SetHistoryPlaceholder(oneBet oB, int roomType)
	{
	}

	/// <summary>
	/// Same steps as AddBetHistory, including the k shortening and the isSim handling, so keep the
	/// two in step.
	/// </summary>
	public void BindHistoryItem(oneBetHistory_Lottery oB, int roomType, bool isAdd0, bool isSim)
	{
		switch (typeA[(oB.betType - 801) / 4])
		{
		case "AS":
		case "KOP":
			typeT.text = typeA[(oB.betType - 801) / 4];
			break;
		case "HEAD":
			typeT.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Head);
			break;
		case "TAIL":
			typeT.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Tail);
			break;
		}
		typeT.horizontalOverflow = HorizontalWrapMode.Overflow;
		if (guessME.transform.Find("Label") == null)
		{
			guessME.GetComponent<Text>().text = getTypeText((oB.betType - 801) % 4);
		}
		else
		{
			guessME.transform.Find("Label").GetComponent<Text>().text = getTypeText((oB.betType - 801) % 4);
		}
		if (roomType == 8 || roomType == 9 || roomType == 10 || roomType == 11 || roomType == 12)
		{
			WriteAllCoinData.SetOddsText(oddsText[0].GetComponent<Text>(), oB.odds);
		}
		else
		{
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0].GetComponent<Text>(), oB.odds);
		}
		betText.text = CoinFormatter.MoneyMinus(oB.betJetton);
		if (PlayerPrefs.GetInt("Screen") != 1 && oB.betJetton >= 1000)
		{
			betText.text = oB.betJetton / 1000 + "k";
		}
		betText.transform.parent.GetComponent<Image>().enabled = false;
		if (oB.betJetton >= 1000000)
		{
			betText.fontSize = 30;
		}
		else
		{
			betText.fontSize = 40;
		}
		double num = 0.0;
		num = ((oB.odds >= 0) ? ((float)oB.betJetton * ((float)oB.disc / 10000f)) : ((float)oB.betJetton * (1f - (float)oB.odds / 10000f) * ((float)oB.disc / 10000f)));
		disText.text = CoinFormatter.MoneyMinus((int)num);
		subText.text = CoinFormatter.MoneyMinus(oB.actualBetJetton);
		// As in AddBetHistory, a simulated row gets an empty result label.
		if (!isSim)
		{
			textWl.color = new Color(0.24f, 0.6f, 0f, 1f);
			if (oB.wlShow != string.Empty)
			{
				textWl.text = oB.wlShow;
			}
			else if (oB.win > 0)
			{
				textWl.text = "+" + CoinFormatter.MoneyMinus(oB.win / 10000);
			}
			else
			{
				textWl.text = "LOSE";
				textWl.color = new Color(0.87f, 0.18f, 0.18f, 1f);
			}
		}
		else
		{
			textWl.text = string.Empty;
		}
		base.gameObject.SetActive(value: true);
	}
}
