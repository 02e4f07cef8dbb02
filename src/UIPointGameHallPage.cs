/*
 * Drives a lobby page that lists game rooms. It asks LobbyManager for a room list, builds one
 * record per room from the reply's comma-and-range encoded fields, filters the records by a typed
 * room-number suffix and sorts them, then shows them through a fixed pool of row items that are
 * recycled as the table scrolls. Replies arrive as GlobalEventNotify events: 1 carries the room
 * list and 17 carries player counts and the jackpot. Both are registered in Start and removed in
 * OnDestroy or when the home button is pressed. mRoomList holds the full parsed list and
 * mRoomListCache the filtered, sorted view that rows draw from; every sort or search rebuilds the
 * cache and then calls UpdateVisibleItems, which also runs each frame. Sort header clicks are
 * mirrored to the sibling page through SendMessage, and screen orientation is held to landscape
 * while the page exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// Rows come only from the inspector-assigned mItemCache pool; the page never instantiates rows, so
/// at most mItemCache.Length rooms are drawn at once, and never more than the 14-row window used by
/// UpdateVisibleItems.
/// </summary>
public class UIPointGameHallPage : MonoBehaviour
{
    /// <summary>
    /// Sort codes come in pairs: each odd value sorts a key ascending and the next even value sorts
    /// the same key descending. Both 0 and 1 leave rooms in the order the server listed them and
    /// show the ID arrow pointing up.
    /// </summary>
    public const int TYPE_SORT_NORMAL = 0;
    public const int TYPE_SORT_ID_UP = 1;
    public const int TYPE_SORT_ID_DOWN = 2;
    public const int TYPE_SORT_JETTON_UP = 3;
    public const int TYPE_SORT_JETTON_DOWN = 4;
    public const int TYPE_SORT_PLAYER_UP = 5;
    public const int TYPE_SORT_PLAYER_DOWN = 6;

    /// <summary>
    /// Event ids for GlobalEventNotify: 1 delivers a RoomListData, 17 a RoomPlayerCountEvent, and
    /// 18 is sent with a null payload after the coin amount is stored.
    /// </summary>
    const int EVENT_ROOM_LIST = 1;
    const int EVENT_ROOM_PLAYER_COUNT = 17;
    const int EVENT_UPDATE_GAME_OPTION_COIN = 18;

    [SerializeField]
    Button mHomeButton;
    [SerializeField]
    Button mQuickStartButton;
    [SerializeField]
    Button mCashierButton;

    [SerializeField]
    Button mRoomIDSortButton;
    [SerializeField]
    Button mRoomChipsSortButton;
    [SerializeField]
    Button mRoomHumanCountSortButton;

    [SerializeField]
    Image mRoomIDSortArrow;
    [SerializeField]
    Image mRoomChipsSortArrow;
    [SerializeField]
    Image mRoomHumanSortArrow;



    [SerializeField]
    Button[] mRoomTapArray;



    [SerializeField]
    GameObject mTableItemObj;
    [SerializeField]
    GameObject mTableRootObj;
    [SerializeField]
    ScrollRect mTableScroll;
    [SerializeField]
    Scrollbar mTableScrollBar;

    [SerializeField]
    Text mJackpotNameText;
    [SerializeField]
    Text mJackpotVlaueText;

    /// <summary>
    /// -1 means no search filter; any other value is matched as a suffix of room ids in
    /// HandleSortByType.
    /// </summary>
    int mNowSearchRoomNumber = -1;
    [SerializeField]
    InputField mSearchInputField;

    GameObject mEscapeMessageBox;


    /// <summary>
    /// GetTypeSortValue reads this to decide whether a header click flips direction or starts a new
    /// column ascending.
    /// </summary>
    int mNowSortType = TYPE_SORT_NORMAL;
    /// <summary>
    /// Holds the tab index plus 2. It is passed to QueryRoomList and cast to RoomType for the
    /// periodic player-count query, which Update skips while the value is negative.
    /// </summary>
    private int mNowRoomType = 2;
    /// <summary>
    /// Null until a room-list reply arrives and set back to null on a tab switch; while null, sort
    /// clicks and search input do nothing to the table.
    /// </summary>
    List<LocKey> mRoomList;
    /// <summary>
    /// Rows index into this list, and a row's position in it sets the row's vertical offset in the
    /// table.
    /// </summary>
    List<LocKey> mRoomListCache = new List<LocKey>();
    [SerializeField]
    public UIPointGameHallPageItem[] mItemCache;


    /// <summary>
    /// The active sort header uses opaque white; the other headers use light gray at about half
    /// alpha.
    /// </summary>
    Color mOrderButtonNormalColor = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
    Color mOrderButtonGrayColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 128f / 255f);




    /// <summary>
    /// Time.time after which Update sends the next player-count and jackpot query; it is pushed 10
    /// seconds ahead each time one is sent.
    /// </summary>
    float mNextQueryJeackPotTime;

    /// <summary>
    /// Forces landscape-left at once. Start then switches to auto-rotation restricted to the two
    /// landscape orientations, so the page opens in landscape but can flip between left and right.
    /// </summary>
    void Awake()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;
    }

    void Start()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;

        // Removing each handler before adding it keeps a repeated registration from subscribing
        // the same handler twice.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(EVENT_ROOM_LIST, HandleRoomInfoEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EVENT_ROOM_LIST, HandleRoomInfoEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(EVENT_ROOM_PLAYER_COUNT, HandleClickCountEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EVENT_ROOM_PLAYER_COUNT, HandleClickCountEvent);

        // The cashier shows when the login allows it, as on the game tables' cashier buttons.
        if (LMMonoSingleton<LoginManager>.GetInstance().CanShowCashier())
            mCashierButton.gameObject.SetActive(true);
        else
            mCashierButton.gameObject.SetActive(false);

        // HasCashier can only turn the button on, so the button shows when either CanShowCashier
        // or HasCashier passes.
        if (LMMonoSingleton<LoginManager>.GetInstance().HasCashier())
            mCashierButton.gameObject.SetActive(true);



        Debug.LogError("start");
        mRoomIDSortArrow.gameObject.SetActive(false);
        mRoomChipsSortArrow.gameObject.SetActive(false);
        mRoomHumanSortArrow.gameObject.SetActive(false);

        mSearchInputField.onValueChanged.AddListener(HandleSearchInputEvent);

        // The first jackpot and player-count query goes out 10 seconds after start rather than
        // immediately.
        mNextQueryJeackPotTime = Time.time + 10f;

        mGameID = "5";
        // Index -10 highlights tab 0, because HandleTapSelectChange treats negatives as 0, but it
        // sets mNowRoomType to -8 and queries that room type. The timed query in Update therefore
        // stays off until a tab is tapped.
        HandleTapChangeEvent("5", -10);
    }

    /// <summary>
    /// Each change to the search text re-filters and re-sorts the loaded list locally; nothing is
    /// sent to the server.
    /// </summary>
    void HandleSearchInputEvent(string strInput)
    {
        QueryRoomListEvent();
    }

    /// <summary>
    /// Maps a header's ascending code to the code to apply next. For ID (1) it returns 2 when the
    /// current sort is 1 or the default 0, and 1 otherwise, so repeated clicks alternate 2, 1, 2.
    /// Chips (3) and players (5) return their descending code (4 or 6) only when that same column
    /// is already ascending; from any other state they return the ascending code. Example: current
    /// 4, chips click gives 3; current 5, chips click gives 3.
    /// </summary>
    int GetTypeSortValue(int type)
    {
        if (type == 1)
        {
            if (mNowSortType == type || mNowSortType == 0)
            {
                return 2;
            }
        }
        else if (type == 3)
        {
            if (mNowSortType == type)
            {
                return 4;
            }
        }
        else if (type == 5)
        {
            if (mNowSortType == type)
            {
                return 6;
            }
        }

        return type;
    }

    /// <summary>
    /// Listeners added here are removed in OnDisable, so a disable and enable cycle does not stack
    /// handlers. Tab clicks go through EventTriggerListener instead of Button.onClick.
    /// </summary>
    void OnEnable()
    {
        //add button listener
        mHomeButton.onClick.AddListener(HandleSelectAndEscape);
        mQuickStartButton.onClick.AddListener(HandleQuickStartEvent);
        mCashierButton.onClick.AddListener(HandleBankPageOpenEvent);

        mRoomIDSortButton.onClick.AddListener(HandleIDSortEventAndOL);
        mRoomChipsSortButton.onClick.AddListener(HandleChipsSortEventAndOL);
        mRoomHumanCountSortButton.onClick.AddListener(HandleHumanCountSortEventAndOL);

        for (int i = 0; i < mRoomTapArray.Length; i++)
        {
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick += HandleRoomTapEvent;
        }
    }

    /// <summary>
    /// The tab GameObject's name must be its numeric index, because int.Parse throws on any other
    /// name. The room type sent is index + 2, so tab 0 asks for type 2.
    /// </summary>
    private void HandleRoomTapEvent(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.Button);

        int index = int.Parse(go.name);

        HandleTapSelectChange(index);

        mNowSortType = TYPE_SORT_NORMAL;                            //切換分類時重置排序
        mRoomList = null;                                           //切換分類時重置房間資料

        mNowRoomType = index + 2;
        // The reply arrives later as event 1 and is handled in HandleRoomInfoEvent, which rebuilds
        // mRoomList.
        LMMonoSingleton<LobbyManager>.GetInstance().QueryRoomList(mGameID, index + 2);

    }

    void OnDisable()
    {
        //remove button listener
        mHomeButton.onClick.RemoveListener(HandleSelectAndEscape);
        mQuickStartButton.onClick.RemoveListener(HandleQuickStartEvent);
        mCashierButton.onClick.RemoveListener(HandleBankPageOpenEvent);

        mRoomIDSortButton.onClick.RemoveListener(HandleIDSortEventAndOL);
        mRoomChipsSortButton.onClick.RemoveListener(HandleChipsSortEventAndOL);
        mRoomHumanCountSortButton.onClick.RemoveListener(HandleHumanCountSortEventAndOL);

        for (int i = 0; i < mRoomTapArray.Length; i++)
        {
            EventTriggerListener.Get(mRoomTapArray[i].gameObject).onClick -= HandleRoomTapEvent;
        }
    }

    void Update()
    {
        //每10秒更新jackpot
        if (gameObject.name.EndsWith("v") == false && Time.time > mNextQueryJeackPotTime && mNowRoomType >= 0)
        {
            mNextQueryJeackPotTime = Time.time + 10f;
            LMMonoSingleton<LobbyManager>.GetInstance().SendQueryRoomPlayerCount(mGameID, (RoomType)mNowRoomType);
        }
        // Runs every frame regardless of the query timer, so rows are recycled as the table
        // scrolls.
        UpdateVisibleItems();
    }

    /// <summary>
    /// Listeners are removed only when the notifier already exists, checked through
    /// GetInstanceWithoutCreate instead of GetInstance.
    /// </summary>
    void OnDestroy()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EVENT_ROOM_LIST, HandleRoomInfoEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EVENT_ROOM_PLAYER_COUNT, HandleClickCountEvent);
        }


        mHomeButton = null;
        mQuickStartButton = null;
        mCashierButton = null;

        mRoomIDSortButton = null;
        mRoomChipsSortButton = null;
        mRoomHumanCountSortButton = null;

        mRoomTapArray = null;

        mTableItemObj = null;
        mTableRootObj = null;

        mJackpotNameText = null;
        mJackpotVlaueText = null;

        mSearchInputField = null;

        // Allows all four orientations again, undoing the landscape restriction set in Awake and
        // Start.
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = true;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = true;
    }

    string mGameID;
    /// <summary>
    /// Public entry for showing a given game. It resets the arrows and the query timer as Start
    /// does, then queries the room list with index -10, giving room type -8 as in Start. It
    /// requests quick-seat data only when LobbyManager.QuickSeatInfo is null.
    /// </summary>
    public void EnterGame(string gameid)
    {

        mRoomIDSortArrow.gameObject.SetActive(false);
        mRoomChipsSortArrow.gameObject.SetActive(false);
        mRoomHumanSortArrow.gameObject.SetActive(false);

        mSearchInputField.onValueChanged.AddListener(HandleSearchInputEvent);

        mNextQueryJeackPotTime = Time.time + 10f;

        mGameID = gameid;
        HandleTapChangeEvent(gameid, -10);

        if (LMMonoSingleton<LobbyManager>.GetInstance().QuickSeatInfo == null)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendQuickSeat(gameid);
        }
    }

    /// <summary>
    /// Handles the reply to the timed query. The jackpot is capped at 999,999,999 before
    /// formatting, so 1,234,567,890 displays as 999,999,999. Per-room counts are then merged into
    /// mRoomList and active rows redraw their count text. The cache is not re-sorted here, so row
    /// order keeps the last sort even when counts change.
    /// </summary>
    void HandleClickCountEvent(int col, object param)
    {
        RoomPlayerCountEvent evt = (RoomPlayerCountEvent)param;
        ClientProto.SC_CMD_QUERY_ROOM_PLAYER_COUNT obj = evt.SC_CMD_QUERY_ROOM_PLAYER_COUNT;

        long longJackpotValue = obj.body.jackpotCoin;
        if (longJackpotValue > 999999999)
            longJackpotValue = 999999999;

        string strJackpotValue = CoinFormatter.MoneyMinus(longJackpotValue);
        string strDispName = obj.body.jackpotName;

        mJackpotNameText.text = strDispName;
        mJackpotVlaueText.text = strJackpotValue;

        UpdateRoomPlayerCount(obj.body.roomList);
        UpdateItemMemberCount();
    }

    /// <summary>
    /// Walks every child of the table root and asks only the active rows to redraw their member
    /// count from their room record.
    /// </summary>
    void UpdateItemMemberCount()
    {
        UIPointGameHallPageItem item;
        for (int i = 0; i < mTableRootObj.transform.childCount; i++)
        {
            item = mTableRootObj.transform.GetChild(i).GetComponent<UIPointGameHallPageItem>();
            if (item.gameObject.activeSelf)
            {
                item.UpdateMemberCountText();
            }
        }
    }

    private void HandleBankPageOpenEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.Button);

        Debug.Log("现金兑换");

        // Builds other than the live app id, and Windows players, use the store bank page,
        // choosing the vertical variant when IsBankRequireRule is set. The live build on other
        // platforms uses the Gartaro bank page.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject bankPageObj = PageManager.OpenPage(PageManager.StorePageAltPath(), false);
            if (bankPageObj != null)
            {
                if (LoginManager.IsBankRequireRule == true)
                {
                    UIBankPageForVertical bankPage = bankPageObj.GetComponent<UIBankPageForVertical>();
                    if (bankPage != null)
                    {
                        bankPage.OpenBankPage(false, true, string.Empty, false);
                    }
                }
                else
                {
                    UIBankPage bankPage = bankPageObj.GetComponent<UIBankPage>();
                    if (bankPage != null)
                    {
                        bankPage.OpenBankPage(false, true, string.Empty);
                    }
                }
            }
        }
        else
        {
            GameObject bankPageObj = PageManager.OpenPage(PageManager.BankPageGartaroAltPath(), false);
            if (bankPageObj != null)
            {
                UIBankGartaroPage bankPage = bankPageObj.GetComponent<UIBankGartaroPage>();
                if (bankPage != null)
                {
                    bankPage.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Sorts this page, then sends the same-named message to the sibling at index 1 - index under
    /// the same parent, so sibling 0 drives sibling 1 and the reverse. SendMessage locates the
    /// method by its name string, including private methods, so renaming HandleIDSortEvent breaks
    /// the mirror. Exceptions such as a missing parent or sibling are caught and logged. The
    /// sibling applies the toggle to its own mNowSortType.
    /// </summary>
    private void HandleIDSortEventAndOL()
    {
        HandleIDSortEvent();
        try
        {
            int index = transform.GetSiblingIndex();
            transform.parent.GetChild(1 - index).SendMessage("HandleIDSortEvent");
        }
        catch (Exception e)
        {
            Debug.Log(PlayerPrefKeys.ColorizeText(11, "send message to another script is error " + e.Message));
        }
    }
    /// <summary>
    /// Same mirroring as the ID header, for the chips sort.
    /// </summary>
    private void HandleChipsSortEventAndOL()
    {
        HandleChipsSortEvent();
        try
        {
            int index = transform.GetSiblingIndex();
            transform.parent.GetChild(1 - index).SendMessage("HandleChipsSortEvent");
        }
        catch (Exception e)
        {
            Debug.Log(PlayerPrefKeys.ColorizeText(11, "send message to another script is error " + e.Message));
        }
    }
    /// <summary>
    /// Same mirroring as the ID header, for the player-count sort.
    /// </summary>
    private void HandleHumanCountSortEventAndOL()
    {
        HandleHumanCountSortEvent();
        try
        {
            int index = transform.GetSiblingIndex();
            transform.parent.GetChild(1 - index).SendMessage("HandleHumanCountSortEvent");
        }
        catch (Exception e)
        {
            Debug.Log(PlayerPrefKeys.ColorizeText(11, "send message to another script is error " + e.Message));
        }
    }

    /// <summary>
    /// When no list is loaded, HandleSortByType is not called and mNowSortType stays as it was, so
    /// the ascending and descending toggle does not advance.
    /// </summary>
    private void HandleIDSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.Button);
        int sortType = GetTypeSortValue(1);
        if (null != mRoomList)
        {
            HandleSortByType(sortType);
        }
        Debug.Log("ID排序");
    }
    /// <summary>
    /// Chip sorting orders rooms by SmallBlind; see GetTypeSortValue for the toggle between 3 and
    /// 4.
    /// </summary>
    private void HandleChipsSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.Button);
        int sortType = GetTypeSortValue(3);
        if (null != mRoomList)
        {
            HandleSortByType(sortType);
        }
        Debug.Log("砝码排序");
    }
    /// <summary>
    /// Player sorting orders rooms by PlayerCount; see GetTypeSortValue for the toggle between 5
    /// and 6.
    /// </summary>
    private void HandleHumanCountSortEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.Button);
        int sortType = GetTypeSortValue(5);
        if (null != mRoomList)
        {
            HandleSortByType(sortType);
        }
        Debug.Log("人数排序");
    }
    /// <summary>
    /// Both ColorBlocks start as copies of the ID button's colors, so all three headers share its
    /// other transition colors and differ only in normalColor. Only the active column's arrow is
    /// shown: codes 0, 1, 3 and 5 leave it at rotation 0, and descending codes flip it 180 degrees
    /// about X.
    /// </summary>
    void HandleOtherControlButtonControl()
    {
        ColorBlock cb_normal = new ColorBlock();
        cb_normal = mRoomIDSortButton.colors;
        cb_normal.normalColor = mOrderButtonNormalColor;
        ColorBlock cb_gray = new ColorBlock();
        cb_gray = mRoomIDSortButton.colors;
        cb_gray.normalColor = mOrderButtonGrayColor;

        if (mNowSortType == TYPE_SORT_NORMAL || mNowSortType == TYPE_SORT_ID_UP)
        {
            mRoomIDSortButton.colors = cb_normal;
            mRoomChipsSortButton.colors = cb_gray;
            mRoomHumanCountSortButton.colors = cb_gray;

            mRoomIDSortArrow.gameObject.SetActive(true);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(false);

            mRoomIDSortArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        }
        else if (mNowSortType == TYPE_SORT_ID_DOWN)
        {
            mRoomIDSortButton.colors = cb_normal;
            mRoomChipsSortButton.colors = cb_gray;
            mRoomHumanCountSortButton.colors = cb_gray;

            mRoomIDSortArrow.gameObject.SetActive(true);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(false);

            mRoomIDSortArrow.transform.localRotation = Quaternion.Euler(180f, 0f, 0f);
        }
        else if (mNowSortType == TYPE_SORT_JETTON_UP)
        {
            mRoomIDSortButton.colors = cb_gray;
            mRoomChipsSortButton.colors = cb_normal;
            mRoomHumanCountSortButton.colors = cb_gray;

            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(true);
            mRoomHumanSortArrow.gameObject.SetActive(false);

            mRoomChipsSortArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

        }
        else if (mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            mRoomIDSortButton.colors = cb_gray;
            mRoomChipsSortButton.colors = cb_normal;
            mRoomHumanCountSortButton.colors = cb_gray;

            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(true);
            mRoomHumanSortArrow.gameObject.SetActive(false);

            mRoomChipsSortArrow.transform.localRotation = Quaternion.Euler(180f, 0f, 0f);
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_UP)
        {
            mRoomIDSortButton.colors = cb_gray;
            mRoomChipsSortButton.colors = cb_gray;
            mRoomHumanCountSortButton.colors = cb_normal;

            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(true);

            mRoomHumanSortArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

        }
        else if (mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            mRoomIDSortButton.colors = cb_gray;
            mRoomChipsSortButton.colors = cb_gray;
            mRoomHumanCountSortButton.colors = cb_normal;

            mRoomIDSortArrow.gameObject.SetActive(false);
            mRoomChipsSortArrow.gameObject.SetActive(false);
            mRoomHumanSortArrow.gameObject.SetActive(true);

            mRoomHumanSortArrow.transform.localRotation = Quaternion.Euler(180f, 0f, 0f);

        }


    }

    /// <summary>
    /// Opens the quick-seat popup for the current mGameID. If the page or its UIQuickSeatPage
    /// component is missing, nothing further happens.
    /// </summary>
    private void HandleQuickStartEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.Button);

        Debug.Log("快速开始");

        GameObject QuickMessageBox = PageManager.OpenPage(PageManager.QuickSeatPagePrefab, false);
        if (QuickMessageBox != null)
        {
            UIQuickSeatPage QuickMessagePage = QuickMessageBox.GetComponent<UIQuickSeatPage>();
            if (QuickMessagePage != null)
            {
                QuickMessagePage.OpenQuickSeatPage(mGameID);
            }
        }
    }

    /// <summary>
    /// Turns the search box text into mNowSearchRoomNumber. Empty, non-numeric or negative text
    /// gives -1, meaning no filter: "abc" gives -1, "-3" gives -1 and "07" gives 7. The list is
    /// then re-sorted with the current code. The whole method is skipped while no list is loaded.
    /// </summary>
    private void QueryRoomListEvent()
    {
        if (mRoomList != null)
        {
            string strInput = mSearchInputField.text;
            int roomNumber = -1;
            if (strInput == null || strInput == string.Empty)
            {
                roomNumber = -1;
            }
            else
            {
                if (!int.TryParse(strInput, out roomNumber))
                {
                    roomNumber = -1;
                }
            }
            if (roomNumber < 0)
            {
                roomNumber = -1;
            }
            mNowSearchRoomNumber = roomNumber;
            HandleSortByType(mNowSortType);
        }
    }

    /// <summary>
    /// Each Update_ helper finds the first record whose roomId matches by linear scan and changes
    /// it; ids missing from mRoomList are ignored, so the list must be built first. This one stores
    /// the minimum and maximum coin pair of a minMax group.
    /// </summary>
    void Update_JackpotValue(string roomid, long coin, long maxCoin)
    {
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomid)
            {
                mRoomList[i].minCoin = coin;
                mRoomList[i].MaxCoin = maxCoin;
                return;
            }
        }
    }

    /// <summary>
    /// Sets the fast-room flag on the room; nothing here clears it, but mRoomSetting rebuilds every
    /// record from scratch.
    /// </summary>
    void Update_RoomIsFast(string roomid)
    {
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomid)
            {
                mRoomList[i].IsFastRoom = true;
                return;
            }
        }
    }

    /// <summary>
    /// type is the index of the maxMemberRoomId group the room was listed in.
    /// </summary>
    void Update_MaxMemberType(string roomid, int type)
    {
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomid)
            {
                mRoomList[i].MaxMemberTier = type;
                return;
            }
        }
    }

    /// <summary>
    /// The only helper that checks for a null list. It is also reached from player-count events,
    /// which can arrive while mRoomList is null after a tab switch.
    /// </summary>
    void Update_HumanCount(string roomid, int count)
    {
        if (mRoomList != null)
        {
            for (int i = 0; i < mRoomList.Count; i++)
            {
                if (mRoomList[i].roomId == roomid)
                {
                    mRoomList[i].PlayerCount = count;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// SmallBlind stored here is the key used by the chip sorts.
    /// </summary>
    void Update_BlindValue(string roomid, int smallBlind, int bigBlind)
    {
        for (int i = 0; i < mRoomList.Count; i++)
        {
            if (mRoomList[i].roomId == roomid)
            {
                mRoomList[i].SmallBlind = smallBlind;
                mRoomList[i].BigBlind = bigBlind;
                return;
            }
        }
    }

    /// <summary>
    /// Rejects only indices greater than the tab count. Negative indices pass: the highlight goes
    /// to tab 0 while the room type is still index + 2.
    /// </summary>
    private void HandleTapChangeEvent(string gameid, int index)
    {

        if (index > mRoomTapArray.Length)
        {
            return;
        }
        HandleTapSelectChange(index);
        mNowRoomType = index + 2;
        LMMonoSingleton<LobbyManager>.GetInstance().QueryRoomList(gameid, index + 2);
    }

    /// <summary>
    /// First resets every tab to the unselected look, with its "Image" child hidden and its "Text"
    /// black. Then it marks the chosen tab with the image shown and white text. Negative indices
    /// select tab 0.
    /// </summary>
    void HandleTapSelectChange(int index)
    {
        GameObject tapObj;
        for (int i = 0; i < mRoomTapArray.Length; i++)
        {
            tapObj = mRoomTapArray[i].transform.Find("Image").gameObject;
            if (tapObj != null)
            {
                tapObj.SetActive(false);
            }
            Transform txtTransform = mRoomTapArray[i].transform.Find("Text");
            if (null != txtTransform)
            {
                Text txt = txtTransform.GetComponent<Text>();
                if (txt != null)
                {
                    txt.color = Color.black;
                }
            }
        }
        tapObj = mRoomTapArray[index < 0 ? 0 : index].transform.Find("Image").gameObject;
        if (tapObj != null)
        {
            tapObj.SetActive(true);
        }
        GameObject txtGo = mRoomTapArray[index < 0 ? 0 : index].transform.Find("Text").gameObject;
        if (txtGo != null)
        {
            Text txt = txtGo.GetComponent<Text>();
            if (txt != null)
            {
                txt.color = Color.white;

            }
        }
    }

    /// <summary>
    /// count is a comma list of player counts for consecutive room ids starting at startRoomId.
    /// Example: startRoomId "101" and count "3,,5" give room 101 a count of 3, room 102 a count of
    /// 0 and room 103 a count of 5. Empty entries become 0, and non-numeric entries make int.Parse
    /// throw.
    /// </summary>
    void UpdateRoomPlayerCount(ClientProto.RoomPlayerCount varPlayerCount)
    {
        if (varPlayerCount == null || varPlayerCount.count == null) return;
        string[] counts = varPlayerCount.count.Split(',');
        int start = int.Parse(varPlayerCount.startRoomId);
        for (int i = int.Parse(varPlayerCount.startRoomId); i < int.Parse(varPlayerCount.startRoomId) + counts.Length; i++)
        {
            if (counts[i - start] == null || counts[i - start] == string.Empty)
            {
                Update_HumanCount(i.ToString(), 0);
            }
            else
            {
                Update_HumanCount(i.ToString(), int.Parse(counts[i - start]));
            }
        }
    }

    /// <summary>
    /// Shows a 14-row window over mRoomListCache that starts two rows above the scroll offset. Both
    /// values are truncated to int before dividing. Example: anchoredPosition.y 530 and row height
    /// 100 give 530 / 100 - 2 = 3, so cache indexes 3 through 16 are eligible.
    /// </summary>
    public void UpdateVisibleItems()
    {
        int startIndex = 0;
        float rowHeight = mItemCache[0].gameObject.GetComponent<RectTransform>().sizeDelta.y;
        startIndex = (int)mTableRootObj.GetComponent<RectTransform>().anchoredPosition.y / (int)rowHeight - 2;
        int endIndex = startIndex + 14;
        // First pass hides every item whose room falls outside the window, freeing it for reuse.
        for (int i = 0; i < mItemCache.Length; i++)
        {
            if (mRoomListCache.IndexOf(mItemCache[i].mFixRoomInfo) < startIndex || mRoomListCache.IndexOf(mItemCache[i].mFixRoomInfo) >= endIndex)
            {
                mItemCache[i].gameObject.SetActive(false);
            }
        }
        UIPointGameHallPageItem item = null;
        LocKey fixRoom = null;
        // For each index in the window, an active item already showing that room is kept; the
        // match is by reference because LocKey does not override Equals. Otherwise the first
        // inactive item is renamed to the room id, placed at -(i * rowHeight) and given the room.
        // When the pool has no free item, that row stays blank.
        for (int i = startIndex >= 0 ? startIndex : 0; i < mRoomListCache.Count && i < endIndex; i++)
        {
            fixRoom = mRoomListCache[i];
            bool hasChildInThisFixRoom = false;
            for (int j = 0; j < mItemCache.Length; j++)
            {
                if (mItemCache[j].gameObject.activeSelf == true && mItemCache[j].mFixRoomInfo.Equals(fixRoom))
                {
                    hasChildInThisFixRoom = true;
                }
            }
            if (!hasChildInThisFixRoom)
            {
                item = null;
                for (int j = 0; j < mItemCache.Length; j++)
                {
                    if (mItemCache[j].gameObject.activeSelf == false)
                    {
                        item = mItemCache[j];
                        break;
                    }
                }
                if (item != null)
                {
                    item.gameObject.name = fixRoom.roomId;
                    item.gameObject.SetActive(true);
                    Vector2 v = Vector2.zero;
                    v.y = -(i * rowHeight);
                    item.GetComponent<RectTransform>().anchoredPosition = v;
                    item.SetRoomData(mGameID, fixRoom);
                }
            }
        }
    }

    /// <summary>
    /// Handles the room-list reply: it shows an optional notice, rebuilds the list, then restyles
    /// and sorts the table.
    /// </summary>
    private void HandleRoomInfoEvent(int id, object param)
    {
        RoomListData evt = (RoomListData)param;
        ClientProto.SC_CMD_QUERY_ROOMLIST objRoomList = evt.packet;

        // A willShowMessage that parses as a number is treated as a LocKeys value and localized;
        // any other text is shown as is. An empty result shows no box, and the OK callback closes
        // the box.
        if (objRoomList.body.willShowMessage != null && objRoomList.body.willShowMessage.Length > 0)
        {
            int willshow = 0;
            string showMsg = string.Empty;
            if (Int32.TryParse(objRoomList.body.willShowMessage, out willshow))
            {
                showMsg = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)willshow);
            }
            else
            {
                showMsg = objRoomList.body.willShowMessage;
            }
            if (showMsg != null && showMsg != string.Empty)
            {
                GameObject NoBetMessageBox = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
                if (NoBetMessageBox != null)
                {
                    UIMessageBoxPage NoBetMessagePage = NoBetMessageBox.GetComponent<UIMessageBoxPage>();
                    if (NoBetMessagePage != null)
                    {
                        NoBetMessagePage.SetMessageBox(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE), showMsg, HandleLuckyOpen);
                    }
                }
            }
        }

        // mGameID is taken from the packet before mRoomSetting compares it with that same packet's
        // gameid, so the rebuild runs for whatever game the reply names.
        mGameID = evt.packet.body.gameid;
        mRoomSetting(objRoomList);

        if (mRoomList != null)
        {
            // roomType - 2 converts the reply's room type back to a tab index, reversing the index
            // + 2 used when querying.
            HandleTapSelectChange(objRoomList.body.roomType - 2);
            // A newly received list is always shown sorted by player count, most players first,
            // whatever sort the user picked earlier.
            HandleSortByType(TYPE_SORT_PLAYER_DOWN);

            bool isHaveJackpot = objRoomList.body.haveJackpot;
            long jackpotValue = objRoomList.body.jackpotCoin;
            string strDispName = objRoomList.body.jackpotName;
            if (isHaveJackpot)
            {
                mJackpotNameText.text = strDispName;
                mJackpotVlaueText.text = CoinFormatter.MoneyMinus(jackpotValue);
            }
            else
            {
                // Text shown when the reply reports no jackpot.
                mJackpotNameText.text = "Jack Captain";
                mJackpotVlaueText.text = "888,888,888";
            }


            // Resets the horizontal scroll; the vertical reset happens inside HandleSortByType.
            mTableScroll.horizontalNormalizedPosition = 0f;

            // Stores the balance from the reply, then event 18 lets other listeners refresh their
            // coin display.
            LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(objRoomList.body.allCoin);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(EVENT_UPDATE_GAME_OPTION_COIN, null);
        }
        else
        {
            Debug.LogError("ClientProto.SC_CMD_QUERY_ROOMLIST is null !!!!");
        }
    }

    /// <summary>
    /// Closes the notice popup by the same path key it was opened with.
    /// </summary>
    void HandleLuckyOpen(MessageBoxResult msgboxdata)
    {
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
    }

    //依照房間分類設定房間資料
    void mRoomSetting(ClientProto.SC_CMD_QUERY_ROOMLIST varSC_CMD_QUERY_ROOMLIST)
    {
        // Each room field is a comma list whose entries are either single ids or inclusive ranges
        // "a-b", and empty entries are skipped. Example: "101-103,110" expands to 101, 102, 103
        // and 110. The list is rebuilt from roomId first; fast flags, member tiers, player counts,
        // coin ranges and blinds are then applied onto matching ids in that order. When the game
        // id differs, nothing changes and mRoomList keeps its previous value.
        if (mGameID == varSC_CMD_QUERY_ROOMLIST.body.gameid)
        {

            ClientProto.RoomList varRoomList = varSC_CMD_QUERY_ROOMLIST.body.roomList;
            string[] roomIdLists = varRoomList.roomId.Split(',');
            mRoomList = new List<LocKey>();
            for (int i = 0; i < roomIdLists.Length; i++)
            {
                if (roomIdLists[i] == null || roomIdLists[i] == string.Empty)
                {
                    continue;
                }
                if (roomIdLists[i].IndexOf("-") >= 0)
                {
                    // Both range ends go through Int32.Parse, which throws on non-numeric text. A
                    // range whose end is below its start adds no rooms.
                    string[] myRoomId = roomIdLists[i].Split('-');
                    for (int j = Int32.Parse(myRoomId[0]); j <= Int32.Parse(myRoomId[1]); j++)
                    {
                        LocKey info = new LocKey();
                        info.roomId = j.ToString();
                        mRoomList.Add(info);
                    }
                }
                else
                {
                    LocKey info = new LocKey();
                    info.roomId = roomIdLists[i].ToString();
                    mRoomList.Add(info);
                }
            }
            // fastRoom uses the same single-or-range encoding; each listed id only sets IsFastRoom
            // on an existing record.
            roomIdLists = varRoomList.fastRoom.Split(',');
            for (int i = 0; i < roomIdLists.Length; i++)
            {
                if (roomIdLists[i] == null || roomIdLists[i] == string.Empty)
                {
                    continue;
                }
                if (roomIdLists[i].IndexOf("-") >= 0)
                {
                    string[] myRoomId = roomIdLists[i].Split('-');
                    for (int j = Int32.Parse(myRoomId[0]); j <= Int32.Parse(myRoomId[1]); j++)
                        Update_RoomIsFast(j.ToString());
                }
                else
                    Update_RoomIsFast(roomIdLists[i]);
            }

            // The index i of each maxMemberRoomId group becomes the MaxMemberTier of every room
            // listed in it.
            for (int i = 0; i < varRoomList.maxMemberRoomId.Length; i++)
            {
                roomIdLists = varRoomList.maxMemberRoomId[i].Split(',');
                for (int j = 0; j < roomIdLists.Length; j++)
                {
                    if (roomIdLists[j] == null || roomIdLists[j] == string.Empty)
                    {
                        continue;
                    }
                    if (roomIdLists[j].IndexOf("-") >= 0)
                    {
                        string[] myRoomId = roomIdLists[j].Split('-');
                        for (int a = Int32.Parse(myRoomId[0]); a <= Int32.Parse(myRoomId[1]); a++)
                            Update_MaxMemberType(a.ToString(), i);
                    }
                    else
                        Update_MaxMemberType(roomIdLists[j], i);
                }
            }

            UpdateRoomPlayerCount(varSC_CMD_QUERY_ROOMLIST.body.playerCount);

            // Each minMax group gives one min and max coin pair to every room in its room list.
            for (int i = 0; i < varSC_CMD_QUERY_ROOMLIST.body.roomList.minMax.Length; i++)
            {
                roomIdLists = varSC_CMD_QUERY_ROOMLIST.body.roomList.minMax[i].room.Split(',');
                for (int j = 0; j < roomIdLists.Length; j++)
                {
                    if (roomIdLists[j] == null || roomIdLists[j] == string.Empty)
                    {
                        continue;
                    }
                    if (roomIdLists[j].IndexOf("-") >= 0)
                    {
                        string[] myRoomId = roomIdLists[j].Split('-');
                        for (int a = Int32.Parse(myRoomId[0]); a <= Int32.Parse(myRoomId[1]); a++)
                            Update_JackpotValue(a.ToString(), varSC_CMD_QUERY_ROOMLIST.body.roomList.minMax[i].min, varSC_CMD_QUERY_ROOMLIST.body.roomList.minMax[i].max);
                    }
                    else
                        Update_JackpotValue(roomIdLists[j], varSC_CMD_QUERY_ROOMLIST.body.roomList.minMax[i].min, varSC_CMD_QUERY_ROOMLIST.body.roomList.minMax[i].max);
                }
            }

            // Each blind group gives one small and big blind pair to every room in its room list.
            for (int i = 0; i < varSC_CMD_QUERY_ROOMLIST.body.roomList.blind.Length; i++)
            {
                roomIdLists = varSC_CMD_QUERY_ROOMLIST.body.roomList.blind[i].room.Split(',');
                for (int j = 0; j < roomIdLists.Length; j++)
                {
                    if (roomIdLists[j] == null || roomIdLists[j] == string.Empty)
                    {
                        continue;
                    }
                    if (roomIdLists[j].IndexOf("-") >= 0)
                    {
                        string[] myRoomId = roomIdLists[j].Split('-');
                        for (int a = Int32.Parse(myRoomId[0]); a <= Int32.Parse(myRoomId[1]); a++)
                            Update_BlindValue(a.ToString(), varSC_CMD_QUERY_ROOMLIST.body.roomList.blind[i].small, varSC_CMD_QUERY_ROOMLIST.body.roomList.blind[i].big);
                    }
                    else
                        Update_BlindValue(roomIdLists[j], varSC_CMD_QUERY_ROOMLIST.body.roomList.blind[i].small, varSC_CMD_QUERY_ROOMLIST.body.roomList.blind[i].big);
                }
            }

        }
    }

    //依照鎖定的分類、度量衡排序房間
    void HandleSortByType(int type)
    {
        // Every sort, search and new list passes through here. Headers are restyled even when no
        // list is loaded. The cache keeps only rooms whose id ends with the search number's
        // digits: search 5 keeps "5", "15" and "105", and typing "05" parses to 5, so it matches
        // the same set.
        mNowSortType = type;
        HandleOtherControlButtonControl();

        mRoomListCache.Clear();

        if (mRoomList != null)
        {
            for (int i = 0; i < mRoomList.Count; i++)
            {
                bool isAddThisRoom = false;
                if (mNowSearchRoomNumber == -1)
                {
                    isAddThisRoom = true;
                }
                else
                {
                    if (mRoomList[i].roomId.EndsWith(mNowSearchRoomNumber.ToString()))
                    {
                        isAddThisRoom = true;
                    }
                }
                if (isAddThisRoom)
                {
                    mRoomListCache.Add(mRoomList[i]);
                }
            }
            HandleSortTypeEvent();
            // Content height is room count times row height, for example 23 rooms at 100 give
            // 2300, and the scroll position returns to the top.
            Vector2 size = mTableRootObj.GetComponent<RectTransform>().sizeDelta;
            size.y = mRoomListCache.Count * mItemCache[0].GetComponent<RectTransform>().sizeDelta.y;
            mTableRootObj.GetComponent<RectTransform>().sizeDelta = size;
            mTableRootObj.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            // All rows are hidden before rebuilding because each row's position comes from its
            // cache index, which the sort just changed.
            for (int i = 0; i < mItemCache.Length; i++)
            {
                mItemCache[i].gameObject.SetActive(false);
            }
            UpdateVisibleItems();
        }
        else
        {
            Debug.Log("roomList is null");
        }
    }

    /// <summary>
    /// Sorts mRoomListCache in place for the current code. Codes 0 and 1 apply no sort, so rooms
    /// keep mRoomList's order. Chip codes compare SmallBlind and player codes compare PlayerCount,
    /// and ties in either direction fall back to ascending room id. Every comparator parses ids
    /// with int.Parse, so a non-numeric id throws.
    /// </summary>
    void HandleSortTypeEvent()
    {
        if (mNowSortType == TYPE_SORT_ID_DOWN)
        {
            mRoomListCache.Sort(delegate (LocKey a, LocKey b)
            {
                return int.Parse(b.roomId) - int.Parse(a.roomId);
            });
        }
        else if (mNowSortType == TYPE_SORT_JETTON_UP)
        {
            mRoomListCache.Sort(delegate (LocKey a, LocKey b)
            {
                if (a.SmallBlind == b.SmallBlind)
                {
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                }
                return a.SmallBlind - b.SmallBlind;
            });
        }
        else if (mNowSortType == TYPE_SORT_JETTON_DOWN)
        {
            mRoomListCache.Sort(delegate (LocKey a, LocKey b)
            {
                if (a.SmallBlind == b.SmallBlind)
                {
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                }
                return b.SmallBlind - a.SmallBlind;
            });
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_UP)
        {
            mRoomListCache.Sort(delegate (LocKey a, LocKey b)
            {
                if (a.PlayerCount == b.PlayerCount)
                {
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                }
                return a.PlayerCount - b.PlayerCount;
            });
        }
        else if (mNowSortType == TYPE_SORT_PLAYER_DOWN)
        {
            mRoomListCache.Sort(delegate (LocKey a, LocKey b)
            {
                if (a.PlayerCount == b.PlayerCount)
                {
                    return int.Parse(a.roomId) - int.Parse(b.roomId);
                }
                return b.PlayerCount - a.PlayerCount;
            });
        }
    }


    /// <summary>
    /// Home button handler: it unregisters both server events so this page stops receiving list and
    /// count updates, then asks the vertical lobby, if one exists, to close its child page.
    /// </summary>
    void HandleSelectAndEscape()
    {
        Debug.Log("返回主界面");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.Button);

        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EVENT_ROOM_LIST, HandleRoomInfoEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EVENT_ROOM_PLAYER_COUNT, HandleClickCountEvent);
        }
        if (UILobbyForVerticalReal.GetInstance() != null) //如果在新大廳
            UILobbyForVerticalReal.GetInstance().CloseLobbyChildPage();
    }

    /// <summary>
    /// Per-room record built in mRoomSetting. The same objects are shared by reference between
    /// mRoomList and mRoomListCache, so changes made through the Update_ helpers show in both.
    /// </summary>
    public class LocKey
    {
        /// <summary>
        /// Numeric text; the sort comparators and the player-count lookup use its integer form.
        /// </summary>
        public string roomId;
        public int RoomTier;
        /// <summary>
        /// Index of the maxMemberRoomId group that listed this room.
        /// </summary>
        public int MaxMemberTier;
        public int PlayerCount;
        public bool IsFastRoom;
        /// <summary>
        /// minCoin and MaxCoin come from the room's minMax group.
        /// </summary>
        public long minCoin;
        public long MaxCoin;
        /// <summary>
        /// SmallBlind is the key for both chip sorts; BigBlind is stored alongside it but is not
        /// used for sorting.
        /// </summary>
        public int SmallBlind;
        public int BigBlind;
    }
}
