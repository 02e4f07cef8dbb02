using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PointGame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fields the other parts of RootForPointGame use, and its Awake.
/// </summary>
public partial class RootForPointGame : MonoBehaviour
{
    /// <summary>
    /// Which seat slots a table of n players uses: row n, one column per slot of
    /// mGame4PlayerArray (and of the 3D table's seat items); 1 marks a slot in use. A table of n
    /// players uses its first n slots. Chair ids count only the slots in use, in slot order.
    /// </summary>
    internal static int[,] mSetOpenSet = new int[8, 9]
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

    private static RootForPointGame _instance;

    // Placeholders of the Domino text table's move-history and countdown lines.
    private string MOVEHIS_KEY_NAME = "{NAME}";
    private string MOVEHIS_KEY_MONEY = "{MONEY}";
    private string MOVEHIS_KEY_CARD = "{CARD}";
    private string MOVEHIS_KEY_CARDTYPE = "{CARDTYPE}";
    private string MOVEHIS_KEY_FEE = "{FEE}";
    private string MOVEHIS_KEY_GAMENUM = "{GAMENUM}";
    private string CHECK_CARD_KEY_TIME = "{TIME}";

    /// <summary>
    /// Entries the move history keeps: slot 0 holds the read status, slots 1 to 190 the lines,
    /// and slot 190 becomes the head index once the list is full (UIPointChatPage reads it there).
    /// </summary>
    private const int MAX_HISTOYR_STR_COUNT = 190;

    [SerializeField] private Point3DController m_3DController;
    [SerializeField] private UIPointPlayer[] mGame4PlayerArray;
    [SerializeField] private GameObject[] mPlayerFivePtn;
    [SerializeField] private GameObject[] mPlayerSevenPtn;
    [SerializeField] private UIPointTurnBar mTurnBar;
    [SerializeField] private UIPointUserBar mUserBar;
    [SerializeField] private UIPointResultControl mGameResultControl;
    [SerializeField] private UIGamePointBuyJackpot mGame4BuyJackpot;

    // Pots: one root per side pot (children "Chips", "Chips (1)" .. "Chips (7)", "ChipsCount").
    [SerializeField] private GameObject[] mGame5AllinChipsRoot;
    [SerializeField] private Text[] mGame5AllinChipsText;
    [SerializeField] private Sprite[] mChipsImage;

    [SerializeField] private Sprite[] cardFornt;
    [SerializeField] private Texture[] cardForntTexture;
    [SerializeField] private Texture[] m_HeadTextureAry;
    [SerializeField] private Sprite[] mEmojAllSpriteLists;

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

    // Objects the table only clears on destroy.
    [SerializeField] private GameObject mGame4CutdownRoot;
    [SerializeField] private GameObject mGame4ChipsRoot;
    [SerializeField] private GameObject mTableChipsRootObj;
    [SerializeField] private GameObject[] mTableNumGo;
    [SerializeField] private GameObject mXipaiAnimation;
    [SerializeField] private GameObject mBroadcast;

    internal string mGameID;
    private string mRoomID;
    private int mMaxPlayer;
    private int mSmallBlind;
    private long mMaxGold;
    private int mLogicSeq;
    private bool mIsSitDown;
    private bool mIsGameStart;
    private bool mIsStartPlayResult;
    private DominoProto.FixRoomTexasInfo mFixRoomTexasInfoCache;
    private DominoProto.SC_SUBS_SEND_HAND_CARD mSendHandCard;

    private long mAllGameChip;
    private int mCurChipsCount;
    private int curChipsLevel;

    private float mCheckCardEndTime;
    private float mCountAllTime;
    private float mCountSubTime;

    private float mNextQueryJeackPotTime = -1f;
    private int mJumpSpeed;
    private long mCurJumpValue;
    private long mToJumpValue;

    private int mOpenHistoryPageTimes;
    private GameObject mEscapeMessageBox;

    private Tweener mTablePotChange;
    private Tweener mPkGoTweener;
    private Tweener mPkTxtTweener;
    private Coroutine mJumpCor;
    private Coroutine mCheckCardCor;
    private Coroutine chipsCoroutine;
    private Coroutine mChipTextChangeCor;
    private Coroutine pkCoroutine;
    private Coroutine xipaiCoroutine;
    private TweenCallback PkCompleteCallback;
    private TweenCallback mOnShowBankerTweenCallBackAct;
    private TweenCallback mOnShowBankerTweenCallBackAct2;

    public delegate void ChipTweenCallback();

    private void Awake()
    {
        // Sets the instance and the landscape orientation.
        LockScreenOrientation();
        mBackButton.onClick.AddListener(OnBackClicked);
        mChatButton.onClick.AddListener(OnChatClicked);
        mJackpotButton.onClick.AddListener(OnJackpotButtonClick);
        mHistoryButton.onClick.AddListener(OpenHistoryPage);
        mAddChipsButton.onClick.AddListener(OnAddChipsClicked);
        // Game messages. The stand-up (13), room re-entry (14) and jackpot (4) listeners are added
        // in Start.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GameEventType.GameStatusChange, OnDominoEvent);
    }

