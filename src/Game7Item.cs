/*
 * Drives one bet entry with two number buttons, each holding one digit in numBet, and a bet button
 * whose amount is typed digit by digit into curBet. A click wired in OnEnable goes through GoNum
 * or GoBet. These call LightBetBtn to notify the UIGame40Root instance, move the highlight and
 * restore the previous button's hint, then make the clicked button current and blink it with
 * LoopFlash while it is empty. Keypad input arrives through SetNumberBet or InputDigit and their
 * twins, which update the current button, recompute numType and redraw discount and subtotal. The
 * getters and BuildBetRequest price and package the bet from curBet, multiple and curDisNum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game7Item : MonoBehaviour
{
    [SerializeField]
    private Button[] numsBtn;
    [SerializeField]
    private Text[] txtOdds;
    [SerializeField]
    private Text txtDiscount;
    [SerializeField]
    private Text txtSubtotal;
    [SerializeField]
    private Button payBet;

    /// <summary>
    /// Zero-based position of this entry; SetItemTitle shows it one-based and LightBetBtn passes it
    /// to the root.
    /// </summary>
    private int curItemId;
    /// <summary>
    /// Which number button is current (0 or 1), or -1 when none is; numBet[index] is only safe to
    /// read after GoNum has set it.
    /// </summary>
    private int index = -1;
    private bool openFlash;
    /// <summary>
    /// The button that currently has focus, either a number button or the bet button named
    /// "ButtonBet"; null when nothing is selected.
    /// </summary>
    private GameObject curBtn;
    /// <summary>
    /// One digit per number button, with -1 meaning no digit chosen yet.
    /// </summary>
    private int[] numBet = new int[2] { -1, -1 };
    private int curLuckNum = 0;
    /// <summary>
    /// The typed bet amount as a digit string; it never starts with 0 and is capped at the root's
    /// betCount length.
    /// </summary>
    private string curBet = string.Empty;
    private int targetLuckNum = 9;
    /// <summary>
    /// Set only by ChangeBet: 0 when no digit is chosen, -1 when just one is, 301 when both are.
    /// </summary>
    private int numType = 0;
    private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();
    /// <summary>
    /// Discount value that every amount calculation divides by 10000; for example, 500 takes 0.05
    /// of the total.
    /// </summary>
    private float curDisNum = 0f;
    /// <summary>
    /// Factor applied to the typed amount; all totals are int.Parse(curBet) * multiple.
    /// </summary>
    private int multiple = 0;
    private int stopLucklyNum = 0;


    public void PlayCalendarAnimation()
    {
        // Needs curBtn to be set and to have a child named "GameObject" carrying a CalendarAni.
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().FinishAnimation();
    }

    /// <summary>
    /// Builds curBet from keypad digits, with -1 acting as backspace. Starting from "", 0 is
    /// ignored, 3 gives "3", 0 then gives "30", and -1 returns it to "3".
    /// </summary>
    public void InputDigit(int num)
    {
        if (num == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            // Rejecting a leading 0 keeps int.Parse(curBet) from seeing a string like "05" and
            // keeps the displayed amount consistent with its length limit.
            if (curBet == string.Empty && num != 0 && curBet.Length < (UIGame40Root.GetInstance().betCount))
            {
                curBet += num;
            }
            else if (curBet != string.Empty && curBet.Length < (UIGame40Root.GetInstance().betCount))
            {
                curBet += num;
            }
        }
        if (curBtn != null)
        {
            // The blink is stopped before the display is redrawn; it restarts only when the amount
            // is emptied again.
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
                // Redrawing the totals with the parsed amount keeps the discount and subtotal
                // texts in step with every keystroke.
                ShowDisAndSub(curDisNum, int.Parse(curBet));
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                ShowDisAndSub(curDisNum, 0);
            }
        }
    }

    /// <summary>
    /// Writes one odds label chosen by type and then restyles all three labels with y = -12.
    /// ApplyRoomOdds uses y = 0 for the same step.
    /// </summary>
    public void ShowSpecialOdds(int type, int odd)
    {
        Debug.Log("当前是特殊类型odd: " + odd);
        switch (type)
        {
            case 301:
                // Types other than 301–303 fall through without changing any label text, but the
                // font and position changes below still apply.
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[0], odd);
                break;
            case 302:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[1], odd);
                break;
            case 303:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[2], odd);
                break;
            default:
                break;
        }
        txtOdds[0].fontSize = 24;
        txtOdds[1].fontSize = 24;
        txtOdds[2].fontSize = 24;

        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-76.1f, -12f);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f, -12f);
        txtOdds[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, -12f);
    }

    public int[] GetNumBets()
    {
        // Returns the live array, so changes made by a caller also change this entry's digits.
        return numBet;
    }

    /// <summary>
    /// Stores num in the current number slot and advances focus: after slot 0 it moves to slot 1,
    /// after slot 1 it moves to the bet button. A num of -1 clears the slot and restarts the blink.
    /// </summary>
    public void SetNumberBet(int num)
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");

            // Relies on index pointing at a number button; GoBet does not reset index, so while
            // the bet button is current this writes to the last number slot used.
            numBet[index] = num;
            if (num != -1)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                if (index == 0)
                {
                    GoNum(numsBtn[index + 1].transform, index + 1);
                }
                else
                {
                    GoBet(payBet.transform);
                }
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }
            // numType is recomputed after the slot changes so that ShowDisAndSub below picks
            // placeholders or real totals from the new state.
            ChangeBet();
        }
        if (curBet != string.Empty)
        {
            ShowDisAndSub(curDisNum, int.Parse(curBet));
        }
        else
        {
            ShowDisAndSub(curDisNum, 0);
        }
    }

    public void SetMultiple(int beishu)
    {
        multiple = beishu;
    }

    public long GetDiscountAmount()
    {
        // Requires a non-empty curBet, because int.Parse cannot read an empty string. For example,
        // "200" × 3 with curDisNum 500 gives 600 × 0.05 = 30; the cast to long drops any fraction.
        return (long)((int.Parse(curBet) * multiple) * (curDisNum / 10000));
    }

    /// <summary>
    /// Toggles TextS on for 0.7 s and off for 0.7 s, then starts itself again by name. Because it
    /// is started by string, StopCoroutine("LoopFlash") elsewhere can end the chain.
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
    /// Same label update as ShowSpecialOdds but taking type and odds from a roomOdds message and
    /// placing labels at y = 0.
    /// </summary>
    public void ApplyRoomOdds(LotteryProto.roomOdds roomOddInfo)
    {
        switch (roomOddInfo.betType)
        {
            case 301:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[0], roomOddInfo.odds);
                break;
            case 302:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[1], roomOddInfo.odds);
                break;
            case 303:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[2], roomOddInfo.odds);
                break;
            default:
                break;
        }
        txtOdds[0].fontSize = 24;
        txtOdds[1].fontSize = 24;
        txtOdds[2].fontSize = 24;

        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-76.1f, -0f);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f, -0f);
        txtOdds[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, -0f);
    }

    /// <summary>
    /// Restores the hint on the button that is losing focus. IsShow true means a number button,
    /// which shows Texth if its slot is -1. False means the bet button, which shows Texth if curBet
    /// is empty.
    /// </summary>
    private void ShowBetPutState(bool IsShow)
    {
        if (IsShow)
        {
            // Reads index before GoNum overwrites it, so this still refers to the previous number
            // button.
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
    /// Returns 0 for an empty amount instead of parsing it; "150" with multiple 2 returns 300.
    /// </summary>
    public int GetBetTotal()
    {
        if (curBet == string.Empty)
        {
            return 0;
        }
        return (int.Parse(curBet) * multiple);
    }

    /// <summary>
    /// The parameter index shadows the field. LightBetBtn runs before this.index and curBtn are
    /// replaced, so it can still see and restore the previous button.
    /// </summary>
    private void GoNum(Transform goNum, int index)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.num;
        LightBetBtn(goNum);
        this.index = index;
        curBtn = goNum.gameObject;
        // A slot that already has a digit shows it at once; an empty slot blinks its prompt until
        // a digit arrives.
        if (numBet[index] != -1)
        {
            goNum.Find("TextS").gameObject.SetActive(false);
            goNum.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            goNum.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only disc_normal is used for amounts. The displayed totals change on the next digit input,
    /// not here.
    /// </summary>
    public void SetDiscountInfo(LotteryProto.roomDisc roomDis)
    {
        discT = roomDis;
        curDisNum = roomDis.disc_normal;
    }

    void OnEnable()
    {
        for (int i = 0; i < 2; i++)
        {
            // Each lambda needs its own copy of the loop variable; capturing i directly would
            // leave both handlers seeing i == 2 after the loop.
            int Index = i;
            numsBtn[i].onClick.AddListener(delegate ()
            {
                GoNum(numsBtn[Index].transform, Index);
            });
        }
        // Listeners are added on every enable, which is why OnDisable removes them; otherwise
        // repeated enables would stack handlers.
        payBet.onClick.AddListener(delegate ()
        {
            GoBet(payBet.transform);
        });
    }

    public int GetNumType()
    {
        return numType;
    }

    public int[] GetNumBetList()
    {
        return numBet;
    }

    /// <summary>
    /// Behaves the same as SetNumberBet.
    /// </summary>
    public void SetNumberBetValue(int num)
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            numBet[index] = num;
            if (num != -1)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                if (index == 0)
                {
                    GoNum(numsBtn[index + 1].transform, index + 1);
                }
                else
                {
                    GoBet(payBet.transform);
                }
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }
            ChangeBet();
        }
        if (curBet != string.Empty)
        {
            ShowDisAndSub(curDisNum, int.Parse(curBet));
        }
        else
        {
            ShowDisAndSub(curDisNum, 0);
        }
    }

    public long GetNetPayout()
    {
        // Total minus discount. "200" × 3 with curDisNum 500 gives 600 − 30 = 570; curBet must be
        // non-empty.
        return (long)((int.Parse(curBet) * multiple) - (int.Parse(curBet) * multiple * (curDisNum / 10000)));
    }

    /// <summary>
    /// Unlike GoNum, index is left unchanged here, so ShowBetPutState and ClearSelection can still
    /// reach the last number slot.
    /// </summary>
    private void GoBet(Transform bet)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.bet;
        LightBetBtn(bet);
        curBtn = bet.gameObject;
        if (curBet != string.Empty)
        {
            bet.Find("TextS").gameObject.SetActive(false);
            bet.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            bet.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Behaves the same as ApplyRoomOdds.
    /// </summary>
    public void ApplyRoomOddsDisplay(LotteryProto.roomOdds a)
    {
        switch (a.betType)
        {
            case 301:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[0], a.odds);
                break;
            case 302:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[1], a.odds);
                break;
            case 303:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[2], a.odds);
                break;
            default:
                break;
        }
        txtOdds[0].fontSize = 24;
        txtOdds[1].fontSize = 24;
        txtOdds[2].fontSize = 24;

        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-76.1f, -0f);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f, -0f);
        txtOdds[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, -0f);
    }

    /// <summary>
    /// Swaps the discount and subtotal texts for their Texth hint children. With tuijian true, it
    /// also shows large centred dashes in all three odds labels; with false, the odds stay as they
    /// are.
    /// </summary>
    public void ShowOddsPlaceholders(bool tuijian = true)
    {
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        if (tuijian)
        {
            txtOdds[0].text = "-";
            txtOdds[1].text = "-";
            txtOdds[2].text = "-";
            txtOdds[0].fontSize = 80;
            txtOdds[1].fontSize = 80;
            txtOdds[2].fontSize = 80;

            txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-81.9f, 2f);
            txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-24f, 2f);
            txtOdds[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, 2f);
            txtOdds[0].alignment = TextAnchor.MiddleCenter;
            txtOdds[1].alignment = TextAnchor.MiddleCenter;
            txtOdds[2].alignment = TextAnchor.MiddleCenter;
        }
    }

    /// <summary>
    /// Removing every listener pairs with OnEnable, so each enable starts with exactly one handler
    /// per button.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < 2; i++)
        {
            numsBtn[i].onClick.RemoveAllListeners();
        }
        payBet.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Packages this entry as a oneBet. roomType is curGameId when it is at least 4, otherwise the
    /// root's speace4D value.
    /// </summary>
    public LotteryProto.oneBet BuildBetRequest()
    {
        LotteryProto.oneBet bet = new LotteryProto.oneBet();

        bet.countryType = UIGame40Root.GetInstance().curCountryId;
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            bet.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            bet.roomType = UIGame40Root.GetInstance().speace4D;
        }
        bet.betType = 301;
        // The bet number is set only when both digits are chosen; {3, 7} becomes "37", and
        // otherwise betNumber keeps its default.
        if (numBet[0] != -1 && numBet[1] != -1)
        {
            bet.betNumber = numBet[0].ToString() + numBet[1].ToString();
        }
        // long.Parse needs a non-empty curBet; "50" with multiple 2 gives a betJetton of 100.
        bet.betJetton = long.Parse(curBet) * multiple;
        bet.betType_2 = 0;
        return bet;
    }

    /// <summary>
    /// Drops focus without touching chosen values. It unhighlights the button and restores its hint
    /// only if it is a number button with no digit or the bet button with no amount.
    /// </summary>
    public void ClearSelection()
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // The index != -1 check guards numBet[index] when no number button has been focused.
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

    /// <summary>
    /// Builds the same message as BuildBetRequest.
    /// </summary>
    public LotteryProto.oneBet BuildBetMessage()
    {
        LotteryProto.oneBet bet = new LotteryProto.oneBet();

        bet.countryType = UIGame40Root.GetInstance().curCountryId;
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            bet.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            bet.roomType = UIGame40Root.GetInstance().speace4D;
        }
        bet.betType = 301;
        if (numBet[0] != -1 && numBet[1] != -1)
        {
            bet.betNumber = numBet[0].ToString() + numBet[1].ToString();
        }
        bet.betJetton = long.Parse(curBet) * multiple;
        bet.betType_2 = 0;
        return bet;
    }

    /// <summary>
    /// Behaves the same as ShowOddsPlaceholders.
    /// </summary>
    public void ApplyOddsPlaceholders(bool tuijian = true)
    {
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        if (tuijian)
        {
            txtOdds[0].text = "-";
            txtOdds[1].text = "-";
            txtOdds[2].text = "-";
            txtOdds[0].fontSize = 80;
            txtOdds[1].fontSize = 80;
            txtOdds[2].fontSize = 80;

            txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-81.9f, 2f);
            txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-24f, 2f);
            txtOdds[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, 2f);
            txtOdds[0].alignment = TextAnchor.MiddleCenter;
            txtOdds[1].alignment = TextAnchor.MiddleCenter;
            txtOdds[2].alignment = TextAnchor.MiddleCenter;
        }
    }

    /// <summary>
    /// Shows the zero-based id as a one-based label, so 0 appears as "1.".
    /// </summary>
    public void SetItemTitle(int num)
    {
        curItemId = num;
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
    }

    /// <summary>
    /// Starts the current button's spin from its old digit to lastLuckNum, treating an empty slot
    /// as 0. If the target equals the old digit, it is nudged so the spin has a different end: 0
    /// becomes 1, 9 becomes 0, and 4 becomes 5.
    /// </summary>
    public void AdvanceLuckyNum(int lastLuckNum)
    {
        int oldNum = 0;
        // Needs index to point at a number slot and curBtn to be set, which GoNum arranges.
        if (numBet[index] != -1)
        {
            oldNum = numBet[index];
        }
        if (oldNum == lastLuckNum)
        {
            if (lastLuckNum == 0)
            {
                lastLuckNum = 1;
            }
            else if (lastLuckNum == 9)
            {
                lastLuckNum = 0;
            }
            else
            {
                lastLuckNum++;
            }
        }
        stopLucklyNum = lastLuckNum;
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().BeginSpin(oldNum, lastLuckNum);
    }

    /// <summary>
    /// Same as AdvanceLuckyNum. For example, an empty slot with num 0 spins from 0 to 1.
    /// </summary>
    public void AdvanceLuckyNumber(int num)
    {
        int oldNum = 0;
        if (numBet[index] != -1)
        {
            oldNum = numBet[index];
        }
        if (oldNum == num)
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
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().BeginSpin(oldNum, num);
    }

    /// <summary>
    /// Behaves the same as ShowSpecialOdds.
    /// </summary>
    public void ShowSpecialOddsAt(int type, int odd)
    {
        Debug.Log("当前是特殊类型odd: "+odd);
        switch (type)
        {
            case 301:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[0], odd);
                break;
            case 302:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[1], odd);
                break;
            case 303:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds[2], odd);
                break;
            default:
                break;
        }
        txtOdds[0].fontSize = 24;
        txtOdds[1].fontSize = 24;
        txtOdds[2].fontSize = 24;

        txtOdds[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-76.1f, -12f);
        txtOdds[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.9f, -12f);
        txtOdds[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, -12f);
    }
    /// <summary>
    /// {3, -1} gives -1, {3, 7} gives 301 and {-1, -1} gives 0; the last check overrides the first
    /// branch for the all-empty case.
    /// </summary>
    private void ChangeBet()
    {
        if (numBet[0] == -1 || numBet[1] == -1)
        {
            numType = -1;
        }
        else
        {
            numType = 301;
        }
        if (numBet[0] == -1 && numBet[1] == -1)
        {
            numType = 0;
        }
    }

    /// <summary>
    /// Discount is total × zhekouNum / 10000 and subtotal is total minus that. For example, 200 × 3
    /// with 500 gives 30 and 570, each cast to int before formatting.
    /// </summary>
    private void ShowDisAndSub(float zhekouNum, int touzhuNum)
    {
        txtSubtotal.text = CoinFormatter.MoneyMinus((int)((touzhuNum * multiple) - (touzhuNum * multiple * (zhekouNum / 10000))));
        txtDiscount.text = CoinFormatter.MoneyMinus((int)((touzhuNum * multiple) * (zhekouNum / 10000)));

        // With fewer than two digits, everything shows placeholders; with digits but no amount,
        // the odds stay visible and only the totals are hidden; otherwise the real totals are
        // shown.
        if (numType <= 0)
        {
            ShowOddsPlaceholders(true);
        }
        else if (touzhuNum <= 0)
        {
            ShowOddsPlaceholders(false);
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
    /// Behaves the same as SetItemTitle.
    /// </summary>
    public void SetItemIndex(int num)
    {
        curItemId = num;
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
    }

    /// <summary>
    /// Runs before the caller changes curBtn, so curBtn here is still the button losing focus.
    /// </summary>
    private void LightBetBtn(Transform bgLight)
    {
        StopCoroutine("LoopFlash");
        // SetCurItemData receives this row's id, so the root can tell which row is taking focus.
        UIGame40Root.GetInstance().AddBetToAccount();
        UIGame40Root.GetInstance().RefreshItemStatus();
        UIGame40Root.GetInstance().SetCurItemData(curItemId);

        // The new button is highlighted before the old one is unhighlighted; the check below skips
        // the old one when it is the same button or none.
        bgLight.Find("ImageBg").gameObject.SetActive(true);
        bgLight.Find("Texth").gameObject.SetActive(false);
        if (curBtn != bgLight.gameObject && curBtn != null)
        {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // Buttons are told apart only by name, so the bet button's object must stay named
            // "ButtonBet".
            if (curBtn.name == "ButtonBet")
            {
                ShowBetPutState(false);
                Debug.Log("上一个按钮是钱");
            }
            else
            {
                ShowBetPutState(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }

    public void SetBetMultiple(int set)
    {
        multiple = set;
    }

    /// <summary>
    /// Starts with placeholders because no digits or amount exist yet.
    /// </summary>
    private void Start()
    {
        ShowOddsPlaceholders(true);
    }

    public int GetNumTypeValue()
    {
        return numType;
    }

    /// <summary>
    /// Same formula as GetDiscountAmount.
    /// </summary>
    public long GetPayoutAmount()
    {
        return (long)((int.Parse(curBet) * multiple) * (curDisNum / 10000));
    }

    public int GetBetTotalAmount()
    {
        if (curBet == string.Empty)
        {
            return 0;
        }
        return int.Parse(curBet) * multiple;
    }

    /// <summary>
    /// Returns every button to its idle look with the hint shown, and clears digits, amount, focus
    /// and numType. multiple and the discount are kept.
    /// </summary>
    public void ResetAll()
    {
        for (int i = 0; i < numsBtn.Length; i++)
        {
            // This loop runs over numsBtn.Length while numBet has two slots; the second loop below
            // clears numBet by its own length.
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

        ShowOddsPlaceholders(true);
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
        targetLuckNum = 9;
        numType = 0;
    }

    public void ApplyDiscount(LotteryProto.roomDisc roomDis)
    {
        discT = roomDis;
        curDisNum = roomDis.disc_normal;
    }

    /// <summary>
    /// Behaves the same as InputDigit.
    /// </summary>
    public void AppendBetDigit(int num)
    {
        if (num == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty && num != 0 && curBet.Length < (UIGame40Root.GetInstance().betCount))
            {
                curBet += num;
            }
            else if (curBet != string.Empty && curBet.Length < (UIGame40Root.GetInstance().betCount))
            {
                curBet += num;
            }
        }
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
                ShowDisAndSub(curDisNum, int.Parse(curBet));
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                ShowDisAndSub(curDisNum, 0);
            }
        }
    }

    /// <summary>
    /// Calls FinishAnimation, the same as PlayCalendarAnimation.
    /// </summary>
    public void StartCalendarSpin()
    {
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().FinishAnimation();
    }

    /// <summary>
    /// Same result as ClearSelection, with the two hint conditions merged into showHint.
    /// </summary>
    public void ResetSelection()
    {
        if (curBtn == null)
        {
            return;
        }
        StopCoroutine("LoopFlash");
        Transform btnTrans = curBtn.transform;
        btnTrans.Find("ImageBg").gameObject.SetActive(false);
        bool isBetBtn = curBtn.name == "ButtonBet";
        bool showHint = (!isBetBtn && index != -1 && numBet[index] == -1) || (isBetBtn && curBet == string.Empty);
        if (showHint)
        {
            btnTrans.Find("TextS").gameObject.SetActive(false);
            btnTrans.Find("Texth").gameObject.SetActive(true);
        }
        index = -1;
        curBtn = null;
    }

    /// <summary>
    /// Same end state as ResetAll, using SetButtonIdle for each button's idle look.
    /// </summary>
    public void ResetAllState()
    {
        foreach (Button btn in numsBtn)
        {
            SetButtonIdle(btn.transform);
        }
        for (int i = 0; i < numsBtn.Length; i++)
        {
            numBet[i] = -1;
        }
        SetButtonIdle(payBet.transform);

        ShowOddsPlaceholders(true);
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
        targetLuckNum = 9;
        numType = 0;
    }

    /// <summary>
    /// Hides the highlight, the blink and the value text, and shows the Texth hint; the button must
    /// have all four named children.
    /// </summary>
    private void SetButtonIdle(Transform btn)
    {
        btn.Find("ImageBg").gameObject.SetActive(false);
        btn.Find("TextS").gameObject.SetActive(false);
        btn.Find("TextNum").gameObject.SetActive(false);
        btn.Find("Texth").gameObject.SetActive(true);
    }

    /// <summary>
    /// Same result as GetNetPayout, computing the total once; "100" × 1 with 333 gives 100 − 3.33,
    /// truncated to 96.
    /// </summary>
    public long GetNetPayoutAmount()
    {
        int betTotal = int.Parse(curBet) * multiple;
        return (long)(betTotal - betTotal * (curDisNum / 10000));
    }
}
