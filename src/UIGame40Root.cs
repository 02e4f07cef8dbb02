using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Root of the lottery (game "40") scene: the country's lobby (UILotteryGamePage) and the number
/// games entered from it. Each game is a GameIDManager page; the root hands the page the room
/// data, routes the shared keypad (UIGame40Keys) to it, runs the lucky-number spin, and takes the
/// server's replies (channel 9, GameCommand): the bet reply, the country list and the return to
/// the game hall.
/// The screen has a landscape and a portrait layout (PlayerPrefs "Screen" 1 is landscape), each
/// with its game panel, click mask and keypad at the paths the pages use: "RootH/Game",
/// "RootH/Game/ImageMask", "RootH/Game/KeyS" and "RootV/GamePage", ...
/// Game ids (WriteAllCoinData.GetBetTypeLabel): 1 4D/3D/2D, 2 SPECIAL, 3 COLOK JITU ... 13
/// KOMBINASI, 14 QUICK BET. The bets of games 1 and 2 go to room speace4D (1 normal, 2 special),
/// those of the others to the room of their own id; quick bet spans rooms 8 to 12.
/// </summary>
public class UIGame40Root : MonoBehaviour
{
    /// <summary>
    /// What the keypad's digits type: the number of the focused row, or its stake.
    /// </summary>
    public enum ButtonMode
    {
        num,
        bet,
    }

    private const string GamePanelH = "RootH/Game";
    private const string GamePanelV = "RootV/GamePage";
    private const string MaskPath = "/ImageMask";
    private const string KeysPath = "/KeyS";

    private static UIGame40Root instance;

    public static UIGame40Root GetInstance()
    {
        return instance;
    }

    #region pages and parts
    /// <summary>
    /// The game pages of the landscape layout by game id (index 0 unused; 1 and 2 may be the same
    /// 4D/3D/2D page).
    /// </summary>
    [SerializeField]
    private GameIDManager[] gamePagesH;
    [SerializeField]
    private GameIDManager[] gamePagesV;
    /// <summary>
    /// The pages of the 4D room (games 1 and 2) by currentItem: 0 the rows, 2 the 2D combinations,
    /// 3 the 4D/3D/2D combination generator. Empty: the game page alone.
    /// </summary>
    [SerializeField]
    private GameIDManager[] subPagesH;
    [SerializeField]
    private GameIDManager[] subPagesV;
    /// <summary>
    /// Picks the 4D room's page (currentItem).
    /// </summary>
    [SerializeField]
    private Dropdown[] subPageDropdowns;
    [SerializeField]
    private Button[] returnButtons;

    /// <summary>
    /// Covers the keypad while the lucky number spins (CalendarAni hides it at the end).
    /// </summary>
    public GameObject imageMask;
    /// <summary>
    /// Digit sprites 0 to 9 of the flip animation.
    /// </summary>
    public Sprite[] betNums;
    /// <summary>
    /// Shio animals, in the order of their bet types from 501.
    /// </summary>
    public Sprite[] animalSprite;
    /// <summary>
    /// The generators' confirm buttons (landscape, portrait).
    /// </summary>
    public Button ButtonConbet;
    public Button ButtonConbetS;
    /// <summary>
    /// The generators' "back to the generator" buttons (landscape, portrait).
    /// </summary>
    public Button btnReturnScend;
    public Button btnReturnScendS;
    #endregion

    #region state the pages read
    [HideInInspector]
    public ButtonMode btnData = ButtonMode.num;
    [HideInInspector]
    public int curCountryId;
    [HideInInspector]
    public int curGameId;
    /// <summary>
    /// Room of the 4D games: 1 normal, 2 special (bet types + 20).
    /// </summary>
    [HideInInspector]
    public int speace4D = 1;
    /// <summary>
    /// Most stake digits the keypad takes, from the room's maxBet / multiple.
    /// </summary>
    [HideInInspector]
    public int betCount = 4;
    /// <summary>
    /// The 4D room's page shown (see subPagesH); the keypad has no lucky pick on 2 and 3.
    /// </summary>
    [HideInInspector]
    public int currentItem;
    [HideInInspector]
    public string sendText = string.Empty;
    #endregion

