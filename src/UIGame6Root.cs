/*
 * Runs a poker table screen. It rebuilds its state from the room-enter data, turns button clicks
 * into JSON game commands sent through PageManager, and applies server game messages to the two
 * card views, the chip panel and the user bar. Server messages arrive through GlobalEventNotify in
 * OnGameMessage. Their logic sequence is first checked against mLogicSeq in IsConnectGame, and on
 * a gap a revert is requested instead of handling the message. Results go either to
 * UIGame6ResultControl, which calls back through delegates wired in EnterRoomScene, or to
 * ShowWinResult, which plays the win stages in a coroutine. Coroutine handles are kept so
 * ClearWaitAni can stop running animations before the next state is drawn.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Game6;

public class UIGame6Root : MonoBehaviour
{
    /// <summary>
    /// Placeholder tokens in the localized scale tip; EnterRoomScene replaces {CASH} with the
    /// coin-to-cash rate and {CHIPS} with "1".
    /// </summary>
    readonly string INFO_CASH = "{CASH}";
    readonly string INFO_CHIPS = "{CHIPS}";

    /// <summary>
    /// 手牌或分享牌
    /// </summary>
    internal enum GameType
    {
        /// <summary>
        /// Selects which card view is on screen: CARD shows mCardPokerRoot and SPROT shows
        /// mSprotPokerRoot, toggled by OnAddCardOrSprotButton.
        /// </summary>
        CARD,
        SPROT,
    }

    /// <summary>
    /// 玩家状态
    /// </summary>
    public enum CommonLocKeys
    {
        /// <summary>
        /// NoPlayer is set only by InitRoomInfoFromServerData when the seat has no player id;
        /// ResetPlayerView and SetDispatCard choose only between Player and Watcher.
        /// </summary>
        NoPlayer,
        Player,
        Watcher,
    }

    #region Unity Inspector Data
    /// <summary>
    /// The six buttons are wired in RegClickListener and unwired and set to null in
    /// RemoveClickListener, so they are not usable after OnDestroy.
    /// </summary>
    [SerializeField]
    private Button mRulerButton;
    [SerializeField]
    private Button mExitButton;
    [SerializeField]
    private Button mSprotButton;
    [SerializeField]
    private Button mWinEffectButton;
    [SerializeField]
    private Button mCashierButton;
    [SerializeField]
    private Button mStopWinButoon;
    [SerializeField]
    private Text mRoomIdText;
    [SerializeField]
    private Text mPlayerNameText;
    [SerializeField]
    private Text mUniqueIdText;
    [SerializeField]
    private Text mTishiText;
    [SerializeField]
    private Text mViewModeText;
    [SerializeField]
    private Animator mExitAni;
    /// <summary>
    /// Two views of the same cards; nearly every card call in this class is made on both mCardPoker
    /// and mSprotPoker so they stay in step whichever one is visible.
    /// </summary>
    [SerializeField]
    private Game6.UIGame6Poker mCardPoker;
    [SerializeField]
    private Game6.UIGame6Poker mSprotPoker;
    [SerializeField]
    private GameObject mCardPokerRoot;
    [SerializeField]
    private GameObject mSprotPokerRoot;
    [SerializeField]
    private Game6.UIGame6Chips mGameChips;
    [SerializeField]
    private Game6.UIGame6UserBar mUserBar;
    [SerializeField]
    private Game6.UIGame6ResultControl mGameResulet;
    /// <summary>
    /// Index tables for GetSportModeSprites; the indices come from UIGame6Config.GetSportModeImage,
    /// and an index outside an array leaves that sprite null.
    /// </summary>
    [SerializeField]
    private Sprite[] mLYMNumAry;
    [SerializeField]
    private Sprite[] mLYMManAry;
    /// <summary>
    /// Swapped onto the second Image of mSprotButton when the card view is toggled.
    /// </summary>
    [SerializeField]
    private Sprite mLYMBtnCardSpt;
    [SerializeField]
    private Sprite mLYMBtnManSpt;
    /// <summary>
    /// Separate source for jackpot-type sounds so UpdateEffectSoundState can pause the background
    /// music while a clip plays.
    /// </summary>
    [SerializeField]
    private AudioSource mEffectAudioSource;
    [SerializeField]
    private AudioClip m4kAudioClip;
    [SerializeField]
    private AudioClip m5kAudioClip;
    [SerializeField]
    private AudioClip mRoyalFlushAudioClip;
    [SerializeField]
    private AudioClip mStrFlushAudioClip;
    [SerializeField]
    private Sprite mWinEffectBGPlaySprite;
    [SerializeField]
    private Sprite mWinEffectBGMuteSprite;
    [SerializeField]
    private Sprite[] mAllCardsSpt;
    #endregion


    #region Vars

    /// <summary>
    /// Set in Awake; GetInstance returns it, so it is null until this component has awoken.
    /// </summary>
    private static UIGame6Root _instance;

    /// <summary>
    /// Cards currently shown; replaced by hole cards, dealt cards or result cards, and read by
    /// ShowResult to re-init both card views.
    /// </summary>
    public int[] CurCard;
    /// <summary>
    /// 玩家全部筹码
    /// </summary>
    private long mAllPacketJetton;
    /// <summary>
    /// 玩家桌上筹码
    /// </summary>
    private long mTotalJetton;
    private int mBlindBet;
    private int mCoinToCash;
    private int mCallInCoin;
    /// <summary>
    /// Last accepted message sequence number; bumped on each bet send and overwritten by
    /// IsConnectGame, which sets it to -1 when it requests a revert.
    /// </summary>
    private int mLogicSeq;
    /// <summary>
    /// 游戏的唯一Id
    /// </summary>
    private int mGameUniqueId;
    /// <summary>
    /// Filled element by element in InitRoomInfoFromServerData and passed to
    /// mGameChips.SetJappyValue by ResetPlayerView.
    /// </summary>
    private int[] mWinGetList;
    /// <summary>
    /// 压分池
    /// </summary>
    private int[] mBetList;
    private int[] mExtraCardList;
    private string mGameId;
    /// <summary>
    /// 房间ID
    /// </summary>
    private string mRoomId;
    /// <summary>
    /// 查看牌局是否开始
    /// </summary>
    private bool IsStart = true;
    /// <summary>
    /// 开关音效
    /// </summary>
    private bool IsPlayBGEffectSound = true;
    /// <summary>
    /// 增加FUL
    /// </summary>
    private int CurFulVal = 1;
    /// <summary>
    /// 玩家状态
    /// </summary>
    public CommonLocKeys mCurGameState = CommonLocKeys.Player;

    /// <summary>
    /// Handles of running coroutines so ClearWaitAni and ClearCoroutines can stop them; each is
    /// null when nothing is running.
    /// </summary>
    private Coroutine WaitAniCor = null;
    private Coroutine ShowCardCor = null;
    private Coroutine ShowCardCor2 = null;
    private Coroutine SelecCardCor = null;
    private Coroutine SelecCardCor2 = null;
    private Coroutine EndWinCor = null;

    /// <summary>
    /// Seconds between steps of the waiting-card animation in waitAni.
    /// </summary>
    private float waitTime = 1f;

    /// <summary>
    /// Gate for OnStopWinButton: set once a result is being counted (ShowWinResult, or ShowResult
    /// with no win), cleared when cards are dealt or the view is reset.
    /// </summary>
    private bool IsCountWin = false;

    /// <summary>
    /// Card counts revealed in turn by waitAni: one through seven cards, then none, then it starts
    /// again.
    /// </summary>
    private int[] tempIndex = new int[] { 1, 2, 3, 4, 5, 6, 7, 0 };

    /// <summary>
    /// 当前玩家信息
    /// </summary>
    private Poker7Proto.ChairStatus CurPlayerInfo;
    /// <summary>
    /// 当前房间类型
    /// </summary>
    private GameType CurGameType;
    #endregion

    #region Accessors
    /// <summary>
    /// Plain getters and setters; the setters that change game identity or sequence are private so
    /// only this class updates them from server data.
    /// </summary>
    public long GetAllPacketJetton()
    {
        return mAllPacketJetton;
    }
    public void SetAllPacketJetton(long a)
    {
        mAllPacketJetton = a;
    }
    public long GetTotalJetton()
    {
        return mTotalJetton;
    }
    public void SetTotalJetton(long a)
    {
        mTotalJetton = a;
    }
    public int GetBlindBet()
    {
        return mBlindBet;
    }
    private void SetBlindBet(int a)
    {
        mBlindBet = a;
    }
    public int GetCoinToCash()
    {
        return mCoinToCash;
    }
    private void SetCoinToCash(int a)
    {
        mCoinToCash = a;
    }
    public int GetCallInCoin()
    {
        return mCallInCoin;
    }
    private void SetCallInCoin(int a)
    {
        mCallInCoin = a;
    }
    public int GetLogicSeq()
    {
        return mLogicSeq;
    }
    private void SetLogicSeq(int a)
    {
        mLogicSeq = a;
    }
    public int GetGameUniqueId()
    {
        return mGameUniqueId;
    }
    private void SetGameUniqueId(int a)
    {
        mGameUniqueId = a;
    }
    /// <summary>
    /// Returns the stored array itself, so callers that write into it change this class's state;
    /// InitRoomInfoFromServerData fills it this way.
    /// </summary>
    public int[] GetWinGetList()
    {
        return mWinGetList;
    }
    private void SetWinGetList(int[] a)
    {
        mWinGetList = a;
    }
    public int[] GetBetList()
    {
        return mBetList;
    }
    private void SetBetList(int[] a)
    {
        mBetList = a;
    }
    public int[] GetExtraCardList()
    {
        return mExtraCardList;
    }
    public string GetGameId()
    {
        return mGameId;
    }
    private void SetGameId(string a)
    {
        mGameId = a;
    }
    public string GetRoomId()
    {
        return mRoomId;
    }
    private void SetRoomId(string a)
    {
        mRoomId = a;
    }
    public Sprite[] GetAllCardSprites()
    {
        return mAllCardsSpt;
    }
    #endregion

    #region Unity lifecircle

    void Awake()
    {
        // Set before EnterRoomScene runs so anything reached from it can already use GetInstance.
        _instance = this;
        // When the device is not held upright, the screen is forced to landscape-left; otherwise
        // auto-rotation is limited to the two landscape directions.
        if (Input.deviceOrientation != DeviceOrientation.Portrait && Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        else
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortraitUpsideDown = false;
        }
        EnterRoomScene();
    }

    public void EnterRoomScene()
    {
        // Effect sounds are re-enabled on each entry, and the rotation limits are applied again
        // whatever Awake chose.
        IsPlayBGEffectSound = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;
        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_BG), true);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_GAME_IN));

        //注册事件
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GameEventType.LET_UPDATE_ROOM_EVENT, new GlobalEventHandler(OnRoomDataUpdated));
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GameEventType.GameStatusChange, new GlobalEventHandler(OnGameMessage));
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GameEventType.EVENT_RECONNECT, new GlobalEventHandler(OnRoomReentered));
        // The click listeners must be registered before InitRoomInfoFromServerData, which may show
        // buttons through the user bar.
        RegClickListener();
        //////////////////结算栏////////////////////////////////////////////////////////////////////////////////////////////
        mGameResulet.mMurniWin = new Game6.UIGame6ResultControl.MurniDelegate(SetResultMurin);
        mGameResulet.mJpWin = new Game6.UIGame6ResultControl.JappyDelegate(ShowJippyPannel);
        mGameResulet.mFullWin = new Game6.UIGame6ResultControl.WinDelegate(SetResultFull);
        mGameResulet.mOnlyWin = new Game6.UIGame6ResultControl.OnlyWDelegate(ShowWinJappyPannel);
        mGameResulet.OnShowCard = new Game6.UIGame6ResultControl.ShowDelegate(ShowServerCards);
        mGameResulet.mShadowWin = new Game6.UIGame6ResultControl.WinDelegate(SetResultShadow);
        //////////////////////////////充值////////////////////////////////////////////////////////////////
        mCashierButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().CanShowCashier());
        if (LMMonoSingleton<LoginManager>.GetInstance().IsChipsMode())
        {
            mCashierButton.gameObject.SetActive(false);
        }
        InitRoomInfoFromServerData();
        // The marquee queue is emptied before the scale tip is shown on table entry.
        LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Clear();
        ShowTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_INFO_SCALE).Replace(INFO_CASH, GetCoinToCash().ToString()).Replace(INFO_CHIPS, "1"));
        // Set to SPROT so that the toggle just below flips it to CARD, which leaves the scene
        // opening with the card view visible.
        CurGameType = GameType.SPROT;
        OnAddCardOrSprotButton();
    }
    #endregion

    #region Unity Update
    void Update()
    {
        #region android手机返回btn
        //android手机返回btn
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnExitButton();
        }
        #endregion

        #region 控制横竖屏切换
        //控制横竖屏切换
        if ((Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor))
        {
            if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
            {
                //竖屏
                LMMonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.VerticalScreen);
            }
            if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
            {
                //横屏
                LMMonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.HorizontalScreen);
            }
        }
        #endregion

        #region 控制音乐声音的开启和关闭
        //控制音乐声音的开启和关闭
        UpdateEffectSoundState();
        #endregion
    }
    #endregion

    public static UIGame6Root GetInstance()
    {
        return _instance;
    }

    private void OnDestroy()
    {
        // The sound and event singletons are used only when GetInstanceWithoutCreate returns one,
        // so teardown does not go through GetInstance for a missing manager.
        if (LMMonoSingleton<SoundManager>.GetInstanceWithoutCreate() != null)
        {
            // Resumed because PlayEffectSound or UpdateEffectSoundState may have left the music
            // paused when the scene closed.
            LMMonoSingleton<SoundManager>.GetInstance().ResumeMusic();
        }
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GameEventType.LET_UPDATE_ROOM_EVENT, new GlobalEventHandler(OnRoomDataUpdated));
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GameEventType.GameStatusChange, new GlobalEventHandler(OnGameMessage));
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(GameEventType.EVENT_RECONNECT, new GlobalEventHandler(OnRoomReentered));
        }
        RemoveClickListener();
        ClearTexts();
        ClearCoroutines();
    }

    /// <summary>
    /// Drops references to the text fields during OnDestroy.
    /// </summary>
    private void ClearTexts()
    {
        mRoomIdText = null;
        mPlayerNameText = null;
        mUniqueIdText = null;
    }

    /// <summary>
    /// Stops every stored coroutine and nulls the handles; unlike ClearWaitAni it also drops
    /// mExitAni and leaves the result control and chip panel alone.
    /// </summary>
    private void ClearCoroutines()
    {
        mExitAni = null;
        if (WaitAniCor != null)
        {
            StopCoroutine(WaitAniCor);
        }
        WaitAniCor = null;
        if (ShowCardCor != null)
        {
            StopCoroutine(ShowCardCor);
        }
        ShowCardCor = null;
        if (ShowCardCor2 != null)
        {
            StopCoroutine(ShowCardCor2);
        }
        ShowCardCor2 = null;
        if (SelecCardCor != null)
        {
            StopCoroutine(SelecCardCor);
        }
        SelecCardCor = null;
        if (SelecCardCor2 != null)
        {
            StopCoroutine(SelecCardCor2);
        }
        SelecCardCor2 = null;
        if (EndWinCor != null)
        {
            StopCoroutine(EndWinCor);
        }
        EndWinCor = null;
    }

    /// <summary>
    /// 显示FUL的筛子游戏界面
    /// </summary>
    private void ShowEditFULPannel()
    {
        // Opens the FUL edit page and seeds it with the current CurFulVal; the page's answer comes
        // back from the server as message 3 and lands in SetFullCount.
        GameObject mEditFULObj = PageManager.OpenPage(Game6.UIGame6Config.S_GAME6_EDITFULPAGE, false);
        if (mEditFULObj != null)
        {
            UIGame6EditFULPage _mEditPage = mEditFULObj.GetComponent<Game6.UIGame6EditFULPage>();
            if (_mEditPage != null)
            {
                _mEditPage.OpenEidtFULPage(CurFulVal);
            }
        }
    }

    public void RequestFulEditor()
    {
        ShowEditFULPannel();
    }

    /// <summary>
    /// 显示充值界面
    /// </summary>
    private void ShowCashierPannel()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CLICK));
        print("cashier button click");
        // Builds with a different identifier, and Windows players, get the store page; among
        // those, LoginManager.IsBankRequireRule chooses the vertical or normal bank component. All
        // other cases open the alternate bank page. Each case passes the room id.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject mBankPageObj = PageManager.OpenPage(PageManager.StorePageAltPath(), false);
            if (mBankPageObj != null)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical _mBankPage = mBankPageObj.GetComponent<UIBankPageForVertical>();
                    if (_mBankPage != null)
                    {
                        _mBankPage.OpenBankPage(true, false, GetRoomId(), false);
                    }
                }
                else
                {
                    UIBankPage _mBankPage = mBankPageObj.GetComponent<UIBankPage>();
                    if (_mBankPage != null)
                    {
                        _mBankPage.OpenBankPage(true, false, GetRoomId());
                    }
                }
            }
        }
        else
        {
            GameObject mBankPageObj = PageManager.OpenPage(PageManager.BankPageGartaroAltPath(), false);
            if (mBankPageObj != null)
            {
                UIBankGartaroPage _mBankPage = mBankPageObj.GetComponent<UIBankGartaroPage>();
                if (_mBankPage != null)
                {
                    _mBankPage.OpenBankPage(true, false, GetRoomId());
                }
            }
        }
    }

    /// <summary>
    /// 发送下注消息
    /// </summary>
    /// <param name="betType"></param>
    /// <returns></returns>
    public bool TrySendBetAmount(int betType)
    {
        // Refuses to send when chips on the table are below the blind. For example, total 40 with
        // blind 50 returns false and nothing is sent or counted.
        if (GetTotalJetton() < GetBlindBet())
        {
            return false;
        }
        print(DateTime.Now.Second + ":" + DateTime.Now.Millisecond + ":-----------------------send bet----------------------------------");
        Poker7Proto.CS_SUBS_SEND_BET request = new Poker7Proto.CS_SUBS_SEND_BET();
        request.betType = betType;
        string body = JsonUtility.ToJson(request);
        // Sent as game message code 4. OnStartBetCalle then hides the bet/fold button and advances
        // the local sequence number.
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 4, body);
        OnStartBetCalle();
        return true;
    }
    /// <summary>
    /// 发送下注消息
    /// </summary>
    /// <param name="betType"></param>
    /// <returns></returns>
    public bool TrySendBetType(int betType)
    {
        // Same request as TrySendBetAmount but without the blind check, so it always returns true.
        Poker7Proto.CS_SUBS_SEND_BET request = new Poker7Proto.CS_SUBS_SEND_BET();
        request.betType = betType;
        string body = JsonUtility.ToJson(request);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 4, body);
        OnStartBetCalle();
        return true;
    }
    /// <summary>
    /// 发送FUL设置
    /// </summary>
    /// <param name="val"></param>
    public void SendFulSet(int val)
    {
        // Requests a new FUL value with game message code 3; the server's reply is applied in
        // SetFullCount rather than here.
        Poker7Proto.CS_SUBS_SET_FULL request = new Poker7Proto.CS_SUBS_SET_FULL();
        request.card = val;
        string body = JsonUtility.ToJson(request);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 3, body);
    }
    /// <summary>
    /// 发送Call In
    /// </summary>
    /// <param name="a"></param>
    public void SendCallIn(int a)
    {
        // Reports the current table chips as nowCoin with the requested count; the server answers
        // with a call-in message that SetCallOut applies.
        Poker7Proto.CS_SUBS_CALL_IN car = new Poker7Proto.CS_SUBS_CALL_IN();
        car.nowCoin = GetTotalJetton();
        car.callCoinCount = a;
        string mBody = JsonUtility.ToJson(car);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 1, mBody);//call in
        MonoBehaviour.print("call in + " + mBody);
    }
    /// <summary>
    /// 发送保存
    /// </summary>
    public void SendSaveAction()
    {
        // Sends an empty bet request with game message code 8; nothing local changes until the
        // server replies.
        print("----------------------------send save-----------------------------");
        Poker7Proto.CS_SUBS_SEND_BET request = new Poker7Proto.CS_SUBS_SEND_BET();
        string body = JsonUtility.ToJson(request);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 8, body);
    }
    /// <summary>
    /// 发送Call Out
    /// </summary>
    /// <param name="a"></param>
    public void SendCallOut(int a)
    {
        // Same payload as SendCallIn, sent with game message code 2 instead of 1.
        Poker7Proto.CS_SUBS_CALL_IN car = new Poker7Proto.CS_SUBS_CALL_IN();
        car.nowCoin = GetTotalJetton();
        car.callCoinCount = a;
        string mBody = JsonUtility.ToJson(car);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 2, mBody);//call out
        MonoBehaviour.print("call out + " + mBody);
    }
    /// <summary>
    /// 请求金钱信息
    /// </summary>
    public void RequestBalanceRefresh()
    {
        // The wait page opened here is closed by SetCashBalance when the code 15 reply arrives.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        Poker7Proto.SC_SUBS_REFRESH_BALANCE mSC = new Poker7Proto.SC_SUBS_REFRESH_BALANCE();
        string mBody = JsonUtility.ToJson(mSC);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 15, mBody);
    }
    /// <summary>
    /// 发送消息后递增序号
    /// </summary>
    private void OnStartBetCalle()
    {
        // Hides the bet/fold button so it can't be pressed again before the server answers, and
        // advances mLogicSeq so IsConnectGame will compare the replies against the new count.
        mUserBar.HideBFButton();
        SetLogicSeq(GetLogicSeq() + 1);
        // Refreshes the socket heartbeat time to now whenever a bet is sent.
        SocketManager.SetHeartBeatTime(Time.realtimeSinceStartup);
    }
    /// <summary>
    /// 发送下注消息
    /// </summary>
    /// <param name="key"></param>
    public void RouteCallChoice(int key)
    {
        // Key 2 ends up as a call-out of 1 and every other key as a call-in of 1; CalleAction
        // decides this from its last argument alone.
        if (key == 2)
        {
            CalleAction(GetCoinToCash(), GetCallInCoin(), GetTotalJetton(), key);
        }
        else
        {
            CalleAction(GetCoinToCash(), GetCallInCoin(), GetAllPacketJetton(), key);
        }
    }

    public int ReadLogicSeq()
    {
        return GetLogicSeq();
    }

    public void ShowSaveButton()
    {
        mUserBar.ShowSaveButton();
    }

    /// <summary>
    /// 点击下注
    /// </summary>
    private void CalleAction(int keya, int key, long keyb, int keyc)
    {
        if (keyc == 2)
        {
            SendCallOut(1);
        }
        else
        {
            SendCallIn(1);
        }
    }

    /// <summary>
    /// 增加退出游戏的事件监听
    /// </summary>
    private void RegClickListener()
    {
        // The listeners run for the life of the scene; RemoveClickListener mirrors each of these
        // six lines.
        mRulerButton.onClick.AddListener(new UnityAction(OnRulerButton));
        mSprotButton.onClick.AddListener(new UnityAction(OnAddCardOrSprotButton));
        mWinEffectButton.onClick.AddListener(new UnityAction(OnWinEffectButton));
        mExitButton.onClick.AddListener(new UnityAction(OnExitButton));
        mCashierButton.onClick.AddListener(new UnityAction(ShowCashierPannel));
        mStopWinButoon.onClick.AddListener(new UnityAction(OnStopWinButton));
    }
    /// <summary>
    /// 移除退出游戏的事件监听
    /// </summary>
    private void RemoveClickListener()
    {
        // Each button is set to null right after its listener is removed, so this must run only
        // once, at OnDestroy.
        mRulerButton.onClick.RemoveListener(new UnityAction(OnRulerButton));
        mRulerButton = null;
        mSprotButton.onClick.RemoveListener(new UnityAction(OnAddCardOrSprotButton));
        mSprotButton = null;
        mWinEffectButton.onClick.RemoveListener(new UnityAction(OnWinEffectButton));
        mWinEffectButton = null;
        mExitButton.onClick.RemoveListener(new UnityAction(OnExitButton));
        mExitButton = null;
        mCashierButton.onClick.RemoveListener(new UnityAction(ShowCashierPannel));
        mCashierButton = null;
        mStopWinButoon.onClick.RemoveListener(new UnityAction(OnStopWinButton));
        mStopWinButoon = null;
    }
    /// <summary>
    /// 点击退出游戏button
    /// </summary>
    void OnExitButton()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CLICK));
        // The function page and last game id are recorded before the prompt opens; msgEscape
        // records them again if the player confirms.
        LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_SevenPage);
        LMMonoSingleton<GameManager>.GetInstance().SetLastGameId(GetGameId());
        ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ESCAPE_TABLE), new MessageBoxCallback(msgEscape));
    }
    /// <summary>
    /// 点击停止赢分button
    /// </summary>
    void OnStopWinButton()
    {
        // Sends game message code 14 only while a win is being counted and this client is the
        // seated player; watchers and idle taps send nothing.
        if (IsCountWin && mCurGameState == CommonLocKeys.Player)
        {
            Poker7Proto.CS_SUBS_SET_FULL _mCS_CMD = new Poker7Proto.CS_SUBS_SET_FULL();
            string body = JsonUtility.ToJson(_mCS_CMD);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 14, body);
        }
    }

    void OnRulerButton()
    {
        PageManager.OpenPage(Game6.UIGame6Config.S_GAME6_RULERPAGE, false);
    }
    void OnAddCardOrSprotButton()
    {
        // Switches between the two card roots and swaps the button's second Image to the sprite
        // for the other mode. GetComponentsInChildren lists the button's own Image first when it
        // has one, which index 1 skips.
        if (CurGameType == GameType.CARD)
        {
            mSprotPokerRoot.SetActive(true);
            mCardPokerRoot.SetActive(false);
            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnCardSpt;
            CurGameType = GameType.SPROT;
        }
        else if (CurGameType == GameType.SPROT)
        {
            mSprotPokerRoot.SetActive(false);
            mCardPokerRoot.SetActive(true);
            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnManSpt;
            CurGameType = GameType.CARD;
        }
    }
    void OnWinEffectButton()
    {
        // Toggles effect sounds. Muting while a clip plays resumes the background music at once,
        // and unmuting while a clip plays pauses the music again.
        if (IsPlayBGEffectSound)
        {
            IsPlayBGEffectSound = false;
            this.mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGMuteSprite;
            mEffectAudioSource.mute = true;
            if (mEffectAudioSource.isPlaying)
            {
                LMMonoSingleton<SoundManager>.GetInstance().ResumeMusic();
            }
        }
        else
        {
            IsPlayBGEffectSound = true;
            this.mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGPlaySprite;
            mEffectAudioSource.mute = false;
            if (mEffectAudioSource.isPlaying)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PauseMusic();
            }
        }
    }
    #region PLAY WIN EFFECT
    private void PlayEffectSound(AudioClip mAudio)
    {
        // The music is paused only when effects are enabled. The clip still plays when they are
        // disabled, but the source is muted then, so it stays silent.
        if (IsPlayBGEffectSound)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PauseMusic();
        }
        mEffectAudioSource.clip = mAudio;
        mEffectAudioSource.Play();
    }

    private void UpdateEffectSoundState()
    {
        if (mEffectAudioSource == null)
        {
            return;
        }
        // With effects on, the music is paused while the effect source plays and resumed once it
        // stops. With effects off, the music is simply kept playing.
        if (IsPlayBGEffectSound)
        {
            if (mEffectAudioSource.isPlaying)
            {
                if (LMMonoSingleton<SoundManager>.GetInstance().IsMusicPlaying())
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PauseMusic();
                }
            }
            else if (!LMMonoSingleton<SoundManager>.GetInstance().IsMusicPlaying())
            {
                LMMonoSingleton<SoundManager>.GetInstance().ResumeMusic();
            }

        }
        else
        {
            if (!LMMonoSingleton<SoundManager>.GetInstance().IsMusicPlaying())
            {
                LMMonoSingleton<SoundManager>.GetInstance().ResumeMusic();
            }
        }
    }
    /// <summary>
    /// 播放Jippy音乐
    /// </summary>
    /// <param name="jtype"></param>
    private void PlayJppyEffect(Game6.UIGame6Chips.enJoppyType jtype)
    {
        // Maps the four jackpot hand types to their clips; any other type plays nothing.
        if (jtype == UIGame6Chips.enJoppyType.RoyalFlush)
        {
            PlayEffectSound(mRoyalFlushAudioClip);
        }
        else if (jtype == UIGame6Chips.enJoppyType.FiveOfKind)
        {
            PlayEffectSound(m5kAudioClip);
        }
        else if (jtype == UIGame6Chips.enJoppyType.StraightFlush)
        {
            PlayEffectSound(mStrFlushAudioClip);
        }
        else if (jtype == UIGame6Chips.enJoppyType.FourOfKind)
        {
            PlayEffectSound(m4kAudioClip);
        }
    }
    /// <summary>
    /// 播放赢的声音
    /// </summary>
    private void PlayInitWinEffect(long b)
    {
        // Threshold on the summed win. For example, 150000 plays the big-win sound and 100000
        // plays the normal one.
        bool IsWon = b > 100000;//大于十万
        if (IsWon)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_GAME_WIN_BIG));
        }
        else
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_GAME_WIN));
        }
    }
    /// <summary>
    /// 显示JIPPY的音效
    /// </summary>
    /// <param name="jname"></param>
    internal void ShowJappyByCode(string jname)
    {
        // Matches exact, case-sensitive codes, with and without their "m" prefix and "f" suffix,
        // to one of the four jackpot effects; a null, empty or unknown code plays nothing.
        if (string.IsNullOrEmpty(jname))
        {
            return;
        }
        if (jname.CompareTo("mROYAL") == 0 || jname.CompareTo("mROYALf") == 0 || jname.CompareTo("ROYAL") == 0 || jname.CompareTo("ROYALf") == 0)
        {
            PlayJppyEffect(Game6.UIGame6Chips.enJoppyType.RoyalFlush);
        }
        else if (jname.CompareTo("5K") == 0 || jname.CompareTo("5Kf") == 0)
        {
            PlayJppyEffect(Game6.UIGame6Chips.enJoppyType.FiveOfKind);
        }
        else if (jname.CompareTo("mSTR") == 0 || jname.CompareTo("mSTRf") == 0 || jname.CompareTo("STR") == 0 || jname.CompareTo("STRf") == 0)
        {
            PlayJppyEffect(Game6.UIGame6Chips.enJoppyType.StraightFlush);
        }
        else if (jname.CompareTo("m4K") == 0 || jname.CompareTo("m4Kf") == 0 || jname.CompareTo("4K") == 0 || jname.CompareTo("4Kf") == 0)
        {
            PlayJppyEffect(Game6.UIGame6Chips.enJoppyType.FourOfKind);
        }
    }
    #endregion

    /// <summary>
    /// 等待动画
    /// </summary>
    /// <returns></returns>
    IEnumerator waitAni(int[] a)
    {
        int[] nums = null;
        int index = 0;
        int remove = 0;

        // Waits one step before the first frame, then loops until stopped. Each step shows the
        // first N cards of a, with N taken from tempIndex: 1, 2 … 7, then 0 and back to 1.
        // Array.Copy needs a to hold at least seven cards.
        yield return new WaitForSeconds(waitTime);
        while (true)
        {
            remove = tempIndex[index++];

            // The wrap happens after the read. On the eighth step index 7 gives remove 0 and an
            // empty hand, and index returns to 0.
            index = index % tempIndex.Length;

            nums = new int[remove];

            Array.Copy(a, nums, remove);

            mCardPoker.ShowPokerAni(nums);
            mSprotPoker.ShowPokerAni(nums);

            yield return new WaitForSeconds(waitTime);
        }
    }

    private void ShowWaitAni(params int[] cardShow)
    {
        // With no cards passed, a fixed seven-card list is animated, so the idle animation always
        // has enough cards for waitAni.
        if (cardShow.Length == 0)
        {
            cardShow = new int[] { 66, 1, 65, 2, 13, 61, 45 };
        }
        // The handle is stored so ClearWaitAni can stop the endless loop; starting again without
        // clearing would overwrite the handle.
        WaitAniCor = StartCoroutine(waitAni(cardShow));
    }

    public static Sprite LoadPokerSprite(int index)
    {
        // Card codes come in four blocks of 13 with a gap of three between blocks: 1–13 D, 17–29
        // H, 33–45 C, 49–61 S. The rank is the code minus the block's offset. For example, 20
        // gives 20−16 = 4 H and loads "Poker/4H".
        Sprite _mSpt = null;
        int _mValueIndex = 0;
        string _mShapeString = string.Empty;
        //方块
        if (index >= 1 && index <= 13)
        {
            _mValueIndex = index;
            _mShapeString = "D";
        }
        //红心
        else if (index >= 17 && index <= 29)
        {
            _mValueIndex = index - 16;
            _mShapeString = "H";
        }
        //梅花
        else if (index >= 33 && index <= 45)
        {
            _mValueIndex = index - 32;
            _mShapeString = "C";
        }
        //黑桃
        else if (index >= 49 && index <= 61)
        {
            _mValueIndex = index - 48;
            _mShapeString = "S";
        }
        // Any code outside the four blocks (0, 14–16, 62 and up, negatives) leaves the rank at 0
        // and returns null without touching Resources.
        if (_mValueIndex == 0 || _mShapeString.Length == 0)
        {
            return null;
        }
        _mSpt = Resources.Load("Poker/" + _mValueIndex + _mShapeString, typeof(Sprite)) as Sprite;
        return _mSpt;
    }

    public void GetSportModeSprites(int _keya, out Sprite ManSpt, out Sprite NumSpt, out UnityEngine.Color _NumColor)
    {
        ManSpt = null;
        NumSpt = null;
        int _mTempA = 0;
        int _mTempB = 0;

        // The config fills the two indices and the colour; each sprite is taken only when its
        // index falls inside its array, otherwise it stays null.
        Game6.UIGame6Config.GetSportModeImage(_keya, out _mTempA, out _mTempB, out _NumColor);
        if (0 <= _mTempA && _mTempA < mLYMNumAry.Length)
        {
            NumSpt = mLYMNumAry[_mTempA];
        }
        if (0 <= _mTempB && _mTempB < mLYMManAry.Length)
        {
            ManSpt = mLYMManAry[_mTempB];
        }
    }

    /// <summary>
    /// 关闭游戏内弹窗
    /// </summary>
    private void CloseGamePages()
    {
        // Closes the game's own popups and the network wait page before a new state is drawn.
        PageManager.ClosePopupByKey(Game6.UIGame6Config.S_GAME6_TIPSPAGE);
        PageManager.ClosePopupByKey(Game6.UIGame6Config.S_GAME6_EDITFULPAGE);
        PageManager.ClosePopupByKey(Game6.UIGame6Config.S_GAME6_CHIPSPAGE);
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
    }

    /// <summary>
    /// 选出赢的牌
    /// </summary>
    /// <param name="cardShow"></param>
    private void ShowGetCardAni(params int[] cardShow)
    {
        // Both handles are stored so ClearWaitAni can stop the win-card selection on either view.
        SelecCardCor = StartCoroutine(mCardPoker.SelectWinCard(cardShow));
        SelecCardCor2 = StartCoroutine(mSprotPoker.SelectWinCard(cardShow));
    }

    /// <summary>
    /// 显示服务器下发的牌
    /// </summary>
    private void ShowServerCards(int[] cards, int[] keyCards)
    {
        // Called by the result control through OnShowCard, so it passes false to keep that control
        // running while the card animations it owns are cleared.
        ClearWaitAni(false);
        mCardPoker.GetPokerFromServer(cards, false);
        mSprotPoker.GetPokerFromServer(cards, false);
        mCardPoker.ShowLastThreeCard(true);
        mSprotPoker.ShowLastThreeCard(true);
        ShowGetCardAni(keyCards);
    }

    /// <summary>
    /// 设置全屏显示
    /// </summary>
    /// <param name="val"></param>
    private void SetFulValue(int val)
    {
        // A FUL value of 0 is raised to 1 before it is stored and shown; for example 0 becomes 1
        // while 3 stays 3. Negative values pass through unchanged.
        if (val == 0)
        {//全屏数据必须大于0
            val = 1;
        }
        CurFulVal = val;
        mGameChips.SetFulShow(val);
    }

    /// <summary>
    /// 进入游戏
    /// </summary>
    private void InitRoomInfoFromServerData()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body _mEnterRoomData = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        // Without an enter body nothing is set up and the screen keeps whatever state it had.
        if (_mEnterRoomData == null)
        {
            return;
        }
        ClientProto.FixRoomInfo roomInfo = _mEnterRoomData.roomInfo;
        if (roomInfo == null)
        {
            Debug.LogError("RoomInfo is null !!");
        }
        string _mRoomData = roomInfo.fixRoomPrivate;
        if (_mRoomData == null)
        {
            Debug.LogError("fixRoomPrivate is null !!");
        }
        // The room's private JSON holds the game status and rates; the fields read below assume
        // gameStatus and nowPlayer are present.
        Poker7Proto.PveRoomPoker7Info mRoomData = JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(_mRoomData);
        SetBlindBet(mRoomData.blind);//底池
        SetCoinToCash(mRoomData.coinToCash);//筹码和Cash的兑换比例
        SetCallInCoin(mRoomData.callInCoin);//下注Call的超额倍率
        SetLogicSeq(mRoomData.gameStatus.logicSeq);
        CurPlayerInfo = mRoomData.gameStatus.nowPlayer;
        SetGameUniqueId(mRoomData.gameStatus.gameUniqueId);
        SetGameId(_mEnterRoomData.gameid);
        SetRoomId(_mEnterRoomData.roomid);
        CurCard = CurPlayerInfo.holeCards;
        SetTotalJetton(CurPlayerInfo.totalJetton);
        // A player chip total of 0 falls back to the account's coin balance.
        if (CurPlayerInfo.allPacketJetton == 0)
        {
            SetAllPacketJetton(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin);
        }
        else
        {
            SetAllPacketJetton(CurPlayerInfo.allPacketJetton);
        }
        // Copied element by element into a new array, so later changes to the parsed room data do
        // not reach mWinGetList.
        SetWinGetList(new int[mRoomData.gameStatus.mWinGet.Length]);
        for (int i = 0; i < mRoomData.gameStatus.mWinGet.Length; i++)
        {
            GetWinGetList()[i] = mRoomData.gameStatus.mWinGet[i];
        }
        if (mRoomData.gameStatus.nowPlayer.betLists != null)
        {
            SetBetList(new int[mRoomData.gameStatus.nowPlayer.betLists.Length]);
            for (int i = 0; i < GetBetList().Length; i++)
            {
                GetBetList()[i] = mRoomData.gameStatus.nowPlayer.betLists[i];
            }
        }
        mStopWinButoon.gameObject.SetActive(false);
        mTishiText.gameObject.SetActive(false);
        mViewModeText.gameObject.SetActive(false);
        mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_INFO_ROOM) + " " + GetRoomId();
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = "P: " + GetGameUniqueId();

        // Seat ownership decides the mode: the logged-in account's id means Player with cash
        // shown, a null id means NoPlayer with the hint text, and any other id means Watcher with
        // the viewing label and a playing tip.
        if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = CommonLocKeys.Player;
            mGameChips.ShowCash();
        }
        else if (CurPlayerInfo.playerid == null)//没有玩家数据
        {
            mCurGameState = CommonLocKeys.NoPlayer;
            mTishiText.gameObject.SetActive(true);
            mGameChips.HideCash();
        }
        else
        {
            mGameChips.HideCash();
            mCurGameState = CommonLocKeys.Watcher;
            mViewModeText.gameObject.SetActive(true);
            ShowTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_INFO_PALYING));
        }
        // Both views and panels are initialised before the status branch below, which then only
        // adjusts buttons and results.
        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mGameChips.SetChipsInfo(mRoomData.gameStatus);
        mGameChips.SetTFBetValue(GetCoinToCash().ToString());
        mUserBar.Init(mCurGameState, true);
        // Waiting for a start: the idle card animation runs, cash is hidden and only the first
        // bet/fold button state is shown.
        if (mRoomData.gameStatus.gameStatus == Poker7Proto.Poker7GameStatus.enGameState_waitStart_0)
        {//大厅状态
            IsStart = false;
            ShowWaitAni();
            mGameChips.HideCash();

            mUserBar.ShowCoinButton(false, false, 1);
            mUserBar.ShowBetFoldButton(true, false, false, false);
            mUserBar.ShowFulButton(false);
        }
        else if (mRoomData.gameStatus.gameStatus == Poker7Proto.Poker7GameStatus.enGameState_waitBet_1)
        {//初始投注 
            IsStart = true;
            mUserBar.ShowCoinButton(false, true, 2);
            mUserBar.ShowBetFoldButton(false, true, true, false);
            mUserBar.ShowFulButton(true);
            mCardPoker.ShowLogo(true);
            mSprotPoker.ShowLogo(true);
        }
        else if (mRoomData.gameStatus.gameStatus == Poker7Proto.Poker7GameStatus.enGameState_CompareCard)
        {//摊牌
            CurCard = mRoomData.gameStatus.gameResult.cardList;
            SetTotalJetton(mRoomData.gameStatus.gameResult.nowPlayer.totalJetton);
            mUserBar.ShowCoinButton(false, false, 3);
            Poker7Proto.SC_SUBS_GAME_STATUS _mGameState = mRoomData.gameStatus;
            mGameChips.SetChipsCount(Poker7Proto.Poker7GameStatus.enGameState_waitBet_3, false, _mGameState.nowPlayer.betLists);
            mGameChips.SetTFCrditValue(_mGameState.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
            ShowResult(_mGameState.gameResult, true);
        }
        else if (mRoomData.gameStatus.gameStatus == Poker7Proto.Poker7GameStatus.enGameState_CompareCard_2)
        {//摊牌
            CurCard = mRoomData.gameStatus.gameResult.cardList;
            SetTotalJetton(mRoomData.gameStatus.gameResult.nowPlayer.totalJetton);
            mUserBar.ShowCoinButton(false, false, 3);
            Poker7Proto.SC_SUBS_GAME_STATUS _mGameState = mRoomData.gameStatus;
            mGameChips.SetChipsCount(Poker7Proto.Poker7GameStatus.enGameState_waitBet_3, false, _mGameState.nowPlayer.betLists);
            mGameChips.SetTFCrditValue(_mGameState.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);

            ShowWinResult(_mGameState.gameResult);
        }
        else
        {//这里为正在游戏中判断
            IsStart = true;
            mUserBar.ShowCoinButton(false, false, 3);
            mUserBar.ShowBFButton();
            mUserBar.ShowFulButton(false);
        }
        // The reconnect tip is shown once, and the flag is cleared on the shared enter body so
        // later reloads do not repeat it.
        if (_mEnterRoomData.isReconnect)
        {
            ShowTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_REVERT_OVER));
            _mEnterRoomData.isReconnect = false;
        }
        // With no seated player the FUL value comes from the room status, otherwise from the
        // player's own setting.
        if (CurPlayerInfo.playerid == null)
        {
            SetFulValue(mRoomData.gameStatus.fullSet);
        }
        else
        {
            SetFulValue(CurPlayerInfo.fullSet);
        }
    }

    /// <summary>
    /// 重新加载房间数据
    /// </summary>
    private void ReloadRoom()
    {
        // Stops every animation, including the result control, and closes popups, then rebuilds
        // the whole screen from the enter body held by LobbyManager.
        ClearWaitAni(true);
        CloseGamePages();
        InitRoomInfoFromServerData();
    }

    /// <summary>
    /// 按当前玩家信息重置界面
    /// </summary>
    private void ResetPlayerView()
    {
        // A lighter reset than ReloadRoom: it rebuilds the labels and views from CurPlayerInfo
        // without re-reading the room data.
        ClearWaitAni(true);
        CloseGamePages();
        mStopWinButoon.gameObject.SetActive(false);
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);
        CurCard = CurPlayerInfo.holeCards;
        mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_INFO_ROOM) + " " + GetRoomId();
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = "P: " + GetGameUniqueId();
        // Here any id other than the account's, null included, yields Watcher, and the viewing
        // label follows that choice.
        if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = CommonLocKeys.Player;
            mViewModeText.gameObject.SetActive(false);
        }
        else
        {
            mCurGameState = CommonLocKeys.Watcher;
            mViewModeText.gameObject.SetActive(true);
        }
        mGameChips.SetJappyValue(GetWinGetList());
        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mUserBar.Init(mCurGameState, true);
        SetFulValue(CurPlayerInfo.fullSet);
    }

    void msgEscape(MessageBoxResult aa)
    {
        // The prompt page is closed whatever was chosen; only OK goes on to ask the server to
        // leave.
        PageManager.ClosePopupByKey(Game6.UIGame6Config.S_GAME6_TISHIPAGE);
        if (aa != MessageBoxResult.enButton_OK)
        {
            return;
        }

        //发送消息
        LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_SevenPage);
        LMMonoSingleton<GameManager>.GetInstance().SetLastGameId(GetGameId());
        // The network wait page stays open until a reply closes it; OnResultExit closes it on a
        // refused leave.
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        ClientProto.CS_CMD_ROOM_BACKLOBBY _mReqQuitJoyFic = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
        _mReqQuitJoyFic.cmd = 32;
        SocketManager.SendRaw(JsonUtility.ToJson(_mReqQuitJoyFic), false);
    }
    /// <summary>
    /// 显示游戏状态
    /// </summary>
    /// <param name="strtip"></param>
    public void ShowTipsPage(string strtip)
    {
        // Closing first keeps a single tips page open, so each call replaces the previous text.
        PageManager.ClosePopupByKey(Game6.UIGame6Config.S_GAME6_TIPSPAGE);
        GameObject _msg = PageManager.OpenPage(Game6.UIGame6Config.S_GAME6_TIPSPAGE, false);
        if (_msg != null)
        {
            UIGame6TipsPage _mPage = _msg.GetComponent<Game6.UIGame6TipsPage>();
            if (_mPage != null)
            {
                _mPage.OpenTipsPage(strtip);
            }
        }
    }


    /// <summary>
    /// 提示页面
    /// </summary>
    /// <param name="strtip">退出的提示字符串</param>
    private void ShowMessageBox(MessageBoxType mBoxType, string title, string strtip, MessageBoxCallback action_Handel)
    {
        // Opens the shared prompt page and hands it the button layout, texts and callback;
        // msgEscape is the callback used for leaving the table.
        GameObject _mTishiObj = PageManager.OpenPage(Game6.UIGame6Config.S_GAME6_TISHIPAGE, false);
        Game6.UIGame6TishiPage _mTishiPage = _mTishiObj.GetComponent<Game6.UIGame6TishiPage>();
        if (_mTishiPage != null)
        {
            _mTishiPage.OpenMessageBox(mBoxType, title, strtip, action_Handel);
        }
    }

    /// <summary>
    /// 显示发牌中
    /// </summary>
    public void ShowCardsAnimated(float a, params int[] cardShow)
    {
        // Any earlier deal animation is stopped first so two deals never drive the same view.
        CurCard = cardShow;
        if (ShowCardCor != null)
        {
            StopCoroutine(ShowCardCor);
        }
        ShowCardCor = null;
        if (ShowCardCor2 != null)
        {
            StopCoroutine(ShowCardCor2);
        }
        ShowCardCor2 = null;

        // A partial deal shows the bet/fold buttons at once. A full seven-card deal skips them
        // and, once its animation ends, fixes the hand and shows the last three cards.
        if (cardShow.Length != 7)
        {
            mUserBar.ShowBetFoldButtonAfterSendCard();
        }

        ShowCardCor = StartCoroutine(mCardPoker.ShowCardAni2(cardShow, a, () =>
        {
            if (cardShow.Length != 7)
            {
                return;
            }
            mCardPoker.SetHandCard(cardShow);
            mCardPoker.ShowLastThreeCard(true);
        }));
        ShowCardCor2 = StartCoroutine(mSprotPoker.ShowCardAni2(cardShow, a, () =>
        {
            if (cardShow.Length != 7)
            {
                return;
            }
            mSprotPoker.SetHandCard(cardShow);
            mSprotPoker.ShowLastThreeCard(true);
        }));
    }

    /// <summary>
    /// 设置Result
    /// </summary>
    /// <param name="a"></param> 
    private void ShowResult(Poker7Proto.SC_SUBS_COMP_CARDS_RES a, bool cvgWin = false)
    {
        // Stops every animation, including the result control, before this result is handed to it.
        ClearWaitAni(true);
        CloseGamePages();
        mUserBar.ShowFulButton(false);

        IsStart = false;

        // Adds up all five win kinds only to test whether anything was won. For example, jpWin 0,
        // murniWin 0, winJetton 0, fullWin 0, shadowWin 0 gives 0, which sets IsCountWin.
        long value = a.nowPlayer.jpWin + a.nowPlayer.murniWin + a.nowPlayer.winJetton + a.nowPlayer.fullWin + a.nowPlayer.shadowWin;
        SetTotalJetton(a.nowPlayer.totalJetton);
        IsCountWin = false;


        mCardPoker.Init(CurCard, false);
        mSprotPoker.Init(CurCard, false);
        mGameChips.Init(false);
        mUserBar.ShowBetFoldButton(false, false, false, false);

        if (value <= 0)
        {
            IsCountWin = true;
            mUserBar.ShowBetFoldButton(false, false, false, false);
        }
        // UIGame6ResultControl takes over from here and reports each win back through the
        // delegates set in EnterRoomScene.
        mGameResulet.SetResultData(a, this, cvgWin);
    }

    /// <summary>
    /// 显示赢分结算
    /// </summary>
    /// <param name="mRes"></param>
    private void ShowWinResult(Poker7Proto.SC_SUBS_COMP_CARDS_RES mRes)
    {
        // The stop-win button appears only for the seated player, matching the check in
        // OnStopWinButton.
        if (mCurGameState == CommonLocKeys.Player)
        {
            mStopWinButoon.gameObject.SetActive(true);
        }
        ClearWaitAni(true);
        CloseGamePages();
        LMMonoSingleton<SoundManager>.GetInstance().RefreshSoundSetting();
        mUserBar.ShowFulButton(false);
        IsStart = false;
        // The five win kinds are added to the table chips here. For example, total 500 with
        // winJetton 200 and fullWin 100 becomes 800.
        long _value = mRes.nowPlayer.jpWin + mRes.nowPlayer.murniWin + mRes.nowPlayer.winJetton + mRes.nowPlayer.fullWin + mRes.nowPlayer.shadowWin;
        SetTotalJetton(GetTotalJetton() + _value);
        IsCountWin = true;
        mGameChips.Init(false);
        mGameChips.SetChipsCount(Poker7Proto.Poker7GameStatus.enGameState_sendCard_4, false, GetBetList());
        // The user bar is set to watcher mode so no betting buttons show while wins are counted.
        mUserBar.Init(CommonLocKeys.Watcher, false);

        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mCardPoker.ShowLastThreeCard(false);
        mSprotPoker.ShowLastThreeCard(false);
        ShowGetCardAni(mRes.ShowKeyCard);

        mUserBar.ShowBetFoldButton(false, false, false, false);

        // Shows the jackpot, shadow, murni and plain win values in the chip panel before the
        // staged animation below plays them in turn.
        if (mRes.nowPlayer.jpWin > 0)
        {
            mGameChips.SetJappyValue(10 - mRes.cardType);
        }
        if (mRes.nowPlayer.shadowWin > 0)
        {
            mGameChips.SetShadowBonusValue(mRes.nowPlayer.shadowWin);
        }
        if (mRes.nowPlayer.murniWin > 0)
        {
            mGameChips.SetMurinWin(mRes.nowPlayer.murniWin, mRes.cardType, mRes.nowPlayer.winJetton);
        }
        if (mRes.nowPlayer.winJetton > 0)
        {
            mGameChips.SetValueRed(10 - mRes.cardType, mRes.nowPlayer.winJetton);
        }
        LMMonoSingleton<SoundManager>.GetInstance().RefreshSoundSetting();
        PlayInitWinEffect(_value);

        // The stage coroutine is stored so ClearWaitAni can cut it short when the next state
        // arrives.
        EndWinCor = StartCoroutine(ShowWinCoroutione(mRes));
    }

    /// <summary>
    /// 依次播放赢分动画
    /// </summary>
    /// <param name="mRes"></param>
    /// <returns></returns>
    IEnumerator ShowWinCoroutione(Poker7Proto.SC_SUBS_COMP_CARDS_RES mRes)
    {
        // Plays the win stages in a fixed order (jackpot, FUL, murni, shadow, plain win), each one
        // waiting for the seconds its chip-panel call returns.
        if (mRes.nowPlayer.jpWin > 0)
        {
            print("jppy win");
            // A card type of 0 is written back as 1, so every later stage also sees 1, and the
            // jackpot type becomes 10−1 = 9.
            mRes.cardType = (mRes.cardType == 0 ? 1 : mRes.cardType);
            Game6.UIGame6Chips.enJoppyType mEndWinType = (Game6.UIGame6Chips.enJoppyType)(10 - mRes.cardType);
            Game6.UIGame6Chips.enJoppyType mEndStrType = (Game6.UIGame6Chips.enJoppyType)(10 - mRes.jPCardType);
            float mEndJappyValue = mGameChips.EndJappyWin(mEndWinType, mEndStrType, mRes.nowPlayer.jpWin + mRes.nowPlayer.winJetton);
            // The plain win was already added into the jackpot amount, so it is zeroed here. The
            // murni stage then receives 0 and the final plain-win stage is skipped.
            mRes.nowPlayer.winJetton = 0;
            yield return new WaitForSeconds(mEndJappyValue);
        }
        if (mRes.nowPlayer.fullWin > 0)
        {
            mCardPoker.ShowFulWin();
            mSprotPoker.ShowFulWin();
            float mBonusFul = mGameChips.EndFullWIn(mRes.nowPlayer.fullWin);
            yield return new WaitForSeconds(mBonusFul);
        }
        if (mRes.nowPlayer.murniWin > 0)
        {
            mCardPoker.ShowWinImg();
            mSprotPoker.ShowWinImg();
            float mEndMurinValue = mGameChips.EndMurinWin(mRes.nowPlayer.murniWin, mRes.cardType, mRes.nowPlayer.winJetton);
            yield return new WaitForSeconds(mEndMurinValue);
        }
        if (mRes.nowPlayer.shadowWin > 0)
        {
            float mShadowTime = mGameChips.EndShadowWin(mRes.nowPlayer.shadowWin);
            yield return new WaitForSeconds(mShadowTime);
        }
        if (mRes.nowPlayer.winJetton > 0)
        {
            float mEndOnlyWinValue = mGameChips.EndOnlyWin(mRes.nowPlayer.winJetton, mRes.cardType);
            yield return new WaitForSeconds(mEndOnlyWinValue);
        }
        yield return null;
    }

    /// <summary>
    /// 等待开始
    /// </summary>
    private void OnWaitStart()
    {
        // Resets the view for a new round and starts the idle card animation with only the waiting
        // buttons.
        LMMonoSingleton<SoundManager>.GetInstance().RefreshSoundSetting();
        ResetPlayerView();
        ShowWaitAni();
        mUserBar.ShowCoinButton(false, false, 1);
        mUserBar.ShowBetFoldButton(true, false, false, false);
        mUserBar.ShowFulButton(false);
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    private void OnStartGame()
    {
        // Resets the view, then enables bet, fold and FUL for the first bet and clears the shadow
        // bonus display.
        LMMonoSingleton<SoundManager>.GetInstance().RefreshSoundSetting();
        ResetPlayerView();
        mGameChips.SetTFCrditValue(GetTotalJetton(), false, true, false, 0f, -1f, false);
        mUserBar.SetGameStart();
        mUserBar.ShowCoinButton(false, true, 2);
        mUserBar.ShowBetFoldButton(false, true, true, false);
        mUserBar.ShowFulButton(true);
        mCardPoker.ShowLogo(true);
        mSprotPoker.ShowLogo(true);
        mGameChips.SetShadowBonusValue(0);
    }

    #region 侦听
    /// <summary>
    /// 侦听房间数据刷新
    /// </summary>
    private void OnRoomDataUpdated(int a, object b)
    {
        // Any room update discards the current view and rebuilds it from the enter body.
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        ReloadRoom();
    }
    /// <summary>
    /// 侦听信息
    /// </summary>
    /// <param name="param"></param>
    private void OnGameMessage(int param, object _obj)
    {
        // The event payload must be a Poker7Event; each Id fills a different member.
        Poker7Event mInfo = (Poker7Event)_obj;
        bool _mConAssert = false;
        // This pass only checks sequence numbers. Codes 2, 5 and 13 have no case here, so they
        // skip the check and always reach the handler below. Codes 1 and 2 both read callIn, and codes
        // 4 and 5 both read sendBet.
        switch (mInfo.Id)
        {
            case 1:
                _mConAssert = IsConnectGame(mInfo.callIn.logicSeq);
                break;
            case 3:
                _mConAssert = IsConnectGame(mInfo.scSubsSetFull.logicSeq);
                break;
            case 4:
                _mConAssert = IsConnectGame(mInfo.sendBet.logicSeq);
                break;
            case 6:
                _mConAssert = IsConnectGame(mInfo.SendHandCard.logicSeq);
                break;
            case 7:
                _mConAssert = IsConnectGame(mInfo.compCardsRes.logicSeq);
                break;
            case 9:
                _mConAssert = IsConnectGame(mInfo.gameStart.logicSeq);
                break;
            case 10:
                _mConAssert = IsConnectGame(mInfo.gameStatus.logicSeq);
                break;
            case 8:
                _mConAssert = IsConnectGame(mInfo.compCardsRes.logicSeq);
                break;
            case 15:
                _mConAssert = IsConnectGame(mInfo.refreshBalance.logicSeq);
                break;
        }
        // True means IsConnectGame found a sequence gap and already requested a revert, so this
        // message is dropped.
        if (_mConAssert)
        {
            return;
        }
        switch (mInfo.Id)
        {
            // Codes 1 and 2 both apply call-in data, and codes 4 and 5 both apply bet data,
            // through the same handlers.
            case 1:
                SetCallOut(mInfo.callIn);
                break;
            case 2:
                SetCallOut(mInfo.callIn);
                break;
            case 3://更新 FUL
                SetFullCount(mInfo.scSubsSetFull);
                break;
            case 4://fpack
                SetPackChips(mInfo.sendBet);
                break;
            case 5://spack
                SetPackChips(mInfo.sendBet);
                break;
            case 6:
                SetDispatCard(mInfo.SendHandCard);
                break;
            case 7:
                ShowResult(mInfo.compCardsRes, false);
                break;
            case 9:
                OnProcessResult(mInfo.gameStart);
                break;
            case 13:
                OnResultExit(mInfo.roomBackLobby);
                break;
            case 8:
                ShowWinResult(mInfo.compCardsRes);
                break;
            case 15:
                SetCashBalance(mInfo.refreshBalance);
                break;
        }
    }
    /// <summary>
    /// 侦听重连
    /// </summary>
    private void OnRoomReentered(int a, object b)
    {
        // On a reconnect whose server sequence is nonzero and equals the local one, nothing
        // changed and the reload is skipped. For example, local 12 and server 12 keep the screen,
        // while server 13 or 0 reloads it.
        ClientProto.SC_CMD_ROOM_ENTER_body _mEnterRoomData = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (_mEnterRoomData == null)
        {
            return;
        }
        if (_mEnterRoomData.isReconnect)
        {
            ClientProto.FixRoomInfo roomInfo = _mEnterRoomData.roomInfo;
            Poker7Proto.PveRoomPoker7Info mRoomData = JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(roomInfo.fixRoomPrivate);
            if (mRoomData.gameStatus.logicSeq != 0 && mRoomData.gameStatus.logicSeq == GetLogicSeq())
            {
                return;
            }
        }
        ReloadRoom();
    }
    #endregion

    /// <summary>
    /// 判断消息序号，不连续则请求回退
    /// </summary>
    /// <param name="seq"></param>
    /// <returns></returns>
    private bool IsConnectGame(int seq)
    {
        Debug.LogError("ISEQ:" + seq + ":" + GetLogicSeq());
        // Accepts seq only when it equals the local count or is one or two ahead. With a local
        // count of 10, seq 10, 11 and 12 pass and become the new count, while 9 or 13 fail.
        if (GetLogicSeq() != seq && GetLogicSeq() != seq - 1 && GetLogicSeq() != seq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + GetLogicSeq());
            // On a gap the count is set to -1, the heartbeat time is pushed two seconds ahead and
            // a revert is requested. The true result tells OnGameMessage to drop the message.
            SetLogicSeq(-1);
            SocketManager.SetHeartBeatTime(Time.realtimeSinceStartup + 2f);
            SocketManager.SendRevertGame();
            return true;
        }
        SetLogicSeq(seq);
        return false;
    }
    /// <summary>
    /// 设置CASH的值
    /// </summary>
    /// <param name="a"></param>
    private void SetCashBalance(Poker7Proto.SC_SUBS_REFRESH_BALANCE a)
    {
        // Closes the wait page opened by RequestBalanceRefresh and shows the refreshed cash.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        SetAllPacketJetton(a.allPacketJetton);
        mGameChips.SetCash(a.allPacketJetton, false);
    }
    /// <summary>
    /// 显示退出
    /// </summary>
    /// <param name="a"></param>
    private void OnResultExit(Poker7Proto.SC_SUBS_ROOM_BACKLOBBY a)
    {
        // A refused leave closes the network wait page and shows the server's reason; nothing else
        // changes.
        if (!a.result)
        {
            PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
            GameManager.ShowErrorTips(a.reason, GameManager.MessageBoxKind.enType_Tip, string.Empty);
            return;
        }

        // Only acts when the player leaving is the logged-in account; other players' leave
        // messages are ignored.
        if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(a.levelPlayerId) == 0)
        {
            //设置金额
            if (a.jetton > -999999999L)
            {
                LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(a.jetton);
            }

            // Returns to the home state only when the last state was CStateGame, carrying the
            // server's reason over as the lobby status message.
            if (StateManager.GetLastStateName() == "CStateGame")
            {
                StateManager.SwitchState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = string.Empty;
                LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = GameManager.GetServerLocTextByContent(a.reason);
                Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage + ":");
                //横竖屏的处理
                if (LoginManager.IsVerticalMode)
                {
                    if (LMMonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType == UIGame6PositionChange.enPositionType.VerticalScreen)
                    {
                        if (Input.deviceOrientation != DeviceOrientation.Portrait && Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
                        {
                            Screen.orientation = ScreenOrientation.LandscapeLeft;
                        }
                    }
                    else
                    {
                        Screen.orientation = ScreenOrientation.Portrait;
                    }
                }
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_GAME_OUT));
        }
    }
    /// <summary>
	/// 更新Full的次数
	/// </summary>
    private void SetFullCount(Poker7Proto.SC_SUBS_SET_FULL mState)
    {
        // Closes the network wait page and the FUL editor that sent the change, then applies the
        // server's value through SetFulValue.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        PageManager.ClosePopupByKey(Game6.UIGame6Config.S_GAME6_EDITFULPAGE);
        SetFulValue(mState.card);
    }
    /// <summary>
    /// 更新下注筹码
    /// </summary>
    /// <param name="a"></param>
    private void SetPackChips(Poker7Proto.SC_SUBS_SEND_BET a)
    {
        // Always copies the server's bet list and stops the card animations. Only bet type 5 also
        // updates the chip totals, cash, chip counts and prize display.
        SetBetList(new int[a.betLists.Length]);
        for (int i = 0; i < GetBetList().Length; i++)
        {
            GetBetList()[i] = a.betLists[i];
        }
        ClearWaitAni(true);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mGameChips.Init(false);
        IsStart = false;
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (a.betType == 5)
        {
            SetTotalJetton(a.totalJetton);
            SetAllPacketJetton(a.allPacketJetton);
            mGameChips.SetTFCrditValue(a.totalJetton, true, true, false, 0f, -1f, false);
            mGameChips.SetCash(a.allPacketJetton, false);
            mGameChips.SetChipsCount((Poker7Proto.Poker7GameStatus)a.mGameState, true, a.betLists);
            mGameChips.SetChipsPrize(a.murniWinGet);
        }
    }
    /// <summary>
    /// 显示发牌
    /// </summary>
    /// <param name="mState"></param>
    private void SetDispatCard(Poker7Proto.SC_SUBS_SEND_HAND_CARD mState)
    {
        // A deal stops all animations and popups and clears the win-counting flag before the new
        // cards animate.
        ClearWaitAni(true);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        CloseGamePages();
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);

        CurCard = mState.cardList;
        // The player id is compared directly here, so it must be non-null when cards are dealt.
        if (CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = CommonLocKeys.Player;
        }
        else
        {
            mCurGameState = CommonLocKeys.Watcher;
        }
        IsStart = true;
        // Deals over 6.5 seconds; a full seven-card list also fixes the hand when the animation
        // ends.
        ShowCardsAnimated(6.5f, mState.cardList);

        mUserBar.ShowFulButton(false);
    }

    /// <summary>
    /// 设置Call in / Call out结果
    /// </summary>
    /// <param name="a"></param>
    private void SetCallOut(Poker7Proto.SC_SUBS_CALL_IN a)
    {
        // A call-in that leaves nowCoin at 0 plays the take-out sound. Otherwise, during a running
        // round, the bet/fold button comes back. Either way the totals and cash are updated from
        // the reply.
        if (a.nowCoin == 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CHIPS_TAKEOUT));
        }
        else if (IsStart)
        {
            mUserBar.ShowBFButton();
        }
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        SetTotalJetton(a.nowCoin);
        SetAllPacketJetton(a.allPacketJetton);
        mGameChips.SetTFCrditValue(a.nowCoin, true, true, false, 0f, -1f, false);
        mGameChips.SetCash(a.allPacketJetton, true);
    }
    /// <summary>
    /// 显示赢了JOPY页面
    /// </summary>
    private void ShowWinJappyPannel(long pri, int jtype)
    {
        // The sound is chosen by 10 − jtype: 0 royal flush, 1 five of a kind, 2 straight flush, 3
        // four of a kind. For example, jtype 9 gives 1 and the five-of-a-kind sound. Other values
        // play no hand sound, but the effect and the win display still run.
        if (10 - jtype == 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CARDTYPE_ROYALFLUSH));
        }
        else if (10 - jtype == 1)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CARDTYPE_5OFKIND));
        }
        else if (10 - jtype == 2)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CARDTYPE_STRAIGHTFLUSH));
        }
        else if (10 - jtype == 3)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CARDTYPE_4OFKIND));
        }
        PlayJppyEffect((Game6.UIGame6Chips.enJoppyType)(10 - jtype));
        mGameChips.SetOnlyWin(pri, jtype);
    }

    /// <summary>
    /// Result-control callback for a FUL win: plays its sound, marks both card views and hands the
    /// amount to the chip panel.
    /// </summary>
    private void SetResultFull(long fullWin)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_FUL_GOLD));
        mCardPoker.ShowFulWin();
        mSprotPoker.ShowFulWin();
        mGameChips.SetFullWin(fullWin);
    }

    /// <summary>
    /// Result-control callback for a murni win: marks both card views and passes the amount, type
    /// and plain win to the chip panel.
    /// </summary>
    private void SetResultMurin(long m, int a, long winChips)
    {
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        mGameChips.SetMurinWin(m, a, winChips);
    }

    private void SetResultShadow(long a)
    {
        mGameChips.SetShadowWin(a);
    }
    /// <summary>
    /// 显示相关JIPPY
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <param name="c"></param>
    private void ShowJippyPannel(int a, int b, long c)
    {
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        print("jppy win");
        // A type of 0 is treated as 1, so startType is at most 10−1 = 9. The end type's effect
        // sound plays only when the chip panel invokes the callback.
        a = a == 0 ? 1 : a;
        Game6.UIGame6Chips.enJoppyType startType = (Game6.UIGame6Chips.enJoppyType)(10 - a);
        Game6.UIGame6Chips.enJoppyType endType = (Game6.UIGame6Chips.enJoppyType)(10 - b);
        mGameChips.PlayJappyBonus(startType, endType, c, delegate ()
        {
            PlayJppyEffect(endType);
        });
    }
    /// <summary>
    /// 显示过程数据
    /// </summary>
    /// <param name="mState"></param>
    private void OnProcessResult(Poker7Proto.SC_SUBS_GAME_START mState)
    {
        // Takes the new player data and totals first, then picks the screen by status: waiting to
        // start, waiting for a bet, or a full reload for any other status.
        CurPlayerInfo = mState.nowPlayer;
        SetTotalJetton(mState.nowPlayer.totalJetton);
        SetGameUniqueId(mState.gameUniqueId);
        mGameChips.SetChipsPrize(mState.murniWinGet);
        if (mState.gameStatus == Poker7Proto.Poker7GameStatus.enGameState_waitStart_0)
        {
            OnWaitStart();
            // While waiting for a start the credit display is forced to 0 after the view reset.
            mGameChips.SetTFCrditValue(0, false, true, false, 0f, -1f, false);
        }
        else if (mState.gameStatus == Poker7Proto.Poker7GameStatus.enGameState_waitBet_1)
        {
            IsStart = true;
            OnStartGame();
        }
        else
        {
            IsStart = true;
            CurPlayerInfo = mState.nowPlayer;
            ReloadRoom();
        }
    }

    /// <summary>
    /// 清理等待动画
    /// </summary>
    private void ClearWaitAni(bool stopResult = true)
    {
        // Passing false keeps the result control running; the caller that does this is
        // ShowServerCards, which the result control itself invokes.
        if (mGameResulet != null && stopResult)
        {
            mGameResulet.Stop();
        }
        if (WaitAniCor != null)
        {
            StopCoroutine(WaitAniCor);
            WaitAniCor = null;
        }
        if (ShowCardCor != null)
        {
            StopCoroutine(ShowCardCor);
            ShowCardCor = null;
        }
        if (ShowCardCor2 != null)
        {
            StopCoroutine(ShowCardCor2);
            ShowCardCor2 = null;
        }
        if (SelecCardCor != null)
        {
            StopCoroutine(SelecCardCor);
            SelecCardCor = null;
        }

        if (SelecCardCor2 != null)
        {
            StopCoroutine(SelecCardCor2);
            SelecCardCor2 = null;
        }
        if (EndWinCor != null)
        {
            StopCoroutine(EndWinCor);
            EndWinCor = null;
        }
        // The shadow bonus display is also cleared whenever animations are cleared.
        if (mGameChips != null)
        {
            mGameChips.SetShadowBonusValue(0);
        }
    }
}
