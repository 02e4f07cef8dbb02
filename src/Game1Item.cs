/*
 * Drives one bet row of a four-digit lottery screen, which has four digit slots (thousands to
 * ones) and one amount slot, each opened by a button click. A click makes that slot current, tells
 * the shared UIGame40Root singleton which keypad mode applies, and closes the slot that was open
 * before. Keypad input then arrives through SetCurrentNumber for digits or HandleKeyInput for the
 * amount. Each digit change works out the play type and discount again from which slots are
 * filled, and each amount change works out the discount and subtotal again from the amount, the
 * multiple and the room discount. BuildBetRequest turns the same state into a LotteryProto.oneBet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Item項目Script，管理UI
/// </summary>
public class Game1Item : MonoBehaviour
{
	[SerializeField]
	private Button[] numsBtn;		//數字按鈕
	[SerializeField]
	private Text txtType;			//遊戲玩法
	[SerializeField]
	private Text txtOdds;			//賠率
	[SerializeField]
	private Text txtDiscount;		//折扣
	[SerializeField]
	private Text txtSubtotal;		//小結
	[SerializeField]
	private Button payBet;			//下注按鈕

	/// <summary>
	/// Position in numBet of the open digit slot, or -1 when no digit slot is open; the digit
	/// methods index numBet with it directly.
	/// </summary>
	private int index = -1;			//指数标记
	private int curItemId;			// 当前Item的Id
	/// <summary>
	/// -1 marks an empty slot; the play type checks and BuildBetRequest rely on that value.
	/// </summary>
	private int[] numBet = new int[]{ -1, -1, -1, -1 }; //0：千位，1：百位，2：十位，3：个位
	/// <summary>
	/// Digits of the amount as typed, kept by HandleKeyInput to at most four characters with no
	/// leading zero.
	/// </summary>
	private string curBet = string.Empty;	//当前输入金额
	/// <summary>
	/// The open slot; its name "ButtonBet" is how the code tells the amount slot from a digit slot.
	/// </summary>
	private GameObject curBtn = null;		//当前点击赔率的物体（也可称之为游戏玩法显示UI）

	private LotteryProto.roomDisc discT = new LotteryProto.roomDisc (); //当前盘口折扣
	private int numType;							//当前玩法，1：4D，2：3D，3：两位数前，4：两位数中，5：两位数后
	/// <summary>
	/// Read as parts per 10000 of the stake by UpdateBet and BuildBetRequest, so 500 takes 5% off.
	/// </summary>
	private float curDisNum = 0;					//当前玩法折扣
	private int stopLucklyNum = 0;					//停止数字
	private int multiple = 1;						//当前倍数

	/// <summary>
	/// 設置當前ItemId
	/// </summary>
	/// <param name="id"></param>
	public void SetItemIdLabel(int id)
	{
		curItemId = id;
		// The title is one-based, so id 0 shows "1.".
		transform.Find ("TextTitle").GetComponent<Text> ().text = (curItemId + 1) + ".";
	}

	/// <summary>
	/// 顯示金額按鈕
	/// </summary>
	private void OpenBtn(Transform trans)
	{
		UIGame40Root.GetInstance ().btnData = UIGame40Root.ButtonMode.bet;

		// ClosePreBtn must run before curBtn is replaced, because it still works on the previous
		// slot.
		ClosePreBtn (trans);

		curBtn = trans.gameObject;

		// An amount already entered is shown at once; an empty slot flashes its prompt instead.
		if (curBet != string.Empty) {
			trans.Find ("TextS").gameObject.SetActive (false);
			trans.Find ("TextNum").gameObject.SetActive (true);
		} else {
			StartCoroutine ("LoopFlash");
			trans.Find ("TextNum").gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 顯示數字按鈕
	/// </summary>
	private void OpenNumBtn(Transform trans, int index)
	{
		UIGame40Root.GetInstance ().btnData = UIGame40Root.ButtonMode.num;

		ClosePreBtn (trans);

		// index and curBtn change only after ClosePreBtn, because ClosePreUpdate still reads them
		// as the previous digit slot's values.
		this.index = index;
		curBtn = trans.gameObject;

		if (numBet [index] != -1) {
			trans.Find ("TextS").gameObject.SetActive (false);
			trans.Find ("TextNum").gameObject.SetActive (true);
		} else {
			StartCoroutine ("LoopFlash");
			trans.Find ("TextNum").gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 关闭上一个按钮
	/// </summary>
	/// <param name="trans">Trans.</param>
	private void ClosePreBtn(Transform trans)
	{
		// Stopping by name halts the flash, since each cycle restarts itself under that same name.
		StopCoroutine ("LoopFlash");

		//更新UI
		UIGame40Root.GetInstance().AddBetToAccount();
		UIGame40Root.GetInstance().RefreshItemStatus();
		UIGame40Root.GetInstance().SetCurItemData(curItemId);
		
		trans.Find ("ImageBg").gameObject.SetActive (true);
		trans.Find ("Texth").gameObject.SetActive (false);

		// A repeat click on the open slot skips this; otherwise the old slot loses its highlight
		// and is handed to ClosePreUpdate, by slot kind.
		if (curBtn != trans.gameObject && curBtn != null) {
			curBtn.transform.Find ("ImageBg").gameObject.SetActive (false);
			if (curBtn.name == "ButtonBet") {
				ClosePreUpdate (false);
				Debug.Log ("上一个按钮是钱");
			} else {
				ClosePreUpdate (true);
				Debug.Log ("上一个按钮是数字");
			}
		}
	}

	/// <summary>
	/// 重置Item状态
	/// </summary>
	public void ClearAllBets()
	{
		// numsBtn must not hold more than four buttons, since numBet has four entries.
		for (int i = 0; i < numsBtn.Length; i++) {	//重置按钮显示
			numBet [i] = -1;
			numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);
			numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);
			numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
			numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);
		}
		txtType.GetComponent<Text>().enabled = false;
		txtType.transform.Find ("Texth").gameObject.SetActive (true);
		txtOdds.GetComponent<Text>().enabled = false;
		txtOdds.transform.Find ("Texth").gameObject.SetActive (true);

		//钱显示
		payBet.transform.Find ("ImageBg").gameObject.SetActive (false);
		payBet.transform.Find ("TextS").gameObject.SetActive (false);
		payBet.transform.Find ("TextNum").gameObject.SetActive (false);
		payBet.transform.Find ("Texth").gameObject.SetActive (true);

		// Only entries, selection and labels are reset; multiple and the room discount are kept,
		// and numType goes back to 0, the no-digits value.
		ResetOddsPanel ();

		StopCoroutine ("LoopFlash");
		curBtn = null;
		index = -1;
		curBet = string.Empty;
		numType = 0;
	}


	/// <summary>
	/// 重置流程
	/// </summary>
	public void ReleaseCurrentButton()
	{
		//當上一個按鈕還在開啟状態，將其關閉
		if (curBtn != null) {
			StopCoroutine ("LoopFlash");
			curBtn.transform.Find ("ImageBg").gameObject.SetActive (false);
			// A digit slot left empty goes back to its placeholder; a filled one keeps its digit.
			if (index != -1 && numBet[index] == -1) {
				curBtn.transform.Find ("TextS").gameObject.SetActive (false);
				curBtn.transform.Find ("Texth").gameObject.SetActive (true);
			}
			if (curBet == string.Empty && curBtn.name == "ButtonBet") {
				curBtn.transform.Find ("TextS").gameObject.SetActive (false);
				curBtn.transform.Find ("Texth").gameObject.SetActive (true);
			}
			index = -1;
			curBtn = null;
		}
	}


	/// <summary>
	/// 獲取當前數字
	/// </summary>
	public int[] GetNumberBets()
	{
		return numBet;
	}

	/// <summary>
	/// 開始輸入數字
	/// </summary>
	public void SetCurrentNumber(int num)
	{
		// Ignored when no slot is open; num -1 clears the open digit and restarts the prompt
		// flash.
		if (curBtn != null) {
			StopCoroutine ("LoopFlash");

			numBet [index] = num;

			if (num != -1) {
				curBtn.transform.Find ("TextNum").GetComponent<Text>().text = num + "";
				curBtn.transform.Find ("TextS").gameObject.SetActive (false);
				curBtn.transform.Find ("TextNum").gameObject.SetActive (true);
			} else {
				curBtn.transform.Find ("TextNum").gameObject.SetActive (false);
				StartCoroutine ("LoopFlash");
			}

			UpdatePlayTypeOdds ();
		}
	}

	/// <summary>
	/// 開始隨機幸數數字
	/// </summary>
	public void CycleLuckyNumber(int num)
	{
		// An empty slot counts as 0 as the spin's start.
		int preLuckNum = 0;

		if (numBet [index] != -1) {
			preLuckNum = numBet [index];
		}

		// A target equal to the current digit is moved on by one, wrapping 9 to 0, so the spin
		// never lands on the digit it started from; current 7 and target 7 spins from 7 to 8.
		if (preLuckNum == num) {
			if (num == 0)
				num = 1;
			else if (num == 9)
				num = 0;
			else
				num += 1;
		}

		stopLucklyNum = num;

		curBtn.transform.Find ("GameObject").GetComponent<CalendarAni> ().BeginSpin (preLuckNum, num);
	}
		

	/// <summary>
	/// 上一個按鈕顯示更新
	/// </summary>
	private void ClosePreUpdate(bool flag)
	{
		// flag true means the previous slot was a digit slot, false the amount slot.
		if (flag) {
			if (numBet [index] == -1) {
				curBtn.transform.Find ("Texth").gameObject.SetActive (true);
				curBtn.transform.Find ("TextS").gameObject.SetActive (false);
			} else {
				curBtn.transform.Find ("Texth").gameObject.SetActive (false);
			}
		} else {
			if (curBet == string.Empty) {
				curBtn.transform.Find ("Texth").gameObject.SetActive (true);
				curBtn.transform.Find ("TextS").gameObject.SetActive (false);
			} else {
				curBtn.transform.Find ("Texth").gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// 重置赔率状态
	/// </summary>
	public void ResetOddsPanel()
	{
		txtOdds.GetComponent<Text>().enabled = false; 
		txtOdds.transform.Find ("TextOdds2").gameObject.SetActive (false);	  
		txtOdds.transform.Find ("TextOdds3").gameObject.SetActive (false);	  	
		txtOdds.transform.Find ("Texth").gameObject.SetActive (true);

		transform.Find ("TextDis").GetComponent<Text> ().enabled = false;
		transform.Find ("TextSubtotal").GetComponent<Text> ().enabled = false;
		transform.Find ("TextDis/Texth").GetComponent<Text> ().enabled = true;
		transform.Find ("TextSubtotal/Texth").GetComponent<Text> ().enabled = true;
	}

	/// <summary>
	/// 更新玩法，赔率
	/// </summary>
	private void UpdatePlayTypeOdds()
	{
		string curPlayType = "N/A";						//当前玩法
		numType = 0;
		curDisNum = 0;

		// The root gets true first, then false only when some digits are filled but they fit no
		// play type.
		UIGame40Root.GetInstance().GetOmpsSendMsg(true);

		// Only which positions are filled matters: all four give 4D, the last three 3D, tens and
		// ones 2D Rear, hundreds and tens 2D Middle, thousands and hundreds 2D Front. {-1,5,-1,3}
		// matches none and becomes N/A with numType -1.
		if (numBet [3] != -1 && numBet [2] != -1 && numBet [1] != -1 && numBet [0] != -1) {	//4D
			
			curPlayType = "4D";
			numType = 1;
			curDisNum = discT.disc_4d;
			
		} else if (numBet [3] != -1 && numBet [2] != -1 && numBet [1] != -1 && numBet [0] == -1) {	//3D

			curPlayType = "3D";
			numType = 2;
			curDisNum = discT.disc_3d;
			
		} else if (numBet [3] != -1 && numBet [2] != -1 && numBet [1] == -1 && numBet [0] == -1) {	//2D-R

			curPlayType = "2D Rear";
			numType = 5;
			curDisNum = discT.disc_2d;
			
		} else if (numBet [3] == -1 && numBet [2] != -1 && numBet [1] != -1 && numBet [0] == -1) {	//2D-M

			curPlayType = "2D Middle";
			numType = 4;
			curDisNum = discT.disc_2d;
			
		} else if (numBet [3] == -1 && numBet [2] == -1 && numBet [1] != -1 && numBet [0] != -1) {	//2D-F

			curPlayType = "2D Front";
			numType = 3;
			curDisNum = discT.disc_2d;
			
		} else {																					//N/A
			
			// With no digits at all, the type label returns to its placeholder, numType stays 0
			// and the subtotal is not worked out again.
			if (numBet [0] == -1 && numBet [1] == -1 && numBet [2] == -1 && numBet [3] == -1) {
				txtType.GetComponent<Text>().enabled = false;
				txtType.transform.Find ("Texth").gameObject.SetActive (true);
				return;
			}

			UIGame40Root.GetInstance().GetOmpsSendMsg(false);
		}

		if (curPlayType == "N/A") {
			numType = -1;
		}

		if (curBet != string.Empty) {
			UpdateBet (curDisNum, long.Parse (curBet));
		}

		txtType.GetComponent<Text>().enabled = true;
		txtType.transform.Find ("Texth").gameObject.SetActive (false);
		txtType.text = curPlayType;
	}

	/// <summary>
	/// 注额按钮状态更新
	/// </summary>
	private void UpdateBet(float disCount, long betMoney)
	{
		// Stake times multiple, less the discount share, truncated to long: amount 100, multiple
		// 2, disCount 500 gives 200 - 10 = 190, with 10 shown as the discount.
		txtSubtotal.text = CoinFormatter.MoneyMinus ((long)(betMoney * multiple - betMoney * multiple * (disCount / 10000.0f)));//小結更新
		txtDiscount.text = CoinFormatter.MoneyMinus ((long)(betMoney * multiple * (disCount / 10000.0f)));						//折扣更新

		// A zero discount or zero amount hides both figures and shows their placeholders.
		if (disCount == 0 || betMoney == 0) {
			transform.Find ("TextDis").GetComponent<Text> ().enabled = false;
			transform.Find ("TextSubtotal").GetComponent<Text> ().enabled = false;
			transform.Find ("TextDis/Texth").GetComponent<Text> ().enabled = true;
			transform.Find ("TextSubtotal/Texth").GetComponent<Text> ().enabled = true;
		} else {
			transform.Find ("TextDis").GetComponent<Text> ().enabled = true;
			transform.Find ("TextSubtotal").GetComponent<Text> ().enabled = true;
			transform.Find ("TextDis/Texth").GetComponent<Text> ().enabled = false;
			transform.Find ("TextSubtotal/Texth").GetComponent<Text> ().enabled = false;
		}
	}

	/// <summary>
	/// 輸入提示閃爍協程
	/// </summary>
	IEnumerator LoopFlash()
	{
		curBtn.transform.Find ("TextS").gameObject.SetActive (true);
		yield return new WaitForSeconds (0.7f);
		curBtn.transform.Find ("TextS").gameObject.SetActive (false);
		yield return new WaitForSeconds (0.7f);
		// Each cycle is 0.7 s on and 0.7 s off, and is started again by name so
		// StopCoroutine("LoopFlash") can end the chain.
		StartCoroutine ("LoopFlash");
	}

	void Start()
	{

	}

	void Update()
	{
		
	}

	/// <summary>
	/// Item項目UI事件
	/// </summary>
	private void OnEnable ()
    { 
		for (int index = 0; index < 4; index++) {
			// A copy per iteration gives each listener its own slot number, not the one shared
			// loop variable, which is 4 by the time a click comes.
			int preindex = index;
			numsBtn [index].onClick.AddListener(() => OpenNumBtn(numsBtn [preindex].transform, preindex));
		}

		payBet.onClick.AddListener(() => OpenBtn(payBet.transform));
	}

	/// <summary>
	/// Item項目UI事件
	/// </summary>
	private void OnDisable ()
    {
		for (int index = 0; index < 4; index++) {
			// Clearing all listeners here keeps OnEnable from stacking duplicates when the row is
			// enabled again.
			numsBtn [index].onClick.RemoveAllListeners();
		}

		payBet.onClick.RemoveAllListeners();
	}		

	/// <summary>
	/// 返回当前玩法
	/// </summary>
	public int GetNumType()
	{
		return numType;
	}

	/// <summary>
	/// 更改金额注数
	/// </summary>
	/// <param name="num">Number.</param>
	public void HandleKeyInput(int num)
	{
		// num -1 is backspace; a leading 0 is refused and input stops at four digits, so any
		// amount held is between 1 and 9999.
		if (num == -1) {
			if (curBet != string.Empty) {
				curBet = curBet.Substring (0, curBet.Length - 1);
			}
		} else if (curBet == string.Empty && num != 0 && curBet.Length < 4) {
			curBet += num;
		} else if (curBet != string.Empty && curBet.Length < 4) {
			curBet += num;
		}
		// The amount is stored even with no slot open; only the display waits for one.
		if (curBtn != null) {
			StopCoroutine ("LoopFlash");
			UpdateBet (curDisNum, curBet == string.Empty ? 0 : long.Parse (curBet));
			if (curBet != string.Empty) {
				curBtn.transform.Find ("TextNum").GetComponent<Text> ().text = curBet.ToString();
				curBtn.transform.Find ("TextS").gameObject.SetActive (false);
				curBtn.transform.Find ("TextNum").gameObject.SetActive (true);
			} else {
				curBtn.transform.Find ("TextNum").gameObject.SetActive (false);
				StartCoroutine ("LoopFlash");
			}
		}
	}

	public LotteryProto.oneBet BuildBetRequest()
	{
		LotteryProto.oneBet bet = new LotteryProto.oneBet ();
		bet.countryType = UIGame40Root.GetInstance ().curCountryId;

		// Games from 4 up send their own id as room type; lower ones send speace4D instead.
		if (UIGame40Root.GetInstance ().curGameId >= 4) {
			bet.roomType = UIGame40Root.GetInstance ().curGameId;
		} else {
			bet.roomType = UIGame40Root.GetInstance ().speace4D;
		}

		// When speace4D is not 1 the bet type is moved up by 20, so 3D (numType 2) is sent as 22.
		if (UIGame40Root.GetInstance ().speace4D == 1) {
			bet.betType = numType;
		} else {
			bet.betType = numType + 20;
		}

		string numbet = string.Empty;

		// Filled digits are joined from thousands to ones, skipping empty slots: {-1,1,2,3} gives
		// "123".
		for (int i = 0; i < numBet.Length; i++) {
			if (numBet [i] != -1) {
				numbet += numBet [i];
			}
		}

		bet.betNumber = numbet;
		// curBet must hold digits here, as it is parsed without a check; the actual amount uses
		// the same discount formula as UpdateBet.
		bet.betJetton = long.Parse (curBet) * multiple;
		bet.betType_2 = 0;
		bet.betActualJetton = (long)(long.Parse (curBet) * multiple - long.Parse (curBet) * multiple * (curDisNum / 10000.0f));

		return bet;
	}

	public void PlayCalendarSpin()
	{
		// Needs an open slot whose "GameObject" child carries a CalendarAni.
		curBtn.transform.Find ("GameObject").GetComponent<CalendarAni> ().FinishAnimation ();
	}

	public long GetTotalBet()
	{
		// No amount entered counts as a zero total, whatever the multiple.
		if (curBet == string.Empty) {
			return 0;
		}
		Debug.Log ("当前倍数为:" + multiple + "当前签署为： " + long.Parse(curBet) * multiple);
		return long.Parse(curBet) * multiple;
	}

	public void ShowOdds (int m_id)
	{
		WriteAllCoinData.SetOddsMultiplierLabel (txtOdds, m_id);
		txtOdds.GetComponent<Text> ().enabled = true;
		txtOdds.transform.Find ("Texth").gameObject.SetActive (false);
	}

	public void SetRoomDiscount(LotteryProto.roomDisc game)
	{
		discT = game;
	}

	public void SetMultiple(int m_count)
	{
		multiple = m_count;
	}
}
