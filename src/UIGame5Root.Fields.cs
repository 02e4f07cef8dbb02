using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Game5;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fields the other parts of UIGame5Root use, and its Awake, Start and OnDestroy.
/// </summary>
public partial class UIGame5Root : MonoBehaviour
{
    /// <summary>
    /// The bet types the confirm page sends with LobbyManager.SendDominoBet (the betType numbers of
    /// the Domino messages).
    /// </summary>
    public enum BUTTON_OPERATE_TYPE
    {
        Fold = 1,
        Check = 2,
        Call = 4,
        Bet = 5,
        Raise = 8,
    }

    public delegate void CompletionCallback();

    /// <summary>
    /// Which seat slots a table of n players uses: row n, one column per slot of
    /// mGame4PlayerArray; 1 marks a slot in use. A table of n players uses its first n slots, and
    /// chair ids count only the slots in use. The history page reads it too.
    /// </summary>
    public static int[,] mSetOpenSet = new int[8, 9]
    {
        { 0, 0, 0, 0, 0, 0, 0, 0, 0 },
        { 1, 0, 0, 0, 0, 0, 0, 0, 0 },
        { 1, 1, 0, 0, 0, 0, 0, 0, 0 },
        { 1, 1, 1, 0, 0, 0, 0, 0, 0 },
        { 1, 1, 1, 1, 0, 0, 0, 0, 0 },
        { 1, 1, 1, 1, 1, 0, 0, 0, 0 },
        { 1, 1, 1, 1, 1, 1, 0, 0, 0 },
        { 1, 1, 1, 1, 1, 1, 1, 0, 0 },
    };

    private static UIGame5Root _instance;

    /// <summary>A win line kept for the move history while the room is being entered again.</summary>
    private static string PlayerWinHisStr;

    // Placeholders of the Domino text table's move-history lines.
    private const string MOVEHIS_KEY_NAME = "{NAME}";
    private const string MOVEHIS_KEY_MONEY = "{MONEY}";
    private const string MOVEHIS_KEY_CARD = "{CARD}";
    private const string MOVEHIS_KEY_CARDTYPE = "{CARDTYPE}";
    private const string MOVEHIS_KEY_FEE = "{FEE}";
    private const string MOVEHIS_KEY_GAMENUM = "{GAMENUM}";
    private const string CHECK_CARD_KEY_TIME = "{TIME}";

    /// <summary>
    /// Entries the move history keeps: slot 0 holds the read status, slots 1 to 190 the lines,
    /// and slot 190 becomes the head index once the list is full.
    /// </summary>
    private const int MAX_HISTOYR_STR_COUNT = 190;

    [SerializeField] private UIGame5Player[] mGame4PlayerArray;
    [SerializeField] private GameObject[] mPlayerFivePtn;
    [SerializeField] private GameObject[] mPlayerSevenPtn;
    [SerializeField] private Transform[] numFiveTrans;
    [SerializeField] private Transform[] numSevenTrans;
    /// <summary>The table image; its child "TableImage5" is the five-seat table.</summary>
    [SerializeField] private GameObject mTable;
    [SerializeField] private GameObject[] mTableNumGo;
    [SerializeField] private Text[] mTableNum;
    [SerializeField] private UIGame5TurnBar mTurnBar;
    [SerializeField] private UIGame5UserBar mUserBar;
    [SerializeField] private UIGame5ResultControl mGameResultControl;
    [SerializeField] private UIGame5BuyJackpot mGame4BuyJackpot;
    /// <summary>The other orientation's table, which gets the chat this one receives.</summary>
    [SerializeField] private UIGame5Root mAnotherGame5Root;

    // Pots: one root per side pot (children "Chips", "Chips (1)" .. "Chips (7)", "ChipsCount").
    [SerializeField] private GameObject[] mGame5AllinChipsRoot;
    [SerializeField] private Text[] mGame5AllinChipsText;
    [SerializeField] private Sprite[] mChipsImage;

    [SerializeField] private Texture[] cardForntTexture;
    [SerializeField] private Sprite[] mEmojAllSpriteLists;

    // The dealer girl (Spine) and her clips.
    [SerializeField] private Spine.Unity.SkeletonGraphic mGrilAni;
    [SerializeField] private string mGrilStandAniName = "stand";
    [SerializeField] private string mGrilFaPaiAniName = "fapai";
    [SerializeField] private string mGrilTableAniName = "table";

    // The pot counter: one Text per digit shown, and the digits rolling in.
    [SerializeField] private List<Text> mCenterText = new List<Text>();
    [SerializeField] private List<Text> mOtherText = new List<Text>();

