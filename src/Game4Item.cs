/*
 * Fills one row of a 2D bet list: the bet amount, the front, middle or rear label, the odds, the
 * discount, the subtotal, and which two of the four digit slots show the picked digits. ShowBet or
 * ShowBetDetail takes the row data and a room config and builds an odds key from the position and
 * the root's speace4D mode. LocalIns then sets the base odds and the money figures, and special
 * odds for the picked number override the odds label. The clear button is wired only while the
 * object is enabled and hands the row id back through clearD.
 */
using DG.Tweening;
using LotteryProto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Game4Item : MonoBehaviour
{
	/// <summary>
	/// Must be assigned by the owner before the clear button is clicked, because ClickEvent invokes
	/// it directly.
	/// </summary>
	public ClearCallback clearD;
	[SerializeField]
	private Button[] numsBtn;
	[SerializeField]
	private Text txtType;
	[SerializeField]
	private Text txtOdds;
	[SerializeField]
	private Text txtDiscount;
	[SerializeField]
	private Text txtSubtotal;
	[SerializeField]
	private Button payBet;
	[SerializeField]
	private Button btnClear;
	/// <summary>
	/// Row id passed back through clearD; the logs print it one-based.
	/// </summary>
	[HideInInspector]
	public int curItemId;

	private bool openFlash;

	private GameObject curBtn;

	private int curLuckNum;

	private int index = -1;

	private int[] numBet = new int[] { -1, -1, -1, -1 };

	/// <summary>
	/// Bet amount text kept for LocalIns to parse; it must be a whole number or long.Parse throws.
	/// </summary>
	private string curBet = string.Empty;

	private int targetLuckNum = 9;

	private int multiple;

	private string numType = string.Empty;

	// Update is called once per frame
	private void Update()
	{
	}

	/// <summary>
	/// Searches only the first specailOdds entry whose betType equals type, and the first of its
	/// details whose specalNum equals specialNum writes its odds to the given label. With no match,
	/// the label keeps its current text, such as the base odds from LocalIns.
	/// </summary>
	private void ApplySpecialOdds(LotteryProto.oneRoom oldRoom, int type, string specialNum, Text txtOdds)
	{
		for (int i = 0; i < oldRoom.specailOdds.Length; i++)
		{
			if (oldRoom.specailOdds[i].betType == type)
			{
				for (int j = 0; j < oldRoom.specailOdds[i].detail.Length; j++)
				{
					if (oldRoom.specailOdds[i].detail[j].specalNum == specialNum)
					{
						WriteAllCoinData.SetOddsMultiplierLabel(txtOdds, oldRoom.specailOdds[i].detail[j].odds);
						break;
					}
				}
				break;
			}
		}
	}

	private void OnDisable()
	{
		// Pairs with the AddListener in OnEnable, so disabling and re-enabling the row never
		// stacks more than one ClickEvent listener.
		btnClear.onClick.RemoveListener(ClickEvent);
	}

	private void OnEnable()
	{
		btnClear.onClick.AddListener(ClickEvent);
	}

	public void ShowBet(int itemId, string curBet, string numType, int betType, LotteryProto.oneRoom oldRoom)
	{
		curItemId = itemId;
		multiple = oldRoom.multiple;
		Debug.Log("当前ID为: " + (itemId + 1) + " 当前数字为：" + numType);
		// A Screen preference of 1 shifts the type label; any other value leaves it where the
		// layout put it.
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130, 16);
		}
		txtType.transform.Find("TYPEM").gameObject.SetActive(true);
		txtType.text = "2D";
		this.curBet = curBet;
		payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
		// The odds key is 3, 4 or 5 for front, middle or rear, plus 20 when speace4D is 2, so
		// middle in that mode gives 24. An unknown betType logs an error and leaves the key at 0
		// or 20.
		int num = 0;
		if (UIGame40Root.GetInstance().speace4D == 2)
		{
			num += 20;
		}
		switch (betType)
		{
		case 0:
			txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_FRONT);
			num += 3;
			break;
		case 1:
			txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_MIDDLE1);
			num += 4;
			break;
		case 2:
			txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_REAR);
			num += 5;
			break;
		default:
			Debug.LogError("当前选择的类型不对");
			break;
		}
		// curBet was assigned above, so LocalIns parses the new amount. Special odds are applied
		// after it so they replace its base odds on the label.
		LocalIns(oldRoom, num);
		for (int i = 0; i < oldRoom.specailOdds.Length; i++)
		{
			if (oldRoom.specailOdds[i].betType == num)
			{
				for (int j = 0; j < oldRoom.specailOdds[i].detail.Length; j++)
				{
					if (oldRoom.specailOdds[i].detail[j].specalNum == numType)
					{
						WriteAllCoinData.SetOddsMultiplierLabel(txtOdds, oldRoom.specailOdds[i].detail[j].odds);
						break;
					}
				}
				break;
			}
		}
		ApplySpecialOdds(oldRoom, num, numType, txtOdds);
		if (num == 21)
		{
			txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
			txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
			ApplySpecialOdds(oldRoom, 28, numType, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
			ApplySpecialOdds(oldRoom, 29, numType, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
		}
		else if (num == 22)
		{
			txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
			txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
			ApplySpecialOdds(oldRoom, 26, numType, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
			ApplySpecialOdds(oldRoom, 27, numType, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
		}
		// All four digit labels are hidden, then the two adjacent slots starting at index betType
		// show the first two characters of numType. For example, betType 1 with "57" puts 5 on
		// slot 1 and 7 on slot 2. A numType shorter than two characters throws.
		for (int k = 0; k < 4; k++)
		{
			numsBtn[k].transform.Find("TextNum").gameObject.SetActive(false);
		}
		for (int l = 0; l < 2; l++)
		{
			numsBtn[l + betType].transform.Find("TextNum").GetComponent<Text>().text = numType[l].ToString();
			numsBtn[l + betType].transform.Find("TextNum").gameObject.SetActive(true);
		}
	}

	private void ClickEvent()
	{
		clearD(curItemId);
	}

	/// <summary>
	/// Uses the first odds entry whose betType equals disKey; with none, the odds, discount and
	/// subtotal keep their old text. disc_2d is in ten-thousandths: amount 100, multiple 2 and
	/// disc_2d 1500 give discount (long)(200 × 0.15) = 30 and subtotal (long)(200 × 0.85) = 170,
	/// each truncated toward zero.
	/// </summary>
	private void LocalIns(LotteryProto.oneRoom roomConfig, int disKey)
	{
		for (int i = 0; i < roomConfig.odds.Length; i++)
		{
			if (roomConfig.odds[i].betType == disKey)
			{
				Debug.Log("当前我的钱为 ：" + curBet + " 当前的DISC ：" + roomConfig.disc.disc_2d);
				WriteAllCoinData.SetOddsMultiplierLabel(txtOdds, roomConfig.odds[i].odds);
				txtDiscount.text = CoinFormatter.MoneyMinus((long)(long.Parse(curBet) * roomConfig.multiple * (roomConfig.disc.disc_2d / 10000f)));
				txtSubtotal.text = CoinFormatter.MoneyMinus((long)(long.Parse(curBet) * roomConfig.multiple * (1f - roomConfig.disc.disc_2d / 10000f)));
				break;
			}
		}
	}

	/// <summary>
	/// Runs the same steps as ShowBet: type label, odds key, money figures, special odds and digit
	/// slots.
	/// </summary>
	public void ShowBetDetail(int itemId, string curBet, string numType, int betType, LotteryProto.oneRoom oldRoom)
	{
		curItemId = itemId;
		multiple = oldRoom.multiple;
		Debug.Log("当前ID为: " + (itemId + 1) + " 当前数字为：" + numType);
		if (PlayerPrefs.GetInt("Screen") == 1)
		{
			txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130, 16);
		}
		txtType.transform.Find("TYPEM").gameObject.SetActive(true);
		txtType.text = "2D";
		this.curBet = curBet;
		payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
		int num = 0;
		if (UIGame40Root.GetInstance().speace4D == 2)
		{
			num += 20;
		}
		switch (betType)
		{
		case 0:
			txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_FRONT);
			num += 3;
			break;
		case 1:
			txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_MIDDLE1);
			num += 4;
			break;
		case 2:
			txtType.transform.Find("TYPEM").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_REAR);
			num += 5;
			break;
		default:
			Debug.LogError("当前选择的类型不对");
			break;
		}
		LocalIns(oldRoom, num);
		for (int i = 0; i < oldRoom.specailOdds.Length; i++)
		{
			if (oldRoom.specailOdds[i].betType == num)
			{
				for (int j = 0; j < oldRoom.specailOdds[i].detail.Length; j++)
				{
					if (oldRoom.specailOdds[i].detail[j].specalNum == numType)
					{
						WriteAllCoinData.SetOddsMultiplierLabel(txtOdds, oldRoom.specailOdds[i].detail[j].odds);
						break;
					}
				}
				break;
			}
		}
		ApplySpecialOdds(oldRoom, num, numType, txtOdds);
		if (num == 21)
		{
			txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
			txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
			ApplySpecialOdds(oldRoom, 28, numType, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
			ApplySpecialOdds(oldRoom, 29, numType, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
		}
		else if (num == 22)
		{
			txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
			txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
			ApplySpecialOdds(oldRoom, 26, numType, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
			ApplySpecialOdds(oldRoom, 27, numType, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
		}
		for (int k = 0; k < 4; k++)
		{
			numsBtn[k].transform.Find("TextNum").gameObject.SetActive(false);
		}
		for (int l = 0; l < 2; l++)
		{
			numsBtn[l + betType].transform.Find("TextNum").GetComponent<Text>().text = numType[l].ToString();
			numsBtn[l + betType].transform.Find("TextNum").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Receives the curItemId of the row whose clear button was clicked.
	/// </summary>
	public delegate void ClearCallback(int itemId);
}
