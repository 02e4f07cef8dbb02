/*
 * Drives a lottery-style betting screen made of a fixed pool of row objects, each holding a
 * Game2Item, of which only the first 10, 20, 30… are shown according to a dropdown. Keypad
 * callbacks from the base class edit the row at ItemId. Each edit refreshes odds from the current
 * room data and the totals panel. SetRoomData must run before bets are typed, since odds, blocked
 * numbers, limits and discount all come from curRoomList. OnBetEnd validates every row, builds the
 * bet list and, after an OK in a confirmation box, SendMesgToServer posts that list as JSON.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game2Special : GameIDManager
{
    [SerializeField]
    private GameObject[] objItem;

    [SerializeField]
    private Button mask;

    [SerializeField]
    private Text txtMultiple;

    [SerializeField]
    Transform objAllMoney;

    [SerializeField]
    Dropdown changeEntry;

    /// <summary>
    /// Starts at 10 so that the first Update, with the dropdown at index 0, sees no change and does
    /// not clear the rows.
    /// </summary>
    private int currentNum = 10;  //当前倍率选择
    
    /// <summary>
    /// Per-row stake limits copied from the room in SetRoomData; they stay 0 until then.
    /// </summary>
    int minCoin;
    int maxCoin;

    /// <summary>
    /// Index into objItem of the row that keypad input, odds and blocking are applied to.
    /// </summary>
    int ItemId = 0;
    /// <summary>
    /// Row indices added or removed through SetIllegalState and OnLoadingChanged; OnBetEnd reads it
    /// only to build a log string.
    /// </summary>
    private List<int> illegalItem = new List<int>();
    /// <summary>
    /// Rebuilt from scratch on every OnBetEnd and serialized as-is by SendMesgToServer once the
    /// player confirms.
    /// </summary>
    List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();

    private Dictionary<int, int[]> curBetList = new Dictionary<int, int[]>();
    private LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();

    public override void OnRankUpdated(int a)
    {
        objItem[ItemId].GetComponent<Game2Item>().AdvanceLuckyNumber(a);
    }
    

    public void OnItemIndexChanged(int a)
    {
        // Selection on the previous row is reset only when a different row is picked, so tapping
        // the same row keeps its state.
        if (ItemId != a)
        {
            objItem[ItemId].GetComponent<Game2Item>().ResetSelection();
            ItemId = a;            
        }
        Debug.Log("当前点击的item为"+ a);
    }

    public override void OnRowFocused(int a)
    {
        OnItemIndexChanged(a);
    }

    public void SetIllegalState(bool t)
    {
        // The list acts as a set: true removes the current row if present, false adds it only if
        // absent, so no index appears twice.
        if (illegalItem.Contains(ItemId))
        {
            if (t)
            {
                illegalItem.Remove(ItemId);
            }
        }
        else
        {
            if (!t)
            {
                illegalItem.Add(ItemId);
            }
        }
        
    }

    public override void OnLoadingChanged(bool t)
    {
        if (illegalItem.Contains(ItemId))
        {
            if (t)
            {
                illegalItem.Remove(ItemId);
            }
        }
        else
        {
            if (!t)
            {
                illegalItem.Add(ItemId);
            }
        }
    }

    private void RestActive()
    {
        // Gives each row its position in the pool, then blanks the three totals.
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game2Item>().SetItemIndex(i);
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    private void Start()
    {
        RestActive();
    }

    private void OnEnable()
    {
        // Paired with RemoveListener in OnDisable so repeated enable/disable cycles do not stack
        // handlers on the mask button.
        mask.onClick.AddListener(OnBetStart);
    }

    public override void OnBetEnd()
    {
        bets.Clear();

        // Rows are checked in order and the first failing row stops the whole submission with a
        // tip; no partial bet list is ever sent.
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game2Item>().IsBlocked())
            {
                string blockText = objItem[i].GetComponent<Game2Item>().GetNumberString() + " is block";
                UIGame40Root.GetInstance().ShowTips(blockText);
                return;
            }
            // A row with no stake is skipped when its type is at or below the threshold, 0 when
            // speace4D is 1 and 20 otherwise. With speace4D 0, stake 0 and type 15 the row is
            // skipped; with type 21 it falls through to the type and limit checks.
            if (objItem[i].GetComponent<Game2Item>().GetTotalStakeValue() <= 0)
            {
                if (objItem[i].GetComponent<Game2Item>().GetAdjustedBetType() <= (UIGame40Root.GetInstance().speace4D == 1 ? 0 : 20))
                {
                    continue;
                }
            }
            if (objItem[i].GetComponent<Game2Item>().GetAdjustedBetType() <= 0)
            {
                string s = "Line " + (i + 1) + " has the wrong type";
                UIGame40Root.GetInstance().ShowTips(s);
                return;
            }

            Debug.Log("当前为第 ：" + (i + 1) + "行  钱数为" + objItem[i].GetComponent<Game2Item>().GetTotalStakeValue());
            // Both bounds are inclusive: with minCoin 10 and maxCoin 500, stakes 10 and 500 pass
            // while 9 aborts with the row number.
            if (objItem[i].GetComponent<Game2Item>().GetTotalStakeValue() >= minCoin && objItem[i].GetComponent<Game2Item>().GetTotalStakeValue() <= maxCoin)
            {
                bets.Add(objItem[i].GetComponent<Game2Item>().BuildBetRequest());
            }
            else
            {
                string text = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + " in row" +(i+1);
                UIGame40Root.GetInstance().ShowTips(text);
                return;
            }
        }

        // The message box is opened before either branch, so it shows either an OK/Cancel
        // confirmation or an OK-only notice when no row produced a bet.
        GameObject msgBox = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        if (bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            
            if (msgBox != null)
            {
                UIMessageBoxPage msgPage = msgBox.GetComponent<UIMessageBoxPage>();
                if (msgPage != null)
                {
                    msgPage.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, (MessageBoxCallback)(a =>
                    {
                        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());

                        if (a == MessageBoxResult.enButton_OK)
                        {
                            Debug.Log("向服务器发送 赌注信息");
                            // Sending happens only from the OK button; Cancel just closes the box
                            // and leaves bets filled until the next OnBetEnd.
                            SendMesgToServer();
                        }

                    }));
                }
            }
        }
        else
        {
            string ss = ",";
            for (int i = 0; i < illegalItem.Count; i++)
            {
                if (objItem[illegalItem[i]].GetComponent<Game2Item>().GetTotalStakeValue() > 0)
                {
                    ss += illegalItem[i] + 1;
                }
            }

            if (msgBox != null)
            {
                UIMessageBoxPage msgPage = msgBox.GetComponent<UIMessageBoxPage>();
                if (msgPage != null)
                {
                    msgPage.SetMessageBox(MessageBoxType.enMessageBoxType_OK,"Title", "Please check again the detail ", (a) =>
                    {
                        if (a == MessageBoxResult.enButton_OK)
                        {
                            PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                        }
                    });
                }
            }

            Debug.Log("不合法的押注为：" + ss);
        }
    }

    public void ValidateBets()
    {
        OnBetEnd();
    }

    private void SendMesgToServer()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds.BANDERADuQ_UICLICK));

        // The list is wrapped in CS_SUBS_SEND_BET so JsonUtility can serialize it, since it cannot
        // serialize a bare array.
        string sendInfo = JsonUtility.ToJson(new LotteryProto.CS_SUBS_SEND_BET()
        {
            betLists = bets.ToArray(),
        });
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "40", 1, sendInfo);
    }

    public override void OnHistoryLoaded()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            // Clears every row in the pool, including hidden ones, then blanks the totals.
            objItem[i].GetComponent<Game2Item>().ClearAllBets();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    public void ResetBetItemsAll()
    {
        OnHistoryLoaded();
    }

    public void ExitGame()
    {
        Debug.Log("退出按钮状态");
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        objItem[ItemId].GetComponent<Game2Item>().ResetSelection();
    }

    public override void OnBetStart()
    {
        ExitGame();
    }

    private void OnDisable()
    {
        mask.onClick.RemoveListener(OnBetStart);
    }

    public void PlaceBet(int type)
    {
        // The typed value goes to the row first so the adjusted type read back reflects it.
        objItem[ItemId].GetComponent<Game2Item>().SetCurrentNumber(type);
        int betType = objItem[ItemId].GetComponent<Game2Item>().GetAdjustedBetType();

        string blockText = objItem[ItemId].GetComponent<Game2Item>().GetNumberString(); 
        Debug.Log("当前类型为：" + betType);
        // Type 0 ends here with empty payout texts, before odds, totals or block checks.
        if (betType == 0)
        {
            objItem[ItemId].GetComponent<Game2Item>().ShowEmptyPayoutTexts();
            return;
        }

        // Only the first odds entry whose betType matches is applied.
        for (int i = 0; i < curRoomList.odds.Length; i++)
        {
            if (betType == curRoomList.odds[i].betType)
            {
                Debug.Log("写入ODDS");
                objItem[ItemId].GetComponent<Game2Item>().UpdateRoomOdds(curRoomList.odds[i]);
                break;
            }
        }
        
        GetAllEstimatedMoney();

        // If the row's number string is listed as blocked for this type, the row is marked blocked
        // and the special-odds slots are left untouched; OnBetEnd later refuses to submit while
        // any row is blocked.
        for(int i = 0; i < curRoomList.blockNum.Length; i++)
        {
            if(curRoomList.blockNum[i].betType == betType)
            {
                for(int j = 0; j < curRoomList.blockNum[i].detail.Length; j++)
                {
                    if(curRoomList.blockNum[i].detail[j].specalNum == blockText)
                    {
                        objItem[ItemId].GetComponent<Game2Item>().ApplyBlockedState();
                        return;
                    }
                }
            }
        }

        SetSpecialOdds(betType, blockText, 1);
        // Type 21 also fills slots 2 and 3 from special types 28 and 29, and type 22 from 26 and
        // 27; every other type sets only slot 1.
        if(betType == 21)
        {
            SetSpecialOdds(28, blockText, 2);
            SetSpecialOdds(29, blockText, 3);
        }
        else if (betType == 22)
        {
            SetSpecialOdds(26, blockText, 2);
            SetSpecialOdds(27, blockText, 3);
        }
    }

    public override void OnNumberDigit(int digit)
    {
        PlaceBet(digit);
    }

    private void GetAllEstimatedMoney()
    {
        long money = 0;
        long allpri = 0;
        long sub = 0;

        // Only rows with both a positive stake and a positive type count, matching the rows
        // OnBetEnd can submit.
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game2Item>().GetTotalStakeValue() > 0
                && objItem[i].GetComponent<Game2Item>().GetAdjustedBetType() > 0)
            {
                money += objItem[i].GetComponent<Game2Item>().GetTotalStakeValue();
                allpri += objItem[i].GetComponent<Game2Item>().GetDiscountValue();
                sub += objItem[i].GetComponent<Game2Item>().GetNetPayable();
            }
        }
        // With no counted stake all three fields show "-", so discount and subtotal are never
        // shown as zero.
        if (money > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = CoinFormatter.MoneyMinus(money);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = CoinFormatter.MoneyMinus(allpri);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = CoinFormatter.MoneyMinus(sub);
    }


    private void Update()
    {
        // Dropdown index n maps to (n + 1) * 10 visible rows, e.g. index 2 shows rows 0 to 29;
        // changing it hides every row, shows that many and clears all bets.
        if (currentNum != (changeEntry.value + 1) * 10)
        {
            currentNum = (changeEntry.value + 1) * 10;
            for (int i = 0; i < objItem.Length; i++)
            {
                objItem[i].SetActive(false);
            }
            for (int j = 0; j < currentNum; j++)
            {
                objItem[j].SetActive(true);
            }
            OnHistoryLoaded();
        }
    }

    public override void OnTimerStart()
    {
        objItem[ItemId].GetComponent<Game2Item>().StopCurrentCalendarAnimation();
    }

    public void ResetCurrentItem()
    {
        OnTimerStart();
    }

    public void SetRoomData(LotteryProto.oneRoom roomDetail)
    {
        curRoomList = roomDetail;
        // The room multiple is shown as "(xN)" and pushed, with the room discount, into every row,
        // hidden rows included.
        txtMultiple.text = "(x" + roomDetail.multiple.ToString() + ")";
        minCoin = roomDetail.minBet;
        maxCoin = roomDetail.maxBet;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game2Item>().SetMultiple(roomDetail.multiple);
            objItem[i].GetComponent<Game2Item>().SetRoomDiscount(curRoomList.disc);
        }
    }

    public override void OnRoomUpdated(LotteryProto.oneRoom roomDetail)
    {
        SetRoomData(roomDetail);
    }

    public void SetCurrentItemAmount(int num)
    {
        objItem[ItemId].GetComponent<Game2Item>().AdvanceLuckyNumber(num);
    }

    public override void OnStakeDigit(int num)
    {
        // Appends a stake digit to the selected row and recomputes the totals right away.
        objItem[ItemId].GetComponent<Game2Item>().AppendBetDigit(num);
        GetAllEstimatedMoney();
    }

    public void SetItemChip(int num)
    {
        OnStakeDigit(num);
    }

    private void SetSpecialOdds(int a, string b, int c)
    {
        // Stops at the first entry with betType a whether or not its detail holds number b; when
        // nothing matches, slot c keeps whatever value it had.
        for (int i = 0; i < curRoomList.specailOdds.Length; i++)
        {
            if (curRoomList.specailOdds[i].betType == a)
            {
                for (int j = 0; j < curRoomList.specailOdds[i].detail.Length; j++)
                {
                    if (curRoomList.specailOdds[i].detail[j].specalNum == b)
                    {
                        objItem[ItemId].GetComponent<Game2Item>().SetOddsValueAt(curRoomList.specailOdds[i].detail[j].odds, c);
                        return;
                    }
                }
                return;
            }
        }
    }

    public override void SetRoomTypeValue(int part)
    {
        // curRoomType is inherited; both setters store the value unchanged.
        curRoomType = part;
    }

    public void SetRoomTypeId(int part)
    {
        curRoomType = part;
    }
}