    // Buttons and their click animations.
    [SerializeField] private Button mBackButton;
    [SerializeField] private Button mChatButton;
    [SerializeField] private Button mJackpotButton;
    [SerializeField] private Button mHistoryButton;
    [SerializeField] private Button mAddChipsButton;
    [SerializeField] private Animator mBackAnimator;
    [SerializeField] private Animator mChatAnimator;
    [SerializeField] private Animator mJackpotAnimator;
    [SerializeField] private Animator mHisdtoryAnimator;
    [SerializeField] private Animator mChipsAnimator;

    [SerializeField] private Text mTypeText;
    [SerializeField] private Text mChipsText;
    [SerializeField] private Text mRoomUniqueId;
    [SerializeField] private Text mCheckCardTimeText;
    [SerializeField] private Text mTableJackPotText;
    [SerializeField] private Text mLastTurnBuyJackPotValue;
    [SerializeField] private Text mGame4ChipsText;
    [SerializeField] private Text mTableChipsText;

    // The showdown ("PK") sign and its text, with their two positions each.
    [SerializeField] private GameObject mTablePKGo;
    [SerializeField] private GameObject mTablePkTxt;
    [SerializeField] private Transform[] mPkGoTf;
    [SerializeField] private Transform[] mPkTxtTf;
    [SerializeField] private float mPkTweenTime = 2f;
    [SerializeField] private float mPkWaitTime = 1f;

    /// <summary>The shuffle shown in the middle of the table before a deal.</summary>
    [SerializeField] private GameObject mGame4CutdownRoot;
    [SerializeField] private GameObject mGame4ChipsRoot;
    [SerializeField] private GameObject mTableChipsRootObj;
    [SerializeField] private GameObject mXipaiAnimation;
    [SerializeField] private GameObject mBroadcast;

    public string mGameID;
    private string mRoomID;
    /// <summary>The seat clicked to sit down; -1 for none.</summary>
    public int mCurSitNum = -1;
    private int mMaxPlayer;
    private int mMaxTableNum = 7;
    private int mMaxTableCapatily = 7;
    private int mSmallBlind;
    private long mMaxGold;
    private int mLogicSeq;
    private bool mIsSitDown;
    private bool mIsGameStart;
    private bool mIsStartPlayResult;
    private int mZhuangJiaChair = -1;
    private DominoProto.FixRoomTexasInfo mFixRoomTexasInfoCache;
    private DominoProto.SC_SUBS_SEND_HAND_CARD mSendHandCard;
    private List<UIGame5Player> mGamePlayerList = new List<UIGame5Player>();
    private List<int> mPublicPokerList = new List<int>();

    private long mAllGameChip;
    private int mCurChipsCount;
    private int curChipsLevel;

    // Check-card countdown; the table time is how long the check window lasts.
    private float mCheckCardEndTime;
    private float mCountAllTime;
    private float mCountSubTime;
    private float mCountTableTime = 8f;
    private float mNextQueryJeackPotTime;

    private int mPreSelectIndex = -1;
    private bool mChatPageIsChat = true;

    /// <summary>The move history: slot 0 holds its read status.</summary>
    private List<string> moveHistory = new List<string>() { "0" };
    private int curHistoryStrHeadIndex = 1;

    public float mAllJumpTime = 1.3f;
    public float mJumpTime = 0.1f;
    public float mJumpDelay = 0.02f;
    private List<Tweener> mJumpTweenerLst = new List<Tweener>();
    private int mJumpSpeed;
    private long mCurJumpValue;
    private long mToJumpValue;

    // The dealer girl's state.
    private int grilAniDoMost;
    private int grilAniDoTimes;
    private bool mNowIsFaPaiAni;
    private bool mNowIsRandomDoAni;
    private bool mNowIsTableAni;
    private bool mIsGrilRandomDo;
    private float mCurRandomDoStartTime;

    private int mOpenHistoryPageTimes;
    private GameObject mEscapeMessageBox;

    private Tweener mTablePotChange;
    private Tweener mPkGoTweener;
    private Tweener mPkTxtTweener;
    private Coroutine mJumpCor;
    private Coroutine chipsCoroutine;
    private Coroutine pkCoroutine;
    private Coroutine mChipTextChangeCor;
    private Coroutine xipaiCoroutine;
    private Coroutine mCheckCardCor;
    private TweenCallback playerTweenCallback;

