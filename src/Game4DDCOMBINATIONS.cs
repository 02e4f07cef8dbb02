/*
 * Drives a 4D combination-bet panel. The player picks one of three group types, optional odd/even
 * and big/small filters, and a stake typed digit by digit. Generate then expands the filters into
 * every matching number from 00 to 99 and switches to a scrolling list page. While that page is
 * open, Update redraws the list every frame from a fixed pool of item objects and writes totals
 * under the last row. Confirming the end-of-bet dialog sends one bet per listed number to the
 * server. ApplyRoomData must run before Generate so its range check uses the room's limits.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using DG.Tweening;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

/// <summary>
/// 4d 组选投注类型
/// </summary>
public class Game4DDCOMBINATIONS : GameIDManager {

   [SerializeField]
   private Button betNums;

   [SerializeField]
   private Button Generate;

   [SerializeField]
   private Button[] toogleType;

   [SerializeField]
   private Button[] oddEvent;

   [SerializeField]
   private Button[] bigSmall;

   [SerializeField]
   private GameObject mainPage;

   [SerializeField]
   private Button returnBtn;

   [SerializeField]
   private GameObject itemPage;

   [SerializeField]
   private GameObject[] objItem;

   [SerializeField]
   private GameObject mContent;

   [SerializeField]
   private Text txtMultiple;

   [SerializeField]
   private GameObject allMoney;

   /// <summary>
   /// Shared buttons owned by the root UI and fetched in OnEnable. They are hidden on the main page
   /// and shown once numbers are generated or the panel is disabled.
   /// </summary>
   private GameObject btnConbet;

    private GameObject btnConbetS;

    //所有的下注
    private List<LotteryProto.oneBet> betList = new List<LotteryProto.oneBet>();

   // 组
   private int typeLast = -1;

   // 单双
   private int selectedOddEven = -1;

   // 大小
   private int bSLast = -1;

   /// <summary>
   /// Stake digits as typed; empty means no stake. AppendBetDigit never lets it start with a zero,
   /// so int.Parse reads a plain positive number.
   /// </summary>
   private string curBetNum = string.Empty;

   // 我的下注数字
   private List<string> myNumsBet = new List<string>();

   // 远程下载的房间倍率
   private LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();

    // 当前倍率
    private int multiple;

   // 最小
   private int minCoin;

   // 最大
   private int maxCoin;

   private GameObject curBtn;

   /// <summary>
   /// True while the item page is open. Update redraws the list only while it is set.
   /// </summary>
   private bool openUp;



    /// <summary>
    /// 当前房间类型
    /// </summary>
    /// <param name="roomId"></param>
    public void SetRoomType4  (int roomId) {
        curRoomType = roomId;
    }

    /// <summary>
    /// 当前房间类型
    /// </summary>
    /// <param name="roomId"></param>
    public override void SetRoomTypeValue(int roomId)
    {
        curRoomType = roomId;
    }

    #region 按钮 点击
    // ------------------------- 按钮点击 -------------------------------    

    private void BigSamllBtn(int  indexId)
    {
        // Radio-style toggle over the two big/small buttons. Clicking the selected one sets bSLast
        // back to -1 (no filter); clicking the other selects it and hides every other marker.
        for (int i = 0; i < 2; i++)
        {
            if (indexId == i) // 大小
            {
                if (bSLast == indexId)
                {
                    bSLast = -1;
                    bigSmall[indexId].transform.Find("Image").gameObject.SetActive(false);
                }
                else
                {
                    bSLast = indexId;
                    bigSmall[indexId].transform.Find("Image").gameObject.SetActive(true);
                }
            }
            else
            {
                bigSmall[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
        // Passing null takes the deselect branch, so changing a filter drops focus from the stake
        // field.
        this.OnClickSyncToRichText(null);
    }

    public void OnBigSmallSelected(int indexId)
    {
    }

    #endregion

    public void OnNumberSelected(int indexId)
    {
    }

    public void OnNumberInputEnded(int indexId)
    {
    }

    public void OnBetStatusChanged(bool status)
    {
    }

    public void OnResultReceived()
    {
    }

    public void OnRoundEnded()
    {
    }

    public override void OnNumberDigit(int digit)
    {
    }

    public override void OnRowFocused(int itemId)
    {
    }

    public override void OnLoadingChanged(bool isLoading)
    {
    }

    public override void OnRankUpdated(int rank)
    {
    }

    public override void OnTimerStart()
    {
    }

    public override void OnBetStart()
    {
    }

    /// <summary>
    /// ----------------------------- Btn ----------------------------
    /// </summary>
    /// <param name="indexid"></param>
    private void OnOddEvent(int indexid)
    {
        // 只能选择一个，点击的话，相当于开关按钮
        for (int i = 0; i < 2; i++)
        {
            // Same toggle rule as BigSamllBtn: clicking the chosen odd/even button again sets
            // selectedOddEven to -1.
            if (indexid == i) // 单双
            {
                if (selectedOddEven == indexid)
                {
                    selectedOddEven = -1;
                    oddEvent[indexid].transform.Find("Image").gameObject.SetActive(false);
                }
                else
                {
                    selectedOddEven = indexid;
                    oddEvent[indexid].transform.Find("Image").gameObject.SetActive(true);
                }
            }
            else
            {
                oddEvent[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
        this.OnClickSyncToRichText(null);
    }

    // 选中下注输入框 或 取消选中
    private void OnClickSyncToRichText(Transform target)
    {
        // Any blink in progress stops and the cursor text hides before the branch decides how the
        // field looks.
        StopCoroutine("LoopFlash");
        betNums.transform.Find("TextS").gameObject.SetActive(false);
        UIGame40Root.GetInstance().RefreshItemStatus();
        // Only a transform named ButtonBet counts as selecting the stake field. Anything else,
        // including null, resets the root's fake totals and removes the highlight, and shows the
        // placeholder Texth when no stake is typed.
        if (target != null && target.name == "ButtonBet")
        {
            UIGame40Root.GetInstance().AddBetToAccount();
            target.Find("ImageBg").gameObject.SetActive(true);
            target.Find("Texth").gameObject.SetActive(false);
        }
        else
        {
            UIGame40Root.GetInstance().ResetRoomTotalFakeData();
            betNums.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBetNum == string.Empty)
            {
                betNums.transform.Find("Texth").gameObject.SetActive(true);
            }
        }
    }

    private void OnBetNumsClick()
    {
        // Puts the root in bet button mode before highlighting the field. An empty stake starts
        // the blinking cursor; a typed stake shows its digits instead.
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.bet;
        OnClickSyncToRichText(betNums.transform);
        if (curBetNum != string.Empty)
        {
            betNums.transform.Find("TextS").gameObject.SetActive(false);
            betNums.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            betNums.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 输入下注金额  -1 删除一位
    /// </summary>
    public void AppendBetDigit(int digit)
    {
        // -1 deletes the last digit and does nothing on an empty stake.
        if (digit == -1)
        {
            if (curBetNum != string.Empty)
            {
                curBetNum = curBetNum.Substring(0, curBetNum.Length - 1);
            }
        }
        else if (curBetNum == string.Empty && digit != 0)
        {
            // A zero is refused as the first digit, so "" plus 0 stays "" while "" plus 5 gives
            // "5".
            curBetNum += digit;
        }
        else if (curBetNum != string.Empty && curBetNum.Length < UIGame40Root.GetInstance().betCount)
        {
            // Further digits are added only while the length is below the root's betCount. With
            // betCount 3, "123" plus 4 stays "123".
            curBetNum += digit;
        }

        // A non-empty stake stops the blink and shows its digits. An empty one hides them and
        // restarts the blinking cursor.
        if (curBetNum != string.Empty)
        {
            StopCoroutine("LoopFlash");
            betNums.transform.Find("TextNum").GetComponent<Text>().text = curBetNum;
            betNums.transform.Find("TextS").gameObject.SetActive(false);
            betNums.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            betNums.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
        }
    }

    public override void OnStakeDigit(int digit)
    {
        AppendBetDigit(digit);
    }

    // 生成号码
    private void OnGenerate()
    {
        string tips = "has the wrong type or amount";
        // The Return button is shown before validation, so it appears even when the checks below
        // reject the input.
        returnBtn.gameObject.SetActive(true);
        // A group type and a stake are both required.
        if (typeLast == -1 || curBetNum == string.Empty)
        {
            UIGame40Root.GetInstance().ShowTips(tips);
            return;
        }
        // Stake times the room multiple must lie within minCoin and maxCoin. For example, stake 10
        // with multiple 100 gives 1000, which must fall inside both limits.
        if (int.Parse(curBetNum) * multiple < minCoin || int.Parse(curBetNum) * multiple > maxCoin)
        {
            UIGame40Root.GetInstance().ShowTips(tips);
            return;
        }
        ShowBetBtn(true);
        // The list is rebuilt from scratch on each Generate, which discards earlier deletions.
        myNumsBet.Clear();
        GetNumsByBigSmall();
        for (int i = 0; i < myNumsBet.Count; i++)
        {
            Debug.Log("当前数字为: " + myNumsBet[i]);
        }
        mainPage.SetActive(false);
        itemPage.SetActive(true);
        // Setting openUp makes Update start drawing the list on the next frame.
        openUp = true;
    }

    /// <summary>
    ///  按大小获取号码 bSLast = -1 全部 0 小 1 大
    /// </summary>
    private void GetNumsByBigSmall()
    {
        // Big/small picks the range, and GetAllNUms applies odd/even to each value. bSLast 1 with
        // selectedOddEven 1 keeps the even numbers 50 to 98, 25 in all; with no filters all 100
        // are kept.
        switch (bSLast)
        {
            case -1:
                for (int i = 0; i <= 99; i++)
                {
                    GetAllNUms(i);
                }
                break;
            case 0:
                for (int i = 0; i <= 49; i++)
                {
                    GetAllNUms(i);
                }
                break;
            case 1:
                for (int i = 50; i <= 99; i++)
                {
                    GetAllNUms(i);
                }
                break;
        }
    }

    private void RefreshList()
    {
        // The content's y offset is the scroll distance. Dividing it by the 163-unit row pitch
        // gives the first visible row, and nine rows are drawn from there. For example, y 400
        // gives rows 2 to 10; a negative y counts as 0.
        float contentHeight = mContent.transform.localPosition.y;
        int startNum = (int)((contentHeight < 0 ? 0 : contentHeight))/ 163;
        int endNum = startNum + 9;

        // 进行Item 的判断，该隐藏的 隐藏掉
        for (int i = 0; i < 9; i++)
        {
            int itemId = objItem[i].GetComponent<Game4Item>().curItemId;
            if (itemId < startNum || itemId >= endNum)
            {
                objItem[i].gameObject.SetActive(false);
                break;
            }
        }
        string num = null;
        Game4Item game4 = null;
        // GetItemShowPositioin skips rows that an active item already shows, so each frame only
        // fills in newly visible rows.
        for (int i = startNum >= 0 ? startNum : 0; i < myNumsBet.Count && i < endNum; i++)
        {
            num = myNumsBet[i];
            GetItemShowPositioin(game4, i, num, 570);
        }
        
        // Content height is 438 for short lists. Otherwise it is one row per number plus 230 for
        // the totals block, so 25 numbers give 25*163+230 = 4305.
        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(1100, myNumsBet.Count * 163 < 438 ? 438 : myNumsBet.Count * 163 + 230);

        // 总额统计
        allMoney.transform.SetParent(mContent.transform);
        allMoney.SetActive(true);
        // The totals block sits 80 below the last row, for example at y -4155 for 25 numbers.
        allMoney.transform.localPosition = new Vector2(571.5f, -myNumsBet.Count * 163 - 80);
        // Total stake is stake times multiple times count. The discount line truncates the
        // per-number discount before multiplying by count, while the net line truncates only the
        // final product. With stake 10, multiple 1, disc_2d 500 and 25 numbers, the three lines
        // read 250, 0 and 237.
        allMoney.transform.Find("TextBet").GetComponent<Text>().text = CoinFormatter.MoneyMinus(long.Parse(curBetNum) * multiple * myNumsBet.Count);
        allMoney.transform.Find("TextDis").GetComponent<Text>().text = CoinFormatter.MoneyMinus((long)(long.Parse(curBetNum) * multiple * (curRoomList.disc.disc_2d / 10000f)) * myNumsBet.Count);
        allMoney.transform.Find("TextSub").GetComponent<Text>().text = CoinFormatter.MoneyMinus((long)(int.Parse(curBetNum) * multiple * (1-(curRoomList.disc.disc_2d / 10000f)) * myNumsBet.Count));
    }

    private void RefreshListSmall()
    {
        float contentHeight = mContent.transform.localPosition.y;
        // Same windowing as RefreshList, used when the Screen preference is 1: 80-unit rows, eight
        // visible, width 300, totals 60 below the last row. 25 numbers give a height of 2160 and
        // totals at y -2060.
        int startNum = (int)((contentHeight < 0 ? 0 : contentHeight)) / 80;
        int endNum = startNum + 8;

        // 进行Item 的判断，该隐藏的 隐藏掉
        for (int i = 0; i < 8; i++)
        {
            int itemId = objItem[i].GetComponent<Game4Item>().curItemId;
            if (itemId < startNum || itemId >= endNum)
            {
                objItem[i].gameObject.SetActive(false);
                break;
            }
        }
        string num = null;
        Game4Item game4 = null;
        for (int i = startNum >= 0 ? startNum : 0; i < myNumsBet.Count && i < endNum; i++)
        {
            num = myNumsBet[i];
            GetItemShowPositioin(game4, i, num, 540);
        }

        mContent.GetComponent<RectTransform>().sizeDelta = new Vector2(300, myNumsBet.Count * 80 < 438 ? 438 : myNumsBet.Count * 80 + 160);

        // 总额统计
        allMoney.transform.SetParent(mContent.transform);
        allMoney.SetActive(true);
        allMoney.transform.localPosition = new Vector2(529f, -myNumsBet.Count * 80 - 60);
        allMoney.transform.Find("TextBet").GetComponent<Text>().text = CoinFormatter.MoneyMinus(long.Parse(curBetNum) * multiple * myNumsBet.Count);
        allMoney.transform.Find("TextDis").GetComponent<Text>().text = CoinFormatter.MoneyMinus((long)(long.Parse(curBetNum) * multiple * (curRoomList.disc.disc_2d / 10000f)) * myNumsBet.Count);
        allMoney.transform.Find("TextSub").GetComponent<Text>().text = CoinFormatter.MoneyMinus((long)(int.Parse(curBetNum) * multiple * (1 - (curRoomList.disc.disc_2d / 10000f)) * myNumsBet.Count));
    }

    /// <summary>
    /// Zero-pads one-digit numbers, so 7 shows as 07. If an active pooled item already shows this
    /// row, it is left alone. Otherwise the first inactive item is used, and nothing is drawn when
    /// the pool is used up. The game4 argument is overwritten at once and serves only as a local.
    /// </summary>
    private void GetItemShowPositioin(Game4Item game4, int index, string bNum, int height)
    {
        bool isRepeat = false;
        game4 = null;
        if (int.Parse(bNum) < 10)
        {
            bNum = "0" + bNum;
        }
        for (int i = 0; i < objItem.Length; i++)
        {
            // 已经存在了
            if (objItem[i].gameObject.activeSelf && objItem[i].GetComponent<Game4Item>().curItemId == index)
            {
                isRepeat = true;
                break;
            }
        }
        // 不存在
        if (!isRepeat)
        {
            // 找到一个不活动的
            for (int i = 0; i < objItem.Length; i++)
            {
                if (!objItem[i].gameObject.activeSelf)
                {
                    game4 = objItem[i].GetComponent<Game4Item>();
                    break;
                }
            }
            if (game4 != null)
            {
                if (bNum != string.Empty && bNum != null)
                {
                    game4.gameObject.SetActive(true);
                    // 记录 位置
                    float posY = 0;
                    // Rows are placed at their centre: index 3 lands at -280 on the Screen 1
                    // layout and at -571 on the other. The height argument supplies the x
                    // coordinate.
                    if (PlayerPrefs.GetInt("Screen") == 1)
                    {
                        posY = index * -80 - 40;
                    }
                    else
                    {
                        posY = index * -163 - 82;
                    }
                    game4.GetComponent<Game4Item>().ShowBetDetail(index, curBetNum, bNum, typeLast, curRoomList);
                    game4.GetComponent<RectTransform>().anchoredPosition = new Vector2(height, posY);
                }
            }
        }
    }

    private void TypeBtn(int indexId)
    {
        // 只能选择一个，点击的话，相当于开关按钮
        for (int i = 0; i < 3; i++)
        {
            // Same radio toggle as the filters but over three group types, and it also drives each
            // Checkmark. Clicking the selected type again sets typeLast back to -1, which makes
            // Generate refuse.
            if (indexId == i) // 组
            {
                if (typeLast == indexId)
                {
                    typeLast = -1;
                    toogleType[indexId].transform.Find("Image").gameObject.SetActive(false);
                    toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
                }
                else
                {
                    typeLast = indexId;
                    toogleType[indexId].transform.Find("Image").gameObject.SetActive(true);
                    toogleType[i].transform.Find("Checkmark").gameObject.SetActive(true);
                }
            }
            else
            {
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
                toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
            }
        }
        this.OnClickSyncToRichText(null);
    }

    IEnumerator LoopFlash()
    {
        // Shows TextS for 0.7 s and hides it for 0.7 s, then restarts itself by name. It only ends
        // when StopCoroutine("LoopFlash") is called.
        betNums.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        betNums.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

    // 弹出确认框
    public void ShowInvalidBetDialog()
    {
        // Opens an OK/Cancel box whose text comes from the root; OnSubMessageBox receives the
        // choice.
        GameObject page = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        Debug.Log("没有不合法的 押注");
        if (page != null)
        {
            UIMessageBoxPage messageBox = page.GetComponent<UIMessageBoxPage>();
            if (messageBox != null)
            {
                messageBox.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, new MessageBoxCallback(OnSubMessageBox));
            }
        }
    }

    public override void OnBetEnd()
    {
        ShowInvalidBetDialog();
    }

    private void OnSubMessageBox(MessageBoxResult type)
    {
        // The popup closes on either button; only OK sends the bets.
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
        if (type == MessageBoxResult.enButton_OK)
        {
            Debug.Log("向服务器发送 赌注信息");
            SendZhuXinxi();
        }
    }

    // 删除某个号码
    private void  Clear(int itemIndex)
    {
        // Removing a number shifts every later number up one row. Active items at or after the
        // removed index are hidden so the next Update redraws them in their new positions.
        myNumsBet.RemoveAt(itemIndex);
        for (int i = 0; i < 10; i++)
        {
            if (objItem[i].gameObject.activeSelf && objItem[i].GetComponent<Game4Item>().curItemId >= itemIndex)
            {
                objItem[i].gameObject.SetActive(false);
            }
        }
    }

    private void OnMyReturn()
    {
        // Returns to the selection page: list drawing stops, and all pooled items, the shared
        // buttons and Return are hidden.
        mainPage.SetActive(true);
        itemPage.SetActive(false);
        openUp = false;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].SetActive(false);
        }
        ShowBetBtn(false);
        if (returnBtn != null)
        {
            returnBtn.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 清除数据
    /// </summary>
    public void ResetSelections()
    {
        // Restores the stake field and every selector to its unselected look and resets the state
        // to -1 and an empty stake. OnMyReturn then switches back to the main page.
        betNums.transform.Find("TextNum").gameObject.SetActive(false);
        betNums.transform.Find("ImageBg").gameObject.SetActive(false);
        betNums.transform.Find("TextS").gameObject.SetActive(false);
        betNums.transform.Find("Texth").gameObject.SetActive(true);
        // toogle 清掉
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            toogleType[i].transform.Find("Checkmark").gameObject.SetActive(false);
        }

        // 单双
        for (int i = 0; i < oddEvent.Length; i++)
        {
            oddEvent[i].transform.Find("Image").gameObject.SetActive(false);
        }

        // 小大
        for (int i = 0; i < bigSmall.Length; i++)
        {
            bigSmall[i].transform.Find("Image").gameObject.SetActive(false);
        }
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].SetActive(false);
        }

        typeLast = -1;
        selectedOddEven = -1;
        bSLast = -1;
        curBetNum = string.Empty;
        curBtn = null;
        OnMyReturn();
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    public override void OnHistoryLoaded()
    {
        ResetSelections();
    }

    // 显示 隐藏全部输入框
    private void ShowBetBtn(bool isShow)
    {
        if (btnConbet != null) 
        {
            btnConbet.gameObject.SetActive(isShow);
        }
        if (btnConbetS != null) 
        {
            btnConbetS.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    ///  获取所有的号码 selectedOddEven = -1 全部 0 单数 1 双数
    /// </summary>
    private void GetAllNUms(int num)
    {
        string ss = string.Empty;
        ss = num.ToString();
        switch (selectedOddEven)
        {
            case -1:
                myNumsBet.Add(ss);
                break;
            case 0:
                if (num % 2 != 0)
                {
                    myNumsBet.Add(ss);
                }
                break;
            case 1:
                if (num % 2 == 0)
                {
                    myNumsBet.Add(ss);
                }
                break;
        }
    }

    /// <summary>
    /// 发送押注
    /// </summary>
    private void SendZhuXinxi()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds.BANDERADuQ_UICLICK));
        LotteryProto.CS_SUBS_SEND_BET msg = new LotteryProto.CS_SUBS_SEND_BET();
        // Builds one bet per listed number, all with the same stake and type.
        betList.Clear();
        for (int i = 0; i < myNumsBet.Count; i++)
        {
            LotteryProto.oneBet bet = new LotteryProto.oneBet();
            bet.countryType = UIGame40Root.GetInstance().curCountryId;
            bet.roomType = UIGame40Root.GetInstance().speace4D;
            // Group type maps 0 to 3, 1 to 4 and anything else to 5, and speace4D 2 adds 20. So
            // typeLast 1 with speace4D 2 gives 24.
            int num = (typeLast == 0) ? 3 : (typeLast == 1) ? 4 : 5;
            bet.betType = UIGame40Root.GetInstance().speace4D == 2 ? (num + 20) : (num);
            // The number is zero-padded as on screen, so 7 is sent as "07".
            bet.betNumber = int.Parse(myNumsBet[i]) < 10 ? ("0" + myNumsBet[i]) : myNumsBet[i];

            // Each bet's amount is stake times multiple; for example, "25" with multiple 3 gives
            // 75.
            bet.betJetton = long.Parse(curBetNum) * multiple;
            betList.Add(bet);
        }
        msg.betLists = betList.ToArray();
        // The message goes out as JSON from JsonUtility, after a network tips page is opened.
        string json = JsonUtility.ToJson(msg);
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "40", 1, json);
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
        // Shared buttons come from the root each time the panel is enabled. The Screen preference
        // decides which Return button is used, and it replaces the serialized one.
        btnConbet = UIGame40Root.GetInstance().ButtonConbet.gameObject;
        btnConbetS = UIGame40Root.GetInstance().ButtonConbetS.gameObject;
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Copying i gives each lambda its own index; capturing i itself would leave every
            // listener with the loop's final value.
            int index = i;
            toogleType[i].onClick.AddListener(() => TypeBtn(index));
        }
        for (int i = 0; i < oddEvent.Length; i++)
        {
            int index = i;
            oddEvent[i].onClick.AddListener(() => OnOddEvent(index));
        }
        for (int i = 0; i < bigSmall.Length; i++)
        {
            int index = i;
            bigSmall[i].onClick.AddListener(() => BigSamllBtn(index));
        }
        for (int i = 0; i < objItem.Length; i++)
        {
            // Item delete events call Clear. OnDisable removes the same handlers, so enabling the
            // panel again does not stack them.
            objItem[i].GetComponent<Game4Item>().clearD += Clear;
        }
        ShowBetBtn(false);
        Generate.onClick.AddListener(OnGenerate);
        betNums.onClick.AddListener(OnBetNumsClick);
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            returnBtn = UIGame40Root.GetInstance().btnReturnScend;
        }
        else
        {
            returnBtn = UIGame40Root.GetInstance().btnReturnScendS;
        }
        returnBtn.onClick.AddListener(OnMyReturn);
        mainPage.SetActive(true);
        itemPage.SetActive(false);
    }

    private void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // The toggles carry anonymous lambdas that RemoveListener could not match, so they are
            // cleared with RemoveAllListeners.
            toogleType[i].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < oddEvent.Length; i++)
        {
            oddEvent[i].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < bigSmall.Length; i++)
        {
            bigSmall[i].onClick.RemoveAllListeners();
        }
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game4Item>().clearD -= Clear;
        }
        // The shared buttons are shown again when the panel is disabled.
        ShowBetBtn(true);
        Generate.onClick.RemoveListener(OnGenerate);
        betNums.onClick.RemoveListener(OnBetNumsClick);
        returnBtn.onClick.RemoveListener(OnMyReturn);
    }

    /// <summary>
    /// 设置倍率 获取最大最小 筹码
    /// </summary>
    /// <param name="res"></param>
    public void ApplyRoomData (LotteryProto.oneRoom res)
    {
        // Stores the room for the discount totals and item display and shows the multiple in
        // brackets, such as (3). It also caches the limits and multiple that OnGenerate checks
        // against.
        curRoomList = res;
        txtMultiple.text = "("+res.multiple.ToString()+")";
        minCoin = res.minBet;
        maxCoin = res.maxBet;
        multiple = res.multiple;
    }

    /// <summary>
    /// 设置倍率 获取最大最小 筹码
    /// </summary>
    /// <param name="res"></param>
    public override void OnRoomUpdated(LotteryProto.oneRoom res)
    {
        ApplyRoomData(res);
    }

    private void Update()
    {
        // Each frame the Screen preference picks the layout, and the list is redrawn only while
        // openUp is set.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            if (openUp)
            {
                RefreshListSmall();
            }
        }
        else
        {
            if (openUp)
            {
                RefreshList();
            }
        }
    }

}
