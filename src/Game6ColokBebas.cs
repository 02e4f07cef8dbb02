/*
 * Drives a row-based betting panel in which each element of objItem carries a Game6Item, and
 * ItemId marks the one row that receives typed digits. Digits reach that row through SetBetAmount
 * or OnStakeDigit, and RefreshTotals then sums every row's stake, discount and net amount into the
 * objAllMoney labels. Room data from OnRoomUpdated or ApplyRoomSettings sets the multiplier,
 * discount, odds and the stake limits that OnBetEnd and PlaceBets check before asking for
 * confirmation. Only an OK in that confirmation box leads to SendBets, which serializes the
 * collected bets to JSON and sends them as a game command.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core.Enums;
using DG;

public class Game6ColokBebas : GameIDManager {

    [SerializeField] private Button Conbet;
    /// <summary>
    /// Bet rows. A row's array index is the id InitItems gives its Game6Item, and it is also the
    /// number that special-odds entries are matched against.
    /// </summary>
    [SerializeField] private GameObject[] objItem;
    /// <summary>
    /// Clicking this runs OnBetStart. OnEnable adds the listener and OnDisable removes it, so
    /// repeated enable cycles never stack duplicate listeners.
    /// </summary>
    [SerializeField] private Button maskObj;
    [SerializeField] private GameObject contentAll;
    [SerializeField] private Text txtMultiple;
    /// <summary>
    /// Parent of the TextNum, TextDis and TextSubtotal labels, which are looked up by child name on
    /// every refresh. "-" means no row has a stake.
    /// </summary>
    [SerializeField] private Transform objAllMoney;

    /// <summary>
    /// Inclusive per-row stake limits, copied from the room's minBet and maxBet. Both stay 0 until
    /// room data arrives, so before then any positive row total fails validation.
    /// </summary>
    private int minCoin;
    private int maxCoin;
    /// <summary>
    /// Selected row index. It starts at 0, so row 0 takes digits before any selection, and it
    /// indexes objItem directly, so it must stay in range.
    /// </summary>
    private int ItemId;
    LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();
    /// <summary>
    /// Rebuilt by each validation pass and read later by SendBets. A pass that stops on a bad row
    /// keeps only the rows added before it and opens no confirmation box.
    /// </summary>
    List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();


    /// <summary>
    /// Moves the digit target to itemId. The previous row gets HandlePayBetRelease before ItemId
    /// changes, and picking the current row again only logs. Rows from index 6 upward also start
    /// the scroll coroutine when the Screen preference is 1.
    /// </summary>
    public void SelectItem(int itemId) {
        if (itemId >= 6 && PlayerPrefs.GetInt("Screen") == 1 && PlayerPrefs.GetInt("Screen") == 1) {
            StartCoroutine("InsSrollBar");
        }
        if (ItemId != itemId) {
            objItem[ItemId].GetComponent<Game6Item>().HandlePayBetRelease();
            ItemId = itemId;
        } 
        Debug.Log("当前点击的item为" + itemId);
    }

    void Start() {
        InitItems();
    }

    /// <summary>
    /// Started by its name as a string, so renaming it breaks both callers silently. It waits 0.1
    /// s, then tweens the content's anchored Y to 435 over 0.2 s.
    /// </summary>
    IEnumerator InsSrollBar() {
        yield return new WaitForSeconds(0.1f);
        contentAll.GetComponent<RectTransform>().DOAnchorPosY(435, 0.2f);
    }

    /// <summary>
    /// Clears the root's fake room totals and releases the selected row without changing ItemId.
    /// </summary>
    public override void OnBetStart() {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        objItem[ItemId].GetComponent<Game6Item>().HandlePayBetRelease();

    }

    public void SetRoomType5(int roomType) {
        curRoomType = roomType;
    }
    /// <summary>
    /// Adds up only rows with a positive stake. For example, totals of 100 and 50 with discounts of
    /// 10 and 5 show 150 and 15, and the subtotal is the sum of the two rows' net amounts. With no
    /// stake anywhere, all three labels become "-" and the method returns early.
    /// </summary>
    void RefreshTotals() {
        int betNum = 0;
        long betDis = 0;
        long betSub = 0;
        for (int i = 0; i < objItem.Length; i++) {
            if (objItem[i].GetComponent<Game6Item>().GetBetTotal() > 0) {
                betNum += objItem[i].GetComponent<Game6Item>().GetBetTotal();
                betDis += objItem[i].GetComponent<Game6Item>().GetDiscountAmount();
                betSub += objItem[i].GetComponent<Game6Item>().GetNetAmount();
            }
        }
        if (betNum > 0) {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = CoinFormatter.MoneyMinus(betNum);
        } else {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }
        objAllMoney.Find("TextDis").GetComponent<Text>().text = CoinFormatter.MoneyMinus(betDis);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = CoinFormatter.MoneyMinus(betSub);
    }
    public override void OnTimerStart() {
       
    }

    public override void OnBetEnd() {
        bets.Clear();
        // Checks the first ten rows in order, so objItem needs at least ten entries. It stops at
        // the first staked row outside [minCoin, maxCoin] and names that row 1-based; with limits
        // 10 and 500, a stake of 600 at index 2 reports "...500in row3".
        for (int i = 0; i < 10; i++) {
            if (objItem[i].GetComponent<Game6Item>().GetBetTotal() > 0) {
                if (objItem[i].GetComponent<Game6Item>().GetBetTotal() >= minCoin && objItem[i].GetComponent<Game6Item>().GetBetTotal() <= maxCoin) {
                    bets.Add(objItem[i].GetComponent<Game6Item>().BuildBetMessage());
                } else {
                    string txt = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowTips(txt);
                    return;
                }
            }
        }
        // Reached only when every staked row passed. If there are bets, an OK/Cancel box routes
        // the answer to OnConfirmBets; with no staked rows, an OK-only notice is shown instead.
        GameObject obj = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        if (bets.Count != 0) {
            Debug.Log("没有不合法的 押注");
            if (obj != null) {
                UIMessageBoxPage mBoxPageDataModel = obj.GetComponent<UIMessageBoxPage>();
                if (mBoxPageDataModel != null) {
                    mBoxPageDataModel.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, OnConfirmBets);
                }
            }
        } else {
            string betAll = ",";
            if (obj != null) {
                UIMessageBoxPage mBoxPageDataModel = obj.GetComponent<UIMessageBoxPage>();
                if (mBoxPageDataModel != null) {
                    mBoxPageDataModel.SetMessageBox(MessageBoxType.enMessageBoxType_OK, "Title", "Please check again the detail?", OnCheckDetailClosed);
                }
            }
            Debug.Log("不合法的押注为：" + betAll);
        }



    }

    /// <summary>
    /// Closes the box whichever button was pressed, but sends only on OK, so Cancel leaves the row
    /// stakes untouched.
    /// </summary>
    void OnConfirmBets(MessageBoxResult a) {
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
        if (a == MessageBoxResult.enButton_OK) {
            Debug.Log("向服务器发送 赌注信息");
            SendBets();
        }
    }

    /// <summary>
    /// Plays the click sound, copies bets into the request's array, shows the network tips page and
    /// sends the JSON with the fixed command arguments "40" and 1.
    /// </summary>
    void SendBets() {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds.BANDERADuQ_UICLICK));
        var pack = new LotteryProto.CS_SUBS_SEND_BET {
            betLists = bets.ToArray()
        };
        string betDetail = JsonUtility.ToJson(pack);
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "40", 1, betDetail);
    }

    /// <summary>
    /// Stores the room and pushes its settings to every row. Each row first gets the base odds from
    /// odds[0], which must therefore be non-empty. A betType 201 special entry whose specalNum
    /// parses to the row's index then overrides them; for example, specalNum "3" changes only
    /// objItem[3]. int.Parse throws on a non-numeric specalNum.
    /// </summary>
    public override void OnRoomUpdated(LotteryProto.oneRoom a) {
        curRoomList = a;
        txtMultiple.text = "(x" + a.multiple.ToString() + ")";
        minCoin = a.minBet;
        maxCoin = a.maxBet;
        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].GetComponent<Game6Item>().SetMultiple(a.multiple);
            objItem[i].GetComponent<Game6Item>().ApplyRoomDiscount(curRoomList.disc);
            objItem[i].GetComponent<Game6Item>().ShowOddsText(curRoomList.odds[0].odds);
            if (curRoomList.specailOdds.Length > 0) {
                for (int j = 0; j < curRoomList.specailOdds.Length; j++) {
                    if (curRoomList.specailOdds[j].betType == 201) {
                        for (int k = 0; k < curRoomList.specailOdds[j].detail.Length; k++) {
                            if (int.Parse(curRoomList.specailOdds[j].detail[k].specalNum) == i) {
                                objItem[i].GetComponent<Game6Item>().ShowOddsText(curRoomList.specailOdds[j].detail[k].odds);
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Closes the notice only on OK, since that box offers no other button.
    /// </summary>
    static void OnCheckDetailClosed(MessageBoxResult a) {
        if (a == MessageBoxResult.enButton_OK) {
            PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
        }
    }

    /// <summary>
    /// Appends the digit to the selected row, then recomputes the totals so the labels follow every
    /// keypress.
    /// </summary>
    public void SetBetAmount(int digit) {
        objItem[ItemId].GetComponent<Game6Item>().AppendBetDigit(digit);
        RefreshTotals();
    }

    public override void SetRoomTypeValue(int a) {
        curRoomType = a;
    }

    /// <summary>
    /// Base-class hook with the same behaviour as SelectItem: it releases the old row, moves ItemId
    /// and may scroll for rows 6 and above.
    /// </summary>
    public override void OnRowFocused(int a) {
        if (a >= 6 && PlayerPrefs.GetInt("Screen") == 1 && PlayerPrefs.GetInt("Screen") == 1) {
            StartCoroutine("InsSrollBar");
        }
        if (ItemId != a) {
            objItem[ItemId].GetComponent<Game6Item>().HandlePayBetRelease();
            ItemId = a;
        }
        Debug.Log("当前点击的item为" + a);
    }

    public override void OnNumberDigit(int a) {

    }

    public override void OnLoadingChanged(bool a) {
        
    }

    /// <summary>
    /// Base-class counterpart of SetBetAmount: one digit goes into the selected row, then the
    /// totals are refreshed.
    /// </summary>
    public override void OnStakeDigit(int a) {
        objItem[ItemId].GetComponent<Game6Item>().AppendBetDigit(a);
        RefreshTotals();
    }

    public override void OnRankUpdated(int a) {

    }

    public void OnFlagChanged(bool flag) {

    }

    public void OnIndexChanged(int index) {

    }

    /// <summary>
    /// Resets every row's bet state and puts all three total labels back to "-", matching what
    /// RefreshTotals shows when no row has a stake.
    /// </summary>
    public override void OnHistoryLoaded() {
        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].GetComponent<Game6Item>().ResetBetState();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    /// <summary>
    /// Public entry point with the same validate-then-confirm flow as OnBetEnd: stop at the first
    /// out-of-range row, otherwise open a confirmation or notice box.
    /// </summary>
    public void PlaceBets() {
        bets.Clear();
        for (int i = 0; i < 10; i++) {
            if (objItem[i].GetComponent<Game6Item>().GetBetTotal() > 0) {
                if (objItem[i].GetComponent<Game6Item>().GetBetTotal() >= minCoin && objItem[i].GetComponent<Game6Item>().GetBetTotal() <= maxCoin) {
                    bets.Add(objItem[i].GetComponent<Game6Item>().BuildBetMessage());
                } else {
                    string txt = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowTips(txt);
                    return;
                }
            }
        }
        GameObject obj = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        if (bets.Count != 0) {
            Debug.Log("没有不合法的 押注");
            if (obj != null) {
                UIMessageBoxPage mBoxPageDataModel = obj.GetComponent<UIMessageBoxPage>();
                if (mBoxPageDataModel != null) {
                    mBoxPageDataModel.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, OnConfirmBets);
                }
            }
        } else {
            string betAll = ",";
            if (obj != null) {
                UIMessageBoxPage mBoxPageDataModel = obj.GetComponent<UIMessageBoxPage>();
                if (mBoxPageDataModel != null) {
                    mBoxPageDataModel.SetMessageBox(MessageBoxType.enMessageBoxType_OK, "Title", "Please check again the detail?", OnCheckDetailClosed);
                }
            }
            Debug.Log("不合法的押注为：" + betAll);
        }
    }

    /// <summary>
    /// Same reset as OnHistoryLoaded, exposed for direct calls.
    /// </summary>
    public void ResetDisplayValues() {
        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].GetComponent<Game6Item>().ResetBetState();
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    void Update() {

    }


    public void OnStartRound() {
    }

    private void OnDisable() {
        ((Button.ButtonClickedEvent) maskObj.onClick).RemoveListener(OnBetStart);
    }

    private void OnEnable() {
        ((Button.ButtonClickedEvent) maskObj.onClick).AddListener(OnBetStart);
    }

    /// <summary>
    /// Same work as OnRoomUpdated: it stores the room, sets the limits and multiplier label, and
    /// applies base and special odds per row.
    /// </summary>
    public void ApplyRoomSettings(LotteryProto.oneRoom ord) {
        curRoomList = ord;
        txtMultiple.text = "(x" + ord.multiple.ToString() + ")";
        minCoin = ord.minBet;
        maxCoin = ord.maxBet;
        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].GetComponent<Game6Item>().SetMultiple(ord.multiple);
            objItem[i].GetComponent<Game6Item>().ApplyRoomDiscount(curRoomList.disc);
            objItem[i].GetComponent<Game6Item>().ShowOddsText(curRoomList.odds[0].odds);
            if (curRoomList.specailOdds.Length > 0) {
                for (int j = 0; j < curRoomList.specailOdds.Length; j++) {
                    if (curRoomList.specailOdds[j].betType == 201) {
                        for (int k = 0; k < curRoomList.specailOdds[j].detail.Length; k++) {
                            if (int.Parse(curRoomList.specailOdds[j].detail[k].specalNum) == i) {
                                objItem[i].GetComponent<Game6Item>().ShowOddsText(curRoomList.specailOdds[j].detail[k].odds);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same as OnBetStart: it clears the fake totals and releases the selected row.
    /// </summary>
    public void ReturnToLobby() {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        objItem[ItemId].GetComponent<Game6Item>().HandlePayBetRelease();
    }    

    public void OnCountChanged(int count) {
        
    }

    /// <summary>
    /// Runs from Start and gives each row its array index as its id, so row ids match the indices
    /// used by ItemId and the special-odds matching. The labels start at "-".
    /// </summary>
    void InitItems() {
        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].GetComponent<Game6Item>().SetItemId(i);
        }
        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
}