    private void Awake()
    {
        // The horizontal and the vertical table may both be on the scene; the first one is the
        // instance.
        if (_instance == null)
        {
            _instance = this;
        }
        mBackButton.onClick.AddListener(OpenBackPage);
        mChatButton.onClick.AddListener(OpenChatPage);
        mJackpotButton.onClick.AddListener(OnClickJackpotButton);
        mHistoryButton.onClick.AddListener(OpenHistoryPage);
        mAddChipsButton.onClick.AddListener(OnAddChipsClicked);

        // BindEvents removes each of these.
        GlobalEventNotify notify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
        notify.AddEventListener(GameEventType.GameStatusChange, DispatchMessage);
        notify.AddEventListener((int)GameEventType.LET_UPDATE_ROOM_EVENT, OnRoomDataUpdated);
        notify.AddEventListener((int)GameEventType.LET_UPDATE_ROOM_SIT_DOWN_EVENT, HandleSitdownEvent);
        notify.AddEventListener((int)GameEventType.StandUp, HandleStandUp2);
        notify.AddEventListener((int)GameEventType.EVENT_RECONNECT, ResetAllinChips);
        notify.AddEventListener((int)GameEventType.JackpotPush, HandleJackpotPush);
        notify.AddEventListener((int)GlobalEventNotify.EnumEventID.EVENT_ID_SOCKET_BROATCAST_SELF_RSP, HandleJackpotPush);

        if (mGameResultControl != null)
        {
            mGameResultControl.OnShowPlayerCard += ShowAllPlayerCards;
            mGameResultControl.OnShowPot += ShowPotResult;
            mGameResultControl.OnEnd += HandleEndResult;
            mGameResultControl.OnShowJackPotWin += ShowJackpotWin;
            mGameResultControl.OnSetFinalJetton += SetResultFinalJetton;
        }
        if (mGrilAni != null && mGrilAni.AnimationState != null)
        {
            mGrilAni.AnimationState.Complete += OnGrilAnimationComplete;
        }
    }

