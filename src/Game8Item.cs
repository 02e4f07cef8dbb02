/*
 * Drives one Unity UI row for a three-digit bet: three digit buttons and one amount button. While
 * a button is empty it flashes a prompt; once it has a value it shows that value in a separate
 * text. A click goes through BtnColorChange, which asks the UIGame40Root singleton to commit and
 * refresh item state, then highlights the new button and restores the old one. Digits arrive
 * through SetNumberAndAdvance and amount keys through OnDigitPressed; both update the stored
 * value, restart or stop LoopFlash and refresh the subtotal and discount texts. The getters and
 * BuildBetRequest turn the stored digits, amount, multiple and discount into totals and a
 * LotteryProto.oneBet.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Game8Item : MonoBehaviour
{
    [SerializeField]
    private Button[] numsBtn;//点击数字按钮
    [SerializeField]
    private Text[] txtOdds;//根据博金类型显示后边的赔率
    [SerializeField]
    private Text txtDiscount;
    [SerializeField]
    private Text txtSubtotal;
    [SerializeField]
    private Button payBet;//押注按钮

    /// <summary>
    /// Slot (0–2) of the digit button last selected, or -1 when none is selected;
    /// SetNumberAndAdvance writes numBet at this slot, so a digit button must be selected first.
    /// </summary>
    private int index = -1;
    /// <summary>
    /// Each slot holds a digit 0–9, or -1 when unset; ResetAllBets puts all three back to -1.
    /// </summary>
    private int[] numBet = new int[3] { -1, -1, -1 };//选择beijin的多少

    private int curItemId;//当前条目的index
    /// <summary>
    /// The amount as a string of typed digits, empty when nothing is entered; the getters turn it
    /// into a number with int.Parse or long.Parse.
    /// </summary>
    private string curBet = string.Empty;//当前输入的交钱
    private int curLuckNum;//当前选中的转轮
    private int targetLuckNum = 9;//当前的高亮显示数字
    private bool openFlash = false;//是否开始显示必
    /// <summary>
    /// Set by CheckBetType: 0 when no digit is set, -1 when only some are set, 401 when all three
    /// are set.
    /// </summary>
    private int numType;//当前博金的类型
    /// <summary>
    /// The button whose ImageBg highlight is on and whose TextS LoopFlash toggles; ClearSelection
    /// and ResetAllBets set it to null.
    /// </summary>
    private GameObject curBtn;//当前按下的按钮

    /// <summary>
    /// Discount in ten-thousandths, so 500 means 5%; it is set by UpdateRoomDiscount.
    /// </summary>
    private int curDisNum;//当前折扣
    private int multiple;//当前倍数
  
    private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();//当前折扣

    /// <summary>
    /// Holds the stop digit chosen by CycleLuckyNumber.
    /// </summary>
    int stopLucklyNum;

    void Start()
    {
        // Shows the large "-" placeholders until ShowOdds or ShowRoomOdds supplies real odds.
        ResetOddsDisplay();
    }

    //初始化条目
    public void SetItemIndex(int itemId)
    {
        curItemId = itemId;
        // The title is 1-based, so item 0 shows "1.".
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";

    }

    //添加长宽投押注事件
    void OnEnable()
    {
        for (int i = 0; i < 3; i++)
        {
            // A for loop shares one variable across iterations, so each lambda needs its own copy;
            // without it every listener would see i == 3.
            int j = i;
            numsBtn[i].onClick.AddListener(() =>
            {
                OnClickNumBtn(numsBtn[j].transform, j);
            });
        }

        payBet.onClick.AddListener(BetImgSleep);
    }
    //移除长宽投押注事件
    void OnDisable()
    {
        for (int i = 0; i < 3; i++)
        {
            // Clears the listeners added in OnEnable, so enabling the row again does not stack
            // duplicate handlers.
            numsBtn[i].onClick.RemoveAllListeners();
        }

        payBet.onClick.RemoveAllListeners();
    }
    //根据博金类型显示赔率
    public void ShowOdds(int betType, int odds)
    {
        // Only types 401 and 402 change a label; any other type keeps the current text but still
        // gets the size and position below.
        switch (betType)
        {
            case 401:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[0], odds);

                break;
            case 402:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[1], odds);

                break;
        }
        // Sets the size back to 24 after ResetOddsDisplay enlarged the "-" placeholders to 80.
        txtOdds[0].fontSize = 24;
        txtOdds[1].fontSize = 24;
        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f,0);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, 0);
    }

    public void ShowRoomOdds(LotteryProto.roomOdds roomOdds)
    {

        // The odds are logged divided by 10000, the same scale that is used for the discount.
        Debug.Log("当前的类型为：" + roomOdds.betType + " 当前的odds: " + roomOdds.odds / 10000f);
        switch (roomOdds.betType)
        {
            case 401:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[0], roomOdds.odds);

                break;
            case 402:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[1], roomOdds.odds);

                break;
        }
        txtOdds[0].fontSize = 24;
        txtOdds[1].fontSize = 24;
        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f, 0);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, 0);
    }

    //重置赔率显示
    public void ResetOddsDisplay()
    {
        txtOdds[0].text = "-";
        txtOdds[1].text = "-";
        txtOdds[0].fontSize = 80;
        txtOdds[1].fontSize = 80;
        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f, 0);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, 0);
        txtOdds[0].alignment = TextAnchor.MiddleCenter;
        txtOdds[1].alignment = TextAnchor.MiddleCenter;
    }


    //显示当前小计金额
    public void RefreshTotals(float discount ,int subtotal)
    {
        // Example: subtotal 100, multiple 2, discount 500 gives a gross of 200 and a discount of
        // 200 × 0.05 = 10, so the subtotal shows 190 and the discount shows 10. The int casts
        // truncate.
        txtSubtotal.text = CoinFormatter.MoneyMinus((int)(subtotal * multiple - subtotal * multiple * (discount / 10000f)));
        txtDiscount.text = CoinFormatter.MoneyMinus((int)(subtotal * multiple * (discount / 10000f)));

        float aa = subtotal * multiple - subtotal * multiple * (discount / 10000f);
        Debug.Log("押注后 实际钱数为：" + aa);

        // Until all three digits are set, the odds reset and the totals stay hidden whatever
        // amount has been entered.
        if (numType <= 0)
        {
            ResetOddsDisplay();
            SetSubtotalVisible(false);
        }
        else
        {
            if (subtotal <= 0)
            {
                SetSubtotalVisible(false);
            }
            else
            {
                SetSubtotalVisible(true);
            }
        }
    }

    //显示以及关闭小记打折的计算显示
    public void SetSubtotalVisible(bool isShow)
    {
        // Each value text has a child "Texth" placeholder that is shown when the value is hidden,
        // and the other way round.
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = isShow;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = !isShow;
        transform.Find("TextDis").GetComponent<Text>().enabled = isShow;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = !isShow;
    }

    //金币按钮被点击
    void BetImgSleep()
    {
        OnClickBetBtn(payBet.transform);
    }

    //当前选中的按钮是数字还是钱
    void curHighlightBtnShow(bool isNum)
    {
        if (isNum)
        {
            // For a digit button the stored slot decides the state and for the amount button
            // curBet does; TextS is also hidden so the prompt is not left on mid-flash.
            if (numBet[index] == -1)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
        else
        {
            if (curBet == string.Empty)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
    }

    //------------------------------------------------------------------------------------------------------------------

    //数字按钮点击事件
    void OnClickNumBtn(Transform SenderImage, int Index)
    {
        // Tells the root whether keypad input now goes to a digit or to the amount.
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.num;
        BtnColorChange(SenderImage);
        // index and curBtn change only after BtnColorChange, because it still needs the previous
        // button to restore it.
        index = Index;
        curBtn = SenderImage.gameObject;
        if ((numBet[Index]) != -1)
        {
            SenderImage.Find("TextS").gameObject.SetActive(false);
            SenderImage.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            // An empty slot flashes its prompt until a digit arrives.
            StartCoroutine("LoopFlash");
            SenderImage.Find("TextNum").gameObject.SetActive(false);
        }
    }
    //金钱按钮点击事件
    void OnClickBetBtn(Transform SenderImage)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.bet;
        BtnColorChange(SenderImage);
        curBtn = SenderImage.gameObject;
        if (this.curBet != string.Empty)
        {
            SenderImage.Find("TextS").gameObject.SetActive(false);
            SenderImage.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            SenderImage.Find("TextNum").gameObject.SetActive(false);
        }
    }

    //两个--选中按钮状态，并选中状态的高亮
    void BtnColorChange(Transform obj)
    {
		// The coroutine was started by name, so it must be stopped by name; stopping it first
		// keeps it from toggling the previous button's TextS.
		StopCoroutine ("LoopFlash");
        //清空之前的状态
        UIGame40Root.GetInstance().AddBetToAccount();
        UIGame40Root.GetInstance().RefreshItemStatus();
        UIGame40Root.GetInstance().SetCurItemData(curItemId);
        obj.Find("ImageBg").gameObject.SetActive(true);
        obj.Find("Texth").gameObject.SetActive(false);
        // Clicking the button that is already selected only re-highlights it.
        if (curBtn != obj.gameObject)
        {
            if (curBtn != null)
            {
                curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
                // The amount button is told apart from the digit buttons by its GameObject name.
                if (curBtn.name == "ButtonBet")
                {
                    curHighlightBtnShow(false);
                    Debug.Log("上一个按钮是钱");
                }
                else
                {
                    curHighlightBtnShow(true);
                    Debug.Log("上一个按钮是数字");
                }
            }
        }
    }

    //------------------------------------------------------------------------------------------------------------------

    //清除当前选中的按钮
    public void ClearSelection()
    {
        if (curBtn != null)
        {
            base.StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // The placeholder comes back only on a button that is still empty; filled buttons keep
            // their value text.
            if (index != -1 && numBet[index] == -1 && curBtn.name != "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            if (curBet == string.Empty && curBtn.name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            index = -1;
            curBtn = null;
        }
    }

    //结束转轮动画
    public void PlayCalendarAnimation()
    {
        // Calls FinishAnimation on the CalendarAni found under the selected button's child
        // "GameObject".
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().FinishAnimation();
    }

    //开始转轮动画，停止的数字与当前数字不同
    public void CycleLuckyNumber(int num)
    {
        // The spin starts from the slot's current digit, or from 0 when the slot is unset.
        int curNum = 0;
        if (numBet[index] != -1)
        {
            curNum = numBet[index];
        }
        // The stop digit is moved so it differs from the start: 4 becomes 5, 9 wraps to 0 and 0
        // becomes 1.
        if (curNum == num)
        {
            if (num == 0)
            {
                num = 1;
            }
            else if (num == 9)
            {
                num = 0;
            }
            else
            {
                num++;
            }
        }
        stopLucklyNum = num;
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().BeginSpin(curNum, num);
    }

    //指定指针对准的数字方法
    public void SetNumberAndAdvance(int num)
    {
        if (curBtn != null)
        {
            base.StopCoroutine("LoopFlash");
            // Writes into the selected slot; -1 clears it.
            this.numBet[this.index] = num;

            if (num != -1)
            {
                curBtn.transform.Find("TextNum").GetComponent<UnityEngine.UI.Text>().text = num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                //显示下一个按钮的闪亮状态
                if (index < 2)
                {
                    OnClickNumBtn(numsBtn[index + 1].transform, index + 1);
                }
                else
                {
                    OnClickBetBtn(payBet.transform);
                }
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                base.StartCoroutine("LoopFlash");
            }

            // numType must be recomputed before RefreshTotals, which reads it.
            CheckBetType();

            if (curBet != string.Empty)
            {
                RefreshTotals(curDisNum, int.Parse(curBet));
            }
            else
            {
                RefreshTotals(curDisNum, 0);
            }
        }
    }

    //检查下注的类型
    void CheckBetType()
    {
        // Example: {1,-1,-1} gives -1 and {1,2,3} gives 401; when all three are -1 the first
        // branch sets -1 and the second check overrides it to 0.
        if (numBet[0] == -1 || numBet[1] == -1 || numBet[2] == -1)
        {
            numType = -1;

        }
        else
        {
            numType = 401;

        }

        if (numBet[0] == -1 && numBet[1] == -1 && numBet[2] == -1)
        {
            numType = 0;
        }
    }

    //输入金币
    public void OnDigitPressed(int num)
    {
        // -1 works as backspace and removes the last character; on an empty amount it does
        // nothing.
        if (num == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);

            }
        }
        else if (curBet == string.Empty && num != 0)
        {
            if (curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet = curBet + num;
            }

        }
        else if (curBet != string.Empty)
        {
            if (curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet = curBet + num;
            }

        }
        Debug.Log("当前我押注了：" + num);
        // curBet changes even with no button selected, but the display is updated only while one
        // is selected.
        if (curBtn != null)
        {
            base.StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
                RefreshTotals(curDisNum, int.Parse(curBet));
                curBtn.transform.Find("TextNum").GetComponent<UnityEngine.UI.Text>().text = curBet.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                base.StartCoroutine("LoopFlash");
                RefreshTotals(curDisNum, 0);
            }
        }



    }

    //显示必出闪动的方法
    IEnumerator LoopFlash()
    {
        // Blinks 0.7 s on and 0.7 s off, then starts a new instance by name, so
        // StopCoroutine("LoopFlash") can end the loop.
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    //====================================Export functions================================
    public void UpdateRoomDiscount(LotteryProto.roomDisc aaa)
    {
        // Only the normal discount field is kept.
        curDisNum = aaa.disc_normal;
    }

    public void SetMultiple(int value)
    {
        // The multiple scales every amount this item reports and displays.
        multiple = value;
    }

    public int GetNumTypeValue()
    {
        return numType;
    }

    public int GetNetAmount()
    {
        // Example: curBet "100", multiple 3 and discount 1000 give 300 − 30 = 270; this is the
        // same formula RefreshTotals shows.
        return (int)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }

    public int[] GetNumBets()
    {
        // Returns the item's own array, so callers see, and can change, the live digits.
        return numBet;
    }

    public int GetBetAmountOrZero()
    {
        if (curBet == string.Empty)
        {
            return 0;
        }
        else
        {
            // Gross amount with no discount applied.
            return int.Parse(curBet) * multiple;
        }
    }
    public int CalcDiscountAmount()
    {
        return ((int)(int.Parse(curBet) * multiple * (curDisNum / 10000f)));
    }

    public LotteryProto.oneBet BuildBetRequest()
    {
        LotteryProto.oneBet oneBet = new LotteryProto.oneBet();
        oneBet.countryType = UIGame40Root.GetInstance().curCountryId;
        // The room is taken from curGameId when that is 4 or more; otherwise speace4D is used.
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            oneBet.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            oneBet.roomType = UIGame40Root.GetInstance().speace4D;
        }
        oneBet.betType = 401;
        if (numBet[0] != -1 && numBet[1] != -1 && numBet[2] != -1)
        {
            // Set only when all three digits are present, joined in order, so {0,4,7} gives "047".
            oneBet.betNumber = numBet[0] + "" + numBet[1] + "" + numBet[2];
        }

        oneBet.odds = 0;
        oneBet.odds_1 = 0;
        oneBet.odds_2 = 0;
        oneBet.disc = curDisNum;
        // Gross amount, computed as a long.
        oneBet.betJetton = long.Parse(curBet) * multiple;
        oneBet.betType_2 = 0;

        // The discount is in ten-thousandths and divided as a float, as in GetNetAmount and
        // RefreshTotals.
        long actualBetJetton = (long)(long.Parse(curBet) * multiple - long.Parse(curBet) * multiple * (curDisNum / 10000f));
        oneBet.betActualJetton = actualBetJetton;
        Debug.Log("当前传入服务器真实的钱数为：" + actualBetJetton);
        return oneBet;
    }

    //重置所有押注
    public void ResetAllBets()
    {
        // Puts each digit button back to its placeholder state with no highlight.
        for (int i = 0; i < numsBtn.Length; i++)
        {
            numBet[i] = -1;
            numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
            numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);
        }
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        SetSubtotalVisible(false);
        ResetOddsDisplay();
        StopCoroutine("LoopFlash");
        // Clears the selection and all stored values, so the item matches its initial field
        // values.
        openFlash = false;
        curBtn = null;
        index = -1;
        for (int i = 0; i < numBet.Length; i++)
        {
            numBet[i] = -1;
        }
        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = 0;
    }


}