    private int logicSeq;
    private bool inRoom;
    private bool spinning;
    private string periode = string.Empty;
    private string drawDate = string.Empty;
    private readonly List<LotteryProto.oneRoom> rooms = new List<LotteryProto.oneRoom>();
    private LotteryProto.oneCountry[] countryList = new LotteryProto.oneCountry[0];
    private LotteryProto.oneVeido[] videoList = new LotteryProto.oneVeido[0];
    /// <summary>
    /// The bets of the last accepted request (the slip) and the stake typed for the first of them.
    /// </summary>
    private LotteryProto.oneBet[] lastBets = new LotteryProto.oneBet[0];
    private long lastStake;
    private UILotteryGamePage lobbyPage;
    private LastAmountManager lastAmountRoller;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GameEventType.GameStatusChange, OnGameMessage);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GameEventType.EVENT_RECONNECT, OnRoomReenter);
        sendText = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_SENDBETTITLE_);
        speace4D = PlayerPrefs.GetInt("Special4D") == 2 ? 2 : 1;
        lobbyPage = GetComponentInChildren<UILotteryGamePage>(true);
        lastAmountRoller = GetComponentInChildren<LastAmountManager>(true);
        foreach (Button b in returnButtons)
        {
            b.onClick.AddListener(LeaveRoom);
        }
        foreach (Dropdown d in subPageDropdowns)
        {
            d.onValueChanged.AddListener(ShowSubPage);
        }
        foreach (GameSlipItem slip in GetComponentsInChildren<GameSlipItem>(true))
        {
            slip.SubscribeClicked(OnSlipCleared);
        }
        if (imageMask != null)
        {
            imageMask.SetActive(false);
        }
        CloseSlip();
        LoadRoomStatus();
        SetPanelsActive(false);
    }

    void OnDestroy()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GameEventType.GameStatusChange, OnGameMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GameEventType.EVENT_RECONNECT, OnRoomReenter);
        }
        if (instance == this)
        {
            instance = null;
        }
    }

    public int GetLogicSeq()
    {
        return logicSeq;
    }

    public LotteryProto.oneVeido[] GetVideoList()
    {
        return videoList;
    }

    #region layout
    private bool IsHorizontal
    {
        get { return PlayerPrefs.GetInt("Screen") == 1; }
    }

    private string GamePanelPath
    {
        get { return IsHorizontal ? GamePanelH : GamePanelV; }
    }

    private UIGame40Keys Keys
    {
        get
        {
            Transform keys = transform.Find(GamePanelPath + KeysPath);
            return keys != null ? keys.GetComponent<UIGame40Keys>() : null;
        }
    }

    private void SetClickMask(bool show)
    {
        Transform mask = transform.Find(GamePanelPath + MaskPath);
        if (mask != null)
        {
            mask.gameObject.SetActive(show);
        }
    }

    private void SetPanelsActive(bool show)
    {
        bool h = IsHorizontal;
        Transform panelH = transform.Find(GamePanelH);
        Transform panelV = transform.Find(GamePanelV);
        if (panelH != null)
        {
            panelH.gameObject.SetActive(show && h);
        }
        if (panelV != null)
        {
            panelV.gameObject.SetActive(show && !h);
        }
    }

    private GameIDManager CurrentPage
    {
        get
        {
            if (!inRoom)
            {
                return null;
            }
            GameIDManager[] sub = IsHorizontal ? subPagesH : subPagesV;
            if (curGameId <= 2 && currentItem >= 0 && currentItem < sub.Length && sub[currentItem] != null)
            {
                return sub[currentItem];
            }
            GameIDManager[] pages = IsHorizontal ? gamePagesH : gamePagesV;
            return curGameId > 0 && curGameId < pages.Length ? pages[curGameId] : null;
        }
    }

    private IEnumerable<GameIDManager> AllPages()
    {
        foreach (GameIDManager[] list in new[] { gamePagesH, gamePagesV, subPagesH, subPagesV })
        {
            foreach (GameIDManager page in list)
            {
                if (page != null)
                {
                    yield return page;
                }
            }
        }
    }

    /// <summary>
    /// Shows the layout PlayerPrefs "Screen" now asks for (the lobby's setting button flips it).
    /// </summary>
    public void ResetScreen()
    {
        if (inRoom)
        {
            ShowGamePage();
        }
    }
    #endregion

    #region rooms
    /// <summary>
    /// Enters game gameId of the current country (the lobby's game buttons).
    /// </summary>
    public void EnterRoom(int gameId)
    {
        curGameId = gameId;
        if (gameId == 1 || gameId == 2)
        {
            speace4D = gameId;
        }
        currentItem = 0;
        btnData = ButtonMode.num;
        inRoom = true;
        EndSpin();
        CloseSlip();
        ShowGamePage();
    }

    /// <summary>
    /// Back from the game to the country's lobby; the typed rows are cleared.
    /// </summary>
    public void LeaveRoom()
    {
        GameIDManager page = CurrentPage;
        if (page != null)
        {
            page.OnHistoryLoaded();
        }
        EndSpin();
        SetClickMask(false);
        CloseSlip();
        inRoom = false;
        curGameId = 0;
        foreach (GameIDManager p in AllPages())
        {
            p.gameObject.SetActive(false);
        }
        SetPanelsActive(false);
        if (lobbyPage != null)
        {
            lobbyPage.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows page item of the 4D room (the page dropdown).
    /// </summary>
    public void ShowSubPage(int item)
    {
        if (!inRoom || curGameId > 2 || item == currentItem)
        {
            return;
        }
        GameIDManager old = CurrentPage;
        if (old != null)
        {
            old.OnBetStart();
        }
        currentItem = item;
        btnData = ButtonMode.num;
        EndSpin();
        ShowGamePage();
    }

    private void ShowGamePage()
    {
        // Every page goes off before its panel comes on, so only the page shown is enabled (and
        // quick bet gets its group heights before it is).
        foreach (GameIDManager p in AllPages())
        {
            p.gameObject.SetActive(false);
        }
        SetPanelsActive(true);
        GameIDManager page = CurrentPage;
        SetClickMask(false);
        UIGame40Keys keys = Keys;
        if (keys != null)
        {
            keys.SetPayPanelVisible(curGameId == 14);
        }
        if (page == null)
        {
            return;
        }
        Game16QuickBet quickBet = page as Game16QuickBet;
        if (quickBet != null)
        {
            quickBet.HideAllGroups();
            foreach (LotteryProto.oneRoom room in rooms)
            {
                if (IsQuickBetRoom(room.roomType))
                {
                    quickBet.ApplyRoomHeight(room.roomType);
                }
            }
        }
        page.gameObject.SetActive(true);
        page.SetRoomTypeValue(RoomTypeOf(curGameId));
        page.ShowRoomInfo(curCountryId, periode, drawDate);
        SendRoomData(page);
    }

    private static bool IsQuickBetRoom(int roomType)
    {
        return roomType >= 8 && roomType <= 12;
    }

    private int RoomTypeOf(int gameId)
    {
        return gameId <= 2 ? speace4D : gameId;
    }

    private LotteryProto.oneRoom FindRoom(int roomType)
    {
        foreach (LotteryProto.oneRoom room in rooms)
        {
            if (room.roomType == roomType)
            {
                return room;
            }
        }
        return null;
    }

    /// <summary>
    /// Hands the page its room (quick bet: each of rooms 8 to 12) and sets the stake length.
    /// </summary>
    private void SendRoomData(GameIDManager page)
    {
        if (curGameId == 14)
        {
            int digits = 0;
            foreach (LotteryProto.oneRoom room in rooms)
            {
                if (IsQuickBetRoom(room.roomType))
                {
                    digits = Mathf.Max(digits, StakeDigits(room));
                    page.OnRoomUpdated(room);
                }
            }
            betCount = digits > 0 ? digits : 4;
            return;
        }
        LotteryProto.oneRoom own = FindRoom(RoomTypeOf(curGameId));
        if (own != null)
        {
            betCount = StakeDigits(own);
            page.OnRoomUpdated(own);
        }
    }

    /// <summary>
    /// Digits of the largest stake the room takes (maxBet is in chips, the stake in multiples).
    /// </summary>
    private static int StakeDigits(LotteryProto.oneRoom room)
    {
        long maxStake = room.maxBet / (room.multiple > 0 ? room.multiple : 1);
        return Mathf.Max(1, maxStake.ToString().Length);
    }

    /// <summary>
    /// Odds of one bet type in one room; an entry of odds 0 when the room has none.
    /// </summary>
    public LotteryProto.roomOdds GetOdd(int betType, int roomType)
    {
        LotteryProto.oneRoom room = FindRoom(roomType);
        if (room != null && room.odds != null)
        {
            foreach (LotteryProto.roomOdds odds in room.odds)
            {
                if (odds.betType == betType)
                {
                    return odds;
                }
            }
        }
        return new LotteryProto.roomOdds { betType = betType };
    }

    /// <summary>
    /// Reads the lottery's state from the room entered (LobbyManager's room enter reply).
    /// </summary>
    private void LoadRoomStatus()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (body == null || body.roomInfo == null || string.IsNullOrEmpty(body.roomInfo.fixRoomPrivate))
        {
            return;
        }
        LotteryProto.SC_SUBS_GAME_STATUS status = JsonUtility.FromJson<LotteryProto.SC_SUBS_GAME_STATUS>(body.roomInfo.fixRoomPrivate);
        if (status == null)
        {
            return;
        }
        logicSeq = status.logicSeq;
        curCountryId = status.countryType;
        periode = status.gameUniqueId ?? string.Empty;
        drawDate = status.dateStr ?? string.Empty;
        rooms.Clear();
        if (status.roomLists != null)
        {
            rooms.AddRange(status.roomLists);
        }
        if (status.countryList != null)
        {
            countryList = status.countryList;
        }
        ApplyLobbyButtons();
    }

    /// <summary>
    /// One lobby button per room of the current country that has a game page: the 4D room on
    /// button 1 (named speace4D, the listed 4D room: 1 normal, 2 special), room r on button r.
    /// </summary>
    private void ApplyLobbyButtons()
    {
        if (lobbyPage == null)
        {
            return;
        }
        GameIDManager[] pages = IsHorizontal ? gamePagesH : gamePagesV;
        foreach (LotteryProto.oneCountry country in countryList)
        {
            if (country.countryType != curCountryId || country.roomTypeList == null)
            {
                continue;
            }
            foreach (int roomType in country.roomTypeList)
            {
                if (roomType < 0 || roomType >= pages.Length || pages[roomType] == null)
                {
                    continue;
                }
                if (roomType <= 2)
                {
                    speace4D = roomType;
                }
                lobbyPage.ApplyGameButtonState(roomType - 1, roomType, false);
            }
        }
    }
    #endregion

    #region keypad and rows
    /// <summary>
    /// A keypad digit (-1: delete): the focused row's number or stake, as btnData says.
    /// </summary>
    public void OnKeypadDigit(int number)
    {
        GameIDManager page = CurrentPage;
        if (page == null || spinning)
        {
            return;
        }
        if (btnData == ButtonMode.num)
        {
            page.OnNumberDigit(number);
        }
        else
        {
            page.OnStakeDigit(number);
        }
    }

    /// <summary>
    /// Lucky pick: spins the focused digit to a random number (OnSpinFinished types it); pressed
    /// during a spin it stops the spin at its target.
    /// </summary>
    public void CallLuckCoin()
    {
        GameIDManager page = CurrentPage;
        if (page == null)
        {
            return;
        }
        if (spinning)
        {
            page.OnTimerStart();
            EndSpin();
            return;
        }
        if (btnData != ButtonMode.num)
        {
            return;
        }
        spinning = true;
        if (imageMask != null)
        {
            imageMask.SetActive(true);
        }
        page.OnRankUpdated(Random.Range(0, 10));
    }

    /// <summary>
    /// The flip animation reached its target: the page finishes it, which reports the digit.
    /// </summary>
    public void OnSpinArrived()
    {
        GameIDManager page = CurrentPage;
        if (page != null && spinning)
        {
            page.OnTimerStart();
        }
        EndSpin();
    }

    /// <summary>
    /// The flip animation ended on number: it is typed into the focused digit.
    /// </summary>
    public void OnSpinFinished(int number)
    {
        if (!spinning)
        {
            return;
        }
        EndSpin();
        GameIDManager page = CurrentPage;
        if (page != null)
        {
            page.OnNumberDigit(number);
        }
    }

    private void EndSpin()
    {
        spinning = false;
        if (imageMask != null)
        {
            imageMask.SetActive(false);
        }
    }

    /// <summary>
    /// Confirm: the page checks its rows and asks before sending.
    /// </summary>
    public void RequestBet()
    {
        GameIDManager page = CurrentPage;
        if (page != null)
        {
            page.OnBetEnd();
        }
    }

    /// <summary>
    /// A row field took focus: the click mask around the keypad is shown, so a click beside it
    /// cancels the entry (the page's mask listener).
    /// </summary>
    public void AddBetToAccount()
    {
        SetClickMask(true);
    }

    /// <summary>
    /// Greys the keypad's extra buttons as the focused field allows: the last amount only for a
    /// stake once a bet went through, the slip once there is one.
    /// </summary>
    public void RefreshItemStatus()
    {
        UIGame40Keys keys = Keys;
        if (keys == null)
        {
            return;
        }
        keys.SetLastAmountInteractable(lastStake > 0);
        keys.SetAddSlipEnabled(lastBets.Length > 0);
    }

    /// <summary>
    /// Row itemId of the page took focus; the page releases the row focused before.
    /// </summary>
    public void SetCurItemData(int itemId)
    {
        GameIDManager page = CurrentPage;
        if (page != null)
        {
            page.OnRowFocused(itemId);
        }
    }

    /// <summary>
    /// The entry was cancelled or the focus dropped: the click mask goes, and with it the last
    /// amount button.
    /// </summary>
    public void ResetRoomTotalFakeData()
    {
        SetClickMask(false);
        UIGame40Keys keys = Keys;
        if (keys != null)
        {
            keys.SetLastAmountInteractable(false);
        }
    }

    /// <summary>
    /// Whether the focused row's number makes a valid pattern; the page keeps its list of invalid
    /// rows.
    /// </summary>
    public void GetOmpsSendMsg(bool valid)
    {
        GameIDManager page = CurrentPage;
        if (page != null)
        {
            page.OnLoadingChanged(valid);
        }
    }

    public void ShowTips(string text)
    {
        GameObject tipsObj = PageManager.OpenPage(PageManager.TipsPagePath(), false);
        if (tipsObj != null)
        {
            UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
            if (tipsPage != null)
            {
                tipsPage.ShowTips(text, GameManager.TipsSeconds);
            }
        }
    }
    #endregion

    #region last amount and bet slip
    /// <summary>
    /// Last amount: the stake of the last accepted bet is rolled into the focused stake field.
    /// </summary>
    public void SetLastBet()
    {
        if (CurrentPage == null || btnData != ButtonMode.bet || lastStake <= 0)
        {
            return;
        }
        // The roller has four digits; a longer stake is typed at once.
        if (lastAmountRoller == null || lastStake > 9999)
        {
            TypeStake(lastStake);
            return;
        }
        lastAmountRoller.gameObject.SetActive(true);
        lastAmountRoller.SetAmount(lastStake.ToString().Length, 0, (int)lastStake);
    }

    public void OnFinishJackPot()
    {
        OnFinishJackPot((int)lastStake);
    }

    /// <summary>
    /// The last-amount roll ended (or was cut short) on target: it becomes the stake.
    /// </summary>
    public void OnFinishJackPot(int target)
    {
        if (lastAmountRoller != null)
        {
            lastAmountRoller.gameObject.SetActive(false);
        }
        TypeStake(target);
    }

    /// <summary>
    /// Replaces the focused stake with amount, through the page's stake keys.
    /// </summary>
    private void TypeStake(long amount)
    {
        GameIDManager page = CurrentPage;
        if (page == null || btnData != ButtonMode.bet)
        {
            return;
        }
        for (int i = 0; i < betCount; i++)
        {
            page.OnStakeDigit(-1);
        }
        foreach (char c in amount.ToString())
        {
            page.OnStakeDigit(c - '0');
        }
    }

    /// <summary>
    /// Shows the slip: the bets of the last accepted request, one GameSlipItem each.
    /// </summary>
    public void SetBetSlip()
    {
        GameSlipItem[] slips = GetComponentsInChildren<GameSlipItem>(true);
        for (int i = 0; i < slips.Length; i++)
        {
            if (i < lastBets.Length)
            {
                slips[i].SetItemIdAndTint(i);
                slips[i].ShowBetByType(lastBets[i], lastBets[i].roomType);
            }
            else
            {
                slips[i].gameObject.SetActive(false);
            }
        }
    }

    private void OnSlipCleared(int itemId)
    {
        GameSlipItem[] slips = GetComponentsInChildren<GameSlipItem>(true);
        if (itemId >= 0 && itemId < slips.Length)
        {
            slips[itemId].gameObject.SetActive(false);
        }
    }

    private void CloseSlip()
    {
        foreach (GameSlipItem slip in GetComponentsInChildren<GameSlipItem>(true))
        {
            slip.gameObject.SetActive(false);
        }
        if (lastAmountRoller != null)
        {
            lastAmountRoller.gameObject.SetActive(false);
        }
    }
    #endregion

    #region server messages
    private void OnGameMessage(int eventId, object param)
    {
        GameCommand command = param as GameCommand;
        if (command == null)
        {
            return;
        }
        switch (command.eventtype)
        {
            case 1:
                OnSendBetResult(command.sendBet);
                break;
            case 11:
                OnCountryList(command.mList);
                break;
            case 12:
                OnBackLobby(command.backLobby);
                break;
        }
    }

    /// <summary>
    /// The room was entered again (reconnect): its state is read again and handed to the page.
    /// </summary>
    private void OnRoomReenter(int eventId, object param)
    {
        LoadRoomStatus();
        GameIDManager page = CurrentPage;
        if (page != null)
        {
            SendRoomData(page);
        }
    }

    /// <summary>
    /// Reply to the bets sent (sub 1): accepted bets clear the rows and are shown in the bet page
    /// ("LotterySendBet") with the server's word; a refusal shows its reason.
    /// </summary>
    private void OnSendBetResult(LotteryProto.SC_SUBS_SEND_BET result)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (result == null)
        {
            return;
        }
        logicSeq = result.logicSeq;
        ClientProto.AccountBaseInfo me = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        if (me != null && !string.IsNullOrEmpty(result.playerid) && result.playerid != me.id)
        {
            return;
        }
        if (!result.isOk)
        {
            GameManager.ShowErrorTips(result.error, GameManager.MessageBoxKind.enType_Box, null);
            return;
        }
        LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(result.totalJetton);
        lastBets = result.betLists ?? new LotteryProto.oneBet[0];
        lastStake = lastBets.Length > 0 ? StakeOf(lastBets[0]) : 0;
        GameIDManager page = CurrentPage;
        if (page != null)
        {
            page.OnHistoryLoaded();
        }
        ResetRoomTotalFakeData();
        RefreshItemStatus();
        GameObject detailsObj = PageManager.OpenPage(PageManager.LotterySendBetPrefab, PlayerPrefKeys.LotteryName);
        if (detailsObj != null)
        {
            UILotteryDetailsPage details = detailsObj.GetComponent<UILotteryDetailsPage>();
            if (details != null)
            {
                details.OnHandlerShowBets(lastBets, result.statusWord);
            }
        }
    }

    /// <summary>
    /// The stake typed for a bet: its chips over the room's multiple.
    /// </summary>
    private long StakeOf(LotteryProto.oneBet bet)
    {
        LotteryProto.oneRoom room = FindRoom(bet.roomType);
        int multiple = room != null && room.multiple > 0 ? room.multiple : 1;
        return bet.betJetton / multiple;
    }

    /// <summary>
    /// The countries and their rooms and videos (sub 11).
    /// </summary>
    private void OnCountryList(LotteryProto.SC_SUBS_QUERY_COUNTRYLIST list)
    {
        if (list == null)
        {
            return;
        }
        if (!list.result && !string.IsNullOrEmpty(list.reason))
        {
            GameManager.ShowErrorTips(list.reason, GameManager.MessageBoxKind.enType_Box, null);
        }
        if (list.countryList != null)
        {
            countryList = list.countryList;
        }
        if (list.vidioShow != null)
        {
            videoList = list.vidioShow;
        }
        ApplyLobbyButtons();
    }

    /// <summary>
    /// Leaving the lottery (sub 12): back to the game hall with the chips left.
    /// </summary>
    private void OnBackLobby(LotteryProto.SC_SUBS_ROOM_BACKLOBBY back)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (back == null)
        {
            return;
        }
        ClientProto.AccountBaseInfo me = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        if (me != null && !string.IsNullOrEmpty(back.levelPlayerId) && back.levelPlayerId != me.id)
        {
            return;
        }
        if (!back.result)
        {
            ShowTips(back.reason);
            return;
        }
        LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(back.jetton);
        if (StateManager.GetLastStateName() == "CStateGame")
        {
            StateManager.SwitchState("CStateHome", false);
        }
        if (!string.IsNullOrEmpty(back.reason) && back.reason != "0")
        {
            GameManager.ShowErrorTips(back.reason, GameManager.MessageBoxKind.enType_Box, null);
        }
    }
    #endregion
}
