/*
 * Turns typed digits and a typed stake into a list of lottery bets, shows that list, and sends it
 * to the server after the player confirms. The player focuses either the number button or the
 * stake button. Keypad digits then arrive through OnNumberDigit or OnStakeDigit into curFiveNums
 * or curBetNum, and the toggles record the chosen bet kinds in illegalItem. Generating sorts the
 * digits and expands them into ordered combinations in allTNums1, then switches to the list panel,
 * which Update redraws every frame from a small pool of reused row objects. OnBetEnd turns
 * allTNums1 into oneBet orders, refuses blocked numbers and asks for confirmation before sending
 * JSON. SetRoomData supplies the multiple, the stake limits, the discount rates and the blocked
 * numbers; the "Screen" PlayerPrefs value picks between a narrow and a wide layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// 公共类 Game3Combinations 继承 GameIDManager
public class Game3Combinations : GameIDManager
{
    [SerializeField] // 序列化字段
    private GameObject[] objItem; // 游戏对象数组
    [SerializeField]
    private Button mask; // 遮罩按钮
    [SerializeField]
    private GameObject combinations; // 组合游戏对象
    [SerializeField]
    private GameObject betList; // 下注列表游戏对象
    [SerializeField]
    private Button numCombination; // 数字组合按钮
    [SerializeField]
    private Button curBet; // 当前下注按钮
    [SerializeField]
    private Toggle[] toggleComb; // Toggle数组
    [SerializeField]
    private Button maskObj; // 遮罩按钮
    [SerializeField]
    private Button generate; // 生成按钮
    [SerializeField]
    private Button getBackGenerate; // 返回生成按钮
    [SerializeField]
    private GameObject mContent; // 内容游戏对象
    [SerializeField]
    private Text txtMultiple; // 倍数文本
    [SerializeField]
    private GameObject allMoney; // 全部金额游戏对象
    private GameObject btnConbet; // 按钮连接
    private GameObject btnConbetS; // 按钮连接S

    /// <summary>
    /// Indices of the toggles that are on; GetNum reads 0 as four-digit bets, 1 as three-digit bets
    /// and 2, 3, 4 as two-digit bets marked F, M and R.
    /// </summary>
    private List<int> illegalItem = new List<int>(); // 已选投注类型列表
    private Dictionary<int, int[]> curBetList = new Dictionary<int, int[]>();
    /// <summary>
    /// Digits typed for the number, up to seven; zeros and repeated digits are allowed.
    /// </summary>
    private string curFiveNums = string.Empty; // 当前数字
    /// <summary>
    /// Stake digits as typed; it never starts with 0, and it is parsed with long.Parse or int.Parse
    /// wherever totals are computed, so those paths need a stake to be present.
    /// </summary>
    private string curBetNum = string.Empty; // 当前投注金额
    private int multiple; // 倍数
    private int minCoin; // 最小金额
    private int maxCoin; // 最大金额
    /// <summary>
    /// While true, Update rebuilds the visible rows and totals on every frame.
    /// </summary>
    private bool openUp; // 是否刷新投注列表
    private int ItemId;
    /// <summary>
    /// Button that receives keypad digits; the digit methods dereference it, so OnNumClick or
    /// OnBetClick must have run first.
    /// </summary>
    private GameObject curBtn; // 当前按钮
    /// <summary>
    /// Generated entries in display order: four digits for 4D, three digits for 3D, or two digits
    /// plus an F, M or R letter for 2D; each position doubles as a row index.
    /// </summary>
    private List<string> allTNums1 = new List<string>(); // 生成的全部组合
    private List<LotteryProto.oneBet> oneBet = new List<LotteryProto.oneBet>(); // 投注列表
    /// <summary>
    /// Replaced by SetRoomData; BuildBetOrders reads its blocked numbers, and DiscountOf reads its
    /// discount rates.
    /// </summary>
    private LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom(); // 当前房间数据

    public void OnClearBets()
    {

    }

    /// <summary>
    /// 确定投注请求
    /// </summary>
    public void BuildBetOrders()
    {
        // The list is rebuilt from scratch, so calling this again replaces earlier orders instead
        // of adding to them.
        oneBet.Clear();
        for (int i = 0; i < allTNums1.Count; i++)
        {
            LotteryProto.oneBet oneB = new LotteryProto.oneBet();
            // The room type is curGameId when that is 4 or more, and otherwise speace4D.
            oneB.countryType = UIGame40Root.GetInstance().curCountryId;
            int gameId = UIGame40Root.GetInstance().curGameId;
            if (gameId >= 4)
            {
                oneB.roomType = UIGame40Root.GetInstance().curGameId;
            }
            else
            {
                oneB.roomType = UIGame40Root.GetInstance().speace4D;
            }
            // A three-character entry ending in a letter is a 2D bet whose letter picks the type
            // and is then cut off; for example "12M" becomes betType 4 with betNumber "12". Three
            // digits with no letter become type 2.
            if (allTNums1[i].Length == 3)
            {
                if (allTNums1[i].Contains("F"))
                {
                    oneB.betType = 3;
                    oneB.betNumber = allTNums1[i].ToString().Substring(0, 2);
                }
                else if (allTNums1[i].Contains("M"))
                {
                    oneB.betType = 4;
                    oneB.betNumber = allTNums1[i].ToString().Substring(0, 2);
                }
                else if (allTNums1[i].Contains("R"))
                {
                    oneB.betType = 5;
                    oneB.betNumber = allTNums1[i].ToString().Substring(0, 2);
                }
                else
                {
                    oneB.betType = 2;
                    oneB.betNumber = allTNums1[i].ToString();
                }
            }
            else if (allTNums1[i].Length == 4)
            {
                // Four-character entries are 4D bets, type 1.
                oneB.betType = 1;
                oneB.betNumber = allTNums1[i].ToString();
            }
            // When speace4D is 2, every type moves up by 20 (4 becomes 24), and the blocked-number
            // check below compares against that shifted type.
            if (UIGame40Root.GetInstance().speace4D == 2)
            {
                oneB.betType = oneB.betType + 20;
            }
            // The first entry that matches a blocked number for its type ends the whole build with
            // a tip; no confirmation is shown, and oneBet keeps only the entries built before it.
            for (int nn = 0; nn < curRoomList.blockNum.Length; nn++)
            {
                if (oneB.betType == curRoomList.blockNum[nn].betType)
                {
                    for (int kk = 0; kk < curRoomList.blockNum[nn].detail.Length; kk++)
                    {
                        if (oneB.betNumber == curRoomList.blockNum[nn].detail[kk].specalNum)
                        {
                            string k = oneB.betNumber + " is block";
                            UIGame40Root.GetInstance().ShowTips(k);
                            return;
                        }
                    }
                }
            }
            oneB.odds = 0;
            oneB.odds_1 = 0;
            oneB.odds_2 = 0;
            // Each order's stake is the typed stake times the room multiple; for example "50" with
            // multiple 2 gives 100.
            oneB.betJetton = long.Parse(curBetNum) * multiple;
            oneBet.Add(oneB);
        }
        // The dialog is opened before the count is checked, but the OK/Cancel callback to
        // OnBetGenerateNetMsg is only attached when there is at least one order.
        GameObject mm = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        // 如果oneBet集合中存在投注，并且消息框不为null
        if (oneBet.Count != 0 && mm != null)
        {
            UIMessageBoxPage uiBox = mm.GetComponent<UIMessageBoxPage>();
            if (uiBox != null)
            {
                uiBox.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText,
                    OnBetGenerateNetMsg);
            }
        }
    }

    /// <summary>
    /// 重置所有选择
    /// </summary>
    public void ResetAllSelections()
    {
        // Both entry buttons go back to their hint text, with no value, highlight or blink shown.
        numCombination.transform.Find("TextNum").gameObject.SetActive(false);
        numCombination.transform.Find("ImageBg").gameObject.SetActive(false);
        numCombination.transform.Find("TextS").gameObject.SetActive(false);
        numCombination.transform.Find("Texth").gameObject.SetActive(true);
        curBet.transform.Find("TextNum").gameObject.SetActive(false);
        curBet.transform.Find("ImageBg").gameObject.SetActive(false);
        curBet.transform.Find("TextS").gameObject.SetActive(false);
        curBet.transform.Find("Texth").gameObject.SetActive(true);
        // Turning a toggle off raises onValueChanged while the listeners from OnEnable are
        // attached, so OnToggleValueChanged also removes its index from illegalItem.
        for (int i = 0; i < toggleComb.Length; i++)
        {
            if (toggleComb[i].isOn)
            {
                toggleComb[i].isOn = false;
                toggleComb[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].SetActive(false);
        }
        curBtn = null;
        curFiveNums = string.Empty;
        curBetNum = string.Empty;
        allTNums1.Clear();
        openUp = false;
        // Returns the view to the entry panel after the entered state has been cleared.
        StartGenerate();
    }

    public void SetCurrentRoomType(int roomType)
    {
        // curRoomType belongs to the GameIDManager base.
        curRoomType = roomType;
    }

    // 私有方法 OnNumClick
    /// <summary>
    /// 数字按钮
    /// </summary>
    private void OnNumClick()
    {
        // Records in the root which field the keypad currently edits.
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.num;
        GetBtnClick(numCombination.transform);
        curBtn = numCombination.gameObject;
        // A number already entered is shown right away; otherwise the blinking prompt starts.
        if (curFiveNums != string.Empty)
        {
            numCombination.transform.Find("TextS").gameObject.SetActive(false);
            numCombination.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            numCombination.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }
    // 私有方法 OnBetClick
    /// <summary>
    /// 金额按钮
    /// </summary>
    private void OnBetClick()
    {
        // Mirrors OnNumClick for the stake field, with the keypad mode set to bet.
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.bet;
        GetBtnClick(curBet.transform);
        curBtn = curBet.gameObject;
        if (curBetNum != string.Empty)
        {
            curBet.transform.Find("TextS").gameObject.SetActive(false);
            curBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            curBet.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        // Starts on the entry panel, with the bet list hidden.
        betList.SetActive(false);
        combinations.SetActive(true);
    }

    private void OnEnable()
    {
        // Caches the root's two buttons so that BtnActiveSetFalse can hide them while the player
        // is entering and show them again over the list.
        btnConbet = UIGame40Root.GetInstance().ButtonConbet.gameObject;
        btnConbetS = UIGame40Root.GetInstance().ButtonConbetS.gameObject;
        mask.onClick.AddListener(OnBetStart);
        for (int i = 0; i < toggleComb.Length; i++)
        {
            // The loop variable is copied so that each lambda captures its own toggle index
            // instead of the final value of i.
            int index = i;
            toggleComb[i].onValueChanged.AddListener(isOn => OnToggleValueChanged(isOn, index));
        }
        numCombination.onClick.AddListener(OnNumClick);
        curBet.onClick.AddListener(OnBetClick);
        maskObj.onClick.AddListener(OnBetStart);
        generate.onClick.AddListener(OnBetGenerateWindows);
        betList.SetActive(false);
        combinations.SetActive(true);
        illegalItem.Clear();
        for (int i = 0; i < objItem.Length; i++)
        {
            // Each row can remove its entry through clearD, which is handled by CleanItem.
            objItem[i].GetComponent<Game3Item>().clearD += CleanItem;
        }
        BtnActiveSetFalse(false);
        // The return button depends on the layout; the same instance is unsubscribed in OnDisable.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            getBackGenerate = UIGame40Root.GetInstance().btnReturnScend;
        }
        else
        {
            getBackGenerate = UIGame40Root.GetInstance().btnReturnScendS;
        }
        getBackGenerate.onClick.AddListener(StartGenerate);
    }

    // 覆盖方法 OnDisable
    private void OnDisable()
    {
        mask.onClick.RemoveListener(OnBetStart);
        for (int i = 0; i < toggleComb.Length; i++)
        {
            // Every listener on the toggles is removed, not only the lambdas added in OnEnable.
            toggleComb[i].onValueChanged.RemoveAllListeners();
        }
        numCombination.onClick.RemoveListener(OnNumClick);
        curBet.onClick.RemoveListener(OnBetClick);
        maskObj.onClick.RemoveListener(OnBetStart);
        generate.onClick.RemoveListener(OnBetGenerateWindows);
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game3Item>().clearD -= CleanItem;
        }
        allTNums1.Clear();
        getBackGenerate.onClick.RemoveListener(StartGenerate);
        // Shows the root buttons again when this panel goes away.
        BtnActiveSetFalse(true);
    }

    public override void OnLoadingChanged(bool isLoading)
    {

    }

    public override void SetRoomTypeValue(int roomType)
    {
        curRoomType = roomType;
    }
    /// <summary>
    /// 按钮显示或隐藏
    /// </summary>
    /// <param name="a"></param>
    private void BtnActiveSetFalse(bool a)
    {
        // The fields are only filled in OnEnable, so each one is checked for null; a true argument
        // shows the buttons and false hides them.
        if (btnConbet != null)
        {
            btnConbet.SetActive(a);
        }
        if (btnConbetS != null)
        {
            btnConbetS.SetActive(a);
        }
    }
    // 私有方法 ClickTip
    private void ClickTip(bool isNumberButton)
    {
        // Runs on the previously focused button while focus moves away: with no value entered, it
        // shows the hint again and hides the blink text; with a value, it keeps the hint hidden.
        if (isNumberButton)
        {
            if (curFiveNums == string.Empty)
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
            if (curBetNum == string.Empty)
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

    // 私有方法 OnToggleValueChanged
    /// <summary>
    /// 选项下注
    /// </summary>
    /// <param name="isOn"></param>
    /// <param name="index"></param>
    private void OnToggleValueChanged(bool isOn, int index)
    {
        // Turning a toggle on shows its check image, hides the mask, records the kind and removes
        // the highlight from the focused entry button; turning it off reverses the record.
        if (isOn)
        {
            toggleComb[index].transform.Find("Image").gameObject.SetActive(true);
            OnBetStart();
            illegalItem.Add(index);
            if (curBtn != null && curBtn.transform.Find("ImageBg") != null)
            {
                curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            }
            Debug.Log("当前写入:" + index + "  当前长度为:" + illegalItem.Count);
        }
        else
        {
            toggleComb[index].transform.Find("Image").gameObject.SetActive(false);
            illegalItem.Remove(index);
            Debug.Log("当前移除:" + index + "  当前长度为:" + illegalItem.Count);
        }
    }

    public void HideMask()
    {
        // Same effect as OnBetStart: resets the root's fake room totals and hides the mask.
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        maskObj.gameObject.SetActive(false);
    }

    public override void OnBetStart()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        maskObj.gameObject.SetActive(false);
    }

    public override void OnRankUpdated(int a)
    {

    }

    // 公共方法 Update
    private void Update()
    {
        // The redraw runs only while openUp is set, and the layout follows the Screen preference.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            if (openUp)
            {
                OpenUpdate();
            }
        }
        else
        {
            if (openUp)
            {
                OpenUpdateS();
            }
        }
    }

    // 私有方法 LoopFlash
    IEnumerator LoopFlash() 
    {
        // Blinks the focused button's prompt, 0.7 s on and 0.7 s off, then starts itself again by
        // name so that StopCoroutine("LoopFlash") can end it.
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    // 输入投注金额
    public override void OnStakeDigit(int a)
    {
        // -1 acts as backspace. A first digit of 0 is ignored, so there are no leading zeros, and
        // later digits stop at the root's betCount; for example, with betCount 4, "120" plus 5
        // gives "1205" and further digits are dropped.
        if (a == -1)
        {
            if (curBetNum != string.Empty)
            {
                curBetNum = curBetNum.Substring(0, curBetNum.Length - 1);
            }
        }
        else
        {
            if (curBetNum == string.Empty && a != 0)
            {
                curBetNum += a;
            }
            else
            {
                if (curBetNum != string.Empty && curBetNum.Length < UIGame40Root.GetInstance().betCount)
                {
                    curBetNum += a;
                }
            }
        }
        // A non-empty value stops the blink and is shown; an empty one hides the text and blinks
        // the prompt again.
        if (curBetNum != string.Empty)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBetNum;
            curBtn.transform.Find("TextS").gameObject.SetActive(false);
            curBtn.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            curBtn.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
        }
    }

    public void OnPanelStateChanged(bool state)
    {

    }

    // 输入投注金额
    public void AppendBetDigitOverride(int a)
    {
        // Same input rules as OnStakeDigit: -1 deletes the last digit.
        if (a == -1)
        {
            if (curBetNum != string.Empty)
            {
                curBetNum = curBetNum.Substring(0, curBetNum.Length - 1);
            }
        }
        else
        {
            if (curBetNum == string.Empty && a != 0)
            {
                curBetNum += a;
            }
            else
            {
                if (curBetNum != string.Empty && curBetNum.Length < UIGame40Root.GetInstance().betCount)
                {
                    curBetNum += a;
                }
            }
        }
        // The display update matches OnStakeDigit's as well.
        if (curBetNum != string.Empty)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBetNum;
            curBtn.transform.Find("TextS").gameObject.SetActive(false);
            curBtn.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            curBtn.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
        }
    }

    public void OnBetIndexChanged(int index)
    {

    }

    public void LogClickedItem(int index)
    {
        // Logs the clicked index only.
        Debug.Log("当前点击的item为" + index);
    }

    public override void OnRowFocused(int index)
    {
        Debug.Log("当前点击的item为" + index);
    }

    // 私有方法 TwoCombinations
    private void TwoCombinations(char[] digits, string suffix)
    {
        // The digits arrive sorted, so skipping a first digit equal to the previous one avoids
        // repeating work, and the Contains check removes the remaining duplicates. For example,
        // "123" with F gives 12F, 13F, 21F, 23F, 31F and 32F, while "112" gives only 11F, 12F and
        // 21F.
        for (int i = 0; i < digits.Length; i++)
        {
            if (i < digits.Length && i >= 1 && digits[i] == digits[i - 1])
            {
                continue;
            }
            for (int j = 0; j < digits.Length; j++)
            {
                if (j == i)
                {
                    continue;
                }
                // Pairs are ordered, so 12 and 21 are separate entries; the suffix marks the 2D
                // kind for later parsing.
                string s = digits[i] + "" + digits[j] + "" + suffix;
                if (!allTNums1.Contains(s))
                {
                    allTNums1.Add(s);
                }
            }
        }
    }

    // 私有方法 ThreeCombinations
    private void ThreeCombinations(char[] digits)
    {
        // Builds every ordered choice of three distinct digit positions; three distinct digits
        // give 6 entries and four give 24, each deduplicated through Contains.
        for (int i = 0; i < digits.Length; i++)
        {
            if (i < digits.Length && i >= 1 && digits[i] == digits[i - 1])
            {
                continue;
            }
            for (int j = 0; j < digits.Length; j++)
            {
                if (j == i)
                {
                    continue;
                }
                for (int k = 0; k < digits.Length; k++)
                {
                    if (j == k || k == i)
                    {
                        continue;
                    }
                    string s = digits[i] + "" + digits[j] + "" + digits[k];
                    if (!allTNums1.Contains(s))
                    {
                        allTNums1.Add(s);
                    }
                }
            }
        }
    }

    // 私有方法 FourCombinations
    private void FourCombinations(char[] digits)
    {
        // Builds every ordered choice of four distinct positions; four distinct digits give 24
        // entries, seven distinct digits give 7*6*5*4 = 840, and fewer than four digits give none.
        for (int i = 0; i < digits.Length; i++)
        {
            if (i < digits.Length && i >= 1 && digits[i] == digits[i - 1])
            {
                continue;
            }
            for (int j = 0; j < digits.Length; j++)
            {
                if (j == i)
                {
                    continue;
                }
                for (int k = 0; k < digits.Length; k++)
                {
                    if (j == k || k == i)
                    {
                        continue;
                    }
                    for (int l = 0; l < digits.Length; l++)
                    {
                        if (k == l || l == j || l == i)
                        {
                            continue;
                        }
                        string s = digits[i] + "" + digits[j] + "" + digits[k] + "" + digits[l];
                        if (!allTNums1.Contains(s))
                        {
                            allTNums1.Add(s);
                        }
                    }
                }
            }
        }
    }

    // 私有方法 OnBetGenerateNetMsg
    private void OnBetGenerateNetMsg(MessageBoxResult result)
    {
        // The dialog is closed on either answer, and only OK goes on to send.
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
        if (result == MessageBoxResult.enButton_OK)//确定投注按钮
        {
            Debug.Log("向服务器发送 赌注信息");
            SendGenerate();
        }
    }

    // 私有方法 SendGenerate
    private void SendGenerate()
    {
        // Plays the click sound, wraps oneBet in a CS_SUBS_SEND_BET message as JSON, shows the
        // network tips page and sends the message as a game command.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds.BANDERADuQ_UICLICK));
        string betNumberPro = JsonUtility.ToJson(new LotteryProto.CS_SUBS_SEND_BET
        { betLists = oneBet.ToArray() });
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "40", 1, betNumberPro);
    }

    public override void OnBetEnd()
    {
        // Ending the bet phase builds the orders and asks for confirmation.
        BuildBetOrders();
    }

    // 私有方法 CleanItem
    private void CleanItem(int index)
    {
        // Removes the entry, which shifts every later entry down by one; rows showing that index
        // or a later one are hidden so that the next redraw binds them again to their new entries.
        allTNums1.RemoveAt(index);
        //游戏子项更新
        for (int i = 0; i < 10; i++)
        {
            if (objItem[i].gameObject.activeSelf && objItem[i].GetComponent<Game3Item>().curItemId >= index)
            {
                objItem[i].SetActive(false);
            }
        }
    }

    // 私有方法 OpenUpdate
    private void OpenUpdate()
    {
        // The content's y position is the scroll amount; with 80-unit rows, an offset of 250 gives
        // startIndex 3 and visible indices 3 to 10.
        float offset = mContent.transform.localPosition.y;
        // 确定需要更新的项的索引
        int startIndex = (int)(offset < 0 ? 0 : offset) / 80;
        int lastIndex = startIndex + 8; // 屏幕上显示的项数
        //整理可见范围进行更新
        for (int i = 0; i < 8; i++)
        {
            // Only the first pooled row found outside the window is hidden on each frame, so a
            // large scroll frees rows over several frames.
            int itemId = objItem[i].GetComponent<Game3Item>().curItemId;
            if (itemId < startIndex || itemId >= lastIndex)
            {
                objItem[i].gameObject.SetActive(false);
                break;
            }
        }
        //可见范围处理
        string text = null;
        Game3Item game = null;
        // GetCombText binds each visible index that has no row yet to a free row.
        for (int i = startIndex >= 0 ? startIndex : 0; i < allTNums1.Count && i < lastIndex; i++)
        {
            text = allTNums1[i];
            GetCombText(game, i, text, false);
        }
        // The height is 80 per row plus 160 for the totals block, with a floor of 438; for
        // example, 3 entries give 438 and 6 entries give 640.
        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(300,
        allTNums1.Count * 80 < 438 ? 438 : allTNums1.Count * 80 + 160);
        allMoney.transform.SetParent(mContent.transform);
        allMoney.SetActive(true);
        // The totals block is moved into the content and placed just under the last row.
        allMoney.transform.localPosition =
            new Vector2(529f, -allTNums1.Count * 80f - 60f);
        // The gross total is stake times multiple times entry count; for example, 50 × 2 × 6 gives
        // 600.
        allMoney.transform.Find("TextBet").GetComponent<Text>().text = CoinFormatter.MoneyMinus(long.Parse(curBetNum) * multiple * allTNums1.Count);
        // Discount is rounded down per bet, at the rate of the bet's kind, before being added up.
        allMoney.transform.Find("TextDis").GetComponent<Text>().text = CoinFormatter.MoneyMinus(allTNums1.Sum(DiscountOf));
        // The net total is the gross total minus the summed per-bet discounts.
        allMoney.transform.Find("TextSub").GetComponent<Text>().text =
            CoinFormatter.MoneyMinus(long.Parse(curBetNum) * multiple * allTNums1.Count - allTNums1.Sum(DiscountOf));
    }
    // 私有方法 OpenUpdateS
    private void OpenUpdateS()
    {
        // Wide-layout version of OpenUpdate, with 163-unit rows and nine visible; an offset of 400
        // gives startIndex 2 and indices 2 to 10.
        float offset = mContent.transform.localPosition.y;
        // 确定需要更新的项的索引
        int startIndex = (int)(offset < 0 ? 0 : offset) / 163;
        int lastIndex = startIndex + 9; // 屏幕上显示的项数
        //整理可见范围进行更新
        for (int i = 0; i < 9; i++)
        {
            int itemId = objItem[i].GetComponent<Game3Item>().curItemId;
            if (itemId < startIndex || itemId >= lastIndex)
            {
                objItem[i].gameObject.SetActive(false);
                break;
            }
        }
        //可见范围处理
        string text = null;
        Game3Item game = null;
        for (int i = startIndex >= 0 ? startIndex : 0; i < allTNums1.Count && i < lastIndex; i++)
        {
            text = allTNums1[i];
            GetCombText(game, i, text, true);
        }
        // The height is 163 per row plus 300, with a floor of 438; for example, 4 entries give
        // 952.
        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(1100,
        allTNums1.Count * 163 < 438 ? 438 : allTNums1.Count * 163 + 300);
        allMoney.transform.SetParent(mContent.transform);
        allMoney.SetActive(true);
        allMoney.transform.localPosition =
            new Vector2(571.5f, -allTNums1.Count * 163 - 80);
        allMoney.transform.Find("TextBet").GetComponent<Text>().text =
            CoinFormatter.MoneyMinus(long.Parse(curBetNum) * multiple * allTNums1.Count);
        allMoney.transform.Find("TextDis").GetComponent<Text>().text =
            CoinFormatter.MoneyMinus(allTNums1.Sum(DiscountOf));
        allMoney.transform.Find("TextSub").GetComponent<Text>().text =
            CoinFormatter.MoneyMinus(long.Parse(curBetNum) * multiple * allTNums1.Count - allTNums1.Sum(DiscountOf));
    }

    /// <summary>
    /// The discount of one listed number at the typed stake, at its kind's rate (disc_* in units
    /// of 1/10000): four digits 4D, three digits 3D, two digits with an F, M or R marker 2D.
    /// </summary>
    private long DiscountOf(string num)
    {
        // Entries of length 4 are 4D; otherwise a digit in the third position means 3D and a
        // letter means 2D, so every entry must have at least three characters.
        int disc = num.Length == 4 ? curRoomList.disc.disc_4d : char.IsDigit(num[2]) ? curRoomList.disc.disc_3d : curRoomList.disc.disc_2d;
        // The cast truncates the result; for example, stake 50, multiple 2 and rate 500 give 100 ×
        // 0.05 = 5.
        return (long)(long.Parse(curBetNum) * multiple * (disc / 10000f));
    }
    // 公共方法 SetRoomData
    /// <summary>
    /// 设置当前房间数据
    /// </summary>
    /// <param name="room"></param>
    public void SetRoomData(LotteryProto.oneRoom room)
    {
        // The multiple label reads like "(x2)"; the limits are checked against stake × multiple
        // when bets are generated.
        curRoomList = room;
        txtMultiple.text = "(x" + room.multiple.ToString() + ")";
        minCoin = room.minBet;
        maxCoin = room.maxBet;
        multiple = room.multiple;
    }

    public override void OnRoomUpdated(LotteryProto.oneRoom room)
    {
        SetRoomData(room);
    }

    // 私有方法 StartGenerate
    private void StartGenerate()
    {
        // Returns to the entry panel by hiding the root buttons, the return button and every row
        // and by stopping the redraw; allTNums1 is kept, and only ResetAllSelections clears it.
        BtnActiveSetFalse(false);
        openUp = false;
        combinations.SetActive(true);
        betList.SetActive(false);
        if (getBackGenerate != null)
        {
            getBackGenerate.gameObject.SetActive(false);
        }
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].SetActive(false);
        }
    }

    public override void OnHistoryLoaded()
    {
        // Loading history clears every selection and the generated list.
        ResetAllSelections();
    }

    public override void OnTimerStart()
    {
    }

    /// <summary>
    /// 输入投注数字
    /// </summary>
    public void AppendFiveDigit(int digit)
    {
        // -1 acts as backspace; up to seven digits are kept, with zeros and repeats allowed, so
        // "1123" is valid.
        if (digit == -1)
        {
            if (curFiveNums != string.Empty)
            {
                curFiveNums = curFiveNums.Substring(0, curFiveNums.Length - 1);
            }
        }
        else
        {
            if (curFiveNums.Length < 7)
            {
                curFiveNums += digit;
            }
        }
        if (curFiveNums != string.Empty)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("TextNum").GetComponent<Text>().text = curFiveNums;
            curBtn.transform.Find("TextS").gameObject.SetActive(false);
            curBtn.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            curBtn.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
        }
    }

    public override void OnNumberDigit(int digit)
    {
        AppendFiveDigit(digit);
    }

    // 私有方法 GetNum
    private void GetNum(char[] digits)
    {
        // When both 0 and 1 are selected, 4D entries are added before 3D ones, so they come first
        // in the list.
        if (illegalItem.Contains(0) && illegalItem.Contains(1))
        {
            FourCombinations(digits);
            ThreeCombinations(digits);
        }
        else if (illegalItem.Contains(1))
        {
            ThreeCombinations(digits);
        }
        else if (illegalItem.Contains(0))
        {
            FourCombinations(digits);
        }
        // illegalItem is sorted beforehand, so 2D groups are always appended in F, M, R order.
        for (int i = 0; i < illegalItem.Count; i++)
        {
            if (illegalItem[i] == 2)
            {
                TwoCombinations(digits, "F");
            }
            else if (illegalItem[i] == 3)
            {
                TwoCombinations(digits, "M");
            }
            else if (illegalItem[i] == 4)
            {
                TwoCombinations(digits, "R");
            }
        }
    }

    // 私有方法 OnBetGenerateWindows
    /// <summary>
    /// 生成投注组合
    /// </summary>
    private void OnBetGenerateWindows()
    {
        string tip = "has the wrong type or amount";
        // At least one bet kind and a stake are required.
        if (illegalItem.Count <= 0 || curBetNum == string.Empty)
        {
            UIGame40Root.GetInstance().ShowTips(tip);
            return;
        }
        tip = "The bet must be >=" + minCoin + "and less than <=" + maxCoin;
        // The limits apply to stake × multiple; for example, with minimum 10, stake 5 at multiple
        // 2 is accepted.
        if (int.Parse(curBetNum) * multiple < minCoin || int.Parse(curBetNum) * multiple > maxCoin)
        {
            UIGame40Root.GetInstance().ShowTips(tip);
            return;
        }
        // Earlier results are cleared first, so even a refused request leaves the list empty.
        allTNums1.Clear();
        char[] digits = curFiveNums.ToCharArray();
        // The combination methods rely on sorted digits to skip duplicate first digits.
        Array.Sort(digits);
        GameTextKey errorKey = GameTextKey.KEY_NONE;
        illegalItem.Sort();
        // Two digits cannot form a four- or three-digit number, so selecting either of those
        // types is refused.
        if (digits.Length == 2)
        {
            if (!illegalItem.Contains(0) && !illegalItem.Contains(1))
            {
                GetNum(digits);
            }
            else
            {
                errorKey = GameTextKey.KEY_GAMENAME_DONT4D;
            }
        }
        else if (digits.Length == 3)
        {
            // Three digits can form 3D and 2D bets, but not 4D ones.
            if (!illegalItem.Contains(0))
            {
                GetNum(digits);
            }
            else
            {
                Debug.Log("数字错误");
                errorKey = GameTextKey.KEY_GAMENAME_DONT3D;
            }
        }
        else if (digits.Length >= 4)
        {
            // Four or more digits accept every kind.
            GetNum(digits);
        }
        else
        {
            // One digit or none cannot form any bet.
            errorKey = GameTextKey.KEY_GAMENAME_DONTNumber;
        }
        // Errors show a localized tip for one second and stay on the entry panel.
        if (errorKey != GameTextKey.KEY_NONE)
        {
            GameObject tipObj = PageManager.OpenPage(PageManager.TipsPagePath(), false);
            if (tipObj != null)
            {
                UITipsPage tipsPage = tipObj.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    string text = LMMonoSingleton<LocManager>.GetInstance().GetText(errorKey);
                    tipsPage.ShowTips(text, 1f);
                }
            }
            return;
        }
        // On success the view switches to the bet list, the redraw is turned on and the return
        // button is shown.
        BtnActiveSetFalse(true);
        betList.SetActive(true);
        combinations.SetActive(false);
        openUp = true;
        getBackGenerate.gameObject.SetActive(true);
    }

    // 私有方法 GetBtnClick
    private void GetBtnClick(Transform btn)
    {
        // Stops the previous blink and notifies the root before the new button is highlighted and
        // the mask is shown.
        StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().AddBetToAccount();
        UIGame40Root.GetInstance().RefreshItemStatus();
        btn.Find("ImageBg").gameObject.SetActive(true);
        btn.Find("Texth").gameObject.SetActive(false);
        maskObj.gameObject.SetActive(true);
        // The previous button is restored through ClickTip while curBtn still points to it; a
        // button named "ButtonBet" is treated as the stake button.
        if (curBtn != btn.gameObject && curBtn != null)
        {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBtn.name == "ButtonBet")
            {
                ClickTip(false);
                Debug.Log("上一个按钮是钱");
            }
            else
            {
                ClickTip(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }
    // 私有方法 GetCombText
    /// <summary>
    /// 组合子实例
    /// </summary>
    /// <param name="item"></param>
    /// <param name="index"></param>
    /// <param name="text"></param>
    /// <param name="wide"></param>
    private void GetCombText(Game3Item item, int index, string text, bool wide)
    {
        // The item argument is ignored and reset here; an index already shown by an active row is
        // left alone.
        bool isHaveItem = false;
        item = null;
        for (int k = 0; k < objItem.Length; k++)
        {
            if (objItem[k].gameObject.activeSelf && objItem[k].GetComponent<Game3Item>().curItemId == index)
            {
                isHaveItem = true;
                break;
            }
        }
        if (!isHaveItem)
        {
            for (int k = 0; k < objItem.Length; k++)
            {
                if (!objItem[k].gameObject.activeSelf)
                {
                    item = objItem[k].GetComponent<Game3Item>();
                    break;
                }
            }
            // The first inactive row is used; when none is free, or the entry is empty or "0", the
            // index stays unshown.
            if (item != null && text != "0" && text != string.Empty && text != null)
            {
                item.gameObject.SetActive(true);
                float height = 0;
                // The row centre is at index × -80 - 40 (index 3 gives -280), or index × -163 - 82
                // in the Screen layout (-571).
                if (PlayerPrefs.GetInt("Screen") == 1)
                {
                    height = index * -80f - 40;
                }
                else
                {
                    height = index * -163f - 82;
                }
                item.GetComponent<Game3Item>().ShowBetNumbers(index,
                    curBetNum, allTNums1[index], curRoomList);
                // The x position follows the wide argument, while the height above follows the
                // Screen preference.
                if (wide)
                {
                    item.GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(568, height);
                }
                else
                {
                    item.GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(538, height);
                }
            }
        }
    }
}
