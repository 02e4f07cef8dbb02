/*
 * Drives a betting panel made of rows in objItem, each carrying a Game5ColokItem, and routes
 * keypad, stake and focus callbacks to the row whose index is held in ItemId. Room data supplies
 * the multiple, the inclusive bet bounds, the discount table and the odds tables. OnNumberDigit
 * looks up a row's base odds by bet type, then an exact special-number override. After each
 * change, MoneyStatistics recomputes panel totals into three text children of objAllMoney.
 * ConfirmBets validates rows and fills bets, opens a confirm box, and only its OK button leads to
 * SendBets serialising that list as a game command.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Game5Colok : GameIDManager {
    [SerializeField] private GameObject[] objItem;
    [SerializeField] private Button mask;
    [SerializeField] private GameObject contentAll;
    [SerializeField] private Text txtMultiple;

    [SerializeField] private Transform objAllMoney;

    private LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();
    /// <summary>
    /// Rebuilt on every ConfirmBets and read later by SendBets, so what is sent is the set
    /// collected at the last confirmation.
    /// </summary>
    private List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();
    private List<int> illegalItem = new List<int>();

    /// <summary>
    /// Inclusive bounds copied from the room's minBet and maxBet; each bet amount must fall within
    /// them for ConfirmBets to accept it.
    /// </summary>
    private int minCoin;
    private int maxCoin;
    /// <summary>
    /// Index of the row that receives keypad and stake input; it starts at 0, so input goes to the
    /// first row until another row is clicked.
    /// </summary>
    private int ItemId;

    #region 其他字段、方法和属性

    private void OnEnable() {
        // Paired with the removal in OnDisable so a disable/enable cycle does not stack duplicate
        // listeners on the mask button.
        mask.onClick.AddListener(OnBetStart);
    }

    public override void SetRoomTypeValue(int a) {
        curRoomType = a;
    }

    public void SetCurrentRoomType(int a) {
        curRoomType = a;
    }

    public void SetItemAmount(int a) {
        objItem[ItemId].GetComponent<Game5ColokItem>().StartNumberAnimation(a);
    }

    public override void OnRankUpdated(int a) {
        SetItemAmount(a);
    }

    public override void OnStakeDigit(int a) {
        objItem[ItemId].GetComponent<Game5ColokItem>().AppendDigit(a);
        MoneyStatistics();
    }

    private IEnumerator InsSrollBar() {
        // The short wait lets the layout settle before the content is tweened to y = 435 over 0.2
        // seconds.
        yield return new WaitForSeconds(0.1f);
        UnityEngine.Debug.Log("111111111111111");
        contentAll.GetComponent<RectTransform>().DOAnchorPosY(435, 0.2f);
    }

    public void OnItemClicked(int a) {
        // Focusing row index 6 or above scrolls the content only when the "Screen" preference is
        // 1; the coroutine is started by name, so the string must match the method name.
        if (a >= 6 && PlayerPrefs.GetInt("Screen") == 1) {
            StartCoroutine("InsSrollBar");
        }

        // The previous row's selection is cleared before switching, while clicking the already
        // active row leaves it untouched.
        if (ItemId != a) {
            objItem[ItemId].GetComponent<Game5ColokItem>().ClearSelection();
            ItemId = a;
        }

        Debug.Log("当前点击的item为" + a);
    }

    public override void OnRowFocused(int a) {
        OnItemClicked(a);
    }

    public override void OnLoadingChanged(bool a) {
    }

    void Start() {
        DisableItem();
    }

    public void ConfirmBets() {
        bets.Clear();
        // Checks indices 0 to 9, so objItem must hold at least ten rows. A row is skipped only
        // when amount and type are both 0. For example, amount 500 with type 0 aborts with a
        // "wrong type" tip, and type 2 with amount 5 when minCoin is 10 aborts with a range tip.
        // Either failure returns before any dialog opens.
        for (int i = 0; i < 10; i++) {
            if (objItem[i].GetComponent<Game5ColokItem>().GetBetAmount() > 0 || objItem[i].GetComponent<Game5ColokItem>().GetBetType() > 0) {
                if (objItem[i].GetComponent<Game5ColokItem>().GetBetType() <= 0) {
                    string tips = "Line " + (i + 1) + " has the wrong type";
                    UIGame40Root.GetInstance().ShowTips(tips);
                    return;
                }

                if (objItem[i].GetComponent<Game5ColokItem>().GetBetAmount() >= minCoin &&
                    objItem[i].GetComponent<Game5ColokItem>().GetBetAmount() <= maxCoin) {
                    bets.Add(objItem[i].GetComponent<Game5ColokItem>().CreateBetRequest());
                }
                else {
                    string tips = "The bet Number must be >= " + minCoin + " and <= " + maxCoin + "in row" + (i + 1);
                    UIGame40Root.GetInstance().ShowTips(tips);
                    return;
                }
            }
        }

        // The dialog is opened first and then filled with either a confirm prompt or an OK-only
        // notice, depending on whether any row qualified.
        GameObject obj = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);

        if (bets.Count != 0) {
            Debug.Log("没有不合法的 押注");
            if (obj != null) {
                UIMessageBoxPage messageBox = obj.GetComponent<UIMessageBoxPage>();
                if (messageBox != null) messageBox.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm",
                    UIGame40Root.GetInstance().sendText, SendOk);
            }
        }
        else {
            // Only used in the log line below.
            string tips = ",";

            if (obj != null) {
                UIMessageBoxPage messageBox = obj.GetComponent<UIMessageBoxPage>();
                if (messageBox != null) messageBox.SetMessageBox(MessageBoxType.enMessageBoxType_OK, "Title", "Please check again the detail",
                    ReEnter);
            }

            Debug.Log("不合法的押注为：" + tips);
        }
    }

    public override void OnBetEnd() {
        ConfirmBets();
    }

    #endregion

    void OnDisable() {
        mask.onClick.RemoveListener(OnBetStart);
    }

    void Update() {
    }

    public void ApplyRoomData(LotteryProto.oneRoom a) {
        // The stored room supplies the odds tables used later by OnNumberDigit, so it must be
        // applied before rows ask for odds.
        curRoomList = a;

        // A room multiple of 3 shows "(x3)".
        txtMultiple.text = "(x" + a.multiple + ")";

        minCoin = a.minBet;
        maxCoin = a.maxBet;

        // Every row gets the same multiple and discount table, so each row can compute its own
        // discount and net amounts.
        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].GetComponent<Game5ColokItem>().SetMultiple(a.multiple);
            objItem[i].GetComponent<Game5ColokItem>().SetDiscountTable(curRoomList.disc);
        }
    }

    public override void OnRoomUpdated(LotteryProto.oneRoom a) {
        // Applies room data exactly as ApplyRoomData does.
        curRoomList = a;

        txtMultiple.text = "(x" + a.multiple + ")";

        minCoin = a.minBet;
        maxCoin = a.maxBet;

        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].GetComponent<Game5ColokItem>().SetMultiple(a.multiple);
            objItem[i].GetComponent<Game5ColokItem>().SetDiscountTable(curRoomList.disc);
        }
    }

    public void ResetAllBets() {
        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].GetComponent<Game5ColokItem>().ResetBetState();
        }

        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    public override void OnNumberDigit(int a) {
        objItem[ItemId].GetComponent<Game5ColokItem>().SetNumBet(a);

        int itemType = objItem[ItemId].GetComponent<Game5ColokItem>().GetBetType();
        int[] itemInput = objItem[ItemId].GetComponent<Game5ColokItem>().GetNumBetArray();
        string input = string.Empty;

        // A row without a bet type has its odds display reset and skips the odds lookup and totals
        // update.
        if (itemType == 0) {
            objItem[ItemId].GetComponent<Game5ColokItem>().ResetOddsDisplay();
            return;
        }

        // Slots holding -1 are empty and are skipped, so [1, -1, 7] becomes "17" for the
        // special-number match below.
        for (int i = 0; i < itemInput.Length; i++) {
            if (itemInput[i] != -1) {
                input += itemInput[i];
            }
        }

        Debug.Log("当前的押注数字为: " + input);

        // Base odds come from the first odds entry whose betType matches the row's type.
        for (int i = 0; i < curRoomList.odds.Length; i++) {
            if (itemType == curRoomList.odds[i].betType) {
                objItem[ItemId].GetComponent<Game5ColokItem>().SetOddsValue(curRoomList.odds[i].odds);
                break;
            }
        }

        // Totals are refreshed before any special-number override is applied.
        MoneyStatistics();

        // Only the first specailOdds entry with a matching type is searched. Its detail entries
        // are compared by exact string, so "17" matches a specalNum of "17" but not "017".
        for (int i = 0; i < curRoomList.specailOdds.Length; i++) {
            if (curRoomList.specailOdds[i].betType == itemType) {
                for (int j = 0; j < curRoomList.specailOdds[i].detail.Length; j++) {
                    if (curRoomList.specailOdds[i].detail[j].specalNum == input) {
                        objItem[ItemId].GetComponent<Game5ColokItem>()
                            .SetOddsValue(curRoomList.specailOdds[i].detail[j].odds);
                        break;
                    }
                }

                break;
            }
        }
    }

    public void ApplyItemOdds(int a) {
        OnNumberDigit(a);
    }

    public void OnItemBetChanged(int a) {
        objItem[ItemId].GetComponent<Game5ColokItem>().AppendDigit(a);
        MoneyStatistics();
    }

    private void MoneyStatistics() {
        int totalEnterCoin = 0;
        long totalBackCoin = 0;
        long totalBackResultCoin = 0;

        // A row counts toward totals only with both a positive amount and a positive type; rows
        // missing either are ignored here rather than flagged.
        for (int i = 0; i < objItem.Length; i++) {
            if (objItem[i].GetComponent<Game5ColokItem>().GetBetAmount() > 0 &&
                objItem[i].GetComponent<Game5ColokItem>().GetBetType() > 0) {
                totalEnterCoin += objItem[i].GetComponent<Game5ColokItem>().GetBetAmount();
                totalBackCoin += objItem[i].GetComponent<Game5ColokItem>().GetDiscountAmount();
                totalBackResultCoin += objItem[i].GetComponent<Game5ColokItem>().GetNetAmount();
            }
        }

        // With nothing qualifying, all three fields fall back to "-" and the method returns before
        // writing discount or subtotal.
        if (totalEnterCoin > 0) {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = CoinFormatter.MoneyMinus(totalEnterCoin);
        }
        else {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }

        objAllMoney.Find("TextDis").GetComponent<Text>().text = CoinFormatter.MoneyMinus(totalBackCoin);

        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = CoinFormatter.MoneyMinus(totalBackResultCoin);
    }

    public override void OnBetStart() {
        // Runs on mask clicks too, clearing the active row's selection after resetting the root's
        // room totals.
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        objItem[ItemId].GetComponent<Game5ColokItem>().ClearSelection();
    }

    public void ShowItemPanel() {
        OnBetStart();
    }

    public void HideItemDetail() {
        objItem[ItemId].GetComponent<Game5ColokItem>().ShowCalendarAnimation();
    }

    public override void OnTimerStart() {
        objItem[ItemId].GetComponent<Game5ColokItem>().ShowCalendarAnimation();
    }

    public void OnToggleChanged(bool a) {
    }

    private void SendOk(MessageBoxResult result) {
        // The box is closed whichever button was pressed; bets go out only on OK.
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
        if (result == MessageBoxResult.enButton_OK) {
            Debug.Log("向服务器发送 赌注信息");
            SendBets();
        }
    }

    private void SendBets() {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
            LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds.BANDERADuQ_UICLICK));
        // JsonUtility serialises the collected bets as the betLists array of the send-bet message.
        string jsonStr = JsonUtility.ToJson(new LotteryProto.CS_SUBS_SEND_BET {
            betLists = bets.ToArray()
        });

        // The network tips page is opened before the command is sent.
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "40", 1, jsonStr);
    }

    private static void ReEnter(MessageBoxResult result) {
        // The notice is closed only when OK is pressed.
        if (result == MessageBoxResult.enButton_OK) {
            PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
        }
    }

    public override void OnHistoryLoaded() {
        // Clears every row and resets the totals exactly as ResetAllBets does.
        for (int i = 0; i < objItem.Length; i++) {
            objItem[i].GetComponent<Game5ColokItem>().ResetBetState();
        }

        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }

    private void DisableItem() {
        for (int i = 0; i < objItem.Length; i++) {
            // Gives each row its index as id and title, so rows report their position back through
            // the click callbacks; this runs once from Start.
            objItem[i].GetComponent<Game5ColokItem>().SetItemIdAndTitle(i);
        }

        objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
    }
}
