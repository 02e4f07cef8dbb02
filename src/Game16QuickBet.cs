/*
 * Runs a quick-bet panel where the player picks one bet item, types a stake and sends it as a
 * single bet for that item's room type. OnRoomUpdated keeps the latest room per type in
 * allRoomList and fills that type's item group with odds and a discount label. Selecting an item
 * maps its index to a room type and picks the matching room. That room's multiple, limits and
 * discount drive the live cost and payout text in OnStakeDigit and the checks in SendBet.
 * HideAllGroups and then ApplyRoomHeight must run before OnEnable, which sizes the scroll content
 * from the summed group heights.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using LotteryProto;
using UnityEngine.Purchasing;

public class Game16QuickBet : GameIDManager
{
    /// <summary>
    /// Bet item views, read by index 0 to 11: 0-3 room type 10, 4 type 9, 5 type 8, 6-8 type 11,
    /// 9-11 type 12.
    /// </summary>
    [SerializeField] private GameObject[] objItem;

    /// <summary>
    /// Replaced in Start by the ButtonBet object found under the root for the current orientation.
    /// </summary>
    [SerializeField] private GameObject payBtn;

    [SerializeField] private Button confirmBet;

    /// <summary>
    /// Group containers that ApplyRoomHeight shows and HideAllGroups hides, one per room type.
    /// </summary>
    [SerializeField] private GameObject obj50;
    [SerializeField] private GameObject objDasar;
    [SerializeField] private GameObject objTT;
    [SerializeField] private GameObject objSH;
    [SerializeField] private GameObject objKK;
    [SerializeField] private GameObject content;

    /// <summary>
    /// Mask button under the root for the current orientation; clicking it restarts bet entry
    /// through OnBetStart.
    /// </summary>
    private Button maskObj;


    /// <summary>
    /// Index into objItem of the selected item, or -1 while none is selected.
    /// </summary>
    private int ItemId = -1;

    /// <summary>
    /// Stake typed so far as decimal digits; it never starts with 0 and is empty when nothing is
    /// typed.
    /// </summary>
    private string curBet = string.Empty;


    /// <summary>
    /// Holds at most one room per roomType, because OnRoomUpdated removes the old entry first.
    /// </summary>
    private List<oneRoom> allRoomList = new List<oneRoom>();

    /// <summary>
    /// Room used for the multiple, limits and discount; an empty oneRoom until a selected item
    /// matches a received room type.
    /// </summary>
    private oneRoom curRoomOne = new oneRoom();

    private List<oneBet> bets = new List<oneBet>();

    private object item;
    private int gameType;

    private Text pay;
    private Text payOut;

    /// <summary>
    /// Summed heights of the shown groups, one per orientation; OnEnable adds 100 and applies the
    /// result to the content height.
    /// </summary>
    private int contenHeightHor = 0;
    private int contenHeightVer = 0;

    /// <summary>
    /// 激活
    /// </summary>
    private void OnEnable()
    {
        // A "Screen" preference of 1 picks the horizontal layout (RootH); any other value picks
        // the vertical one (RootV).
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            maskObj = UIGame40Root.GetInstance().transform.Find("RootH/Game/ImageMask").GetComponent<Button>();
            // For example, if types 10 and 9 are shown, the height is 382 + 147 + 100 = 629
            // horizontally and 826 + 272 + 100 = 1198 vertically.
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(1077, contenHeightHor + 100);
        }
        else
        {
            maskObj = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/ImageMask").GetComponent<Button>();
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(1077, contenHeightVer + 100);
        }

        // OnDisable removes this listener, so each enable adds it once.
        maskObj.onClick.AddListener(OnBetStart);
        StopCoroutine("LoopFlash");
    }

    /// <summary>
    /// 取消激活
    /// </summary>
    private void OnDisable()
    {
        maskObj.onClick.RemoveListener(OnBetStart);
    }

    private void Start()
    {
        // Start looks up the pay button and the two text fields for the current orientation and
        // clears both texts.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            payBtn = UIGame40Root.GetInstance().transform.Find("RootH/Game/KeyS/GameObjectPay/ButtonBet").gameObject;
            pay = UIGame40Root.GetInstance().transform.Find("RootH/Game/KeyS/GameObjectPay/TextPay").GetComponent<Text>();
            payOut = UIGame40Root.GetInstance().transform.Find("RootH/Game/KeyS/GameObjectPay/TextPayOut").GetComponent<Text>();
        }
        else
        {
            payBtn = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/KeyS/GameObjectPay/ButtonBet").gameObject;
            pay = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/KeyS/GameObjectPay/TextPay").GetComponent<Text>();
            payOut = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/KeyS/GameObjectPay/TextPayOut")
                .GetComponent<Text>();
        }

        pay.text = string.Empty;
        payOut.text = string.Empty;
    }

    /// <summary>
    /// Clears the previously selected item view before moving to hs. On the first selection ItemId
    /// is -1, so it becomes 0 and item 0 is cleared.
    /// </summary>
    public override void OnRowFocused(int hs)
    {
        if (ItemId != hs)
        {
            if (ItemId == -1)
            {
                ItemId = 0;
            }

            objItem[ItemId].GetComponent<IRoomView>().ClearRoom();
            ItemId = hs;
        }
        ResolveGameTypeForItem();

        Debug.Log("当前点击的item为" + hs);
    }

    public void SelectItem(int hs)
    {
        OnRowFocused(hs);
    }

    /// <summary>
    /// Items outside 0-11, including -1, leave gameType as it was, so the room lookup uses the
    /// previous type.
    /// </summary>
    public void ResolveGameTypeForItem()
    {
        switch (ItemId)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                gameType = 10;
                break;
            case 4:
                gameType = 9;
                break;
            case 5:
                gameType = 8;
                break;
            case 6:
            case 7:
            case 8:
                gameType = 11;
                break;
            case 9:
            case 10:
            case 11:
                gameType = 12;
                break;
        }

        // The room whose type matches wins; OnRoomUpdated keeps one entry per room type, the
        // latest. If no room matches, curRoomOne stays as it was.
        for (int i = 0; i < allRoomList.Count; i++)
        {
            if (allRoomList[i].roomType == gameType)
            {
                curRoomOne = allRoomList[i];
                break;
            }
        }
    }

    /// <summary>
    /// Re-runs the room lookup for the current item, for example after new room data has arrived.
    /// </summary>
    public void ApplyItemRoom()
    {
        ResolveGameTypeForItem();
    }

    /// <summary>
    /// loop逻辑
    /// </summary>
    /// <returns></returns>
    IEnumerator LoopFlash()
    {
        // Blinks TextS on the pay button, 0.7 s shown and 0.7 s hidden. Each pass starts a new
        // pass by name, so StopCoroutine("LoopFlash") is what ends the loop.
        payBtn.transform.Find("TextS").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.7f);

        payBtn.transform.Find("TextS").gameObject.SetActive(false);

        yield return new WaitForSeconds(0.7f);

        StartCoroutine("LoopFlash");
    }

    /// <summary>
    /// Resolves the room again so the limits and multiple match the selected item. Then it checks
    /// the stake and sends one bet as JSON.
    /// </summary>
    private void SendBet()
    {
        ResolveGameTypeForItem();
        // bets is reused between sends, so it is cleared first and the sent array holds only this
        // bet.
        bets.Clear();

        // No option picked yet, or an empty amount, is refused first: int.Parse throws on an empty
        // string. The room limits apply to the amount after the multiple is applied, not to the
        // typed digits.
        if (ItemId == -1 || curBet == string.Empty ||
            int.Parse(curBet) * curRoomOne.multiple < curRoomOne.minBet ||
            int.Parse(curBet) * curRoomOne.multiple > curRoomOne.maxBet)
        {
            // The tip quotes the limits in final units. For example, with multiple 1000 and a
            // typed 5, the checked amount is 5000.
            string tip = "The bet Number must be >= " + curRoomOne.minBet + " and <= " + curRoomOne.maxBet;
            UIGame40Root.GetInstance().ShowTips(tip);
            return;
        }


        LMMonoSingleton<SoundManager>.GetInstance()
            .PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds.BANDERADuQ_UICLICK));


        CS_SUBS_SEND_BET bet = new CS_SUBS_SEND_BET();
        oneBet one = new oneBet();

        one.countryType = UIGame40Root.GetInstance().curCountryId;
        one.roomType = gameType;
        // The bet type comes from the selected view's room id, not from the item index.
        one.betType = objItem[ItemId].GetComponent<IRoomView>().GetRoomId();
        // betJetton holds the scaled amount, the same value that passed the limit check.
        one.betJetton = long.Parse(curBet) * curRoomOne.multiple;
        one.betNumber = "0";
        bets.Add(one);

        bet.betLists = bets.ToArray();

        string content = JsonUtility.ToJson(bet);

        // A network tips page is opened before the game command is sent.
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "40", 1, content);
    }

    /// <summary>
    /// Begins a new entry. It hides the mask, clears the selected item's view and the typed stake,
    /// and starts the TextS blink on the pay button.
    /// </summary>
    public override void OnBetStart()
    {
        maskObj.gameObject.SetActive(false);
        if (ItemId != -1) objItem[ItemId].GetComponent<IRoomView>().ClearRoom();
        pay.text = string.Empty;
        payOut.text = string.Empty;
        curBet = string.Empty;
        payBtn.transform.Find("TextNum").gameObject.SetActive(false);
        payBtn.transform.Find("TextS").gameObject.SetActive(true);
        StartCoroutine("LoopFlash");
    }

    public void ResetBetState()
    {
        OnBetStart();
    }

    /// <summary>
    /// Only clears the selected item's view; ItemId keeps its value, so the item stays selected for
    /// SendBet.
    /// </summary>
    public override void OnHistoryLoaded()
    {
        if (ItemId != -1)
        {
            objItem[ItemId].GetComponent<IRoomView>().ClearRoom();
        }
    }

    public void CancelSelectedItem()
    {
        OnHistoryLoaded();
    }

    /// <summary>
    /// These overrides have empty bodies, so the events they receive change nothing here.
    /// </summary>
    public override void OnNumberDigit(int digit)
    {
    }

    public override void OnRankUpdated(int roomType)
    {
    }

    public override void OnLoadingChanged(bool isLoading)
    {
    }

    public override void OnTimerStart()
    {
    }

    public void OnRoundStarted()
    {
    }

    public void OnRoundEnded(int roomType)
    {
    }

    public void OnBetPanelToggled(bool isOpen)
    {
    }

    public void OnPayoutChanged(int value)
    {
    }

    /// <summary>
    /// Both setters store the room type in curRoomType, which is declared on GameIDManager.
    /// </summary>
    public override void SetRoomTypeValue(int roomType)
    {
        curRoomType = roomType;
    }

    public void SetRoomTypeFromUi(int roomType)
    {
        curRoomType = roomType;
    }

    /// <summary>
    /// Room数据更新
    /// </summary>
    /// <param name="oneRoom"></param>
    public override void OnRoomUpdated(oneRoom oneRoom)
    {
        // An update replaces the earlier entry of the same room type, and it redraws that group
        // and the item indices.
        allRoomList.RemoveAll(r => r.roomType == oneRoom.roomType);
        // For example, a second room of type 11 replaces the first, so ResolveGameTypeForItem can
        // find only the newer one.
        allRoomList.Add(oneRoom);

        Debug.Log("走了热几次 " + oneRoom.roomType);
        // The type picks which item group is filled: 8 fills item 5, 9 fills item 4, 10 fills
        // items 0-3, 11 fills items 6-8 and 12 fills items 9-11. Other types update only the list.
        switch (oneRoom.roomType)
        {
            case 8:
                InitItem5(oneRoom);
                break;
            case 9:
                InitItem4(oneRoom);
                break;
            case 10:
                InitItem1(oneRoom);
                break;
            case 11:
                InitItem3(oneRoom);
                break;
            case 12:
                InitItem5_1(oneRoom);
                break;
        }

        InitPayItem();
    }

    public void AddRoomData(oneRoom oneRoom)
    {
        OnRoomUpdated(oneRoom);
    }

    public override void OnBetEnd()
    {
        SendBet();
    }

    public void PlaceBetFromPanel()
    {
        SendBet();
    }

    /// <summary>
    /// Sets the root's button mode to bet, then passes each item view its own index through
    /// SetPlayerCount.
    /// </summary>
    private void InitPayItem()
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.bet;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<IRoomView>().SetPlayerCount(i);
        }
    }

    /// <summary>
    /// -1 deletes the last digit, and any other value appends a digit. A leading 0 is ignored, and
    /// the length is capped at the root's betCount.
    /// </summary>
    public override void OnStakeDigit(int num)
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
            if (curBet == string.Empty)
            {
                if (num != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
                {
                    curBet += num;
                }
            }
            else
            {
                if (curBet.Length < UIGame40Root.GetInstance().betCount)
                {
                    curBet += num;
                }
            }
        }

        // While a stake is typed, the blink stops and the button shows the digits. When the stake
        // is empty again, the blink restarts and the texts clear.
        if (curBet != string.Empty)
        {
            StopCoroutine("LoopFlash");
            payBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
            payBtn.transform.Find("TextNum").gameObject.SetActive(true);
            payBtn.transform.Find("TextS").gameObject.SetActive(false);

            // The selected view's GetElapsedTime value is used as the payout factor. When no item
            // is selected it is -1, so pay and payout are not recomputed.
            float itemMoney = ItemId == -1 ? -1 : objItem[ItemId].GetComponent<IRoomView>().GetElapsedTime();

            int multiple = curRoomOne.multiple;
            Debug.Log("当前的倍率：" + multiple + " 当前的钱数：" + curBet + " 当前的DISC：" +
                      curRoomOne.disc.disc_normal / 10000f);
            if (itemMoney >= 0)
            {
                // disc_normal is in ten-thousandths. For example, a stake of 12 with multiple 100
                // and disc_normal 1000 gives 12 * 100 * 0.9 = 1080.
                long discNum = (long) (int.Parse(curBet) * multiple * (1f - curRoomOne.disc.disc_normal / 10000f));
                pay.text = CoinFormatter.MoneyMinus(discNum);
                long winAmount = (long) (int.Parse(curBet) * multiple * itemMoney);
                // The payout text adds the win to the discounted cost. With a factor of 2, the win
                // is 12 * 100 * 2 = 2400 and the text shows 3480.
                payOut.text = CoinFormatter.MoneyMinus(winAmount + discNum);
            }
        }
        else
        {
            payBtn.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
            pay.text = string.Empty;
            payOut.text = string.Empty;
        }
    }

    public void ApplyBetDigit(int num)
    {
        OnStakeDigit(num);
    }

    private void InitItem5(oneRoom rooms)
    {
        objItem[5].GetComponent<Game16Item3>().ShowRoom(rooms);
        // The label shows disc_normal / 100 as a percent, so 1500 reads "Disc 15%".
        objTT.transform.Find("ImageNmaeTT/TextSubtotal").GetComponent<Text>().text =
            "TENGAH TEPI(Disc " + rooms.disc.disc_normal / 100 + "%)";
    }

    private void InitItem4(oneRoom rooms)
    {
        objItem[4].GetComponent<Game16Item2>().ShowRoom(rooms);
        objDasar.transform.Find("ImageNmaeDasar/TextSubtotal").GetComponent<Text>().text =
            "Dasar(Disc " + rooms.disc.disc_normal / 100 + "%)";
    }

    /// <summary>
    /// Copies the room's odds into a list and gives it to items 6-8 with slot indices 0-2, then
    /// sets the group label.
    /// </summary>
    private void InitItem3(oneRoom rooms)
    {
            List<roomOdds> odds = new List<roomOdds>();
            for (int j = 0; j < rooms.odds.Length; j++)
            {
                odds.Add(rooms.odds[j]);
            }

            for (int i = 6; i < 9; i++)
            {
                objItem[i].GetComponent<Game16Item4>().ApplyItemOdds(odds, i - 6);
            }

        objSH.transform.Find("ImageNmaeSH/TextSubtotal").GetComponent<Text>().text =
            "SILANG HOMO(Disc " + rooms.disc.disc_normal / 100 + "%)";
    }

    private void InitItem1(oneRoom rooms)
    {
            List<roomOdds> odds = new List<roomOdds>();
            for (int j = 0; j < rooms.odds.Length; j++)
            {
                odds.Add(rooms.odds[j]);
            }

            // Items 0-3 get the odds with their own index as the slot; items 9-11 below use slots
            // 0-2.
            for (int i = 0; i < 4; i++)
            {
                objItem[i].GetComponent<Game16Item1>().ApplyOddsForItem(odds, i);
            }

        obj50.transform.Find("ImageNmae50/TextSubtotal").GetComponent<Text>().text =
            "50-50(Disc " + rooms.disc.disc_normal / 100 + "%)";
    }


    private void InitItem5_1(oneRoom rooms)
    {
            List<roomOdds> odds = new List<roomOdds>();
            for (int j = 0; j < rooms.odds.Length; j++)
            {
                odds.Add(rooms.odds[j]);
            }

            for (int i = 9; i < 12; i++)
            {
                objItem[i].GetComponent<Game16Item5>().ApplyItemOdds(odds, i - 9);
            }

        objKK.transform.Find("ImageNmaeKK/TextSubtotal").GetComponent<Text>().text =
            "KEMBANG KEMPIS(Disc " + rooms.disc.disc_normal / 100 + "%)";
    }

    /// <summary>
    /// Shows the group for roomType and adds its fixed heights to both totals. Calling it twice for
    /// one type counts that height twice until HideAllGroups resets the totals.
    /// </summary>
    public void ApplyRoomHeight(int roomType)
    {
        switch (roomType)
        {
            case 10:
                obj50.SetActive(true);
                contenHeightHor += 382;
                contenHeightVer += 826;
                break;
            case 9:
                objDasar.SetActive(true);
                contenHeightHor += 147;
                contenHeightVer += 272;
                break;
            case 8:
                objTT.SetActive(true);
                contenHeightHor += 143;
                contenHeightVer += 248;
                break;
            case 11:
                objSH.SetActive(true);
                contenHeightHor += 302;
                contenHeightVer += 563;
                break;
            case 12:
                objKK.SetActive(true);
                contenHeightHor += 277;
                contenHeightVer += 421;
                break;
        }
    }

    public void ApplyRoomHeightLayout(int roomType)
    {
        ApplyRoomHeight(roomType);
    }

    /// <summary>
    /// Run this before a new series of ApplyRoomHeight calls. It hides every group and sets both
    /// height totals to zero.
    /// </summary>
    public void HideAllGroups()
    {
        obj50.SetActive(false);
        objDasar.SetActive(false);
        objTT.SetActive(false);
        objSH.SetActive(false);
        objKK.SetActive(false);
        contenHeightHor = 0;
        contenHeightVer = 0;
    }

    public void HideGroupsAndReset()
    {
        HideAllGroups();
    }
}
