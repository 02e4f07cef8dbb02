/*
 * Drives one numbered row of a 4D bet form, with four digit slots and one stake button. Clicking a
 * slot or the stake button selects it. The root's keypad input then lands in SetCurrentNumber or
 * AppendBetDigit, and each digit entered moves the focus on to the next slot and finally to the
 * stake button. Which slot positions are filled decides the bet type and which room discount
 * applies, and these feed the subtotal and discount labels and the oneBet that BuildBetRequest
 * builds. curBtn and index hold the current selection and must be set by a click before keypad
 * input has any effect. Every change of selection also calls the shared UIGame40Root singleton.
 */
using System.Collections;
using System.Collections.Generic;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 4D 小数字节点
/// </summary>
public class Game2Item : MonoBehaviour
{
    /// <summary>
    /// Expected to hold four buttons: OnEnable wires indices 0 to 3, and ClearAllBets indexes
    /// numBet by this array's length. Each button is looked up by its child names ImageBg, TextS,
    /// TextNum and Texth.
    /// </summary>
    [SerializeField] private Button[] numsBtn; //数字按钮
    [SerializeField] private Text txtType; //类型文字
    [SerializeField] private Text txtOdds; //赔率
    [SerializeField] private Text txtDiscount; //折扣数量
    [SerializeField] private Text txtSubtotal; //小计数量
    [SerializeField] private Button payBet; //钱按钮

    /// <summary>
    /// Zero-based row id; it is shown plus one in the title and passed to the root's SetCurItemData
    /// on each selection.
    /// </summary>
    private int curItemId;

    /// <summary>
    /// Slot 0 to 3 of the selected digit button, or -1 when none. BetBtnClick leaves it unchanged,
    /// so after the fourth digit moves focus to the stake button it still holds 3.
    /// </summary>
    private int index = -1; //当前按下的按钮
    /// <summary>
    /// -1 marks an empty slot; position 0 is the first button, and CalculateType reads which
    /// positions are filled.
    /// </summary>
    private int[] numBet = {-1, -1, -1, -1}; //每个按钮存储的数字

    /// <summary>
    /// Stake as typed decimal digits, with no leading zero and its length capped by the root's
    /// betCount; it is read with long.Parse.
    /// </summary>
    private string curBet = string.Empty; //当前的钱数
    private GameObject curBtn; //当前按下的按钮

    private int curLuckNum; //蓄奖数字
    private int targetLuckNum = 9; //目标数字
    private int numType; //类型
    /// <summary>
    /// Discount in ten-thousandths of the stake, since every use divides it by 10000: 1000 means 10
    /// percent.
    /// </summary>
    private float curDisNum; //折扣数量
    /// <summary>
    /// Stays 0 until SetMultiple runs, so every total computed before then is 0.
    /// </summary>
    private int multiple; //倍数
    private LotteryProto.roomDisc discT = new LotteryProto.roomDisc(); //折扣
    private int stopLucklyNum; //当前要停的蓄奖数字

    private bool isBlock; //是否是Block

    private void OnEnable()
    {
        // Listeners are added here and removed in OnDisable, so re-enabling the row does not stack
        // duplicate handlers.
        for (var i = 0; i < 4; i++)
        {
            // A for loop shares one variable across iterations, so without this copy every
            // delegate would see the final value 4.
            var i1 = i;
            numsBtn[i].onClick.AddListener(delegate() { NumsBtnClick(numsBtn[i1].transform, i1); });
        }

        payBet.onClick.AddListener(BetOnClick);
    }

    private void OnDisable()
    {
        // RemoveAllListeners drops every runtime listener on these buttons, not only the ones
        // added in OnEnable.
        for (var i = 0; i < 4; i++)
            numsBtn[i].onClick.RemoveAllListeners();
        payBet.onClick.RemoveAllListeners();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void SetItemIndex(int id)
    {
        curItemId = id;
        // Id 0 shows "1." in the child named TextTitle.
        transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
    }

    //子节点按钮点击回调
    private void NumsBtnClick(Transform txtBtn, int idx)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.num;
        // ClearLastBtn treats curBtn as the previous button, so it must run before curBtn is
        // replaced below.
        ClearLastBtn(txtBtn);

        index = idx;
        curBtn = txtBtn.gameObject;
        // A filled slot shows its digit. An empty one hides TextNum and blinks TextS instead.
        if (numBet[idx] != -1)
        {
            txtBtn.Find("TextS").gameObject.SetActive(false);
            txtBtn.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            txtBtn.Find("TextNum").gameObject.SetActive(false);
        }
    }