    private void Start()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_BACKGROUND), true);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_GAME_IN));
        mSendHandCard = null;
        mGamePlayerList.Clear();
        mPublicPokerList.Clear();
        OnRoomEntered();
        LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Clear();
    }

    private void OnDestroy()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GameEventType.GameStatusChange, DispatchMessage);
        }
        BindEvents();
        if (_instance == this)
        {
            _instance = null;
        }
    }

    public void ShowTipsText(string tip)
    {
        GameManager.ShowErrorTips(tip, GameManager.MessageBoxKind.enType_Tip, string.Empty);
    }

    /// <summary>A seat's turn chips reached the pot (the pot list update).</summary>
    private void ShowMoveEnd(bool moved)
    {
        if (moved)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_DRAGE_CHIPS));
        }
    }

    private bool isBeginState()
    {
        return mIsGameStart;
    }

    /// <summary>
    /// True when the local account sits at no seat of the room: the seats then offer to sit down
    /// (watch mode) instead of inviting (game mode).
    /// </summary>
    private bool GetRoomOwner()
    {
        ClientProto.AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        ClientProto.SC_CMD_ROOM_ENTER_body enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (account == null || enter == null || enter.memberlist == null)
        {
            return true;
        }
        for (int i = 0; i < enter.memberlist.Length; i++)
        {
            if (enter.memberlist[i].id == account.id)
            {
                return false;
            }
        }
        return true;
    }

    private void AddPlayerLeaveHistory(string playerName)
    {
        AddMoveHistory(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_STANDUP).Replace(MOVEHIS_KEY_NAME, playerName));
    }

    /// <summary>The jackpot button: the page with the jackpot multipliers of this room.</summary>
    private void OnClickJackpotButton()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
        if (mJackpotAnimator != null)
        {
            mJackpotAnimator.Play("ui_quan", 0, 0f);
        }
        if (mFixRoomTexasInfoCache == null)
        {
            return;
        }
        GameObject page = PageManager.OpenPage(PageManager.Game5JackpotPagePrefab, false);
        if (page != null)
        {
            UIGame5JackpotPage jackpotPage = page.GetComponent<UIGame5JackpotPage>();
            if (jackpotPage != null)
            {
                jackpotPage.SetTimesValues(mFixRoomTexasInfoCache);
            }
        }
    }

    /// <summary>The result sequence ended: the table is cleared for the next hand.</summary>
    private void HandleEndResult()
    {
        if (!mIsStartPlayResult)
        {
            return;
        }
        mGameResultControl.Stop();
        ResetTableForNewRound();
    }

    /// <summary>The shuffle in the middle of the table, shown until the deal starts.</summary>
    private IEnumerator ShuffleRoutine()
    {
        mGame4CutdownRoot.SetActive(true);
        if (mXipaiAnimation != null)
        {
            mXipaiAnimation.SetActive(true);
        }
        while (mGame4CutdownRoot.activeSelf)
        {
            yield return null;
        }
        xipaiCoroutine = null;
    }

    /// <summary>
    /// After the deal animation (delay seconds), the local seat's tiles are turned face up.
    /// </summary>
    private IEnumerator RunChipSequence(int[] cards, float delay)
    {
        yield return new WaitForSeconds(delay);
        int myChair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        if (myChair >= 0 && myChair < mGamePlayerList.Count)
        {
            mGamePlayerList[myChair].ShowCardsDefault(cards, true, 0.65f, false, -1);
        }
        mCheckCardCor = null;
    }

    /// <summary>
    /// Rolls the pot counter from mCurJumpValue to mToJumpValue in mAllJumpTime, one step each
    /// mJumpTime.
    /// </summary>
    private IEnumerator JumpValueRoutine()
    {
        long from = mCurJumpValue;
        long to = mToJumpValue;
        int steps = Mathf.Max(1, (int)(mAllJumpTime / mJumpTime));
        for (int i = 1; i <= steps; i++)
        {
            yield return new WaitForSeconds(mJumpTime);
            long value = from + (to - from) * i / steps;
            SetChipNumberText(value.ToString().ToCharArray(), true);
        }
        mCurJumpValue = to;
        mJumpCor = null;
    }

    /// <summary>
    /// A pot's chip pile grows by level to targetLevel (1 to 4, each a quarter of the room
    /// maximum), two chip images a step; startFromZero builds it up from an empty pile.
    /// </summary>
    private IEnumerator ChipStackSteps(GameObject chipsRoot, bool startFromZero, int targetLevel, float stepDelay, long currentGold)
    {
        chipsRoot.transform.localScale = Vector3.one;
        float[] levelTops = new float[] { mMaxGold / 4, mMaxGold / 2, mMaxGold / 4 * 3, mMaxGold };
        int childCount = chipsRoot.transform.childCount;
        int level = startFromZero ? 0 : curChipsLevel;
        while (level < targetLevel)
        {
            Sprite sprite = GetChipSprite(level + 1);
            // The last level shows only as many pairs as its share of the level's top.
            int shown = 8;
            if (level + 1 == targetLevel)
            {
                shown = 2;
                float top = levelTops[Mathf.Clamp(level, 0, levelTops.Length - 1)];
                if (currentGold >= top / 4) shown = 4;
                if (currentGold >= top / 2) shown = 6;
                if (currentGold >= top / 4 * 3) shown = 8;
            }
            for (int i = 1; i <= 8 && i < childCount; i++)
            {
                chipsRoot.transform.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 1; i <= shown && i < childCount; i++)
            {
                chipsRoot.transform.GetChild(i).GetComponent<Image>().sprite = sprite;
                chipsRoot.transform.GetChild(i).gameObject.SetActive(true);
                yield return new WaitForSeconds(stepDelay);
            }
            level++;
        }
        if (!startFromZero)
        {
            curChipsLevel = level;
        }
        chipsCoroutine = null;
    }

    /// <summary>The showdown: the PK sign, then the result sequence and the hands in the move history.</summary>
    private sealed class CompCardsIterator : LazyRoutine
    {
        internal DominoProto.SC_SUBS_COMP_CARDS_RES result;
        internal UIGame5Root owner;

        protected override IEnumerator Steps()
        {
            return owner.CompCardsSteps(result);
        }
    }

    private IEnumerator CompCardsSteps(DominoProto.SC_SUBS_COMP_CARDS_RES result)
    {
        mTablePKGo.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // A special win (winNoticeType not 0) gets the PK sign's bounce first.
        if (result.GameResult != null && result.GameResult.Length > 0 && result.GameResult[0].winNoticeType != 0)
        {
            mPkGoTweener = mTablePKGo.transform.DOScale(mPkGoTf[1].localScale, mPkTweenTime).SetEase(Ease.OutElastic).OnComplete(() => mPkGoTweener = null);
            yield return new WaitForSeconds(mPkTweenTime + mPkWaitTime);
            ResetPkPosition(0);
        }
        pkCoroutine = null;
        mGameResultControl.StartResult(result, this);
        if (result.AllPlayerCmpRes != null)
        {
            for (int i = 0; i < result.AllPlayerCmpRes.Length; i++)
            {
                ShowWinTypeResult(result.AllPlayerCmpRes[i].nickName, result.AllPlayerCmpRes[i].cardList, result.AllPlayerCmpRes[i].cardType);
            }
        }
    }

    private sealed class WaitIterator : LazyRoutine
    {
        internal UIGame5Root owner;

        protected override IEnumerator Steps()
        {
            yield return new WaitForSeconds(owner.mCountTableTime);
        }
    }

    private sealed class ChipAnimationIterator : LazyRoutine
    {
        internal GameObject chipObject;
        internal bool hasDelay;
        internal bool isLoop;
        internal int stepIndex;
        internal float elapsed;
        internal long totalValue;
        internal UIGame5Root owner;

        protected override IEnumerator Steps()
        {
            // hasDelay (a pile that already shows its count) keeps the pile's level; isLoop builds
            // it up from nothing.
            return owner.ChipStackSteps(chipObject, isLoop && !hasDelay, stepIndex, elapsed, totalValue);
        }
    }
}
