/*
 * Fills one row of a bet list for a two-pick bet whose codes start at 2001. It writes each pick's
 * group and type into four labels found by name under typeObj, plus odds, stake, discounted
 * amount, net amount and win/lose text. Each code is split into a group through (code - 2001) / 4
 * and getKBType, and a type through (code - 2001) % 4 and getFTType. The history methods
 * (AddBetHistory, BindHistoryItem) build the result text from the record and skip it for simulated
 * rows, while the result methods (SetBetResult, BindResultText) show text supplied by the caller.
 * The history methods compute the discount without odds, whereas the result methods scale it up
 * for negative odds.
 */
using ClientProto;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

public class DetailsDataItemKK : MonoBehaviour, IBetResultView
{
	private string[] KB = new string[4] { "AS", "KOP", "KEPALA", "EKOR" };

	private string[] type = new string[4] { "BIG", "SMALL", "ODD", "EVENT" };

	/// <summary>
	/// Needs at least four entries, each with a child named Text. Entries 0 and 1 hold the first
	/// pick's group and type, and entries 2 and 3 hold the second pick's.
	/// </summary>
	[SerializeField]
	private GameObject[] typeObj;

	[SerializeField]
	private Text oddsText;

	[SerializeField]
	private Text betText;

	[SerializeField]
	private Text disText;

	[SerializeField]
	private Text subText;

	[SerializeField]
	private Text textWl;

	public int curItemId;