    //钱按钮点击回调
    private void BetBtnClick(Transform txtBtn)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.bet;
        ClearLastBtn(txtBtn);
        curBtn = txtBtn.gameObject;
        if (curBet != string.Empty)
        {
            txtBtn.Find("TextS").gameObject.SetActive(false);
            txtBtn.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            txtBtn.Find("TextNum").gameObject.SetActive(false);
        }
    }

    //清除上一次操作的按钮 和初始化参数
    private void ClearLastBtn(Transform txtBtn)
    {
        // Any earlier blink is stopped, and the root commits and refreshes state for this row
        // before the new button is highlighted.
        StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().AddBetToAccount();
        UIGame40Root.GetInstance().RefreshItemStatus();
        UIGame40Root.GetInstance().SetCurItemData(curItemId);

        txtBtn.Find("ImageBg").gameObject.SetActive(true);
        txtBtn.Find("Texth").gameObject.SetActive(false);
        // Re-clicking the same button skips this restore, so its highlight stays. A previous
        // button named ButtonBet counts as the stake. Any other name counts as a digit slot, and
        // ClearTwo then reads numBet[index] while index still holds the previous slot, because
        // callers set index only after this returns.
        if (curBtn != txtBtn.gameObject && curBtn != null)
        {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBtn.name == "ButtonBet")
            {
                ClearTwo(false);
                Debug.Log("上一个按钮是钱");
            }
            else
            {
                ClearTwo(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }

    //点击了确定按钮 清空当前选中按钮
    public void ResetSelection()
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // Only an empty digit slot or an empty stake gets its Texth placeholder back; a filled
            // one keeps showing its value. The name check is needed because index can still hold a
            // slot number while the stake button is selected.
            if (index != -1 && numBet[index] == -1 && curBtn.name != "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            else
            {
                if (curBet == string.Empty && curBtn.name == "ButtonBet")
                {
                    curBtn.transform.Find("TextS").gameObject.SetActive(false);
                    curBtn.transform.Find("Texth").gameObject.SetActive(true);
                }
            }

            index = -1;
            curBtn = null;
        }
    }

    //设置数字
    public void SetCurrentNumber(int num)
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            // The digit is stored before focus moves, so ClearTwo sees this slot as filled. Typing
            // 1, 2, 3, 4 from slot 0 fills positions 0 to 3 and then selects the stake button. A
            // value of -1 clears the slot and restarts the blink instead.
            numBet[index] = num;
            if (num != -1)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                if (index != 3)
                    NumsBtnClick(numsBtn[index + 1].transform, index + 1);
                else
                    BetBtnClick(payBet.transform);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
            }

            // Runs after any focus move, so the type and discount reflect the new digit.
            CalculateType();
        }
    }

    //数字按钮点击完成 默认点击了钱按钮
    private void BetOnClick()
    {
        BetBtnClick(payBet.transform);
    }

    //设置钱数  当-1时删除
    public void AppendBetDigit(int num)
    {
        // -1 deletes the last character. A first digit of 0 is ignored. With betCount 3, typing 0,
        // 5, 0, 0, 7 gives "", "5", "50", "500", "500".
        if (num == -1)
        {
            if (curBet != string.Empty)
                curBet = curBet.Substring(0, curBet.Length - 1);
        }
        else
        {
            if (curBet == string.Empty && num != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
                curBet += num;
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
                curBet += num;
        }

        // curBet has already changed above; the labels are refreshed only while a button is
        // selected.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
                Debug.Log("当前的折扣为：" + curDisNum + " 钱数为：" + curBet);
                ChangeValNum(curDisNum, long.Parse(curBet));
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                ChangeValNum(curDisNum, 0);
            }
        }
    }

    //设置倍数
    public void SetMultiple(int num)
    {
        multiple = num;
    }

    public void SetRoomDiscount(LotteryProto.roomDisc dis)
    {
        discT = dis;
    }

    //获取应付金额
    public long GetTotalStakeValue()
    {
        // An empty stake returns 0 instead of being parsed.
        if (curBet == string.Empty)
            return 0;
        return long.Parse(curBet) * multiple;
    }

    //获取折扣后的金额
    public long GetNetPayable()
    {
        // curBet must be non-empty here. The arithmetic runs in float and is truncated, and
        // GetDiscountValue truncates on its own. With stake 3, multiple 1 and disc 1500, this
        // gives 2.55 → 2 and the discount gives 0.45 → 0.
        return (long) (long.Parse(curBet) * multiple - long.Parse(curBet) * multiple * (curDisNum / 10000));
    }

    //获取折扣
    public long GetDiscountValue()
    {
        var dis = long.Parse(curBet) * multiple * (curDisNum / 10000);
        return (long) dis;
    }

    //获取投注玩法类型
    public int GetAdjustedBetType()
    {
        // speace4D 1 keeps numType; any other value adds 20, so 4D (1) becomes 21. BuildBetRequest
        // applies the same rule.
        return UIGame40Root.GetInstance().speace4D == 1 ? numType : numType + 20;
    }

    //下注完成后重置列表
    public void ClearAllBets()
    {
        for (var i = 0; i < numsBtn.Length; i++)
        {
            numBet[i] = -1;
            numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
            numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);
        }

        txtType.enabled = false;
        txtType.transform.Find("Texth").gameObject.SetActive(true);

        txtOdds.enabled = false;
        txtOdds.transform.Find("Texth").gameObject.SetActive(true);

        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);

        ShowEmptyPayoutTexts();

        // The blink stops before curBtn is cleared, because LoopFlash reads curBtn on every cycle.
        StopCoroutine("LoopFlash");
        curBtn = null;
        index = -1;
        for (var i = 0; i < numBet.Length; i++) numBet[i] = -1;
        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = 0;
    }

    //计算蓄奖数字
    private void LuckTime()
    {
        // An empty slot gets Random.Range(0, 9), which for ints gives 0 to 8. A filled slot uses
        // its digit, stepped down one when it equals targetLuckNum, with 0 wrapping to 9: target 9
        // and digit 9 give 8.
        if (numBet[index] == -1)
        {
            curLuckNum = Random.Range(0, 9);
        }
        else
        {
            curLuckNum = numBet[index];
            if (curLuckNum == targetLuckNum)
            {
                if (curLuckNum != 0)
                    curLuckNum--;
                else
                    curLuckNum = 9;
            }
        }
    }

    //转成字符串号码
    public string GetNumberString()
    {
        // Empty slots are skipped, so {-1, 2, 3, -1} gives "23". The position is carried by
        // numType, not by this string.
        string numS = string.Empty;
        for (var i = 0; i < numBet.Length; i++)
            if (numBet[i] != -1)
                numS += numBet[i];
        return numS;
    }

    //设置赔率
    public void UpdateRoomOdds(LotteryProto.roomOdds omp)
    {
        isBlock = false;

        txtOdds.enabled = true;
        WriteAllCoinData.SetOddsMultiplierLabel(txtOdds, omp.odds);
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);

        // dd is 20 only when speace4D is 2. In that mode, bet types 21 and 22 show three odds
        // labels (odds, odds_1, odds_2), shifted up. Every other case shows only the main label.
        var dd = UIGame40Root.GetInstance().speace4D == 2 ? 20 : 0;
        if (omp.betType >= 1 + dd && omp.betType <= 2 + dd && dd == 20)
        {
            txtOdds.transform.localPosition = new Vector3(-33, 20, 0);
            txtOdds.transform.Find("Texth").localPosition = new Vector3(0, -3, 0);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds3").gameObject.SetActive(true);
            WriteAllCoinData.SetOddsMultiplierLabel(txtOdds.transform.Find("TextOdds2").GetComponent<Text>(), omp.odds_1);
            WriteAllCoinData.SetOddsMultiplierLabel(txtOdds.transform.Find("TextOdds3").GetComponent<Text>(), omp.odds_2);
        }
        else
        {
            txtOdds.transform.localPosition = new Vector3(-33, 0, 0);
            txtOdds.transform.Find("Texth").localPosition = new Vector3(0, 17, 0);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
            txtOdds.transform.Find("TextOdds3").gameObject.SetActive(false);
        }
    }

    public void SetOddsValueAt(int sa, int ty)
    {
        // ty 1 targets the main odds label, 2 TextOdds2 and 3 TextOdds3. Any other value changes
        // nothing.
        switch (ty)
        {
            case 1:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds, sa);
                break;
            case 2:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds.transform.Find("TextOdds2").GetComponent<Text>(), sa);
                break;
            case 3:
                WriteAllCoinData.SetOddsMultiplierLabel(txtOdds.transform.Find("TextOdds3").GetComponent<Text>(), sa);
                break;
        }
    }

    //设置Block
    public void ApplyBlockedState()
    {
        isBlock = true;
        // This overwrites the odds text. UpdateRoomOdds sets it back; each digit change clears isBlock.
        txtOdds.text = "BLOCK";
        txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
        txtOdds.transform.Find("TextOdds3").gameObject.SetActive(false);
    }

    //清空类型
    public void ShowEmptyPayoutTexts()
    {
        // Hides the odds, discount and subtotal values and shows their placeholders. txtType is
        // not touched here; ClearAllBets resets it separately.
        txtOdds.enabled = false;
        txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
        txtOdds.transform.Find("TextOdds3").gameObject.SetActive(false);
        txtOdds.transform.Find("Texth").gameObject.SetActive(true);
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }

    //设置点击确定时 当前点击的数据
    public LotteryProto.oneBet BuildBetRequest()
    {
        //获得选择的数字格式
        var oneBet = new LotteryProto.oneBet();
        oneBet.countryType = UIGame40Root.GetInstance().curCountryId;

        // A curGameId of 4 or more is sent as the room type. Below that, speace4D is sent.
        if (UIGame40Root.GetInstance().curGameId >= 4)
            oneBet.roomType = UIGame40Root.GetInstance().curGameId;
        else
            oneBet.roomType = UIGame40Root.GetInstance().speace4D;

        //投注玩法类型
        if (UIGame40Root.GetInstance().speace4D == 1) //正常
            oneBet.betType = numType;
        else //special game
            oneBet.betType = numType + 20;

        string numS = string.Empty;
        for (var i = 0; i < numBet.Length; i++)
            if (numBet[i] != -1)
                numS += numBet[i];

        oneBet.betNumber = numS;
        // The fractional part of the discount is dropped.
        oneBet.disc = (int) curDisNum;
        oneBet.betJetton = long.Parse(curBet) * multiple;
        oneBet.betType_2 = 0;

        // Same float formula as GetNetPayable, truncated when stored.
        var realNum = long.Parse(curBet) * multiple - long.Parse(curBet) * multiple * (curDisNum / 10000);
        oneBet.betActualJetton = (long) realNum;
        Debug.Log("当前传入服务器真实的钱数为：" + realNum);

        return oneBet;
    }

    //计算类型和赔率
    private void CalculateType()
    {
        // Maps the filled positions to a type: all four gives 4D (1); positions 1 to 3 give 3D
        // (2); positions 0 and 1 give 3; 1 and 2 give 4; 2 and 3 give 5. 2D types use disc_2d. Any
        // other pattern, such as {1, -1, 3, 4}, becomes N/A with numType -1 and a second
        // GetOmpsSendMsg call with false.
        var type = "N/A";
        numType = 0;
        curDisNum = 0;
        isBlock = false;
        UIGame40Root.GetInstance().GetOmpsSendMsg(true);
        if (numBet[3] != -1 && numBet[2] != -1 && numBet[1] != -1 && numBet[0] != -1)
        {
            type = "4D";
            numType = 1;
            curDisNum = discT.disc_4d;
        }
        else if (numBet[3] != -1 && numBet[2] != -1 && numBet[1] != -1 && numBet[0] == -1)
        {
            type = "3D";
            numType = 2;
            curDisNum = discT.disc_3d;
        }
        else if (numBet[3] != -1 && numBet[2] != -1 && numBet[1] == -1 && numBet[0] == -1)
        {
            type = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DREAR);
            numType = 5;
            curDisNum = discT.disc_2d;
        }
        else if (numBet[3] == -1 && numBet[2] != -1 && numBet[1] != -1 && numBet[0] == -1)
        {
            type = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DMIDDLE);
            numType = 4;
            curDisNum = discT.disc_2d;
        }
        else if (numBet[3] == -1 && numBet[2] == -1 && numBet[1] != -1 && numBet[0] != -1)
        {
            type = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DFRONT);
            numType = 3;
            curDisNum = discT.disc_2d;
        }
        else
        {
            // With all slots empty, the method returns early, leaving numType 0 and the type label
            // hidden, and the stake labels are not recomputed.
            if (numBet[0] == -1 && numBet[1] == -1 && numBet[2] == -1 && numBet[3] == -1)
            {
                //没数字
                txtType.enabled = false;
                txtType.transform.Find("Texth").gameObject.SetActive(true);
                return;
            }

            UIGame40Root.GetInstance().GetOmpsSendMsg(false);
        }

        if (type == "N/A")
            numType = -1;
        Debug.Log("当前的折扣为：" + curDisNum + " 类型为：" + type + "  " + numType);
        if (curBet != string.Empty)
            ChangeValNum(curDisNum, long.Parse(curBet));

        txtType.enabled = true;
        txtType.transform.Find("Texth").gameObject.SetActive(false);
        txtType.text = type;
        // The size depends on the label text containing "2D", so the localized 2D texts decide
        // their own size. "4D", "3D" and "N/A" get 30.
        if (type.Contains("2D"))
            txtType.fontSize = 20;
        else
            txtType.fontSize = 30;
    }

    /// <summary>
    /// Each run shows TextS for 0.7 s, hides it for 0.7 s, then starts a fresh run and ends.
    /// Blinking therefore continues until StopCoroutine("LoopFlash") is called.
    /// </summary>
    private IEnumerator LoopFlash()
    {
        while (true)
        {
            curBtn.transform.Find("TextS").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.7f);
            curBtn.transform.Find("TextS").gameObject.SetActive(false);
            yield return new WaitForSeconds(0.7f);
            StartCoroutine("LoopFlash");
            break;
        }
    }

    /// <summary>
    /// bi true means the previous button was a digit slot, judged by numBet[index]. False means the
    /// stake button, judged by curBet. An empty value brings back Texth; a filled one keeps its
    /// value.
    /// </summary>
    private void ClearTwo(bool bi)
    {
        if (bi)
        {
            //当前点的是数字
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
            //当前点的是钱按钮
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

    //改变折扣金额
    private void ChangeValNum(float dis, long bet)
    {
        // This shows stake times the room's multiple. Example: stake 5, multiple 1000, disc 1000
        // gives a subtotal of 4500 and a discount of 500.
        txtSubtotal.text = CoinFormatter.MoneyMinus((long)(bet * multiple - bet * multiple * (dis / 10000)));
        // Both labels are written even when bet is 0. They are then hidden and their Texth
        // placeholders shown.
        txtDiscount.text = CoinFormatter.MoneyMinus((long)(bet * multiple * (dis / 10000)));
        if (bet <= 0)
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

    //停止当前按钮的滚动动画
    public void StopCurrentCalendarAnimation()
    {
        // Needs a selected curBtn with a child named GameObject that carries a CalendarAni.
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().FinishAnimation();
    }

    //是否是block 用于手动输入数字
    public bool IsBlocked()
    {
        // Cleared by CalculateType and UpdateRoomOdds, and set only by ApplyBlockedState.
        return isBlock;
    }

    //设置蓄奖中 停下来的数字
    public void AdvanceLuckyNumber(int num)
    {
        // The spin starts from the slot's digit, or 0 when the slot is empty. A stop digit equal
        // to the start is moved up one, with 9 wrapping to 0: a slot holding 4 with num 4 spins
        // from 4 to 5, and an empty slot with num 0 spins from 0 to 1.
        int curBtnNum = 0;
        if (numBet[index] != -1)
            curBtnNum = numBet[index];

        if (curBtnNum == num)
        {
            if (num == 0)
                num = 1;
            else if (num == 9)
                num = 0;
            else
                num++;
        }

        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().BeginSpin(curBtnNum, num);
        // Only the adjusted stop digit is kept here.
        stopLucklyNum = num;
    }
}