    /// <summary>
    /// The removals that the other OnDestroy (with the Start registrations) does not make.
    /// </summary>
    private void RemoveGameListener()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GameEventType.GameStatusChange, OnDominoEvent);
        }
        if (_instance == this)
        {
            _instance = null;
        }
    }

    /// <summary>
    /// Lays the table out for a room of count players: five seats for up to five players, seven
    /// above that. The 3D table takes the open seats of that size and the 2D seats move to their
    /// anchors.
    /// </summary>
    private void InitPlayersHead(int count)
    {
        if (count < 0 || count >= mSetOpenSet.GetLength(0))
        {
            Debug.LogError("error player count form server : " + count);
            return;
        }
        mMaxTableNum = count;
        mMaxTableCapatily = count <= 5 ? 5 : 7;
        if (m_3DController != null)
        {
            m_3DController.Init(count);
            m_3DController.SetupTableLayout(count);
        }
        for (int i = 0; i < mGame4PlayerArray.Length && i < mSetOpenSet.GetLength(1); i++)
        {
            if (mSetOpenSet[count, i] == 1)
            {
                mGame4PlayerArray[i].LayoutByRoomCount(-1, mMaxTableCapatily);
            }
        }
    }

    /// <summary>The showdown sign and its text go back to position index and are hidden.</summary>
    private void ResetPkPosition(int index)
    {
        mTablePKGo.transform.position = mPkGoTf[index].position;
        if (mTablePkTxt != null)
        {
            mTablePkTxt.transform.position = mPkTxtTf[index].position;
            mTablePkTxt.SetActive(false);
        }
        mTablePKGo.SetActive(false);
    }

    /// <summary>The showdown sequence: the PK sign, then the result control.</summary>
    private IEnumerator CompareCardsRoutine(DominoProto.SC_SUBS_COMP_CARDS_RES res)
    {
        return new CompCardsCoroutine { owner = this, pkResult = res };
    }

    /// <summary>
    /// Rolls the pot counter from mCurJumpValue to mToJumpValue in mAllJumpTime, one step each
    /// mJumpTime.
    /// </summary>
    private IEnumerator JumpRoutine()
    {
        long from = mCurJumpValue;
        long to = mToJumpValue;
        int steps = Mathf.Max(1, (int)(mAllJumpTime / mJumpTime));
        for (int i = 1; i <= steps; i++)
        {
            yield return new WaitForSeconds(mJumpTime);
            long value = from + (to - from) * i / steps;
            DisplayDigits(value.ToString().ToCharArray(), true);
        }
        mCurJumpValue = to;
        mJumpCor = null;
    }

    private void AnimTextColor(Text label, bool lit)
    {
        label.color = lit ? Color.yellow : Color.white;
    }

    /// <summary>Add chips (sub 14): a seat bought more chips.</summary>
    private void HandleAddChips(DominoProto.SC_SUBS_ADD_CHIPS addChips)
    {
        int chair = addChips.iCharId;
        int myChair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        AppendAddChipsHistory(mGamePlayerList[chair].GetPlayerName(), addChips.addToJetton);
        mGamePlayerList[chair].ResetPokerGame();
        if (myChair == chair)
        {
            DominoProto.FixRoomTexasInfo fixRoom = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomInfo.fixRoomPrivate);
            // Once the chips reach the room maximum no more can be added.
            if (fixRoom.maxGold <= addChips.addToJetton)
            {
                SetButtonInteractable2(mAddChipsButton, false);
                PageManager.ClosePopupByKey(PageManager.TakeCoinPageAltPath());
            }
            LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(addChips.allPacketJetton);
        }
        mGamePlayerList[chair].UpdateChipView(addChips.addToJetton, false);
        m_3DController.SetSeatJetton(chair, addChips.addToJetton);
    }

    // Start also registers these four under GlobalEventNotify.EnumEventID: the room's members
    // changed, a bare game result, a stop and a sit-down.

    private void HandleShowRoomInfoEvent(int eventId, object data)
    {
        // The members changed (a sit-down or a stand-up): the room is laid out again, but the
        // sequence stays where the game's messages took it, past the room-enter snapshot's.
        int logicSeq = mLogicSeq;
        ApplyRoomEnter();
        mLogicSeq = logicSeq;
    }

    private void HandleGameResultEvent(int eventId, object data)
    {
        DominoProto.SC_SUBS_COMP_CARDS_RES result = data as DominoProto.SC_SUBS_COMP_CARDS_RES;
        if (result != null)
        {
            ProcessCompCardsResult2(result);
        }
    }

    private void HandleBackStressEvent(int eventId, object data)
    {
        StopPlayResult();
    }

    private void HandleSitDown(int eventId, object data)
    {
        UpdatePlayersSitState();
    }

    /// <summary>
    /// The state of the chip-stack coroutine of ChipsFlyRoutine; it runs IChipsChange with the
    /// arguments it holds.
    /// </summary>
    private sealed class ChipsFlyRoutineState : LazyRoutine
    {
        internal RootForPointGame owner;
        internal bool startFromZero;
        internal float stepDelay;
        internal int targetLevel;
        internal long currentGold;
        internal GameObject chipsRoot;
        internal bool readCountFromText;

        protected override IEnumerator Steps()
        {
            return owner.IChipsChange(chipsRoot, readCountFromText, startFromZero, targetLevel, stepDelay, currentGold);
        }
    }
}
