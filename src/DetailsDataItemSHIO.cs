/*
 * Fills one bet row: a sprite from the shio array and a localized label chosen by bet type, then
 * the odds, stake, actual stake, discount and a result line. Live bets come in through
 * ShowBetWithMessage or SetBetResult, which show a caller-supplied message. History records come
 * in through ShowHistoryBet or AddBetHistory, which build the result from wlShow or win. Every
 * call overwrites each label it touches, so a pooled row can be refilled without clearing it
 * first. ApplyBetSlot and RefreshBet have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using LotteryProto;

public class DetailsDataItemSHIO : MonoBehaviour, IBetResultView {
	[SerializeField] private GameObject guessZ;
	[SerializeField] private Text oddsText;
	[SerializeField] private Text betText;
	[SerializeField] private Text disText;
	[SerializeField] private Text subText;
	/// <summary>
	/// Indexed by betType minus 501, so betType 501 is element 0, and a type below 501 or past the
	/// array end throws IndexOutOfRangeException.
	/// </summary>
	[SerializeField] private Sprite[] shio;
	[SerializeField] private Text textWl;
	public int curItemId;

	public void ShowBetWithMessage (LotteryProto.oneBet bet, string message) {
		guessZ.GetComponent<Image> ().sprite = shio [bet.betType - 501];
		// The same offset plus 43 picks the text key, so betType 503 uses sprite 2 and GameTextKey
		// 45.
		guessZ.transform.Find ("Text").GetComponent<Text> ().text = LMMonoSingleton<LocManager>.GetInstance ().GetText ((GameTextKey) (bet.betType - 501 + 43));
		gameObject.SetActive (true);
		
		WriteAllCoinData.SetOddsMultiplierLabel (oddsText, bet.odds);

		betText.text = CoinFormatter.MoneyMinus (bet.betJetton);
		subText.text = CoinFormatter.MoneyMinus (bet.betActualJetton);
		
		betText.transform.parent.GetComponent<Image> ().enabled = false;

		// Font size depends on the "Screen" preference and a 1,000,000 stake threshold: Screen 1
		// uses 30 or 40, any other value uses 20 or 30.
		if (PlayerPrefs.GetInt ("Screen") == 1) {
			if (bet.betJetton >= 1000000) {
				betText.fontSize = 30;
			} else {
				betText.fontSize = 40;
			}
		} else {
			if (bet.betJetton >= 1000000) {
				betText.fontSize = 20;
			} else {
				betText.fontSize = 30;
			}
		}

		// Odds and disc are in ten-thousandths. For betJetton 1000, odds -5000 and disc 200, the
		// result is 1000 × 1.5 × 0.02 = 30. For positive odds it is 1000 × 0.02 = 20.
		double discount = 0;
		if (bet.odds < 0) {
			discount = bet.betJetton * (1f - (bet.odds / 10000f)) * (bet.disc / 10000f);
		} else {
			discount = bet.betJetton * (bet.disc / 10000f);
		}

		// The int cast truncates toward zero, so 29.9 shows as 29.
		disText.text = CoinFormatter.MoneyMinus ((int) discount);

		// Live results are always shown in green.
		textWl.color = new Color (0.24f, 0.6f, 0f, 1f);
		textWl.text = message;
	}

	public void ShowHistoryBet (ClientProto.oneBetHistory_Lottery history, int index, bool showActualOnly, bool option) {
		guessZ.GetComponent<Image> ().sprite = shio [history.betType - 501];
		guessZ.transform.Find ("Text").GetComponent<Text> ().text = LMMonoSingleton<LocManager>.GetInstance ().GetText ((GameTextKey) (history.betType - 501 + 43));
		gameObject.SetActive (true);
		
		WriteAllCoinData.SetOddsMultiplierLabel (oddsText, history.odds);

		betText.text = CoinFormatter.MoneyMinus (history.betJetton);
		// On layouts other than Screen 1, stakes of 1000 or more are shown in thousands using
		// integer division, so 2500 becomes "2k".
		if (PlayerPrefs.GetInt ("Screen") != 1) {
			if (history.betJetton >= 1000) {
				betText.text = history.betJetton / 1000 + "k";
			}
		}
		subText.text = CoinFormatter.MoneyMinus (history.actualBetJetton);
		betText.transform.parent.GetComponent<Image> ().enabled = false;

		// In this path the font size ignores the "Screen" preference and uses only the 1,000,000
		// threshold.
		if (history.betJetton >= 1000000) {
			betText.fontSize = 30;
		} else {
			betText.fontSize = 40;
		}

		double discount = 0;
		if (history.odds < 0) {
			discount = history.betJetton * (1f - (history.odds / 10000f)) * (history.disc / 10000f);
		} else {
			discount = history.betJetton * (history.disc / 10000f);
		}

		disText.text = CoinFormatter.MoneyMinus ((int) discount);

		// With showActualOnly the win/lose label is emptied, so a reused row shows no earlier result.
		if (showActualOnly) {
			subText.text = CoinFormatter.MoneyMinus (history.actualBetJetton);
			textWl.text = string.Empty;
		} else {
			// Green is set again here because the LOSE branch turns the label red, and a reused
			// row would otherwise keep that color.
			textWl.color = new Color (0.24f, 0.6f, 0f, 1f);

			// A non-empty wlShow takes precedence. Otherwise a positive win is divided by 10000,
			// so 50000 shows as "+" followed by the formatted 5.
			if (history.wlShow != string.Empty) {
				textWl.text = history.wlShow;
			} else {
				if (history.win > 0) {
					textWl.text = "+" + CoinFormatter.MoneyMinus (history.win / 10000);
				} else {
					// A win of zero or less shows LOSE in red.
					textWl.text = "LOSE";
					textWl.color = new Color (0.87f, 0.18f, 0.18f, 1f);
				}
			}
		}
	}

	/// <summary>
	/// Does nothing, so calls made through IBetResultView leave the row unchanged.
	/// </summary>
	public void ApplyBetSlot (LotteryProto.oneBet bet, int index) {
	}

	public void RefreshBet (LotteryProto.oneBet bet, int index) {
		
	}

	/// <summary>
	/// Runs the same steps as ShowHistoryBet, in the same order, with the same results.
	/// </summary>
	public void AddBetHistory (ClientProto.oneBetHistory_Lottery history, int index, bool showActualOnly, bool option) {
		guessZ.GetComponent<Image> ().sprite = shio [history.betType - 501];
		guessZ.transform.Find ("Text").GetComponent<Text> ().text = LMMonoSingleton<LocManager>.GetInstance ().GetText ((GameTextKey) (history.betType - 501 + 43));
		gameObject.SetActive (true);

		WriteAllCoinData.SetOddsMultiplierLabel (oddsText, history.odds);

		betText.text = CoinFormatter.MoneyMinus (history.betJetton);
		if (PlayerPrefs.GetInt ("Screen") != 1) {
			if (history.betJetton >= 1000) {
				betText.text = history.betJetton / 1000 + "k";
			}
		}
		subText.text = CoinFormatter.MoneyMinus (history.actualBetJetton);
		betText.transform.parent.GetComponent<Image> ().enabled = false;

		if (history.betJetton >= 1000000) {
			betText.fontSize = 30;
		} else {
			betText.fontSize = 40;
		}

		double discount = 0;
		if (history.odds < 0) {
			discount = history.betJetton * (1f - (history.odds / 10000f)) * (history.disc / 10000f);
		} else {
			discount = history.betJetton * (history.disc / 10000f);
		}

		disText.text = CoinFormatter.MoneyMinus ((int) discount);

		if (showActualOnly) {
			subText.text = CoinFormatter.MoneyMinus (history.actualBetJetton);
			textWl.text = string.Empty;
		} else {
			textWl.color = new Color (0.24f, 0.6f, 0f, 1f);

			if (history.wlShow != string.Empty) {
				textWl.text = history.wlShow;
			} else {
				if (history.win > 0) {
					textWl.text = "+" + CoinFormatter.MoneyMinus (history.win / 10000);
				} else {
					textWl.text = "LOSE";
					textWl.color = new Color (0.87f, 0.18f, 0.18f, 1f);
				}
			}
		}
	}

	/// <summary>
	/// Runs the same steps as ShowBetWithMessage.
	/// </summary>
	public void SetBetResult (LotteryProto.oneBet bet, string message) {
		guessZ.GetComponent<Image> ().sprite = shio [bet.betType - 501];
		guessZ.transform.Find ("Text").GetComponent<Text> ().text = LMMonoSingleton<LocManager>.GetInstance ().GetText ((GameTextKey) (bet.betType - 501 + 43));
		gameObject.SetActive (true);

		WriteAllCoinData.SetOddsMultiplierLabel (oddsText, bet.odds);

		betText.text = CoinFormatter.MoneyMinus (bet.betJetton);
		subText.text = CoinFormatter.MoneyMinus (bet.betActualJetton);
		
		betText.transform.parent.GetComponent<Image> ().enabled = false;

		if (PlayerPrefs.GetInt ("Screen") == 1) {
			if (bet.betJetton >= 1000000) {
				betText.fontSize = 30;
			} else {
				betText.fontSize = 40;
			}
		} else {
			if (bet.betJetton >= 1000000) {
				betText.fontSize = 20;
			} else {
				betText.fontSize = 30;
			}
		}

		double discount = 0;
		if (bet.odds < 0) {
			discount = bet.betJetton * (1f - (bet.odds / 10000f)) * (bet.disc / 10000f);
		} else {
			discount = bet.betJetton * (bet.disc / 10000f);
		}

		disText.text = CoinFormatter.MoneyMinus ((int) discount);
		
		textWl.color = new Color (0.24f, 0.6f, 0f, 1f);
		textWl.text = message;
	}
}
