/*
 * Runs a betting panel whose rows are Game14Item components in objItem, with one focused row
 * tracked by ItemId. Room data sets the multiplier, the min and max bet, and each row's odds.
 * Digit input goes only to the focused row, after which totals across all rows are written to the
 * objAllMoney texts. At bet end every row with a positive total is checked against the room
 * limits, and a confirmation dialog opens. Only an OK on that dialog serializes the collected bets
 * and sends them to the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game14KembangKempis : GameIDManager
{
    /// <summary>
    /// Each element must carry a Game14Item; it is indexed both by loop index and by ItemId.
    /// </summary>
    [SerializeField]
    private GameObject[] objItem;
    [SerializeField]
    private Button mask;
    [SerializeField]
    private GameObject conbet;
    [SerializeField]
    private GameObject contentAll;
    [SerializeField]
    private Text txtMultiple;
    [SerializeField]
    private Transform objAllMoney;
    /// <summary>
    /// Inclusive limits copied from the room in OnRoomUpdated; before any room arrives both are 0,
    /// so any positive row total fails the check in OnBetEnd.
    /// </summary>
    private int minCoin;
    private int maxCoin;

    /// <summary>
    /// Row indexes flagged through OnLoadingChanged; an index is added only when absent, so it
    /// appears at most once.
    /// </summary>
    private List<int> illegalItem = new List<int>();

    private Dictionary<int, int[]> curBetList = new Dictionary<int, int[]>();
    private LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();
    /// <summary>
    /// Rebuilt on each OnBetEnd and read later by sendMessage, so a send uses the list from the
    /// most recent OnBetEnd.
    /// </summary>
    List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();
    /// <summary>
    /// Index of the focused row; starts at 0 and changes only in OnRowFocused.
    /// </summary>
    private int ItemId;


    //刷新赔率
    private void actionAddOdds()
    {
        for (int i = 0; i < curRoomList.odds.Length; i++)
        {
            for (int j = 0; j < objItem.Length; j++)
            {
            }

        }
    }

    /// <summary>
    /// Applies only to the focused row: isAdd removes it from illegalItem, false adds it, and
    /// repeated calls with the same flag change nothing.
    /// </summary>
    public override void OnLoadingChanged(bool isAdd)
    {
        if (illegalItem.Contains(ItemId))
        {
            if (isAdd)
            {
                illegalItem.Remove(ItemId);
            }
        }
        else
        {
            if (!isAdd)
            {
                illegalItem.Add(ItemId);
            }
        }
    }

    public override void OnTimerStart()
    {
        objItem[ItemId].GetComponent<Game14Item>().PlayCalendarSpin();
    }

    public override void OnRankUpdated(int value)
    {
        objItem[ItemId].GetComponent<Game14Item>().ShiftLuckyNumber(value);
    }

    public override void OnNumberDigit(int value)
    {
    }

    private void OnEnable()
    {
        // Paired with RemoveListener in OnDisable so re-enabling the panel does not stack
        // duplicate click handlers.
        mask.onClick.AddListener(OnBetStart);
    }

    //接收当前房间的信息
    public override void OnRoomUpdated(LotteryProto.oneRoom curRoomList)
    {
        this.curRoomList = curRoomList;
        // Resets row indexes and clears the totals before the new room values are applied to the
        // rows below.
        initView();
        // A multiple of 3 shows as "(x3)".
        txtMultiple.text = "(x" + curRoomList.multiple.ToString() + ")";
        minCoin = curRoomList.minBet;
        maxCoin = curRoomList.maxBet;

        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game14Item>().SetBetMultiplier(curRoomList.multiple);
            // Each row's odds come from the root, looked up by that row's number type.
            objItem[i].GetComponent<Game14Item>().SetOddsValue(UIGame40Root.GetInstance().
                GetOdd(objItem[i].GetComponent<Game14Item>().GetNumberType(), 12).odds);
        }

    }

    public override void OnHistoryLoaded()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            // Clears every row, then blanks the three total texts.
            objItem[i].GetComponent<Game14Item>().ResetState();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    public override void SetRoomTypeValue(int curRoomType)
    {
        this.curRoomType = curRoomType;
    }

    /// <summary>
    /// Started by name from OnRowFocused, so renaming it breaks that call; waits 0.1 s, then tweens
    /// the content's anchored Y to 435 over 0.2 s.
    /// </summary>
    IEnumerator InsSrollBar()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("111111111111111");
        contentAll.GetComponent<RectTransform>().DOAnchorPosY(435, 0.2f);
    }

    private void Start()
    {

    }

    public override void OnBetEnd()
    {
        //不合法的押注
        bets.Clear();
        //合法的押注
        for (int i = 0; i < objItem.Length; i++)
        {
            // Rows with a zero total are skipped and never sent.
            if (objItem[i].GetComponent<Game14Item>().GetBetTotal() > 0)
            {
                if (objItem[i].GetComponent<Game14Item>().GetBetTotal() >= minCoin
                    && objItem[i].GetComponent<Game14Item>().GetBetTotal() <= maxCoin)
                {
                   bets.Add(objItem[i].GetComponent<Game14Item>()
                        .BuildOneBet());
                }
                else
                {
                    string str = "Line " + (i+ 1) + " The bet must be >=" + minCoin + "and less than <=" + maxCoin+ "in row" + (i+1);
                    UIGame40Root.GetInstance().ShowTips(str); 
                    return;
                }
            }
        }

        // Opened before the branch so both cases reuse the same popup.
        GameObject uiMessageBox = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        // No valid bets: OK only closes the dialog and nothing is sent.
        if (bets.Count == 0)
        {
            string timesToAdd = ",";
            if (uiMessageBox != null)
            {
                UIMessageBoxPage messageBox = uiMessageBox.GetComponent<UIMessageBoxPage>();
                if (messageBox != null)
                {
                    messageBox.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, "Title",
                        "Please check again the detail", delegate(MessageBoxResult type)
                        {
                            if (type == MessageBoxResult.enButton_OK)
                            {
                                PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                            }
                        });
                }
            }
            Debug.Log("不合法的押注为：" + timesToAdd);
        }
        else
        {
            Debug.Log("没有不合法的 押注");
            if (uiMessageBox != null)
            {
                UIMessageBoxPage messageBox = uiMessageBox.GetComponent<UIMessageBoxPage>();
                if (messageBox != null)
                {
                    // Valid bets: the confirm text comes from the root, and the reply goes to
                    // sendMessageMessageBoxCallback.
                    messageBox.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm"
                        , UIGame40Root.GetInstance().sendText, sendMessageMessageBoxCallback);
                }
            }
        }
    }
    //发送信息
    private void sendMessageMessageBoxCallback(MessageBoxResult type)
    {
        // Closes the popup for any button, but sends only on OK.
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
        if (type == MessageBoxResult.enButton_OK)
        {
            Debug.Log("向服务器发送 赌注信息");
            sendMessage();
        }
    }
    //向服务器发送信息
    private void sendMessage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds.BANDERADuQ_UICLICK));
        // Serializes the current bets as one JSON array and shows the network tips page before
        // sending the command.
        var str = JsonUtility.ToJson(new LotteryProto.CS_SUBS_SEND_BET() { betLists = bets.ToArray()});
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "40", 1, str);
    }
    //接收单个Item的赔率
    public override void OnStakeDigit(int digit)
    {
        // The room discount is set on the row before the digit is applied, then totals are
        // recomputed.
        objItem[ItemId].GetComponent<Game14Item>().SetDiscNormal(curRoomList.disc);
        objItem[ItemId].GetComponent<Game14Item>().EditBetDigit(digit);
        recTotalAllBet();
    }
    public override void OnRowFocused(int ItemId)
    {
        // Rows 6 and above scroll the content only when PlayerPrefs "Screen" is 1.
        if (ItemId >= 6)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                StartCoroutine("InsSrollBar");
            }
        }
        if (this.ItemId != ItemId)
        {
            // The previously focused row's selection is cleared before focus moves, so only one
            // row shows a selected button.
            objItem[this.ItemId].GetComponent<Game14Item>().ClearSelectedButton();
            this.ItemId = ItemId;
        }
        Debug.Log("当前点击的item为" + ItemId);
    }
    //计算总金额
    private void recTotalAllBet()
    {
        int coinSum = 0;
        long disSum = 0;
        long subSum = 0;
        for (int i = 0; i < objItem.Length; i++)
        {
            // Only rows with a positive total and a number type above 0 are counted; rows of 20
            // and 30 give 50 in TextNum.
            if (objItem[i].GetComponent<Game14Item>().GetBetTotal() > 0 && objItem[i].GetComponent<Game14Item>().GetNumberType() > 0)
            {
                coinSum += objItem[i].GetComponent<Game14Item>().GetBetTotal();
                disSum += objItem[i].GetComponent<Game14Item>().GetDiscountTotal();
                subSum += objItem[i].GetComponent<Game14Item>().GetSubtotalAmount();
            }
        }
        // A coin sum of 0 blanks all three texts and returns before the discount and subtotal
        // texts are written.
        if (coinSum > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = CoinFormatter.MoneyMinus(coinSum);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = CoinFormatter.MoneyMinus(disSum);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = CoinFormatter.MoneyMinus(subSum);
    }


    private void OnDisable()
    {
        mask.onClick.RemoveListener(OnBetStart);
    }

    public override void OnBetStart()
    {
        // Also runs on a mask click; resets the root's room totals and clears the focused row's
        // selection.
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        objItem[ItemId].GetComponent<Game14Item>().ClearSelectedButton();
    }

    void initView()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game14Item>().SetCurrentItem(i);
            // Each row gets its index and the odds callback, so rows can call back into this
            // panel.
            objItem[i].GetComponent<Game14Item>().writeOdds = actionAddOdds;
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    private void Update()
    {
    }
}
