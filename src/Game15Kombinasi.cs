/*
 * Collects bets from a column of Game15Item rows, checks each against the room's bet range and,
 * after a confirm dialog, sends them to the server as JSON. ItemId is the shared cursor: keypad
 * and digit callbacks edit only that row, and selecting another row first resets the old row's
 * button. A room update stores the room and its range, applies its multiple to every row and hooks
 * each row's odds callback back to RefreshCurrentItemOdds, which pushes room discount and odds
 * into the current row. Totals are summed only over rows with a positive amount and a type count
 * of 2, the same rule the submit check uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

public class Game15Kombinasi : GameIDManager
{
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

    /// <summary>
    /// Needs children named TextNum, TextDis and TextSubtotal, which show total, discount and
    /// subtotal, or "-" when no row counts.
    /// </summary>
    [SerializeField]
    private Transform objAllMoney;

    /// <summary>
    /// Inclusive bet range copied from the room; both stay 0 until a room arrives.
    /// </summary>
    private int minCoin;

    private int maxCoin;

    /// <summary>
    /// Index of the row that receives keypad input; it starts at 0, so row 0 is current before any
    /// selection.
    /// </summary>
    private int ItemId;

    /// <summary>
    /// Row indices toggled by OnLoadingChanged and MarkItemIllegal.
    /// </summary>
    private List<int> illegalItem = new List<int>();

    private Dictionary<int, int[]> curBetList = new Dictionary<int, int[]>();

    /// <summary>
    /// Last room received. RefreshCurrentItemOdds reads odds[0] from it, so that list must be
    /// non-empty when a row with type count 2 is refreshed.
    /// </summary>
    private LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();

    /// <summary>
    /// Rebuilt by each submit check and read by SendBets once the user confirms.
    /// </summary>
    private List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();
    public Game15Kombinasi() {}

    public void OnItemStateChanged(int id)
    {}

    /// <summary>
    /// Walks the rows in order and stops at the first bad one with a tip and no dialog. A positive
    /// amount needs type count 2, type count 2 needs a positive amount, and then the amount must
    /// lie in minCoin..maxCoin. With a range of 100..1000, a row at 500 is added and a row at 50
    /// stops the walk. Rows with amount 0 and another type count are skipped.
    /// </summary>
    public override void OnBetEnd()
    {
        // Cleared first so bets from an earlier attempt are not sent again.
        bets.Clear();
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game15Item>().GetBetAmount() > 0 && objItem[i].GetComponent<Game15Item>().GetTypeCount() != 2)
            {
                string str = "Line " + (i + 1) + " has the wrong type";
                UIGame40Root.GetInstance().ShowTips(str);
                return;
            }
            if (objItem[i].GetComponent<Game15Item>().GetBetAmount() == 0 && objItem[i].GetComponent<Game15Item>().GetTypeCount() == 2)
            {
                string str = "Line " + (i + 1) + " The bet must be >=" + minCoin + "and less than <=" + maxCoin + "in row" + (i + 1);
                UIGame40Root.GetInstance().ShowTips(str);
                return;
            }
            if (objItem[i].GetComponent<Game15Item>().GetBetAmount() > 0 && objItem[i].GetComponent<Game15Item>().GetTypeCount() == 2)
            {
                if (objItem[i].GetComponent<Game15Item>().GetBetAmount() >= minCoin && objItem[i].GetComponent<Game15Item>().GetBetAmount() <= maxCoin)
                {
                    bets.Add(objItem[i].GetComponent<Game15Item>().BuildBetRequest());
                }
                else
                {
                    string str = "Line " + (i + 1) + " The bet must be >=" + minCoin + "and less than <=" + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowTips(str);
                    return;
                }
            }

        }

        // The dialog page opens in both branches, before the count is known.
        GameObject menuRootPage = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        // Every row passed. An empty list means no row had both an amount and type count 2, so
        // only a notice is shown.
        if (bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (menuRootPage != null)
            {
                UIMessageBoxPage messagePage = menuRootPage.GetComponent<UIMessageBoxPage>();
                if (messagePage != null)
                {
                    messagePage.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, OnConfirmBets);
                }
            }
        }
        else
        {
            string arr = ",";
            if (menuRootPage != null)
            {
                UIMessageBoxPage messagePage = menuRootPage.GetComponent<UIMessageBoxPage>();
                if (messagePage != null)
                {
                    messagePage.SetMessageBox(MessageBoxType.enMessageBoxType_OK, "Title", "Please check again the detail ", delegate (MessageBoxResult button)
                    {
                        if (button == MessageBoxResult.enButton_OK)
                        {
                            // The notice closes only on OK.
                            PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());

                        }
                    });
                }
            }
            Debug.Log("不合法的押注为：" + arr);
        }
    }

    /// <summary>
    /// Replaces the current row's value with a preset. Unlike SetCurrentItemAmount, it leaves the
    /// totals as they are.
    /// </summary>
    public void ApplyCurrentItemValue(int items)
    {
        objItem[ItemId].GetComponent<Game15Item>().SetBetPreset(items);
    }

    /// <summary>
    /// Appends one digit to the current row, then re-sums all rows so the totals follow the keypad.
    /// </summary>
    public void SetCurrentItemAmount(int addValue)
    {
        objItem[ItemId].GetComponent<Game15Item>().AppendBetDigit(addValue);
        UpdateTotals();
    }

    /// <summary>
    /// Rows 6 and up scroll the list when the PlayerPrefs key "Screen" is 1. The old row's button
    /// is reset only on an actual switch, so tapping the current row again keeps its state.
    /// </summary>
    public void SelectItem(int items)
    {
        if (items >= 6)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                // The coroutine is started by name, so the method must keep this exact name.
                StartCoroutine("InsSrollBar");
            }
        }
        if (ItemId != items)
        {
            objItem[ItemId].GetComponent<Game15Item>().ResetCurrentButton();
            ItemId = items;
        }
        Debug.Log("当前点击的item为" + items);
    }

    /// <summary>
    /// Clears the root's fake room total and the current row's button without changing ItemId.
    /// </summary>
    public void CancelItemSelection()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        objItem[ItemId].GetComponent<Game15Item>().ResetCurrentButton();
    }

    /// <summary>
    /// Plays the click sound, wraps the checked bets in CS_SUBS_SEND_BET, shows the network tips
    /// page and sends the JSON as a game message.
    /// </summary>
    private void SendBets()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds.BANDERADuQ_UICLICK));
        string json = JsonUtility.ToJson(new LotteryProto.CS_SUBS_SEND_BET
        {
            betLists = bets.ToArray()
        });
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "40", 1, json);
    }

    public override void OnNumberDigit(int a)
    {
        objItem[ItemId].GetComponent<Game15Item>().SetBetPreset(a);
    }

    /// <summary>
    /// Paired with OnDisable so repeated enabling does not stack OnBetStart on the mask.
    /// </summary>
    private void OnEnable()
    {
        mask.onClick.AddListener(OnBetStart);
    }
    /// <summary>
    /// Waits 0.1 s, then tweens the content to anchored Y 435 over 0.2 s.
    /// </summary>
    private IEnumerator InsSrollBar()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("111111111111111");
        contentAll.GetComponent<RectTransform>().DOAnchorPosY(435f, 0.2f);
    }

    public override void OnBetStart()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        objItem[ItemId].GetComponent<Game15Item>().ResetCurrentButton();
    }

    public override void OnRankUpdated(int a)
    {}

    /// <summary>
    /// Called through each row's writeOdds handler. Only a row with type count 2 gets the discount,
    /// the first odds entry and the special odds, but totals are recomputed either way.
    /// </summary>
    private void RefreshCurrentItemOdds()
    {
        if (objItem[ItemId].GetComponent<Game15Item>().GetTypeCount() == 2)
        {
            objItem[ItemId].GetComponent<Game15Item>().SetDiscountFromRoom(curRoomList.disc);
            objItem[ItemId].GetComponent<Game15Item>().ShowOddsAmount(curRoomList.odds[0].odds);
            objItem[ItemId].GetComponent<Game15Item>().LoadSpecialOdds(curRoomList.specailOdds);
        }
        UpdateTotals();
    }

    /// <summary>
    /// The bet range comes from the room. InitItems sets the odds handler again every time a room
    /// arrives, replacing the earlier one.
    /// </summary>
    public override void OnRoomUpdated(LotteryProto.oneRoom roomList)
    {
        curRoomList = roomList;
        // Shows the multiple as a label, for example "(x3)" for 3.
        txtMultiple.text = "(x" + roomList.multiple.ToString() + ")";
        minCoin = roomList.minBet;
        maxCoin = roomList.maxBet;
        for (int i = 0; i < objItem.Length; i++)
        {
            // The multiple goes to every row before InitItems re-hooks their handlers.
            objItem[i].GetComponent<Game15Item>().ApplyMultiple(roomList.multiple);
        }
        InitItems();
    }

    /// <summary>
    /// Same checks and dialogs as OnBetEnd, exposed as a public method.
    /// </summary>
    public void SubmitBetsCheck()
    {
        bets.Clear();
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game15Item>().GetBetAmount() > 0 && objItem[i].GetComponent<Game15Item>().GetTypeCount() != 2)
            {
                string str = "Line " + (i + 1) + " has the wrong type";
                UIGame40Root.GetInstance().ShowTips(str);
                return;
            }
            if (objItem[i].GetComponent<Game15Item>().GetBetAmount() == 0 && objItem[i].GetComponent<Game15Item>().GetTypeCount() == 2)
            {
                string str = "Line " + (i + 1) + " The bet must be >=" + minCoin + "and less than <=" + maxCoin + "in row" + (i + 1);
                UIGame40Root.GetInstance().ShowTips(str);
                return;
            }
            if (objItem[i].GetComponent<Game15Item>().GetBetAmount() > 0 && objItem[i].GetComponent<Game15Item>().GetTypeCount() == 2)
            {
                if (objItem[i].GetComponent<Game15Item>().GetBetAmount() >= minCoin && objItem[i].GetComponent<Game15Item>().GetBetAmount() <= maxCoin)
                {
                    bets.Add(objItem[i].GetComponent<Game15Item>().BuildBetRequest());
                }
                else
                {
                    string str = "Line " + (i + 1) + " The bet must be >=" + minCoin + "and less than <=" + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowTips(str);
                    return;
                }
            }

        }

        GameObject menuRootPage = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        if (bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (menuRootPage != null)
            {
                UIMessageBoxPage messagePage = menuRootPage.GetComponent<UIMessageBoxPage>();
                if (messagePage != null)
                {
                    messagePage.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, OnConfirmBets);
                }
            }
        }
        else
        {
            string arr = ",";
            if (menuRootPage != null)
            {
                UIMessageBoxPage messagePage = menuRootPage.GetComponent<UIMessageBoxPage>();
                if (messagePage != null)
                {
                    messagePage.SetMessageBox(MessageBoxType.enMessageBoxType_OK, "Title", "Please check again the detail ", delegate (MessageBoxResult button)
                    {
                        if (button == MessageBoxResult.enButton_OK)
                        {
                            PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());

                        }
                    });
                }
            }
            Debug.Log("不合法的押注为：" + arr);
        }
    }

    private void OnDisable()
    {
        mask.onClick.RemoveListener(OnBetStart);
    }

    /// <summary>
    /// Keeps illegalItem in step with the current row: a false report adds ItemId once, and a later
    /// true report removes it. Reports that match the current membership change nothing, so the
    /// list never holds duplicates.
    /// </summary>
    public override void OnLoadingChanged(bool illegal)
    {
        if (illegalItem.Contains(ItemId))
        {
            if (illegal)
            {
                illegalItem.Remove(ItemId);
            }
        }
        else
        {
            if (!illegal)
            {
                illegalItem.Add(ItemId);
            }
        }
    }

    public void OnShown()
    {}

    /// <summary>
    /// Sums the amount, discounted amount and net amount over rows with a positive amount and type
    /// count 2. Rows of 200 and 300 give a total of 500. A zero total sets all three labels to "-"
    /// and returns early.
    /// </summary>
    private void UpdateTotals()
    {
        int num = 0;
        // The discount and net sums are long, while the plain amount sum is int.
        long num2 = 0L;
        long num3 = 0L;
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game15Item>().GetBetAmount() > 0 && objItem[i].GetComponent<Game15Item>().GetTypeCount() == 2)
            {
                num += objItem[i].GetComponent<Game15Item>().GetBetAmount();
                num2 += objItem[i].GetComponent<Game15Item>().GetDiscountedAmount();
                num3 += objItem[i].GetComponent<Game15Item>().GetNetAmount();
            }
        }
        if (num > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = CoinFormatter.MoneyMinus(num);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = CoinFormatter.MoneyMinus(num2);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = CoinFormatter.MoneyMinus(num3);
    }

    /// <summary>
    /// Same focus logic as SelectItem, reached through the base-class override.
    /// </summary>
    public override void OnRowFocused(int items)
    {
        if (items >= 6)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                StartCoroutine("InsSrollBar");
            }
        }
        if (ItemId != items)
        {
            objItem[ItemId].GetComponent<Game15Item>().ResetCurrentButton();
            ItemId = items;
        }
        Debug.Log("当前点击的item为" + items);
    }

    private void Start()
    {}

    public override void OnTimerStart()
    {}

    /// <summary>
    /// The popup closes on any button. Bets are sent only on OK, using the list built by the last
    /// check.
    /// </summary>
    private void OnConfirmBets(MessageBoxResult button)
    {
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
        if (button == MessageBoxResult.enButton_OK)
        {
            Debug.Log("向服务器发送 赌注信息");
            SendBets();
        }
    }

    /// <summary>
    /// Like OnRoomUpdated, but leaves the multiple label unchanged.
    /// </summary>
    public void ReceiveRoomConfig(LotteryProto.oneRoom roomList)
    {
        curRoomList = roomList;
        minCoin = roomList.minBet;
        maxCoin = roomList.maxBet;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game15Item>().ApplyMultiple(roomList.multiple);
        }
        InitItems();
    }

    private void Update()
    {}

    /// <summary>
    /// Same toggle as OnLoadingChanged.
    /// </summary>
    public void MarkItemIllegal(bool illegal)
    {
        if (illegalItem.Contains(ItemId))
        {
            if (illegal)
            {
                illegalItem.Remove(ItemId);
            }
        }
        else
        {
            if (!illegal)
            {
                illegalItem.Add(ItemId);
            }
        }
    }

    /// <summary>
    /// Same as SetCurrentItemAmount: appends the digit to the current row, then re-sums.
    /// </summary>
    public override void OnStakeDigit(int digit)
    {
        objItem[ItemId].GetComponent<Game15Item>().AppendBetDigit(digit);
        UpdateTotals();
    }

    private void InitItems()
    {
        for (int i = 0; i < objItem.Length; i++)
        {
            // Tells each row its own index.
            objItem[i].GetComponent<Game15Item>().SetItemIndex(i);
            // The handler is assigned, not added, so a later room update does not stack a second
            // one.
            objItem[i].GetComponent<Game15Item>().writeOdds = new Game15Item.OddsChangeHandler(RefreshCurrentItemOdds);
        }
        // A new room starts with empty totals.
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// The current row's odds are refreshed before every row is reset. The totals that refresh
    /// writes are then overwritten by the dashes below.
    /// </summary>
    public override void OnHistoryLoaded()
    {
        RefreshCurrentItemOdds();
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game15Item>().ResetBetState();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// Same reset sequence as OnHistoryLoaded.
    /// </summary>
    public void ResetItemsAndDisplay()
    {
        RefreshCurrentItemOdds();
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<Game15Item>().ResetBetState();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// Both setters store the value in the inherited curRoomType.
    /// </summary>
    public void SetRoomType2(int toogleType)
    {
        curRoomType = toogleType;
    }

    public override void SetRoomTypeValue(int oddType)
    {
        curRoomType = oddType;
    }
}