	/// <summary>
	/// Maps a group index to a label: fixed strings for 0 and 1, localised head and tail for 2 and
	/// 3, and an empty string for anything else. An out-of-range code therefore blanks the label.
	/// </summary>
	private string getKBType(int type)
	{
		return type switch
		{
			0 => "As", 
			1 => "Kop", 
			2 => LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Head), 
			3 => LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Tail), 
			_ => string.Empty, 
		};
	}

	/// <summary>
	/// Fills the row from a history record. For example, betType 2006 gives group 1 (Kop) and type
	/// 1 (Small), and betType2 2011 gives 10 / 4 = 2 (head) and 10 % 4 = 2 (Odd). isAdd0 is not
	/// read.
	/// </summary>
	public void AddBetHistory(oneBetHistory_Lottery oB, int roomType, bool isAdd0, bool isSim)
	{
		base.gameObject.SetActive(value: true);
		typeObj[0].transform.Find("Text").GetComponent<Text>().text = getKBType((oB.betType - 2001) / 4);
		typeObj[1].transform.Find("Text").GetComponent<Text>().text = getFTType((oB.betType - 2001) % 4);
		typeObj[2].transform.Find("Text").GetComponent<Text>().text = getKBType((oB.betType2 - 2001) / 4);
		typeObj[3].transform.Find("Text").GetComponent<Text>().text = getFTType((oB.betType2 - 2001) % 4);
		// Room types 8 through 12 use SetOddsText, and all other room types use
		// SetOddsMultiplierLabel.
		if (roomType == 8 || roomType == 9 || roomType == 10 || roomType == 11 || roomType == 12)
		{
			WriteAllCoinData.SetOddsText(oddsText, oB.odds);
		}
		else
		{
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText, oB.odds);
		}
		betText.text = CoinFormatter.MoneyMinus(oB.betJetton);
		// A Screen value other than 1, including a missing key, shortens a stake of 1000 or more,
		// so 5000 shows as 5k.
		if (PlayerPrefs.GetInt("Screen") != 1 && oB.betJetton >= 1000)
		{
			betText.text = oB.betJetton / 1000 + "k";
		}
		betText.transform.parent.GetComponent<Image>().enabled = false;
		// The font size depends on the amount only: 30 from a million upward, 40 below that.
		if (oB.betJetton >= 1000000)
		{
			betText.fontSize = 30;
		}
		else
		{
			betText.fontSize = 40;
		}
		subText.text = CoinFormatter.MoneyMinus(oB.actualBetJetton);
		// Here odds are ignored: betJetton 2000 with disc 9500 gives 1900, and the long cast
		// truncates any fraction.
		disText.text = CoinFormatter.MoneyMinus((long)((float)oB.betJetton * ((float)oB.disc / 10000f)));
		// A simulated row returns before textWl is touched, so the label keeps whatever text and
		// colour it had before.
		if (isSim)
		{
			return;
		}
		textWl.color = new Color(0.24f, 0.6f, 0f, 1f);
		// A non-empty wlShow takes precedence; otherwise a positive win is divided by 10000, so
		// 250000 shows as +25, and anything else shows a red LOSE.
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

	/// <summary>
	/// The body is empty, so a call leaves the row unchanged.
	/// </summary>
	public void SetBetPlaceholder(oneBet oB, int roomType)
	{
	}

	/// <summary>
	/// Maps a type index to a localised label: 0 is Big, 1 Small, 2 Odd and 3 Even. Any other value
	/// returns an empty string.
	/// </summary>
	private string getFTType(int type)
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

	public void SetHistoryPlaceholder(oneBet oB, int roomType)
	{
	}

	/// <summary>
	/// Fills the row from a oneBet and shows the caller's tex in green. Here the second pick is
	/// read from betType_2 and the room type from oB.roomType.
	/// </summary>
	public void SetBetResult(oneBet oB, string tex)
	{
		base.gameObject.SetActive(value: true);
		typeObj[0].transform.Find("Text").GetComponent<Text>().text = getKBType((oB.betType - 2001) / 4);
		typeObj[1].transform.Find("Text").GetComponent<Text>().text = getFTType((oB.betType - 2001) % 4);
		typeObj[2].transform.Find("Text").GetComponent<Text>().text = getKBType((oB.betType_2 - 2001) / 4);
		typeObj[3].transform.Find("Text").GetComponent<Text>().text = getFTType((oB.betType_2 - 2001) % 4);
		if (oB.roomType == 8 || oB.roomType == 9 || oB.roomType == 10 || oB.roomType == 11 || oB.roomType == 12)
		{
			WriteAllCoinData.SetOddsText(oddsText, oB.odds);
		}
		else
		{
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText, oB.odds);
		}
		betText.text = CoinFormatter.MoneyMinus(oB.betJetton);
		betText.transform.parent.GetComponent<Image>().enabled = false;
		// Screen 1 uses 30 or 40, otherwise 20 or 30, with the smaller size for a million or more.
		// There is no k shortening on this path.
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
		// Unlike the history methods, negative odds raise the base amount: odds of -2000 with disc
		// 9500 on a stake of 2000 give 2000 × 1.2 × 0.95 = 2280.
		num = ((oB.odds >= 0) ? ((float)oB.betJetton * ((float)oB.disc / 10000f)) : ((float)oB.betJetton * (1f - (float)oB.odds / 10000f) * ((float)oB.disc / 10000f)));
		disText.text = CoinFormatter.MoneyMinus((int)num);
		subText.text = CoinFormatter.MoneyMinus(oB.betActualJetton);
		textWl.color = new Color(0.24f, 0.6f, 0f, 1f);
		textWl.text = tex;
	}

	/// <summary>
	/// Repeats SetBetResult step for step, so keep the two in step.
	/// </summary>
	public void BindResultText(oneBet oB, string tex)
	{
		base.gameObject.SetActive(value: true);
		typeObj[0].transform.Find("Text").GetComponent<Text>().text = getKBType((oB.betType - 2001) / 4);
		typeObj[1].transform.Find("Text").GetComponent<Text>().text = getFTType((oB.betType - 2001) % 4);
		typeObj[2].transform.Find("Text").GetComponent<Text>().text = getKBType((oB.betType_2 - 2001) / 4);
		typeObj[3].transform.Find("Text").GetComponent<Text>().text = getFTType((oB.betType_2 - 2001) % 4);
		if (oB.roomType == 8 || oB.roomType == 9 || oB.roomType == 10 || oB.roomType == 11 || oB.roomType == 12)
		{
			WriteAllCoinData.SetOddsText(oddsText, oB.odds);
		}
		else
		{
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText, oB.odds);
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
		textWl.color = new Color(0.24f, 0.6f, 0f, 1f);
		textWl.text = tex;
	}

	/// <summary>
	/// Same steps as AddBetHistory, including the odds-free discount and the early return for
	/// simulated rows.
	/// </summary>
	public void BindHistoryItem(oneBetHistory_Lottery oB, int roomType, bool isAdd0, bool isSim)
	{
		base.gameObject.SetActive(value: true);
		typeObj[0].transform.Find("Text").GetComponent<Text>().text = getKBType((oB.betType - 2001) / 4);
		typeObj[1].transform.Find("Text").GetComponent<Text>().text = getFTType((oB.betType - 2001) % 4);
		typeObj[2].transform.Find("Text").GetComponent<Text>().text = getKBType((oB.betType2 - 2001) / 4);
		typeObj[3].transform.Find("Text").GetComponent<Text>().text = getFTType((oB.betType2 - 2001) % 4);
		if (roomType == 8 || roomType == 9 || roomType == 10 || roomType == 11 || roomType == 12)
		{
			WriteAllCoinData.SetOddsText(oddsText, oB.odds);
		}
		else
		{
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText, oB.odds);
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
		subText.text = CoinFormatter.MoneyMinus(oB.actualBetJetton);
		// The discount ignores odds, matching AddBetHistory.
		disText.text = CoinFormatter.MoneyMinus((long)((float)oB.betJetton * ((float)oB.disc / 10000f)));
		if (isSim)
		{
			return;
		}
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
}
