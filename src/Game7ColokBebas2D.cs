/*
 * Drives a panel of bet rows for one lottery room, each row a Game7Item in objItem, with input
 * routed to the row that ItemId points at. Stake and number digits go to that row, and each change
 * sums every row's stake and payouts into the labels under objAllMoney. Room data from
 * OnRoomUpdated or ApplyRoomInfo sets the bet limits and passes the multiple and discount to all
 * rows, and its odds tables are later matched against the entered number. Room data should arrive
 * before a submit, since minCoin and maxCoin start at 0. On OnBetEnd or SubmitBets, rows 0 to 9
 * are checked against the limits and turned into bet messages, which are sent as one JSON command
 * after a confirm dialog.
 */
using DG.Tweening;
using LotteryProto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game7ColokBebas2D : GameIDManager
{
    /// <summary>
    /// Bet rows in display order. A row's index is its title in ReSetData, the value ItemId holds,
    /// and its 1-based number in error tips as i + 1; the submit methods read indices 0 through 9.
    /// </summary>
    [SerializeField]
    private GameObject[] objItem;
    /// <summary>
    /// Clicking it runs OnBetStart. OnEnable adds the listener and OnDisable removes it, so it is
    /// attached once per enable.
    /// </summary>
    [SerializeField]
    private Button mask;
    [SerializeField]
    private GameObject conbet;
    [SerializeField]
    private GameObject contentAll;
    /// <summary>
    /// Shows the room multiple as "(xN)".
    /// </summary>
    [SerializeField]
    private Text txtMultiple;
    /// <summary>
    /// Parent of the TextNum, TextDis and TextSubtotal labels, which show total stake, total payout
    /// and total net payout, or "-" when no row counts.
    /// </summary>
    [SerializeField]
    private Transform objAllMoney;
    /// <summary>
    /// Inclusive per-row stake limits taken from the room. Both stay 0 until room info arrives, so
    /// until then only a row with zero stake passes the submit check.
    /// </summary>
    private int minCoin;
    private int maxCoin;
    /// <summary>
    /// Index of the row that receives input; it starts at 0, so the first row has focus before any
    /// tap.
    /// </summary>
    private int ItemId;
    private List<int> illegalItem = new List<int>();
    private Dictionary<int, int[]> curBetList = new Dictionary<int, int[]>();
    /// <summary>
    /// Last room received; its odds and specailOdds are read each time a number is entered.
    /// </summary>
    private oneRoom curRoomList = new oneRoom();
    /// <summary>
    /// Rebuilt from scratch on each submit and read by SendAllBets when OK is pressed.
    /// </summary>
    private List<oneBet> bets = new List<oneBet>();
    private float curDisNum;

    void Start()
    {
        // Titles each row with its index and blanks the totals.
        ReSetData();
    }

    /// <summary>
    /// Moves focus to row NumberId, first clearing the old row's selection so only one row shows as
    /// selected; tapping the focused row again clears nothing. For rows 6 and up, InsSrollBar runs
    /// only when the saved "Screen" preference is 1.
    /// </summary>
    public override void OnRowFocused(int NumberId)
    {
        if(NumberId >= 6)
        {
            if(PlayerPrefs.GetInt("Screen") == 1)
            {
                StartCoroutine("InsSrollBar");
            }
        }
        if(ItemId != NumberId)
        {
            objItem[ItemId].GetComponent<Game7Item>().ClearSelection();
            ItemId = NumberId;
        }
        Debug.Log("当前点击的item为" + NumberId);
    }

    /// <summary>
    /// Same steps as OnRowFocused, for callers that do not go through the override.
    /// </summary>
    public void SelectItem(int NumberId)
    {
        if(NumberId >= 6)
        {
            if(PlayerPrefs.GetInt("Screen") == 1)
            {
                StartCoroutine("InsSrollBar");
            }
        }
        if(ItemId != NumberId)
        {
            objItem[ItemId].GetComponent<Game7Item>().ClearSelection();
            ItemId = NumberId;
        }
        Debug.Log("当前点击的item为" + NumberId);
    }

    /// <summary>
    /// Waits 0.1 s, then tweens contentAll's anchored Y to 435 over 0.2 s. It is started by its
    /// name string, so renaming it breaks both StartCoroutine calls.
    /// </summary>
    IEnumerator InsSrollBar()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("111111111111111");
        contentAll.GetComponent<RectTransform>().DOAnchorPosY(435f, 0.2f);
    }

    /// <summary>
    /// Feeds the digit to the focused row's stake, then recomputes the totals from all rows.
    /// </summary>
    public override void OnStakeDigit(int digit)
    {
        objItem[ItemId].GetComponent<Game7Item>().InputDigit(digit);
        RefreshTotalBet();
    }

    /// <summary>
    /// Feeds a digit into the focused row's number, then reads back the row's type and digit list.
    /// A type of 0 or less means there is no valid number yet: the row shows odds placeholders and
    /// the totals are not refreshed.
    /// </summary>
    public override void OnNumberDigit(int DleNumber)
    {
        objItem[ItemId].GetComponent<Game7Item>().SetNumberBet(DleNumber);
        int type = objItem[ItemId].GetComponent<Game7Item>().GetNumType();
        int[] value = objItem[ItemId].GetComponent<Game7Item>().GetNumBetList();
        string num = string.Empty;
        if(type <= 0)
        {
            objItem[ItemId].GetComponent<Game7Item>().ShowOddsPlaceholders(true);
            return;
        }
        // Joins the digits that are not -1, in order; for example [1, 2, -1, -1] gives "12".
        for (int i = 0; i < value.Length; i++)
        {
            if(value[i] != -1)
            {
                num += value[i];
            }
        }
        Debug.Log("当前的押注数字为: " + num);
        RefreshTotalBet();
        // Passes every room odds entry to the row in turn.
        for (int i = 0; i < curRoomList.odds.Length; i++)
        {
            objItem[ItemId].GetComponent<Game7Item>().ApplyRoomOddsDisplay(curRoomList.odds[i]); 
        }
        // Shows each special-odds detail whose specalNum equals the joined string, with its
        // betType. The match is on strings, so "012" and "12" do not match.
        for (int i = 0; i < curRoomList.specailOdds.Length; i++)
        {
            for (int j = 0; j < curRoomList.specailOdds[i].detail.Length; j++)
            {
                if(curRoomList.specailOdds[i].detail[j].specalNum == num)
                {
                    objItem[ItemId].GetComponent<Game7Item>().ShowSpecialOdds(curRoomList.specailOdds[i].betType,curRoomList.specailOdds[i].detail[j].odds);
                }
            }
        }
    }

    /// <summary>
    /// Same steps as OnNumberDigit, as a public entry point.
    /// </summary>
    public void ApplyItemBet(int DleNumber)
    {
        objItem[ItemId].GetComponent<Game7Item>().SetNumberBet(DleNumber);
        int type = objItem[ItemId].GetComponent<Game7Item>().GetNumType();
        int[] value = objItem[ItemId].GetComponent<Game7Item>().GetNumBetList();
        string num = string.Empty;
        if(type <= 0)
        {
            objItem[ItemId].GetComponent<Game7Item>().ShowOddsPlaceholders(true);
            return;
        }
        for (int i = 0; i < value.Length; i++)
        {
            if(value[i] != -1)
            {
                num += value[i];
            }
        }
        Debug.Log("当前的押注数字为: " + num);
        RefreshTotalBet();
        for (int i = 0; i < curRoomList.odds.Length; i++)
        {
            objItem[ItemId].GetComponent<Game7Item>().ApplyRoomOddsDisplay(curRoomList.odds[i]); 
        }
        for (int i = 0; i < curRoomList.specailOdds.Length; i++)
        {
            for (int j = 0; j < curRoomList.specailOdds[i].detail.Length; j++)
            {
                if(curRoomList.specailOdds[i].detail[j].specalNum == num)
                {
                    objItem[ItemId].GetComponent<Game7Item>().ShowSpecialOdds(curRoomList.specailOdds[i].betType,curRoomList.specailOdds[i].detail[j].odds);
                }
            }
        }
    }

    /// <summary>
    /// Counts only rows whose stake and type are both above 0. For example, with stakes of 100 and
    /// 50 on typed rows and 30 on an untyped row, TextNum shows 150. Stakes sum as an int and
    /// payouts sum as longs.
    /// </summary>
    private void RefreshTotalBet()
    {
        int totalBetShow = 0;
        long totalWin = 0;
        long totalReturn = 0;
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game7Item>().GetBetTotal() > 0 && objItem[i].GetComponent<Game7Item>().GetNumType() > 0)
            {
                totalBetShow += objItem[i].GetComponent<Game7Item>().GetBetTotal();
                totalWin += objItem[i].GetComponent<Game7Item>().GetPayoutAmount();
                totalReturn += objItem[i].GetComponent<Game7Item>().GetNetPayout();
            }
        }
        // With no counted stake, all three labels show "-" and the payout sums are not written.
        if (totalBetShow > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = CoinFormatter.MoneyMinus(totalBetShow);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = CoinFormatter.MoneyMinus(totalWin);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = CoinFormatter.MoneyMinus(totalReturn);
    }

    public override void OnLoadingChanged(bool issel)
    {
        
    }

    public void OnStateChanged(bool issel)
    {
        
    }

    /// <summary>
    /// Passes delectType to the focused row's InputDigit, the same path OnStakeDigit uses.
    /// </summary>
    public void ApplyItemValue(int delectType)
    {
        objItem[ItemId].GetComponent<Game7Item>().InputDigit(delectType);
        RefreshTotalBet();
    }

    /// <summary>
    /// Resets every row and blanks the totals; ItemId keeps its value.
    /// </summary>
    public override void OnHistoryLoaded()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game7Item>().ResetAllState();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// Plays the focused row's calendar animation, as OnTimerStart does.
    /// </summary>
    public void ClearItemSelection()
    {
        objItem[ItemId].GetComponent<Game7Item>().PlayCalendarAnimation();
    }

    public override void OnTimerStart()
    {
        objItem[ItemId].GetComponent<Game7Item>().PlayCalendarAnimation();
    }

    /// <summary>
    /// Only sets row titles and blanks the labels; it does not reset row state.
    /// </summary>
    private void ReSetData()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game7Item>().SetItemTitle(i);
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// Same reset as OnHistoryLoaded.
    /// </summary>
    public void ClearBoard()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game7Item>().ResetAllState();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// Resets the room totals through UIGame40Root and clears the focused row's selection; the mask
    /// click also lands here.
    /// </summary>
    public override void OnBetStart()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        objItem[ItemId].GetComponent<Game7Item>().ClearSelection();
    }

    public void ShowRoomPanel()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        objItem[ItemId].GetComponent<Game7Item>().ClearSelection();
    }

    /// <summary>
    /// A row takes part if it has a stake or a type. It must have a type, and a stake within
    /// minCoin..maxCoin inclusive; otherwise a tip names the row and nothing is sent. For example,
    /// with limits 10 and 500, one row with stake 5 stops the whole submit. Rows with neither a
    /// stake nor a type are skipped.
    /// </summary>
    public override void OnBetEnd()
    {
        bets.Clear();
        for (int i = 0; i < 10; i++)
        {
            if (objItem[i].GetComponent<Game7Item>().GetBetTotal() > 0 || objItem[i].GetComponent<Game7Item>().GetNumType() > 0)
            {
                if (objItem[i].GetComponent<Game7Item>().GetNumType() <= 0)
                {
                    string error = "Line " + (i + 1) + " has the wrong type";
                    UIGame40Root.GetInstance().ShowTips(error);
                    return;
                }
                if (objItem[i].GetComponent<Game7Item>().GetBetTotal() >= minCoin && objItem[i].GetComponent<Game7Item>().GetBetTotal() <= maxCoin)
                {
                    bets.Add(objItem[i].GetComponent<Game7Item>().BuildBetMessage());
                }
                else
                {
                    string error = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowTips(error);
                    return;
                }
            }
        }
        Debug.Log("当前合法的项目有" + curBetList.Count);
        // The box opens before bets is checked. With bets, an OK/Cancel confirm closes on either
        // button and sends only on OK. With none, a notice closes only on OK.
        GameObject messageBoxPage = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        if (bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (messageBoxPage != null)
            {
                UIMessageBoxPage mbp = messageBoxPage.GetComponent<UIMessageBoxPage>();
                if (mbp != null)
                    mbp.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, (type) =>
                    {
                       PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                        if (type == MessageBoxResult.enButton_OK)
                        {
                            Debug.Log("向服务器发送 赌注信息");
                            SendAllBets();
                        }
                    });
            }
        }
        else
        {
            if (messageBoxPage != null)
            {
                UIMessageBoxPage mbp = messageBoxPage.GetComponent<UIMessageBoxPage>();
                if (mbp != null)
                    mbp.SetMessageBox(MessageBoxType.enMessageBoxType_OK, "Title", "Please check again the detail", (type) =>
                    {
                        if (type == MessageBoxResult.enButton_OK)
                        {
                            PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                        }
                    });
            }
        }
    }

    /// <summary>
    /// Same validation and dialog flow as OnBetEnd.
    /// </summary>
    public void SubmitBets()
    {
        bets.Clear();
        for (int i = 0; i < 10; i++)
        {
            if (objItem[i].GetComponent<Game7Item>().GetBetTotal() > 0 || objItem[i].GetComponent<Game7Item>().GetNumType() > 0)
            {
                if (objItem[i].GetComponent<Game7Item>().GetNumType() <= 0)
                {
                    string error = "Line " + (i + 1) + " has the wrong type";
                    UIGame40Root.GetInstance().ShowTips(error);
                    return;
                }
                if (objItem[i].GetComponent<Game7Item>().GetBetTotal() >= minCoin && objItem[i].GetComponent<Game7Item>().GetBetTotal() <= maxCoin)
                {
                    bets.Add(objItem[i].GetComponent<Game7Item>().BuildBetMessage());
                }
                else
                {
                    string error = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowTips(error);
                    return;
                }
            }
        }
        Debug.Log("当前合法的项目有" + curBetList.Count);
        GameObject messageBoxPage = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        if (bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (messageBoxPage != null)
            {
                UIMessageBoxPage mbp = messageBoxPage.GetComponent<UIMessageBoxPage>();
                if (mbp != null)
                    mbp.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, (type) =>
                    {
                       PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                        if (type == MessageBoxResult.enButton_OK)
                        {
                            Debug.Log("向服务器发送 赌注信息");
                            SendAllBets();
                        }
                    });
            }
        }
        else
        {
            if (messageBoxPage != null)
            {
                UIMessageBoxPage mbp = messageBoxPage.GetComponent<UIMessageBoxPage>();
                if (mbp != null)
                    mbp.SetMessageBox(MessageBoxType.enMessageBoxType_OK, "Title", "Please check again the detail", (type) =>
                    {
                        if (type == MessageBoxResult.enButton_OK)
                        {
                            PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                        }
                    });
            }
        }
    }

    /// <summary>
    /// Plays a click sound, wraps the bets in CS_SUBS_SEND_BET, serialises it with JsonUtility, and
    /// shows the network tips page before sending. bets is read here rather than when the dialog
    /// opened, so a submit made in between replaces what is sent.
    /// </summary>
    private void SendAllBets()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds.BANDERADuQ_UICLICK));
        CS_SUBS_SEND_BET szBuf = new CS_SUBS_SEND_BET
        {
            betLists = this.bets.ToArray()
        };
        string jsonStr = JsonUtility.ToJson(szBuf);
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "40", 1, jsonStr);
    }

    private void OnEnable()
    {
        mask.onClick.AddListener(OnBetStart);
    }

    /// <summary>
    /// Stores the room, shows its multiple and sets the limits, then pushes the multiple and
    /// discount to every row. Stakes already entered are checked against the new limits only at the
    /// next submit.
    /// </summary>
    public override void OnRoomUpdated(oneRoom roomsList)
    {
        curRoomList = roomsList;
        txtMultiple.text = "(x" + roomsList.multiple + ")";
        minCoin = roomsList.minBet;
        maxCoin = roomsList.maxBet;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game7Item>().SetMultiple(roomsList.multiple);
            objItem[i].GetComponent<Game7Item>().ApplyDiscount(curRoomList.disc);
        }
    }

    /// <summary>
    /// Same steps as OnRoomUpdated.
    /// </summary>
    public void ApplyRoomInfo(oneRoom roomsList)
    {
        curRoomList = roomsList;
        txtMultiple.text = "(x" + roomsList.multiple + ")";
        minCoin = roomsList.minBet;
        maxCoin = roomsList.maxBet;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game7Item>().SetMultiple(roomsList.multiple);
            objItem[i].GetComponent<Game7Item>().ApplyDiscount(curRoomList.disc);
        }
    }

    public void SetRoomType3(int curType)
    {
        curRoomType = curType;
    }

    public override void SetRoomTypeValue(int curType)
    {
        curRoomType = curType;
    }
    
    private void OnDisable()
    {
        mask.onClick.RemoveListener(OnBetStart);
    }

    /// <summary>
    /// Passes NumberId to the focused row's AdvanceLuckyNum.
    /// </summary>
    public override void OnRankUpdated(int NumberId)
    {
        objItem[ItemId].GetComponent<Game7Item>().AdvanceLuckyNum(NumberId);
    }

    /// <summary>
    /// Same as OnRankUpdated, as a public entry point.
    /// </summary>
    public void SetSelectedItemValue(int NumberId)
    {
        objItem[ItemId].GetComponent<Game7Item>().AdvanceLuckyNum(NumberId);
    }
}
