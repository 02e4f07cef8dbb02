/*
 * Fills one row of a lottery bet list from a bet record: the stake, a computed discount amount,
 * the actual stake, odds labels, a bet type label, the chosen digits and a win/lose line.
 * ShowBetHistory and AddBetHistory take a oneBetHistory_Lottery with the room type passed in and
 * work out the result line from the record. SetBetResult and ShowBetOutcome take a oneBet, read
 * the room type from it and show text supplied by the caller. A row can be filled more than once,
 * so every entry point first hides typeText and, for room types up to 2, hides all digit slots.
 * After that, a switch on betType turns on only what that bet type uses. Both private
 * ShowBetNumbers overloads spread a bet number string across the digit slots, one character per
 * slot.
 */
using ClientProto;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every entry in itemNum needs a child named TextNum that carries a Text component, because every
/// path finds that child by name each time it is used.
/// </summary>
public class DetailsDataItem4DC : MonoBehaviour, IBetResultView
{
	/// <summary>
	/// Digit slots, ordered from left to right. The 2D rear case writes to index 3 and the 4D case
	/// loops over all of them, so at least four slots are needed. The 3D case fills every slot
	/// except slot 0.
	/// </summary>
	[SerializeField]
	private GameObject[] itemNum;

	/// <summary>
	/// Odds labels. Index 0 is written for every bet type. Index 1 is written for types 21, 22, 301
	/// to 303, 401 and 402. Index 2 is written for 21, 22 and 301 to 303, so the array needs at
	/// least three entries.
	/// </summary>
	[SerializeField]
	private Text[] oddsText;

	/// <summary>
	/// Stake label. Its parent must have an Image component, because every fill disables that
	/// Image.
	/// </summary>
	[SerializeField]
	private Text betText;

	/// <summary>
	/// Shows the discount amount. It is worked out from the stake, the odds and disc, then
	/// truncated to an int before formatting.
	/// </summary>
	[SerializeField]
	private Text disCountText;

	/// <summary>
	/// Shows the record's actual stake field, formatted with CoinFormatter.MoneyMinus.
	/// </summary>
	[SerializeField]
	private Text subText;

	/// <summary>
	/// Bet type label. Each fill hides it at the start, and only bet types 101 to 104 show it
	/// again.
	/// </summary>
	[SerializeField]
	private Text typeText;

	/// <summary>
	/// Win/lose line. Its colour and text are set on each fill, except for history rows with isIn
	/// true. For those rows only the text is cleared and the colour from the previous fill stays.
	/// </summary>
	[SerializeField]
	private Text textWl;

	public int curItemId;

