/*
 * Drives one bet cell of a number-betting panel. The cell has a bet-amount button whose amount is
 * typed digit by digit, and two digit slots stored in numBet. Selecting a button reports to the
 * UIGame40Root singleton, highlights that button and restores the placeholder text on the
 * previously selected one. While a selected button is still empty, a self-restarting coroutine
 * flashes its hint text. Every change to the bet amount recomputes the discount and subtotal from
 * the multiplier, odds and discount rate set by the owner. The cell can also build a
 * LotteryProto.oneBet and run a flip animation toward a lucky number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game14Item : MonoBehaviour
{
    public delegate void VoidAction();

    /// <summary>
    /// Slot of numBet that the selected digit button edits, or -1 when no digit slot is selected;
    /// reads of numBet[index] need it to be 0 or 1.
    /// </summary>
    private int index = -1;

    public Game14Item.VoidAction writeOdds;

    /// <summary>
    /// The two chosen digits; -1 means the slot has no digit yet.
    /// </summary>
    private int[] numBet = new int[2]
    {
        -1,
        -1
    };

    /// <summary>
    /// Bet amount as typed digits; empty means no bet, and EditBetDigit never lets it start with 0.
    /// </summary>
    private string curBet = string.Empty;

    [SerializeField]
    private Text txtDiscount;

    [SerializeField]
    private Text txtSubtotal;

    [SerializeField]
    private Text txtOdds;

    [SerializeField]
    private Button payBet;

    private int curItemId;

    private bool openFlash;

    /// <summary>
    /// Button currently highlighted, or null; the flashing and the digit edits act on this button.
    /// </summary>
    private GameObject curBtn;

    private int curLuckNum;

    /// <summary>
    /// Bet type code sent in BuildOneBet, chosen from the cell position by SetCurrentItem.
    /// </summary>
    private int numType;

    /// <summary>
    /// Discount rate in ten-thousandths, as WriteData divides it by 10000.
    /// </summary>
    private int curDisNum;

    private int multiple;

    private float oddsN;

    /// <summary>
    /// OpenStartLucky steps a chosen digit off this value; ResetState sets it back to 9.
    /// </summary>
    private int targetLuckNum = 9;

    /// <summary>
    /// Discount and subtotal kept as doubles and truncated to long only when read by the getters.
    /// </summary>
    private double discN;

    private double subtoN;

    private int stopLucklyNum;

    private void Start()
    {
        ResetState();
    }

    /// <summary>
    /// 更新各面板上的信息
    /// </summary>
    /// <param name="id"></param>
    public void SetCurrentItem(int id)
    {
        // The title shows the position counting from 1 (id 0 gives "1."). Ids 0, 3 and 6 map to
        // 1001, 1002 and 1003, and the other ids follow the same pattern. Any id outside 0–8
        // leaves numType unchanged.
        curItemId = id;

        transform.Find("TextTitle").GetComponent<Text>().text = "" + (curItemId + 1) + ".";

        switch (curItemId)
        {
            case 0:
                numType = 1001;
                break;
            case 1:
                numType = 1004;
                break;
            case 2:
                numType = 1007;
                break;
            case 3:
                numType = 1002;
                break;
            case 4:
                numType = 1005;
                break;
            case 5:
                numType = 1008;
                break;
            case 6:
                numType = 1003;
                break;
            case 7:
                numType = 1006;
                break;
            case 8:
                numType = 1009;
                break;
        }
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    private void OnEnable()
    {
        // Paired with RemoveAllListeners in OnDisable, so enabling the cell again does not add the
        // handler a second time.
        payBet.onClick.AddListener(OnClickBtn);
    }

    /// <summary>
    /// 压注
    /// </summary>
    private void OnClickBtn()
    {
        ButtonNumOrBet(payBet.transform);
    }

    /// <summary>
    /// 点击我要压注按钮
    /// </summary>
    /// <param name="trans"></param>
    private void ButtonNumOrBet(Transform trans)
    {
        // SetOtherButtonImage must run before curBtn is replaced, because it compares the old
        // curBtn with the new one to decide which button to restore.
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.bet;
        SetOtherButtonImage(trans);
        curBtn = trans.gameObject;

        if (curBet != string.Empty)
        {
            trans.Find("TextS").gameObject.SetActive(false);
            trans.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            // No amount is typed yet, so the hint flashes until a digit arrives or another button
            // is chosen.
            StartCoroutine("LoopFlash");
            trans.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击数字按钮
    /// </summary>
    /// <param name="trans">点击的按钮</param>
    /// <param name="_index">数字0-1</param>
    private void Button4Num(Transform trans, int _index)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.num;
        SetOtherButtonImage(trans);
        // index is set only after SetOtherButtonImage, so OnTransparency still sees the slot of
        // the previously selected digit button. _index must be 0 or 1.
        this.index = _index;
        curBtn = trans.gameObject;

        if (numBet[_index] != -1)
        {
            trans.Find("TextS").gameObject.SetActive(false);
            trans.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            trans.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the hint for 0.7 s, hides it for 0.7 s, then starts a fresh copy of itself by name.
    /// This makes a 1.4 s cycle that only StopCoroutine("LoopFlash") ends.
    /// </summary>
    IEnumerator LoopFlash()
    {
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    /// <summary>
    /// 设置其他按钮的图片
    /// </summary>
    private void SetOtherButtonImage(Transform curTans)
    {
        // Stops the flashing first, so the old button's hint does not keep toggling after focus
        // moves.
        StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().AddBetToAccount();
        UIGame40Root.GetInstance().RefreshItemStatus();
        UIGame40Root.GetInstance().SetCurItemData(curItemId);

        curTans.Find("ImageBg").gameObject.SetActive(true);
        curTans.Find("Texth").gameObject.SetActive(false);

        // The previous button is restored only when a different button was selected before. Its
        // placeholder depends on whether it was the bet button or a digit slot.
        if (curBtn != curTans.gameObject && curBtn != null)
        {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);

            if (curBtn.name == "ButtonBet")
            {
                OnTransparency(false);
                Debug.Log("上一个按钮是钱");
            }
            else
            {
                OnTransparency(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }

    /// <summary>
    /// 开幸运数字
    /// </summary>
    /// <param name="luckNum">要停下的数字</param>
    public void ShiftLuckyNumber(int luckNum)
    {
        // Requires a digit slot to be selected (index 0 or 1) and curBtn to be set. An empty slot
        // spins from 0.
        int curNum = 0;

        if (numBet[index] != -1)
        {
            curNum = numBet[index];
        }

        // The spin never stops on the player's own digit: 9 wraps to 0, and any other value moves
        // up by one. Example: chosen 5 with luckNum 5 stops on 6; chosen 0 with luckNum 0 stops on
        // 1.
        if (curNum == luckNum)
        {
            if (luckNum == 0)
            {
                luckNum = 1;
            }
            else if (luckNum == 9)
            {
                luckNum = 0;
            }
            else
            {
                luckNum += 1;
            }
        }

        stopLucklyNum = luckNum;

        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().BeginSpin(curNum, luckNum);
    }

    /// <summary>
    /// 打开幸运数字
    /// </summary>
    private void OpenStartLucky()
    {
        if (numBet[index] == -1)
        {
            // Range with int bounds excludes the upper bound, so this yields 0–8.
            curLuckNum = UnityEngine.Random.Range(0, 9);
        }
        else
        {
            curLuckNum = numBet[index];

            // A chosen digit equal to targetLuckNum is moved down by one, and 0 wraps to 9.
            // Example: with the default target 9, a chosen 9 becomes 8.
            if (curLuckNum == targetLuckNum)
            {
                if (curLuckNum != 0)
                {
                    curLuckNum -= 1;
                }
                else
                {
                    curLuckNum = 9;
                }
            }
        }
    }

    /// <summary>
    /// 结束翻页动画
    /// </summary>
    public void PlayCalendarSpin()
    {
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().FinishAnimation();
    }

    /// <summary>
    /// 增减按钮
    /// </summary>
    /// <param name="num"></param>
    public void EditBetDigit(int num)
    {
        // -1 acts as backspace. Other values append a digit, up to the root's betCount digits, and
        // a leading 0 is ignored. Example: with betCount 3, "12" plus 5 gives "125", and later
        // digits are dropped.
        if (num == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else if (curBet == string.Empty && num != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            curBet += num;
        }
        else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            curBet += num;
        }

        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");

            if (curBet != string.Empty)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);

                // The bet amount changed, so the discount and subtotal are recalculated from the
                // stored discount rate. An empty amount passes zeros, which hides both values.
                WriteData(curDisNum, int.Parse(curBet));
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");

                WriteData(0, 0);
            }
        }
    }

    /// <summary>
    /// 写入数据
    /// </summary>
    /// <param name="disCount">折扣</param>
    /// <param name="curBet">压注额度</param>
    private void WriteData(float disCount, int curBet)
    {
        // Inside this method curBet is the int parameter, not the string field. The text is
        // truncated to long, while discN and subtoN keep the fraction.
        float total = curBet * multiple;
        Debug.Log("当前的Odds为" + oddsN);

        // With non-negative odds, the discount is total × disCount / 10000. Example: bet 10 with
        // multiple 100 gives total 1000; a disCount of 500 gives a discount of 50 and a subtotal
        // of 950.
        if (oddsN >= 0)
        {
            txtDiscount.text = CoinFormatter.MoneyMinus((long)(total * (disCount / 10000.0f)));
            txtSubtotal.text = CoinFormatter.MoneyMinus((long)(total - total * (disCount / 10000.0f)));
            discN = total * (disCount / 10000.0f);
            subtoN = total - total * (disCount / 10000.0f);
        }
        else
        {
            // With negative odds, the base is total × (1 + |odds|). Example: odds −0.5 and total
            // 1000 give a base of 1500. A disCount of 500 then gives a discount of 75 and a
            // subtotal of 1425.
            txtDiscount.text = CoinFormatter.MoneyMinus((long)(((total * oddsN * -1) + total) * (disCount / 10000.0f)));
            txtSubtotal.text = CoinFormatter.MoneyMinus((long)((total * oddsN * -1) + total - ((total * oddsN * -1) + total) * (disCount / 10000.0f)));
            discN = ((total * oddsN * -1) + total) * (disCount / 10000.0f);
            subtoN = (total * oddsN * -1) + total - ((total * oddsN * -1) + total) * (disCount / 10000.0f);
        }

        // A zero bet hides the value texts and shows the "Texth" placeholders instead.
        if (curBet == 0)
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        }
        else
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
        }
    }

    /// <summary>
    /// 重置优惠和小计的显示
    /// </summary>
    public void ResetDiscountTexts()
    {
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        // Besides the Text toggles that WriteData also makes, this reactivates the placeholder
        // objects themselves.
        transform.Find("TextDis/Texth").gameObject.SetActive(true);
        transform.Find("TextSubtotal/Texth").gameObject.SetActive(true);
    }

    /// <summary>
    /// 写入赔率
    /// </summary>
    /// <param name="num"></param>
    public void SetOddsValue(int num)
    {
        // num is in ten-thousandths, so 15000 becomes 1.5 and −5000 becomes −0.5. The new odds
        // affect the amounts only on the next WriteData call.
        oddsN = num / 10000.0f;
        WriteAllCoinData.SetOddsText(txtOdds, num);
    }

    /// <summary>
    /// 写入折扣
    /// </summary>
    /// <param name="disc"></param>
    public void SetDiscNormal(LotteryProto.roomDisc disc)
    {
        // Stored only; it is applied on the next bet-amount edit.
        curDisNum = disc.disc_normal;
    }

    /// <summary>
    /// 设置倍率
    /// </summary>
    /// <param name="num"></param>
    public void SetBetMultiplier(int num)
    {
        // GetBetTotal and BuildOneBet use this value immediately. The displayed amounts change
        // only on the next edit.
        multiple = num;
    }

    /// <summary>
    /// 取消所有连选是的显示
    /// </summary>
    public void ClearSelectedButton()
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");

            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);

            // An empty digit slot or an empty bet button goes back to its placeholder. Checking
            // index != -1 first keeps numBet from being indexed with -1.
            if (index != -1 && numBet[index] == -1)
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            if (curBet == string.Empty && curBtn.name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }

            // Clears the selection, so later edits through EditBetDigit or SetNumBet do nothing
            // until a button is chosen again.
            index = -1;
            curBtn = null;
        }
    }

    /// <summary>
    /// 设置本次选择的数字
    /// </summary>
    /// <param name="num"></param>
    public void SetNumBet(int num)
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");

            // Expects the selected button to be a digit slot, so index is 0 or 1. Passing -1
            // clears the slot and restarts the flashing.
            numBet[index] = num;

            if (num != -1)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }

            // The root is told about every digit change, so its state follows whether both slots
            // are filled.
            OpenOrClosedAllIn();
        }
    }

    /// <summary>
    /// 设置开关
    /// </summary>
    private void OnTransparency(bool isDigitButton)
    {
        if (isDigitButton)
        {
            // A digit slot with no value shows its placeholder and drops the flashing hint. A
            // filled slot just hides the placeholder.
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

    /// <summary>
    /// 判断是否是全压
    /// </summary>
    private void OpenOrClosedAllIn()
    {
        // Reports true only when both digit slots hold a value.
        if (numBet[0] == -1 || numBet[1] == -1)
        {
            UIGame40Root.GetInstance().GetOmpsSendMsg(false);
        }
        else
        {
            UIGame40Root.GetInstance().GetOmpsSendMsg(true);
        }
    }

    /// <summary>
    /// 获取当前压注额度
    /// </summary>
    public int GetBetTotal()
    {
        if (curBet == string.Empty)
        {
            return 0;
        }
        else
        {
            // Example: curBet "25" with multiple 10 returns 250.
            return int.Parse(curBet) * multiple;
        }
    }

    /// <summary>
    /// 获取当前该格子的类型
    /// </summary>
    public int GetNumberType()
    {
        return numType;
    }

    /// <summary>
    /// 获取选择的两个数
    /// </summary>
    public LotteryProto.oneBet BuildOneBet()
    {
        LotteryProto.oneBet bet = new LotteryProto.oneBet();

        bet.countryType = UIGame40Root.GetInstance().curCountryId;

        // Game ids of 4 and above are sent as the room type. Lower ids use the root's speace4D
        // value instead.
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            bet.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            bet.roomType = UIGame40Root.GetInstance().speace4D;
        }

        bet.betType = numType;
        bet.betNumber = "0";
        // long.Parse throws FormatException on an empty string, so this must only be called after
        // a bet amount has been entered.
        bet.betJetton = long.Parse(curBet) * multiple;
        bet.betType_2 = 0;

        return bet;
    }

    /// <summary>
    /// 获取优惠额度
    /// </summary>
    public long GetDiscountTotal()
    {
        // The cast truncates toward zero, the same way the displayed text does.
        return (long)discN;
    }

    /// <summary>
    /// 获取小计额度
    /// </summary>
    public long GetSubtotalAmount()
    {
        return (long)subtoN;
    }

    /// <summary>
    /// 清除压注
    /// </summary>
    public void ResetState()
    {
        // Puts the bet button back to its unselected state with the placeholder showing.
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);

        ResetDiscountTexts();

        // Stops any flashing before curBtn is cleared, because LoopFlash reads curBtn.
        StopCoroutine("LoopFlash");
        openFlash = false;
        curBtn = null;
        index = -1;

        for (int i = 0; i < numBet.Length; i++)
        {
            numBet[i] = -1;
        }

        curBet = string.Empty;

        curLuckNum = 0;

        // Odds, discount rate, multiplier and bet type are not touched here, so they carry over to
        // the next round.
        targetLuckNum = 9;

        discN = 0;

        subtoN = 0;
    }

    /// <summary>
    /// 解除事件
    /// </summary>
    private void OnDisable()
    {
        payBet.onClick.RemoveAllListeners();
    }
}