	/// <summary>
	/// Fills the row from a history record. roomType decides whether the digit slots and odds
	/// layout are reset. isIn decides whether the result is shown or the line is left blank.
	/// </summary>
	public void ShowBetHistory(oneBetHistory_Lottery oneBetData, int roomType, bool isIn, bool isComputer)
	{
		base.gameObject.SetActive(value: true);
		typeText.gameObject.SetActive(value: false);
		// The full formatted stake is set first, because the check below may replace it with a
		// shorter form.
		betText.text = CoinFormatter.MoneyMinus(oneBetData.betJetton);
		betText.transform.parent.GetComponent<Image>().enabled = false;
		// When the stored Screen preference is not 1, stakes of 1000 or more are shortened to the
		// stake divided by 1000 plus a k suffix. For example, 25000 is shown as 25k.
		if (PlayerPrefs.GetInt("Screen") != 1 && oneBetData.betJetton >= 1000L)
		{
			betText.text = oneBetData.betJetton / 1000 + "k";
		}
		// In the history methods the font size depends only on the stake, not on the Screen
		// preference: 30 for 1,000,000 and above, otherwise 40.
		if (oneBetData.betJetton >= 1000000)
		{
			betText.fontSize = 30;
		}
		else
		{
			betText.fontSize = 40;
		}
		double num = 0.0;
		// odds and disc are both scaled by 10000. With negative odds, the stake is multiplied by
		// (1 - odds/10000) and then by disc/10000. For example, stake 1000, odds -5000 and disc
		// 9000 give 1000 × 1.5 × 0.9 = 1350. With odds of 0 or more only disc applies, so the same
		// stake gives 900.
		if (oneBetData.odds < 0)
		{
			num = oneBetData.betJetton * (1f - oneBetData.odds / 10000f) * (oneBetData.disc / 10000f);
		}
		else
		{
			num = oneBetData.betJetton * (oneBetData.disc / 10000f);
		}
		// The int cast drops the fraction before formatting, so 1349.7 is shown as 1349.
		disCountText.text = CoinFormatter.MoneyMinus((int)num);
		subText.text = CoinFormatter.MoneyMinus(oneBetData.actualBetJetton);
		// For rows where isIn is true, textWl is emptied, so a reused row shows no earlier result.
		if (!isIn)
		{
			// Green is the default colour for the result line; only the LOSE branch switches it to
			// red.
			textWl.color = new Color(0.24f, 0.6f, 0f, 1f);
			// A non-empty wlShow from the record takes priority over a result computed from win.
			if (oneBetData.wlShow != string.Empty)
			{
				textWl.text = oneBetData.wlShow;
			}
			else if (oneBetData.win > 0)
			{
				// win is divided by 10000 before formatting, so a win of 50000 is shown as a plus
				// sign followed by MoneyMinus of 5.
				textWl.text = "+" + CoinFormatter.MoneyMinus(oneBetData.win / 10000);
			}
			else
			{
				// With no wlShow text, a win of zero or less counts as a loss and is shown in red.
				textWl.text = "LOSE";
				textWl.color = new Color(0.87f, 0.18f, 0.18f, 1f);
			}
		}
		else
		{
			textWl.text = string.Empty;
		}
		// Odds label 0 is written for every bet type before the room-type layout step, so it is
		// set even when roomType is above 2.
		WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
		// For room types up to 2, every digit slot is hidden first. This lets the switch below
		// show only the slots the bet type needs. For higher room types no slot is hidden here, so
		// slots stay as the previous fill left them unless the switch writes to them.
		if (roomType <= 2)
		{
			for (int i = 0; i < itemNum.Length; i++)
			{
				itemNum[i].transform.Find("TextNum").gameObject.SetActive(value: false);
			}
			// Types 21 and 22 show all three odds labels and move label 0 up to y 24.4 so the
			// three stack. Other types up to 29 hide labels 1 and 2 and put label 0 back at y 0.
			// Types above 29 keep the odds layout from the previous fill.
			if (oneBetData.betType == 22 || oneBetData.betType == 21)
			{
				WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
				WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
				oddsText[1].gameObject.SetActive(value: true);
				oddsText[2].gameObject.SetActive(value: true);
				oddsText[0].transform.localPosition = new Vector3(oddsText[0].transform.localPosition.x, 24.4f, 0f);
			}
			else if (oneBetData.betType <= 29)
			{
				oddsText[1].gameObject.SetActive(value: false);
				oddsText[2].gameObject.SetActive(value: false);
				oddsText[0].transform.localPosition = new Vector3(oddsText[0].transform.localPosition.x, 0f, 0f);
			}
		}
		// Each case sets up the type label and the digit slots its bet type uses. A betType with
		// no matching case leaves the slots as the reset above left them.
		switch (oneBetData.betType)
		{
		// 4D writes one character into each slot, so betNumber needs at least itemNum.Length
		// characters. typeText gets text and a font size but stays hidden from the start of the
		// method.
		case 1:
		case 21:
			typeText.text = "4D";
			typeText.fontSize = 35;
			for (int k = 0; k < itemNum.Length; k++)
			{
				itemNum[k].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[k].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[k].ToString();
			}
			break;
		// 3D skips slot 0 and fills slots 1 onward from character 0, which right-aligns the
		// number. With four slots, 123 goes into slots 1, 2 and 3.
		case 2:
		case 22:
			typeText.text = "3D";
			typeText.fontSize = 35;
			for (int m = 1; m < itemNum.Length; m++)
			{
				itemNum[m].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[m].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[m - 1].ToString();
			}
			break;
		// The front, middle and rear 2D cases put two characters into slots 0-1, 1-2 and 2-3, each
		// starting from character 0. They use font size 25 for the localized label instead of 35.
		case 3:
		case 23:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DFRONT);
			typeText.fontSize = 25;
			for (int l = 0; l < 2; l++)
			{
				itemNum[l].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[l].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[l].ToString();
			}
			break;
		case 4:
		case 24:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DMIDDLE);
			typeText.fontSize = 25;
			for (int n = 1; n < 3; n++)
			{
				itemNum[n].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[n].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[n - 1].ToString();
			}
			break;
		case 5:
		case 25:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DREAR);
			typeText.fontSize = 25;
			for (int num4 = 2; num4 < 4; num4++)
			{
				itemNum[num4].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[num4].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[num4 - 2].ToString();
			}
			break;
		// Types 101 to 104 put the whole betNumber string into slot 0 instead of one character per
		// slot. They are the only cases that make typeText visible.
		case 101:
			typeText.text = "As";
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 102:
			typeText.text = "Kop";
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 103:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Head);
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 104:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Tail);
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		// 201 puts the whole string into slot 0 and keeps typeText hidden.
		case 201:
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		// 301 to 303 set all three odds labels and then spread the number across the slots through
		// the history overload of ShowBetNumbers.
		case 301:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
			ShowBetNumbers(oneBetData);
			break;
		case 302:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
			ShowBetNumbers(oneBetData);
			break;
		case 303:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
			ShowBetNumbers(oneBetData);
			break;
		// 401 and 402 set two odds labels, spread the number, and then hide typeText again.
		case 401:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			ShowBetNumbers(oneBetData);
			typeText.gameObject.SetActive(value: false);
			break;
		case 402:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			ShowBetNumbers(oneBetData);
			typeText.gameObject.SetActive(value: false);
			break;
		}
	}

	private void OnDisable()
	{
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// Fills the row from a oneBet and shows text as the result line. It follows ShowBetHistory
	/// with these differences: the room type comes from the bet, the stake is never shortened to
	/// the k form, the font size also depends on the Screen preference, and the result is never
	/// worked out from the record.
	/// </summary>
	public void SetBetResult(oneBet oneBetData, string text)
	{
		typeText.gameObject.SetActive(value: false);
		base.gameObject.SetActive(value: true);
		betText.text = CoinFormatter.MoneyMinus(oneBetData.betJetton);
		betText.transform.parent.GetComponent<Image>().enabled = false;
		// When Screen is 1, the stake font is 30 for 1,000,000 and above, otherwise 40. Any other
		// Screen value uses 20 and 30 for the same ranges.
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			if (oneBetData.betJetton >= 1000000)
			{
				betText.fontSize = 30;
			}
			else
			{
				betText.fontSize = 40;
			}
		}
		else if (oneBetData.betJetton >= 1000000)
		{
			betText.fontSize = 20;
		}
		else
		{
			betText.fontSize = 30;
		}
		// In this record type the actual stake is read from betActualJetton.
		subText.text = CoinFormatter.MoneyMinus(oneBetData.betActualJetton);
		double num = 0.0;
		// Same discount formula as in the history methods, with odds and disc both scaled by
		// 10000. Odds of -2000, stake 500 and disc 10000 give 500 × 1.2 × 1.0 = 600.
		if (oneBetData.odds < 0)
		{
			num = oneBetData.betJetton * (1f - oneBetData.odds / 10000f) * (oneBetData.disc / 10000f);
		}
		else
		{
			num = oneBetData.betJetton * (oneBetData.disc / 10000f);
		}
		disCountText.text = CoinFormatter.MoneyMinus((int)num);
		WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
		// Unlike the history methods, every type here except 21 and 22 hides labels 1 and 2 and
		// puts label 0 back at y 0, including types above 29.
		if (oneBetData.roomType <= 2)
		{
			for (int i = 0; i < itemNum.Length; i++)
			{
				itemNum[i].transform.Find("TextNum").gameObject.SetActive(value: false);
			}
			if (oneBetData.betType == 22 || oneBetData.betType == 21)
			{
				WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
				WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
				oddsText[1].gameObject.SetActive(value: true);
				oddsText[2].gameObject.SetActive(value: true);
				oddsText[0].transform.localPosition = new Vector3(oddsText[0].transform.localPosition.x, 24.4f, 0f);
			}
			else
			{
				oddsText[1].gameObject.SetActive(value: false);
				oddsText[2].gameObject.SetActive(value: false);
				oddsText[0].transform.localPosition = new Vector3(oddsText[0].transform.localPosition.x, 0f, 0f);
			}
		}
		// The caller's text is always shown in green, since no win or lose check is made here.
		textWl.color = new Color(0.24f, 0.6f, 0f, 1f);
		textWl.text = text;
		// The cases match ShowBetHistory, except that 401 and 402 do not hide typeText a second
		// time. It is already hidden from the start of this method.
		switch (oneBetData.betType)
		{
		// 4D reads one character per slot across all of itemNum, so a shorter betNumber makes this
		// loop index past its end.
		case 1:
		case 21:
			typeText.text = "4D";
			typeText.fontSize = 35;
			for (int k = 0; k < itemNum.Length; k++)
			{
				itemNum[k].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[k].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[k].ToString();
			}
			break;
		// With four slots, 3D maps characters 0, 1 and 2 to slots 1, 2 and 3, leaving slot 0
		// hidden if the room-type reset ran.
		case 2:
		case 22:
			typeText.text = "3D";
			typeText.fontSize = 35;
			for (int m = 1; m < itemNum.Length; m++)
			{
				itemNum[m].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[m].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[m - 1].ToString();
			}
			break;
		case 3:
		case 23:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DFRONT);
			typeText.fontSize = 25;
			for (int l = 0; l < 2; l++)
			{
				itemNum[l].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[l].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[l].ToString();
			}
			break;
		case 4:
		case 24:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DMIDDLE);
			typeText.fontSize = 25;
			for (int n = 1; n < 3; n++)
			{
				itemNum[n].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[n].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[n - 1].ToString();
			}
			break;
		case 5:
		case 25:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DREAR);
			typeText.fontSize = 25;
			for (int num2 = 2; num2 < 4; num2++)
			{
				itemNum[num2].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[num2].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[num2 - 2].ToString();
			}
			break;
		case 101:
			typeText.text = "As";
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 102:
			typeText.text = "Kop";
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 103:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Head);
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 104:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Tail);
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 201:
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		// The oneBet overload of ShowBetNumbers is used here, and it fills slots from index 0
		// upward.
		case 301:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
			ShowBetNumbers(oneBetData);
			break;
		case 302:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
			ShowBetNumbers(oneBetData);
			break;
		case 303:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
			ShowBetNumbers(oneBetData);
			break;
		case 401:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			ShowBetNumbers(oneBetData);
			break;
		case 402:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			ShowBetNumbers(oneBetData);
			break;
		}
	}

	/// <summary>
	/// Shows character i of betNumber in slot i, for each character. Slots past the end of the
	/// string keep their previous state. A betNumber longer than itemNum throws
	/// IndexOutOfRangeException partway through, after the earlier slots have been written.
	/// </summary>
	private void ShowBetNumbers(oneBet oneBetData)
	{
		for (int i = 0; i < oneBetData.betNumber.Length; i++)
		{
			itemNum[i].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[i].ToString();
		}
	}

	/// <summary>
	/// Runs the same steps as SetBetResult on the same kind of arguments, so a layout change made
	/// to one must be copied to the other for rows to look the same.
	/// </summary>
	public void ShowBetOutcome(oneBet oneBetData, string text)
	{
		typeText.gameObject.SetActive(value: false);
		base.gameObject.SetActive(value: true);
		betText.text = CoinFormatter.MoneyMinus(oneBetData.betJetton);
		betText.transform.parent.GetComponent<Image>().enabled = false;
		// Screen-dependent stake font size: 30 or 40 when Screen is 1, otherwise 20 or 30, with
		// the switch at a stake of 1,000,000.
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			if (oneBetData.betJetton >= 1000000)
			{
				betText.fontSize = 30;
			}
			else
			{
				betText.fontSize = 40;
			}
		}
		else if (oneBetData.betJetton >= 1000000)
		{
			betText.fontSize = 20;
		}
		else
		{
			betText.fontSize = 30;
		}
		subText.text = CoinFormatter.MoneyMinus(oneBetData.betActualJetton);
		double num = 0.0;
		// Discount shown as a truncated int. Negative odds raise the base by (1 - odds/10000)
		// before the disc/10000 factor is applied.
		if (oneBetData.odds < 0)
		{
			num = oneBetData.betJetton * (1f - oneBetData.odds / 10000f) * (oneBetData.disc / 10000f);
		}
		else
		{
			num = oneBetData.betJetton * (oneBetData.disc / 10000f);
		}
		disCountText.text = CoinFormatter.MoneyMinus((int)num);
		WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
		// For room types up to 2, the slots are hidden and the odds labels laid out before the
		// switch. Label 0 is moved to y 24.4 only for types 21 and 22.
		if (oneBetData.roomType <= 2)
		{
			for (int i = 0; i < itemNum.Length; i++)
			{
				itemNum[i].transform.Find("TextNum").gameObject.SetActive(value: false);
			}
			if (oneBetData.betType == 22 || oneBetData.betType == 21)
			{
				WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
				WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
				oddsText[1].gameObject.SetActive(value: true);
				oddsText[2].gameObject.SetActive(value: true);
				oddsText[0].transform.localPosition = new Vector3(oddsText[0].transform.localPosition.x, 24.4f, 0f);
			}
			else
			{
				oddsText[1].gameObject.SetActive(value: false);
				oddsText[2].gameObject.SetActive(value: false);
				oddsText[0].transform.localPosition = new Vector3(oddsText[0].transform.localPosition.x, 0f, 0f);
			}
		}
		// The result line shows the caller's text in green, with no loss colouring.
		textWl.color = new Color(0.24f, 0.6f, 0f, 1f);
		textWl.text = text;
		// The bet type decides the label and which slots get digits. 101 to 104 and 201 put the
		// whole string into slot 0.
		switch (oneBetData.betType)
		{
		case 1:
		case 21:
			typeText.text = "4D";
			typeText.fontSize = 35;
			for (int k = 0; k < itemNum.Length; k++)
			{
				itemNum[k].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[k].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[k].ToString();
			}
			break;
		case 2:
		case 22:
			typeText.text = "3D";
			typeText.fontSize = 35;
			for (int m = 1; m < itemNum.Length; m++)
			{
				itemNum[m].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[m].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[m - 1].ToString();
			}
			break;
		case 3:
		case 23:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DFRONT);
			typeText.fontSize = 25;
			for (int l = 0; l < 2; l++)
			{
				itemNum[l].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[l].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[l].ToString();
			}
			break;
		case 4:
		case 24:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DMIDDLE);
			typeText.fontSize = 25;
			for (int n = 1; n < 3; n++)
			{
				itemNum[n].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[n].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[n - 1].ToString();
			}
			break;
		case 5:
		case 25:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DREAR);
			typeText.fontSize = 25;
			for (int num2 = 2; num2 < 4; num2++)
			{
				itemNum[num2].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[num2].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[num2 - 2].ToString();
			}
			break;
		case 101:
			typeText.text = "As";
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 102:
			typeText.text = "Kop";
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 103:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Head);
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 104:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Tail);
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 201:
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		// 301 to 303 fill odds labels 0 to 2 before spreading the digits.
		case 301:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
			ShowBetNumbers(oneBetData);
			break;
		case 302:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
			ShowBetNumbers(oneBetData);
			break;
		case 303:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
			ShowBetNumbers(oneBetData);
			break;
		// 401 and 402 fill odds labels 0 and 1 only and spread the digits from slot 0.
		case 401:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			ShowBetNumbers(oneBetData);
			break;
		case 402:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			ShowBetNumbers(oneBetData);
			break;
		}
	}

	/// <summary>
	/// Runs the same steps as ShowBetHistory on the same arguments, so any change to one must be
	/// copied to the other to keep history rows the same.
	/// </summary>
	public void AddBetHistory(oneBetHistory_Lottery oneBetData, int roomType, bool isIn, bool isComputer)
	{
		base.gameObject.SetActive(value: true);
		typeText.gameObject.SetActive(value: false);
		betText.text = CoinFormatter.MoneyMinus(oneBetData.betJetton);
		betText.transform.parent.GetComponent<Image>().enabled = false;
		// With Screen not 1, a stake of 1000 or more is replaced by the stake divided by 1000 plus
		// k, so 3000 is shown as 3k.
		if (PlayerPrefs.GetInt("Screen") != 1 && oneBetData.betJetton >= 1000L)
		{
			betText.text = oneBetData.betJetton / 1000 + "k";
		}
		if (oneBetData.betJetton >= 1000000)
		{
			betText.fontSize = 30;
		}
		else
		{
			betText.fontSize = 40;
		}
		double num = 0.0;
		// Same discount as ShowBetHistory: with negative odds, stake × (1 - odds/10000) ×
		// disc/10000; otherwise stake × disc/10000.
		if (oneBetData.odds < 0)
		{
			num = oneBetData.betJetton * (1f - oneBetData.odds / 10000f) * (oneBetData.disc / 10000f);
		}
		else
		{
			num = oneBetData.betJetton * (oneBetData.disc / 10000f);
		}
		disCountText.text = CoinFormatter.MoneyMinus((int)num);
		subText.text = CoinFormatter.MoneyMinus(oneBetData.actualBetJetton);
		// textWl shows the result only for rows where isIn is false.
		if (!isIn)
		{
			// The result line starts green. wlShow wins if not empty, then a positive win divided
			// by 10000, otherwise LOSE in red.
			textWl.color = new Color(0.24f, 0.6f, 0f, 1f);
			if (oneBetData.wlShow != string.Empty)
			{
				textWl.text = oneBetData.wlShow;
			}
			else if (oneBetData.win > 0)
			{
				textWl.text = "+" + CoinFormatter.MoneyMinus(oneBetData.win / 10000);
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
		WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
		// The room-type reset runs only up to type 2. Types 21 and 22 stack three odds labels, and
		// other types up to 29 show label 0 alone at y 0.
		if (roomType <= 2)
		{
			for (int i = 0; i < itemNum.Length; i++)
			{
				itemNum[i].transform.Find("TextNum").gameObject.SetActive(value: false);
			}
			if (oneBetData.betType == 22 || oneBetData.betType == 21)
			{
				WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
				WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
				oddsText[1].gameObject.SetActive(value: true);
				oddsText[2].gameObject.SetActive(value: true);
				oddsText[0].transform.localPosition = new Vector3(oddsText[0].transform.localPosition.x, 24.4f, 0f);
			}
			else if (oneBetData.betType <= 29)
			{
				oddsText[1].gameObject.SetActive(value: false);
				oddsText[2].gameObject.SetActive(value: false);
				oddsText[0].transform.localPosition = new Vector3(oddsText[0].transform.localPosition.x, 0f, 0f);
			}
		}
		// The switch follows ShowBetHistory case for case, including hiding typeText again for 401
		// and 402.
		switch (oneBetData.betType)
		{
		case 1:
		case 21:
			typeText.text = "4D";
			typeText.fontSize = 35;
			for (int k = 0; k < itemNum.Length; k++)
			{
				itemNum[k].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[k].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[k].ToString();
			}
			break;
		case 2:
		case 22:
			typeText.text = "3D";
			typeText.fontSize = 35;
			for (int m = 1; m < itemNum.Length; m++)
			{
				itemNum[m].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[m].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[m - 1].ToString();
			}
			break;
		case 3:
		case 23:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DFRONT);
			typeText.fontSize = 25;
			for (int l = 0; l < 2; l++)
			{
				itemNum[l].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[l].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[l].ToString();
			}
			break;
		case 4:
		case 24:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DMIDDLE);
			typeText.fontSize = 25;
			for (int n = 1; n < 3; n++)
			{
				itemNum[n].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[n].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[n - 1].ToString();
			}
			break;
		case 5:
		case 25:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DREAR);
			typeText.fontSize = 25;
			for (int num4 = 2; num4 < 4; num4++)
			{
				itemNum[num4].transform.Find("TextNum").gameObject.SetActive(value: true);
				itemNum[num4].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[num4 - 2].ToString();
			}
			break;
		case 101:
			typeText.text = "As";
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 102:
			typeText.text = "Kop";
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 103:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Head);
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 104:
			typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Tail);
			typeText.gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		case 201:
			itemNum[0].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber;
			break;
		// 301 to 303 set three odds labels, then pass the record to the history overload of
		// ShowBetNumbers.
		case 301:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
			ShowBetNumbers(oneBetData);
			break;
		case 302:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
			ShowBetNumbers(oneBetData);
			break;
		case 303:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], oneBetData.odds_2);
			ShowBetNumbers(oneBetData);
			break;
		case 401:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			ShowBetNumbers(oneBetData);
			typeText.gameObject.SetActive(value: false);
			break;
		case 402:
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], oneBetData.odds);
			WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], oneBetData.odds_1);
			ShowBetNumbers(oneBetData);
			typeText.gameObject.SetActive(value: false);
			break;
		}
	}

	/// <summary>
	/// History-record overload with the same per-character behaviour as the oneBet version. Slot i
	/// gets character i, and a betNumber longer than itemNum throws after filling the earlier
	/// slots.
	/// </summary>
	private void ShowBetNumbers(oneBetHistory_Lottery oneBetData)
	{
		for (int i = 0; i < oneBetData.betNumber.Length; i++)
		{
			itemNum[i].transform.Find("TextNum").gameObject.SetActive(value: true);
			itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = oneBetData.betNumber[i].ToString();
		}
	}
}
