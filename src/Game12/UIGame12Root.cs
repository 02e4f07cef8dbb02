/*
 * Drives the client table for a three-dice betting game. It loads room state from the lobby's
 * room-enter data and listens on the global event channel for game messages and reconnect notices.
 * It sends bet, confirm, double, repeat, clear, undo, history and leave requests to the server.
 * Incoming messages first pass a sequence check in OnGameMessage, then go to a handler that
 * updates the shared chip dictionaries, balance fields and phase display. Table slots are numbered
 * 0 to 37, and GetChipArrayIndex and GetOddsAndType convert between a slot and the server's bet
 * type and start value. OnGameInfo must run before the handlers, because they read CurPlayerInfo
 * and the limit arrays it fills.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game12
{
    // game 12 root
    public class UIGame12Root : MonoBehaviour
    {
        [SerializeField]
        private UIGame12TextInfo mTextInfoScp;                  // text info
        [SerializeField]
        private UIGame12DataHistory m_DataHishtoryScp;          // Payout history
        [SerializeField]
        private UIGame12DataRule m_DataRuleScp;                 // Rules
        [SerializeField]
        private UIGame12DataTableHistory m_DataTableHistoryScp; // Table history
        [SerializeField]
        private UIGame12WhirlManager mWhirlMgScp;               // Screen rotate
        [SerializeField]
        private UIGame12TableChips mTableChipsScp;              // All chips
        [SerializeField]
        private UIGame12TableButtons mTableButtonsScp;          // All buttons
        [SerializeField]
        private UIGame12Prompt mTableTipsScp;                   // Prompt box
        [SerializeField]
        private UIGame12Box mBoxInfoScp;
        [SerializeField]
        private UIGame12Resulet mResultScp;                     // Game result box
        [SerializeField]
        private Game7.UIGame7FloatingBox m_FloatingBox;                 // FloatingBox
        [SerializeField]
        private UIGame12DataHistroyItem mHistoryDetail;
        [SerializeField]
        private UIGame7LiveStream m_LiveStreamScp;

        /// <summary>
        /// Image tips shown through the prompt box: after the local player's bets are confirmed, in
        /// ShowNoMoreBetsCue, at game start, and when the dealing phase is displayed.
        /// </summary>
        [SerializeField]
        private Sprite mArtFontBetConfirmSpt;
        [SerializeField]
        private Sprite mArtFontChipsBugouSpt;
        [SerializeField]
        private Sprite mArtFontPlaceBetsSpt;
        [SerializeField]
        private Sprite mArtFontStartdealingSpt;
        /// <summary>
        /// Read only through GetCardSprite, which clamps the index into this array's range.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CardTypeSpt;

        /// <summary>
        /// Displayed balance, with the local player's pending chips already taken out.
        /// CurPlayerInfo.jetton keeps the balance from before those chips, and OnClear_NotSurBet
        /// restores this field from it.
        /// </summary>
        private long mPlayerJetton;
        /// <summary>
        /// Round bet total. Bet handlers add each pending bet to it, OnClear_NotSurBet subtracts
        /// the pending sum with a floor of zero, and a confirm or a new round sets it to zero.
        /// </summary>
        private long mTotalBet;
        /// <summary>
        /// Chip value the player has picked. SetOneChipAmountNow writes it only for positive
        /// amounts, and PlaceBetOnIndex sends it as the bet count and uses it in the balance and
        /// limit checks.
        /// </summary>
        private long mSelectedChip;
        /// <summary>
        /// Sum of the local player's confirmed chips this round. It is rebuilt from confirmBetLists
        /// in OnGameInfo, grown by confirm replies and replaced by the result message.
        /// </summary>
        private long mConfirmedBet;
        /// <summary>
        /// Sum of the local player's unconfirmed chips, kept equal to the values in
        /// mUnConfirmNumberDic by the handlers that add chips and by OnClear_NotSurBet, which
        /// zeroes it.
        /// </summary>
        private long mPendingBet;
        /// <summary>
        /// Room-wide stake limits from the room data. OnGameInfo copies them into every per-type
        /// level when the server's first max level is zero, and FlushDataFromNet shows them.
        /// </summary>
        private long mMinBlind;
        private long mLastRoundMark;
        /// <summary>
        /// Per-type arrays indexed by (int)BetOddsType: chip values handed to the table buttons,
        /// then the highest and lowest allowed total for one slot of that type.
        /// </summary>
        private long[] mBlindShowLevels;
        private long[] mBlindMaxLevels;
        private long[] mBlindMinLevels;
        /// <summary>
        /// Payout odds indexed by (int)BetOddsType. The array is null until OnGameInfo stores it,
        /// so ShowBetFloatingBox falls back to -1 when it is missing.
        /// </summary>
        private float[] mOdds;
        /// <summary>
        /// Holds -1 while the last slot that received chips is within its limits. Otherwise it
        /// holds that slot's (int)BetOddsType, which makes ConfirmBetsNow refuse and picks the
        /// limits shown in the error tip.
        /// </summary>
        private int mSelectedBetIndex;
        private long mMaxBlind;
        private long mWinLose;
        private string mGameId;
        private string mRoomId;
        /// <summary>
        /// Last accepted server sequence number, compared against each sequenced message in
        /// ProcessNeedRevertGame; -1 after a resync request.
        /// </summary>
        private int mLogicSeq;
        private string mGameUniqueId;

        /// <summary>
        /// Local player's seat data from the room info. Its jetton field is the balance before
        /// pending chips, and the notSureBetList and confirmBetLists arrays are replaced with empty
        /// ones when the server sends null.
        /// </summary>
        private PRISALIXProto.ChairStatus CurPlayerInfo = null;
        /// <summary>
        /// Running win-highlight coroutine, if any. OnClearChip and the result handler stop it
        /// before starting over, and the coroutine clears this field itself when it finishes.
        /// </summary>
        private Coroutine ShanshuoCor = null;
        private bool IsPaymentPageShow = false;
        private long BaseOneChip = 1000;
        private bool IsFirst = true;

        /// <summary>
        /// Bet types whose odds are 10 or more. OnGameInfo appends to it, and the result handler
        /// plays the lucky-win sound when a winning bet has one of these types.
        /// </summary>
        private List<BetOddsType> CurTenWinType = new List<BetOddsType>();

        /// <summary>
        /// Chip totals keyed by table slot 0..37, covering the local player's pending chips, the
        /// local player's confirmed chips and every player's confirmed chips. SetChipOnTable and
        /// SetAllUsersChipOnTable fill them, and OnClearChip empties all three.
        /// </summary>
        private Dictionary<int, long> mUnConfirmNumberDic = new Dictionary<int, long>();
        private Dictionary<int, long> mConfirmBeNumberDic = new Dictionary<int, long>();
        private Dictionary<int, long> mTotalCofmNumberDIc = new Dictionary<int, long>();
        /// <summary>
        /// Winning slots collected by the highlight coroutine; emptied by OnClearChip at the next
        /// round.
        /// </summary>
        private List<int> mWinGameBetLst = new List<int>();

        private int TotalCount = 80000;
        private int CurCount = 80000;

        /// <summary>
        /// Set in Awake and reset to null in OnDestroy, so GetInstance returns null outside the
        /// lifetime of the live table.
        /// </summary>
        private static UIGame12Root _instance = null;

        public static UIGame12Root GetInstance()
        {
            return _instance;
        }

        private void Awake()
        {
            _instance = this;
        }

        private void Start()
        {
            ResetGameSceneState();
        }

        /// <summary>
        /// Runs every frame to handle the back key and device tilt.
        /// </summary>
        private void Update()
        {
            // The back key toggles the leave dialog: it closes the dialog when visible, otherwise
            // it asks to confirm leaving, and confirming calls Game12_Prompt_OnLeaveConfirmBtn.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (mBoxInfoScp.IsVisible)
                {
                    mBoxInfoScp.CloseDialog();
                }
                else
                {
                    mBoxInfoScp.ShowDialog(LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_BOX_TITLE_LEAVE), LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_BOX_CONTENT_LEAVE), new UIGame12Box.ConfirmCallback(Game12_Prompt_OnLeaveConfirmBtn), UIGame12Box.ButtonMode.Button_Ok_Close);
                }
            }

            // Tilt checks are skipped on the Windows player and editor. Input.acceleration is in
            // units of gravity, so 0.8 means the device is tilted most of the way onto that axis.
            if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
            {
                // A strong sideways x reading combined with the whirl manager's vertical-screen
                // check closes the floating box, shows the orientation tip with false, and hides
                // the history panels and tab highlights.
                if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
                {
                    if (mWhirlMgScp.GetScreenStatus(DisplayOrientation.VerticalScreen))
                    {
                        if (m_FloatingBox)
                            m_FloatingBox.Close();

                        LMMonoSingleton<GameManager>.GetInstance().ShowUpdateOrientationTips(false);
                        m_DataTableHistoryScp.HideHistoryPanel();
                        m_DataHishtoryScp.ClearCloseListeners();
                        mTableButtonsScp.UpdateTabSprites(MenuTab.CloseAll);
                    }
                }
                // A strong y reading combined with the horizontal-screen check shows the
                // orientation tip with true and reopens the history tab through OnClose.
                if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
                {
                    if (mWhirlMgScp.GetScreenStatus(DisplayOrientation.HorizontalScreen))
                    {
                        if (m_FloatingBox)
                            m_FloatingBox.Close();

                        LMMonoSingleton<GameManager>.GetInstance().ShowUpdateOrientationTips(true);
                        OnClose();
                    }
                }
            }
        }

        /// <summary>
        /// Unregisters both global listeners and drops references. The guard uses
        /// GetInstanceWithoutCreate so that teardown does not create a new notifier.
        /// </summary>
        private void OnDestroy()
        {
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                // Removal works with fresh delegate objects because C# delegates compare equal
                // when they share the same target and method.
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, new GlobalEventHandler(OnGameMessage));
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(14, new GlobalEventHandler(OnNetStatus));
            }

            //instance
            _instance = null;
            //scp//
            mTextInfoScp = null;
            m_DataHishtoryScp = null;
            m_DataTableHistoryScp = null;
            m_DataRuleScp = null;
            mWhirlMgScp = null;
            mTableChipsScp = null;
            mTableButtonsScp = null;
            mTableTipsScp = null;
            mBoxInfoScp = null;
            mResultScp = null;
            //status//
            CurPlayerInfo = null;
            //dic//
            mUnConfirmNumberDic = null;
            mConfirmBeNumberDic = null;
            mTotalCofmNumberDIc = null;
            //lst//
            CurTenWinType = null;
            mWinGameBetLst = null;
            //coroutine//
            ShanshuoCor = null;
            //sp//
            mArtFontBetConfirmSpt = null;
            mArtFontChipsBugouSpt = null;
            m_LiveStreamScp = null;
        }

        // reset this game scene
        internal void ResetGameSceneState()
        {
            // Prepares the scene for a fresh room: it resets the button and video setup, leaves
            // any previous stream and starts the background music.
            mTableButtonsScp.SetUpChipInputAndVideo();
            m_LiveStreamScp.GoOutRoom();

            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_BG), false);

            // In landscape the history panel opens at once.
            if (LMMonoSingleton<GameManager>.GetInstance().IsHorSreen())
            {
                OnClose();
            }

            // Listeners are registered before OnGameInfo runs. Event 9 carries game messages and
            // event 14 carries network status changes that trigger a reload.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, new GlobalEventHandler(OnGameMessage));
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, new GlobalEventHandler(OnNetStatus));

            // Clearing the selected index and raising IsFirst makes OnGameInfo run its one-time
            // setup and start with confirm allowed.
            SetSelectedBetIndex(-1);
            IsFirst = true;

            OnGameInfo();

            // The payout history (command 14) is requested up front. Its reply arrives through
            // OnGameMessage as message 14.
            PRISALIXProto.SC_SUBS_QUERY_ROW_HISTORY request = new PRISALIXProto.SC_SUBS_QUERY_ROW_HISTORY();
            string data = JsonUtility.ToJson(request);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 14, data);

            LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Clear();
        }

        // Network information processing
        private void OnGameInfo()
        {
            // Rebuilds the whole table from the lobby's room-enter body, both on entry and after a
            // reconnect. It returns quietly when that body is absent and logs an error when the
            // room info or its private JSON is missing.
            ClientProto.SC_CMD_ROOM_ENTER_body enterInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (enterInfo == null)
            {
                return;
            }

            ClientProto.FixRoomInfo roominfo = enterInfo.roomInfo;
            if (roominfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
                return;
            }

            string res = roominfo.fixRoomPrivate;
            if (res == null)
            {
                Debug.LogError("fixRoomPrivate is null!!");
                return;
            }

            PRISALIXProto.PveRoomPRISALIXInfo pveRoomPRISALIXInfo = JsonUtility.FromJson<PRISALIXProto.PveRoomPRISALIXInfo>(res);

            // Title, orientation and chip setup run only once per scene reset, while the remaining
            // steps run on every reload.
            if (IsFirst)
            {
                IsFirst = false;
                mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_TITLE));
                mWhirlMgScp.SetScreenStatus(LMMonoSingleton<GameManager>.GetInstance().IsHorSreen() ? DisplayOrientation.HorizontalScreen : DisplayOrientation.VerticalScreen);
                mTableChipsScp.Init();
            }

            if (pveRoomPRISALIXInfo.gameStatus.gameStatus == GameState3.enGameState_noStart)
            {
                Debug.Log("<color=#00FF41FF>---------------------------- waite game -----------------</color>");
            }

            // Limits, balance and ids are stored before the chips are rebuilt, because
            // SetChipOnTable and the tips read them.
            SetMinBlind(pveRoomPRISALIXInfo.blindMin);
            SetMaxBlind(pveRoomPRISALIXInfo.blindMax);
            BaseOneChip = pveRoomPRISALIXInfo.blindMin;

            SetBlindShowLevels(pveRoomPRISALIXInfo.blindShow);

            //logicSeq
            SetLogicSeq(pveRoomPRISALIXInfo.gameStatus.logicSeq);
            // The balance from the room data already excludes pending chips. Further down, the
            // pending sum is subtracted again from the displayed balance only.
            CurPlayerInfo = pveRoomPRISALIXInfo.gameStatus.nowPlayer;
            SetPlayerJetton(pveRoomPRISALIXInfo.gameStatus.nowPlayer.jetton);

            SetGameId(enterInfo.gameid);
            SetRoomId(enterInfo.roomid);

            SetConfirmedBet(0);
            SetPendingBet(0);
            SetWinLose(0);

            // Null bet lists become empty arrays so that the loops below and later handlers can
            // iterate them without checks.
            if (CurPlayerInfo.notSureBetList == null)
                CurPlayerInfo.notSureBetList = new PRISALIXProto.oneBet[0];
            if (CurPlayerInfo.confirmBetLists == null)
                CurPlayerInfo.confirmBetLists = new PRISALIXProto.oneBet[0];

            SetLastRoundMark(-1);

            // Everything is cleared first, so a reload after reconnect does not stack chips on top
            // of the old display.
            OnClearChip();
            mTableChipsScp.ResetHighlights();
            mTableButtonsScp.Init(pveRoomPRISALIXInfo.blindShow);

            //game id
            mTextInfoScp.SetPeriodText(pveRoomPRISALIXInfo.gameStatus.gameUniqueId);

            //Get 10 game
            for (int i = 0; i < pveRoomPRISALIXInfo.odds.Length; i++)
            {
                // Any odds value of 10 or more marks that bet type, whose index in the odds array
                // is its BetOddsType, for the lucky-win sound.
                if (pveRoomPRISALIXInfo.odds[i] >= 10f)
                {
                    CurTenWinType.Add((BetOddsType)i);
                }
            }

            //get chip limit
            SetBlindMaxLevels(pveRoomPRISALIXInfo.blindMaxLists);
            SetBlindMinLevels(pveRoomPRISALIXInfo.blindMinLists);

            // init chip limit
            if (ReadBlindMaxLevels()[0] == 0)
            {
                // When the server sends zero as the first max level, every type falls back to the
                // room-wide limits. For example, blindMin 100 and blindMax 5000 give 100..5000 for
                // every slot type.
                for (int i = 0; i < ReadBlindMaxLevels().Length; i++)
                {
                    ReadBlindMaxLevels()[i] = ReadMaxBlind();
                    ReadBlindMinLevels()[i] = GetMinBlind();
                }
            }

            m_DataTableHistoryScp.RefreshLimitLabels(GetMinBlind(), ReadMaxBlind(), GetMinBlind(), ReadMaxBlind());

            //Handle my chips
            foreach (PRISALIXProto.oneBet confirmBet in CurPlayerInfo.confirmBetLists)
            {
                // Own confirmed chips are placed first. SetChipOnTable also adds them to the
                // all-players map, which it needs for its display call.
                SetConfirmedBet(GetConfirmedBet() + confirmBet.betCount);
                SetChipOnTable(false, confirmBet);
            }

            //Handle all users
            mTotalCofmNumberDIc.Clear();
            // The all-players map was cleared just before this loop, so the totals come only from
            // allConfirmBetLists and the own chips added above are not counted twice.
            foreach (PRISALIXProto.oneBet betInfo in pveRoomPRISALIXInfo.gameStatus.allConfirmBetLists)
            {
                SetAllUsersChipOnTable(betInfo);
            }

            //Handle Unconfirm
            if (pveRoomPRISALIXInfo.gameStatus.gameStatus == GameState3.enGameState_bet)
            {
                // Unconfirmed chips are restored only during betting; in other phases they stay
                // off the table.
                foreach (PRISALIXProto.oneBet oneBet in CurPlayerInfo.notSureBetList)
                {
                    SetPendingBet(GetPendingBet() + oneBet.betCount);
                    SetChipOnTable(true, oneBet);
                }
            }

            // Example: a balance of 1000 with 300 pending displays 700 and a round total of 300,
            // while CurPlayerInfo.jetton stays 1000.
            SetTotalBet(GetPendingBet());
            SetPlayerJetton(GetPlayerJetton() - GetPendingBet());

            FlushDataFromNet(false);

            // A result phase without a usable last result is shown as dealing. Otherwise the
            // result handler draws the result, and the phase call is skipped.
            GameState3 gameStatus = pveRoomPRISALIXInfo.gameStatus.gameStatus;
            bool resultShown = false;
            if (pveRoomPRISALIXInfo.gameStatus.gameStatus == GameState3.enGameState_result)
            {
                if (pveRoomPRISALIXInfo.gameStatus.lastResult == null || pveRoomPRISALIXInfo.gameStatus.lastResult.nowPlayer == null)
                {
                    gameStatus = GameState3.enGameState_dealing;
                }
                else
                {
                    Process_SC_SUBS_GAME_RESULET(pveRoomPRISALIXInfo.gameStatus.lastResult);
                    resultShown = true;
                }
            }

            if (!resultShown)
            {
                ProcessGameStatus(gameStatus, pveRoomPRISALIXInfo.gameStatus.curOpAllSce, pveRoomPRISALIXInfo.gameStatus.curOpRemainSec, false);
            }

            // get background history and payout
            RequestPanelData(MenuTab.History, GetScreenMode() == DisplayOrientation.HorizontalScreen);
            // Both panels' data is requested without toggling them. The history request passes
            // true in landscape, so that panel is opened first and the request is sent only if it
            // opened.
            RequestPanelData(MenuTab.Payment, false);

            // get odds
            SetOdds(pveRoomPRISALIXInfo.odds);

            // In portrait the side panels start hidden and no tab is highlighted.
            if (!LMMonoSingleton<GameManager>.GetInstance().IsHorSreen())
            {
                m_DataTableHistoryScp.HideHistoryPanel();
                m_DataHishtoryScp.ClearCloseListeners();
                mTableButtonsScp.UpdateTabSprites(MenuTab.CloseAll);
            }

            // The live stream starts only when the room supplies a video address.
            if (!String.IsNullOrEmpty(pveRoomPRISALIXInfo.gameStatus.vedioAddress))
            {
                m_LiveStreamScp.InitStreamUrl(pveRoomPRISALIXInfo.gameStatus.vedioAddress, true);
            }
        }

        /// <summary>
        /// Switches the table's controls, banners and result box to a game phase. The time
        /// arguments are in milliseconds and are passed on as whole seconds, for example 15000
        /// becomes 15.
        /// </summary>
        private void ProcessGameStatus(GameState3 gamestatus, int curOpAllSce = 0, int curOpRemainSec = 0, bool IsAnim = true)
        {
            switch (gamestatus)
            {
                case GameState3.enGameState_noStart:
                    mTableChipsScp.ApplyOrientation(false, IsAnim);
                    mTableButtonsScp.ShowTableButtons(false);
                    // Waiting and betting phases put the chip table in one orientation state.
                    // Stop, dealing and result phases put it in the other and hide the buttons.
                    mTextInfoScp.ShowWaitPhaseAlt(curOpAllSce / 1000, curOpRemainSec / 1000);
                    FlushChipEffect(false);
                    mResultScp.HideResult();
                    break;
                case GameState3.enGameState_bet:
                    mTableChipsScp.ApplyOrientation(false, IsAnim);
                    mTableButtonsScp.ShowTableButtons(IsAnim);
                    mTextInfoScp.ShowStartPhase(curOpAllSce / 1000, curOpRemainSec / 1000);
                    FlushChipEffect(true);
                    mResultScp.HideResult();
                    break;
                case GameState3.enGameState_waitDealing:
                    mTableChipsScp.ApplyOrientation(true, IsAnim);
                    mTableButtonsScp.HideTableButtons(IsAnim);
                    mTextInfoScp.ShowStopPhaseRestart();
                    FlushChipEffect(false);
                    mResultScp.HideResult();
                    break;
                case GameState3.enGameState_dealing:
                    // Dealing is always shown without animation and also plays the start-dealing
                    // image and sound.
                    mTableChipsScp.ApplyOrientation(true, false);
                    mTableButtonsScp.HideTableButtons(false);
                    mTextInfoScp.ShowDealingBannerRestart();
                    FlushChipEffect(false);
                    mResultScp.HideResult();
                    ShowSpriteTip(mArtFontStartdealingSpt);
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_STARTDEALING));
                    break;
                case GameState3.enGameState_result:
                    // The result phase leaves the result box alone, because the result handler
                    // fills and shows it around this call.
                    mTableChipsScp.ApplyOrientation(true, IsAnim);
                    mTableButtonsScp.HideTableButtons(IsAnim);
                    mTextInfoScp.ShowResultPhaseRestart();
                    FlushChipEffect(false);
                    break;
                default:
                    Debug.LogError("Error game status.");
                    break;
            }
        }

        // Enable or disable the betting controls
        private void FlushChipEffect(bool canBet)
        {
            // While betting is open, the buttons depend on the chips: pending chips unlock the bet
            // actions, confirmed chips alone lock them, and with no chips only the repeat button
            // shows.
            if (canBet)
            {
                if (GetPendingBet() != 0)
                {
                    mTableButtonsScp.UnlockBetActionButtons();
                }
                else if (GetConfirmedBet() != 0)
                {
                    mTableButtonsScp.LockBetActionButtons();
                }
                else
                {
                    mTableButtonsScp.ShowSameButtonOnly();
                }
                mTableChipsScp.EnableTable();
            }
            else
            {
                mTableButtonsScp.LockBetActionButtons();
                mTableChipsScp.DisableTable();
            }
        }

        // On message process
        private void OnGameMessage(int objID, object param)
        {
            // Only PrisalixEvent2 payloads are handled; any other event type on this channel is
            // ignored.
            if (param.GetType() != typeof(PrisalixEvent2))
            {
                return;
            }
            // The first switch runs the sequence check for every message type that carries
            // logicSeq. Types 12, 13, 14 and 15 skip the check and are never dropped.
            PrisalixEvent2 arg = (PrisalixEvent2)param;
            bool processRevert = false;
            switch (arg.Id)
            {
                case 1:
                    processRevert = ProcessNeedRevertGame(arg.SC_SUBS_SEND_BET.logicSeq);
                    break;
                case 6:
                    processRevert = ProcessNeedRevertGame(arg.SC_SUBS_SEND_BET_2X.logicSeq);
                    break;
                case 8:
                    processRevert = ProcessNeedRevertGame(arg.SC_SUBS_GAME_START.logicSeq);
                    break;
                case 5:
                    processRevert = ProcessNeedRevertGame(arg.SC_SUBS_SEND_SAME_GAME.logicSeq);
                    break;
                case 3:
                    processRevert = ProcessNeedRevertGame(arg.SC_SUBS_SEND_BET_UNDO.logicSeq);
                    break;
                case 7:
                    processRevert = ProcessNeedRevertGame(arg.SC_SUBS_GAME_RESULET.logicSeq);
                    break;
                case 4:
                    processRevert = ProcessNeedRevertGame(arg.SC_SUBS_SEND_BET_CLEAR.logicSeq);
                    break;
                case 9:
                    processRevert = ProcessNeedRevertGame(arg.SC_SUBS_GAME_STOP_BET.logicSeq);
                    break;
                case 10:
                    processRevert = ProcessNeedRevertGame(arg.SC_SUBS_GAME_DEALING.logicSeq);
                    break;
                case 2:
                    // Bet confirmations are checked only for the local player, because other
                    // players' confirmations come on the same message type.
                    processRevert = ProcessNeedRevertGame(arg.SC_SUBS_SEND_BET_CONFIRM.logicSeq, arg.SC_SUBS_SEND_BET_CONFIRM.playerid);
                    break;
                case 16:
                    processRevert = ProcessNeedRevertGame(arg.SC_SUBS_BET_ERROR.logicSeq);
                    break;
                default:
                    break;
            }
            // A failed check has already requested a resync, so the stale message is dropped
            // instead of being applied.
            if (processRevert)
            {
                return;
            }
            switch (arg.Id)
            {
                case 1:
                    Process_SC_SUBS_SEND_BET(arg.SC_SUBS_SEND_BET);
                    break;
                case 6:
                    Process_SC_SUBS_SEND_BET_2X(arg.SC_SUBS_SEND_BET_2X);
                    break;
                case 3:
                    Process_SC_SUBS_SEND_BET_UNDO(arg.SC_SUBS_SEND_BET_UNDO);
                    break;
                case 4:
                    Process_SC_SUBS_SEND_BET_CLEAR(arg.SC_SUBS_SEND_BET_CLEAR);
                    break;
                case 5:
                    Process_SC_SUBS_SEND_SAME_GAME(arg.SC_SUBS_SEND_SAME_GAME);
                    break;
                case 8:
                    Process_SC_SUBS_GAME_START(arg.SC_SUBS_GAME_START);
                    break;
                case 9:
                    Process_SC_SUBS_GAME_STOP_BET(arg.SC_SUBS_GAME_STOP_BET);
                    break;
                case 10:
                    Process_SC_SUBS_GAME_DEALING(arg.SC_SUBS_GAME_DEALING);
                    break;
                case 2:
                    Process_SC_SUBS_SEND_BET_CONFIRM(arg.SC_SUBS_SEND_BET_CONFIRM);
                    break;
                case 7:
                    Process_SC_SUBS_GAME_RESULET(arg.SC_SUBS_GAME_RESULET);
                    break;
                case 12:
                    Process_SC_SUBS_ROOM_BACKLOBBY(arg.SC_SUBS_ROOM_BACKLOBBY);
                    break;
                case 14:
                    Process_SC_SUBS_QUERY_ROW_HISTORY(arg.scSubsQueryRowHistory);
                    break;
                case 15:
                    Process_SC_SUBS_QUERY_HISTORY_Detail(arg.SC_SUBS_QUERY_HISTORY_Detail);
                    break;
                case 13:
                    Process_SC_SUBS_QUERY_BALL_LIST(arg.SC_SUBS_QUERY_BALL_LIST);
                    break;
                case 16:
                    Process_SC_SUBS_BET_ERROR(arg.SC_SUBS_BET_ERROR);
                    break;
                default:
                    break;
            }
        }

        //  Date source
        private void FlushDataFromNet(bool anim = true, float waiteTime = 0f)
        {
            UnityEngine.MonoBehaviour.print("<color=#FF0D0DFF>开始动画</color>");
            // Pushes the current balance, confirmed sum, room limits and win/lose figure into the
            // text panel. Running tweens are stopped first so the new values do not race old
            // animations.
            mTextInfoScp.StopAllTweens();

            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, GetPlayerJetton(), anim, waiteTime);
            mTextInfoScp.SetConfirmBetValue(GetConfirmedBet(), anim, waiteTime);
            mTextInfoScp.SetLimitInfo(GetMinBlind(), ReadMaxBlind());
            mTextInfoScp.SetWinLoseText(GetWinLose());
        }

        // Back to the history tab
        private void OnClose()
        {
            // Clears the payout panel listeners, reopens the history panel in landscape mode and
            // highlights the history tab.
            m_DataHishtoryScp.ClearCloseListeners();
            m_DataTableHistoryScp.OpenHistoryPanel(false);
            mTableButtonsScp.UpdateTabSprites(MenuTab.History);
        }

        // Clear
        private void OnClearChip()
        {
            // Resets the round: it stops the highlight coroutine, zeroes the display of every slot
            // found in the three maps, empties them and resets the bet sums and selection.
            if (ShanshuoCor != null)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }

            mTableChipsScp.ClearBetDisplays();
            foreach (KeyValuePair<int, long> kv in mUnConfirmNumberDic)
            {
                mTableChipsScp.SetBetAmounts(kv.Key, 0, 0, 0, false);
                // Dropping these keys from the confirmed map means the next loop zeroes only the
                // slots that held confirmed chips alone. The Clear calls below empty the map
                // anyway.
                mConfirmBeNumberDic.Remove(kv.Key);
            }
            foreach (KeyValuePair<int, long> kv in mConfirmBeNumberDic)
            {
                mTableChipsScp.SetBetAmounts(kv.Key, 0, 0, 0, false);
            }
            foreach (KeyValuePair<int, long> kv in mTotalCofmNumberDIc)
            {
                mTableChipsScp.SetBetAmounts(kv.Key, 0, 0, 0, false);
            }
            mUnConfirmNumberDic.Clear();
            mConfirmBeNumberDic.Clear();
            mTotalCofmNumberDIc.Clear();
            mWinGameBetLst.Clear();

            SetPendingBet(0);
            SetConfirmedBet(0);
            SetTotalBet(0);
            SetSelectedBetIndex(-1);
        }

        // Clear the bets that are not confirmed yet
        private void OnClear_NotSurBet()
        {
            // Removes only pending chips. A slot that also holds confirmed chips is redrawn with
            // its confirmed amount, and every other slot is zeroed.
            foreach (KeyValuePair<int, long> kv in mUnConfirmNumberDic)
            {
                if (mConfirmBeNumberDic.ContainsKey(kv.Key))
                {
                    mTableChipsScp.SetBetAmounts(kv.Key, -1, 0, mConfirmBeNumberDic[kv.Key], false);
                }
                else
                {
                    mTableChipsScp.SetBetAmounts(kv.Key, 0, 0, 0, false);
                }
            }
            // Example: a total of 500 with 300 pending leaves 200. A negative result is clamped to
            // zero.
            SetTotalBet(GetTotalBet() - GetPendingBet());
            SetTotalBet(GetTotalBet() < 0 ? 0 : GetTotalBet());
            mUnConfirmNumberDic.Clear();
            SetPendingBet(0);
            // The balance from before pending chips is restored, and the selection is cleared
            // because no out-of-limit pending slot remains.
            SetPlayerJetton(CurPlayerInfo.jetton);
            SetSelectedBetIndex(-1);
        }

        private void ClearNotSureBet()
        {
            // Wrapper used by the stop-bet and dealing handlers.
            OnClear_NotSurBet();
        }

        // On history information changed
        internal void RequestRoundDetail(int index, string time, int id)
        {
            // Opens the detail view at once and asks the server (command 15) for that round's
            // bets. The reply fills the view through Process_SC_SUBS_QUERY_HISTORY_Detail.
            mHistoryDetail.OpenHistory(index, time);

            PRISALIXProto.CS_SUBS_QUERY_HISTORY_Detail request = new PRISALIXProto.CS_SUBS_QUERY_HISTORY_Detail();
            request.historyUniqueId = id;
            string reqstr = JsonUtility.ToJson(request);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 15, reqstr);
        }


        // Process=10======
        private void Process_SC_SUBS_SEND_BET(PRISALIXProto.SC_SUBS_SEND_BET msg)
        {
            // Server echo of a single chip placed by PlaceBetOnIndex; other players' echoes are
            // ignored.
            if (msg.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            SetChipOnTable(true, msg.bet);
            // Rebuilds the balance before pending chips from the server's balance after them.
            // Example: totalJetton 700 with 200 already pending and a new 100 chip gives 1000. The
            // line must come before the pending sum grows.
            CurPlayerInfo.jetton = msg.totalJetton + GetPendingBet() + msg.bet.betCount;

            SetTotalBet(GetTotalBet() + msg.bet.betCount);
            SetPendingBet(GetPendingBet() + msg.bet.betCount);
            SetPlayerJetton(msg.totalJetton);

            // ani
            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, GetPlayerJetton(), true, 0f);
            mTableButtonsScp.UnlockBetActionButtons();

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CHIPS_ADD));

            // SetChipOnTable leaves the selected index set when the slot's new total is outside
            // its limits, so the player is warned right away.
            if (ReadSelectedBetIndex() != -1)
            {
                string strSys = LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_PROMPT_CONFIRM_ERROR);
                strSys = string.Format(strSys, GameTables.FormatCompactCount(ReadBlindMinLevels()[ReadSelectedBetIndex()]), GameTables.FormatCompactCount(ReadBlindMaxLevels()[ReadSelectedBetIndex()]));
                ShowTip(strSys);
            }
        }

        private void Process_SC_SUBS_SEND_SAME_GAME(PRISALIXProto.SC_SUBS_SEND_SAME_GAME msg)
        {
            // Reply to the repeat-last-round request: an error text, an empty list meaning nothing
            // to repeat, or a new list that replaces all pending chips.
            if (msg.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            if (!string.IsNullOrEmpty(msg.errorMsg))
            {
                mTableTipsScp.ShowText(msg.errorMsg, 2f);
            }
            else if (msg.newBetLists == null || msg.newBetLists.Length == 0)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_PROMPT_BET_SAME));
            }
            else
            {
                // reset
                OnClear_NotSurBet();

                // add
                for (int i = 0; i < msg.newBetLists.Length; ++i)
                {
                    SetTotalBet(GetTotalBet() + msg.newBetLists[i].betCount);
                    SetPendingBet(GetPendingBet() + msg.newBetLists[i].betCount);
                    SetChipOnTable(true, msg.newBetLists[i]);
                }
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CHIPS_ADD));

                // Enabled buttons
                mTableButtonsScp.UnlockBetActionButtons();
            }
        }

        /// <summary>
        /// Reply to clear. With no pending chips it shows a tip; otherwise it removes them,
        /// refreshes the text panel and sets the buttons from what remains.
        /// </summary>
        private void Process_SC_SUBS_SEND_BET_CLEAR(PRISALIXProto.SC_SUBS_SEND_BET_CLEAR msg)
        {
            if (msg.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }

            if (mUnConfirmNumberDic.Count == 0)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_PROMPT_BET_CLEAR));
            }
            else
            {
                OnClear_NotSurBet();
                FlushDataFromNet(true);

                // Enabled buttons
                if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
                {
                    mTableButtonsScp.ShowSameButtonOnly();
                }
                else
                {
                    mTableButtonsScp.LockBetActionButtons();
                }
            }
        }

        private void Process_SC_SUBS_SEND_BET_UNDO(PRISALIXProto.SC_SUBS_SEND_BET_UNDO msg)
        {
            if (msg.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // Reply to undo. The server sends the full remaining pending list, so the current
            // pending chips are removed and the list is placed again.
            if (mUnConfirmNumberDic.Count == 0)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_PROMPT_BET_UNDO));
            }
            else
            {
                OnClear_NotSurBet();

                //HandleChipsOnTable
                foreach (PRISALIXProto.oneBet bet in msg.newBetLists)
                {
                    SetTotalBet(GetTotalBet() + bet.betCount);
                    SetPendingBet(GetPendingBet() + bet.betCount);
                    SetChipOnTable(true, bet);
                }

                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CHIPS_ADD));

                // Enabled buttons
                if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
                {
                    mTableButtonsScp.ShowSameButtonOnly();
                }
                else if (mUnConfirmNumberDic.Count == 0)
                {
                    mTableButtonsScp.LockBetActionButtons();
                }

                // Shows the limit tip for the first remaining pending slot outside its range, then
                // stops.
                foreach (KeyValuePair<int, long> kv in mUnConfirmNumberDic)
                {
                    BetOddsType curIndex;
                    GetOddsAndType(out curIndex, kv.Key);

                    if (ReadBlindMinLevels()[(int)curIndex] > kv.Value || kv.Value > ReadBlindMaxLevels()[(int)curIndex])
                    {
                        ShowLimitError(kv.Key);
                        break;
                    }
                }
            }
        }

        private void Process_SC_SUBS_SEND_BET_CONFIRM(PRISALIXProto.SC_SUBS_SEND_BET_CONFIRM msg)
        {
            // Another player's confirmation only adds to the all-players totals and ends here.
            if (msg.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                foreach (PRISALIXProto.oneBet bet in msg.betConfirm)
                {
                    SetAllUsersChipOnTable(bet);
                }
                return;
            }

            //Clean up players bet
            OnClear_NotSurBet();

            // Pending chips were removed and the balance restored to its pre-pending value, so
            // each confirmed bet is subtracted from it again. Example: 1000 with 300 confirmed
            // leaves 700.
            foreach (PRISALIXProto.oneBet bet in msg.betConfirm)
            {
                SetConfirmedBet(GetConfirmedBet() + bet.betCount);
                SetPlayerJetton(GetPlayerJetton() - bet.betCount);

                SetChipOnTable(false, bet);
            }
            mTableButtonsScp.LockBetActionButtons();

            // With no pending chips left, the round total resets and the stored pre-pending
            // balance matches the displayed one.
            SetTotalBet(0);
            CurPlayerInfo.jetton = GetPlayerJetton();

            FlushDataFromNet(true);

            //ani
            ShowSpriteTip(mArtFontBetConfirmSpt);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_BETCONFIRM));

            RequestPanelData(MenuTab.Payment, false);
        }

        /// <summary>
        /// Reply to double. On success the doubled list replaces all pending chips, and the chip
        /// sound plays even after an error tip.
        /// </summary>
        private void Process_SC_SUBS_SEND_BET_2X(PRISALIXProto.SC_SUBS_SEND_BET_2X msg)
        {
            if (msg.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }

            if (!string.IsNullOrEmpty(msg.errorMsg))
            {
                ShowTip(msg.errorMsg);
            }
            else if (msg.newBetLists == null || msg.newBetLists.Length == 0)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_PROMPT_BET_2XBET));
            }
            else
            {
                OnClear_NotSurBet();

                foreach (PRISALIXProto.oneBet bet in msg.newBetLists)
                {
                    SetChipOnTable(true, bet);

                    SetTotalBet(GetTotalBet() + bet.betCount);
                    SetPendingBet(GetPendingBet() + bet.betCount);
                }
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CHIPS_ADD));
        }

        private void Process_SC_SUBS_GAME_START(PRISALIXProto.SC_SUBS_GAME_START msg)
        {
            // New round: it clears the win/lose figure and all chips, hides the result and opens
            // betting, using the wait time for both the full and the remaining duration.
            SetWinLose(0);
            OnClearChip();
            FlushDataFromNet(false);
            mResultScp.HideResult();
            SetGameUniqueId(msg.gameUniqueId);
            mTextInfoScp.SetPeriodText(GetGameUniqueId());
            MonoBehaviour.print("cur waite time is " + msg.waitTime);
            ProcessGameStatus(GameState3.enGameState_bet, msg.waitTime, msg.waitTime, true);
            //ani
            ShowSpriteTip(mArtFontPlaceBetsSpt);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_PLACEYOURBETS));

            #region live stream
            if (!String.IsNullOrEmpty(msg.vedioAddress))
                m_LiveStreamScp.InitStreamUrl(msg.vedioAddress, true);
            #endregion
        }

        private void Process_SC_SUBS_GAME_STOP_BET(PRISALIXProto.SC_SUBS_GAME_STOP_BET msg)
        {
            // Stop-bet discards unconfirmed chips and shows the phase the server reports, with
            // animation.
            ClearNotSureBet();
            FlushDataFromNet(false);
            ProcessGameStatus(msg.gameStatus, 0, 0, true);
            SetGameUniqueId(msg.gameUniqueId);

            mTextInfoScp.SetPeriodText(GetGameUniqueId());
        }

        private void Process_SC_SUBS_GAME_DEALING(PRISALIXProto.SC_SUBS_GAME_DEALING msg)
        {
            // Same steps as stop-bet, but the phase change is shown without animation.
            ClearNotSureBet();
            FlushDataFromNet(false);
            ProcessGameStatus(msg.gameStatus, 0, 0, false);
            SetGameUniqueId(msg.gameUniqueId);

            mTextInfoScp.SetPeriodText(GetGameUniqueId());
        }

        private void Process_SC_SUBS_GAME_RESULET(PRISALIXProto.SC_SUBS_GAME_RESULET msg)
        {
            // Only the result addressed to the local player is applied; results for other players
            // are ignored.
            if (msg.nowPlayer.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            Debug.Log("----------> process result");
            // A zero first die means the result is not available yet, so only a tip is shown and
            // the phase stays as it is.
            if (msg.ball[0] == 0)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_RESULT_LATER));
            }
            else
            {
                ProcessGameStatus(GameState3.enGameState_result, 0, 0, true);

                // Converts dice in place to zero-based values, so later users of msg.ball
                // (result box, highlight coroutine) see 0..5.
                ConvertBallToIndex(msg.ball);

                CurPlayerInfo.playerNickName = msg.nowPlayer.nickName;
                CurPlayerInfo.playerid = msg.nowPlayer.playerid;

                // The server's figures replace the local sums. Each winning bet's winJetton is
                // then added to the balance, for example 900 plus wins of 200 and 50 gives 1150.
                SetConfirmedBet(msg.nowPlayer.confirmBet);
                SetTotalBet(msg.nowPlayer.bet);
                SetPlayerJetton(msg.nowPlayer.totalJetton);
                SetWinLose(msg.nowPlayer.winLose);
                // The result box gets the zero-based dice. The win list is shown only when the
                // player had confirmed chips and at least one bet won.
                mResultScp.ApplyResult(msg.nowPlayer.winLose >= 0, msg.ball, msg.nowPlayer.winLose, msg.nowPlayer.confirmBet != 0);

                mResultScp.ShowResult(msg.nowPlayer.confirmBet != 0 && msg.winBet != null && msg.winBet.Length > 0);

                // Without confirmed chips the balance is updated with no animation and no win
                // sound.
                if (msg.nowPlayer.confirmBet != 0)
                {
                    if (msg.winBet != null)
                    {
                        for (int i = 0; i < msg.winBet.Length; i++)
                        {
                            SetPlayerJetton(GetPlayerJetton() + msg.winBet[i].winJetton);
                        }
                    }

                    CurPlayerInfo.jetton = GetPlayerJetton();
                    mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, GetPlayerJetton(), true, 1f);
                    mTextInfoScp.SetWinLoseText(GetWinLose());


                    #region voice
                    if (msg.winBet != null && msg.winBet.Length != 0)
                    {
                        // One lucky-win sound replaces the normal win sound when any winning bet
                        // type has odds of 10 or more.
                        bool flag = false;
                        for (int i = 0; i < msg.winBet.Length; i++)
                        {
                            if (CurTenWinType.Contains(msg.winBet[i].betType))
                            {
                                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_WIN_LUCK));
                                flag = true;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_WIN));
                        }
                    }
                    #endregion
                }
                else
                {
                    mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, GetPlayerJetton(), false, 0f);
                }

                // A previous highlight run is stopped before this round's winning slots are
                // highlighted, and both panels are refreshed afterwards.
                if (ShanshuoCor != null)
                {
                    StopCoroutine(ShanshuoCor);
                    ShanshuoCor = null;
                }
                ShanshuoCor = StartCoroutine(startShanshuo(msg.ball));

                RequestPanelData(MenuTab.History, false);
                RequestPanelData(MenuTab.Payment, false);
            }
        }

        private void Process_SC_SUBS_ROOM_BACKLOBBY(PRISALIXProto.SC_SUBS_ROOM_BACKLOBBY msg)
        {
            // Handles the reply to leaving the room, for the local player only. On success it
            // stores the coin amount from the reply when that amount passes the threshold check.
            if (msg.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }

            if (msg.result)
            {
                if (msg.jetton > -999999999) LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(msg.jetton);
                // The lobby status message is cleared, then set from the reason: a numeric reason
                // is looked up as a localization key and any other text is used as it is, while
                // "0" or empty leaves it empty.
                if (StateManager.GetLastStateName() == "CStateGame")
                {
                    StateManager.SwitchState("CStateHome", false);
                    LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = string.Empty;

                    if (!string.IsNullOrEmpty(msg.reason) && msg.reason != "0")
                    {
                        int value = 0;
                        if (int.TryParse(msg.reason, out value))
                        {
                            LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)value);
                        }
                        else
                        {
                            LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = msg.reason;
                        }
                    }

                    UnityEngine.Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage + ":");
                }
            }
            else
            {
                // A refused leave shows the server's reason as a tip.
                ShowTip(msg.reason);
            }
        }

        private void Process_SC_SUBS_QUERY_ROW_HISTORY(RouletteProto.SC_SUBS_QUERY_ROW_HISTORY msg)
        {
            // Payout history reply; it is passed to the payout panel when present.
            if (msg.his == null)
            {
                return;
            }

            m_DataHishtoryScp.ShowHistoryData(msg.his);
        }

        private void Process_SC_SUBS_QUERY_BALL_LIST(PRISALIXProto.SC_SUBS_QUERY_BALL_LIST msg)
        {
            if (msg == null || msg.his == null)
            {
                return;
            }

            // Builds dice statistics from the round list. Each row of BetMatrix holds one round's
            // three zero-based dice, count is the number of rounds with dice, and BetList counts
            // how often each face 0..5 appears.
            RoomBetState hi = new RoomBetState();

            hi.BetMatrix = new int[msg.his.Length, 3];

            hi.count = 0;
            hi.BetList = new int[6];
            for (int i = 0; i < msg.his.Length; i++)
            {
                if (msg.his[i].ball != null)
                {
                    // Converting here means the face values index BetList directly.
                    ConvertBallToIndex(msg.his[i].ball);
                    hi.BetMatrix[i, 0] = msg.his[i].ball[0];
                    hi.BetMatrix[i, 1] = msg.his[i].ball[1];
                    hi.BetMatrix[i, 2] = msg.his[i].ball[2];
                    hi.count++;

                    hi.BetList[msg.his[i].ball[0]]++;
                    hi.BetList[msg.his[i].ball[1]]++;
                    hi.BetList[msg.his[i].ball[2]]++;
                }
            }

            // Face counts become whole percentages of all dice slots (rounds × 3). Example: 10
            // rounds give 30 slots, so a face seen 6 times becomes 20.
            for (int i = 0; i < hi.BetList.Length; i++)
            {
                hi.BetList[i] = (int)(hi.BetList[i] / (float)hi.BetMatrix.Length * 100);
            }

            m_DataTableHistoryScp.SetHistoryData(hi);
        }

        private void Process_SC_SUBS_QUERY_HISTORY_Detail(RouletteProto.SC_SUBS_QUERY_HISTORY_Detail msg)
        {
            // Round detail reply; it is ignored when there is no bet list.
            if (msg.betLists == null)
            {
                return;
            }
            mHistoryDetail.RefreshHistoryList(msg.betLists, msg.ball, msg.gameId);
        }

        private void Process_SC_SUBS_BET_ERROR(PRISALIXProto.SC_SUBS_BET_ERROR msg)
        {
            // Bet error reply; empty messages show nothing.
            if (string.IsNullOrEmpty(msg.errorMsg))
            {
                return;
            }
            ShowTip(msg.errorMsg);
        }


        //  Toggle function
        internal void RequestPanelData(MenuTab eButtons, bool canDestory = true)
        {
            // With canDestory set, the panel is toggled first and the request is sent only if it
            // ended up open. The Payment tab asks for payout history (14), History asks for the
            // dice list (13), and Rule sends nothing.
            if (canDestory && !OpenPanel(eButtons))
            {
                return;
            }
            if (eButtons == MenuTab.Payment)
            {
                // request payout
                PRISALIXProto.SC_SUBS_QUERY_ROW_HISTORY request = new PRISALIXProto.SC_SUBS_QUERY_ROW_HISTORY();
                string data = JsonUtility.ToJson(request);
                PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 14, data);
            }
            else if (eButtons != MenuTab.Rule)
            {
                if (eButtons == MenuTab.History)
                {
                    // request history
                    PRISALIXProto.CS_SUBS_QUERY_BALL_LIST querylist = new PRISALIXProto.CS_SUBS_QUERY_BALL_LIST();
                    string data = JsonUtility.ToJson(querylist);
                    PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 13, data);
                }
            }
        }

        // Open or close a side panel
        internal bool OpenPanel(MenuTab panel)
        {
            // Toggles the panel for a tab in the current orientation and returns whether it is now
            // open. History and Payment close each other's panel.
            bool opened = false;
            bool isVertical = mWhirlMgScp.GetScreenStatus() == DisplayOrientation.VerticalScreen;
            switch (panel)
            {
                case MenuTab.History:
                    MonoBehaviour.print("show history");
                    opened = m_DataTableHistoryScp.OpenHistoryPanel(isVertical);
                    m_DataHishtoryScp.ClearCloseListeners();
                    break;
                case MenuTab.Rule:
                    MonoBehaviour.print("send data request about history");
                    opened = m_DataRuleScp.ToggleRulePanel(isVertical);
                    break;
                case MenuTab.Payment:
                    MonoBehaviour.print("send data request about payout");
                    opened = m_DataHishtoryScp.OpenPanel(isVertical);
                    m_DataTableHistoryScp.HideHistoryPanel();
                    break;
                default:
                    // Any other tab closes the rule panel, and in portrait it also hides both data
                    // panels.
                    if (isVertical)
                    {
                        m_DataHishtoryScp.ClearCloseListeners();
                        m_DataTableHistoryScp.HideHistoryPanel();
                    }
                    m_DataRuleScp.ClearListenersAndHide();
                    break;
            }
            // The rule toggle leaves the tab highlight alone; other tabs highlight themselves when
            // open, or clear the highlight when closed.
            if (panel != MenuTab.Rule)
            {
                mTableButtonsScp.UpdateTabSprites(opened ? panel : MenuTab.CloseAll);
            }
            return opened;
        }

        internal DisplayOrientation GetScreenMode()
        {
            return mWhirlMgScp.GetScreenStatus();
        }

        private bool ProcessNeedRevertGame(int logicSeq)
        {
            // Accepts a sequence number equal to the stored one or one or two ahead, stores it and
            // returns false. Example: with 10 stored, 12 is accepted while 13 or 9 triggers a
            // resync and returns true.
            Debug.LogError("ISEQ:" + logicSeq + ":" + GetLogicSeq());
            if (GetLogicSeq() != logicSeq && GetLogicSeq() != logicSeq - 1 && GetLogicSeq() != logicSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + GetLogicSeq());
                // After a resync the stored value is -1, so only sequences -1, 0 or 1 pass until
                // OnGameInfo stores the room's sequence again. The heartbeat time is moved two
                // seconds ahead.
                SetLogicSeq(-1);
                SocketManager.SetHeartBeatTime(Time.realtimeSinceStartup + 2f);
                SocketManager.SendRevertGame();
                return true;
            }
            SetLogicSeq(logicSeq);
            return false;
        }

        private bool ProcessNeedRevertGame(int logicSeq, string playerid)
        {
            Debug.LogError("ISEQ:" + logicSeq + ":" + GetLogicSeq());
            // Same check for bet confirmations, applied only when the message names the local
            // player. Other players' confirmations are always accepted and their sequence is
            // stored.
            if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(playerid) == 0 && GetLogicSeq() != logicSeq && GetLogicSeq() != logicSeq - 1 && GetLogicSeq() != logicSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + GetLogicSeq());
                SetLogicSeq(-1);
                SocketManager.SetHeartBeatTime(Time.realtimeSinceStartup + 2f);
                SocketManager.SendRevertGame();
                return true;
            }
            SetLogicSeq(logicSeq);
            return false;
        }

        internal int[] BuildBetIndexesAlt(int[] beilvData)
        {
            // Lists the table slots that win for three zero-based dice. It returns null when a die
            // exceeds the wheel size and an empty array when the input is not three values. The
            // input array is sorted in place, and an index can appear twice.
            var betlist = new List<int>();
            if (beilvData != null && beilvData.Length == 3)
            {
                if (beilvData[0] > GameTables.GetWheelSize() || beilvData[1] > GameTables.GetWheelSize() || beilvData[2] > GameTables.GetWheelSize())
                {
                    return null;
                }
                // Sorting makes each pair below come in ascending order, which GetUnionBetIndex
                // requires. The three dice then add single-number slots 0..5, with repeats kept.
                Array.Sort(beilvData);
                for (int i = 0; i < beilvData.Length; i++)
                {
                    betlist.Add(beilvData[i]);
                }

                // A triple adds the any-triple slot 6 and the specific triple slot 7 + value, for
                // example three 2s give 6 and 9.
                if (beilvData[0] == beilvData[1] && beilvData[1] == beilvData[2])
                {
                    betlist.Add(6);
                    betlist.Add(7 + beilvData[0]);
                }

                // A pair adds slot 13 + pair value. Only when no pair exists, each four-digit
                // pattern code whose digits contain all three dice adds slot 19 + its position.
                int singleTen = IsCompleteDouble(beilvData);
                if (singleTen != -1)
                {
                    betlist.Add(13 + singleTen);
                }
                else
                {
                    List<int> tempBeilv = new List<int>();
                    for (int i = 0; i < GameTables.PatternCodesA.Length; i++)
                    {
                        tempBeilv.Clear();
                        tempBeilv.Add(GameTables.PatternCodesA[i] / 1000 % 10);
                        tempBeilv.Add(GameTables.PatternCodesA[i] / 100 % 10);
                        tempBeilv.Add(GameTables.PatternCodesA[i] / 10 % 10);
                        tempBeilv.Add(GameTables.PatternCodesA[i] % 10);

                        if (tempBeilv.Contains(beilvData[0]) && tempBeilv.Contains(beilvData[1]) && tempBeilv.Contains(beilvData[2]))
                        {
                            betlist.Add(19 + i);
                        }
                    }
                }

                // Each pair of different dice adds its two-number slot. Example: dice {1,1,4} add
                // slot 30 twice, once for each 1 paired with the 4.
                if (beilvData[0] != beilvData[1])
                {
                    betlist.Add(23 + GetUnionBetIndex(beilvData[0], beilvData[1]));
                }
                if (beilvData[0] != beilvData[2])
                {
                    betlist.Add(23 + GetUnionBetIndex(beilvData[0], beilvData[2]));
                }
                if (beilvData[1] != beilvData[2])
                {
                    betlist.Add(23 + GetUnionBetIndex(beilvData[1], beilvData[2]));
                }
            }
            return betlist.ToArray();
        }

        //  Test whether double
        private int IsCompleteDouble(int[] balls)
        {
            // Returns the repeated value when any two of the three dice match, else -1. A triple
            // also returns its value.
            int result = -1;

            if (balls[0] == balls[1])
            {
                result = balls[0];
            }
            else if (balls[0] == balls[2])
            {
                result = balls[0];
            }
            else if (balls[1] == balls[2])
            {
                result = balls[1];
            }
            return result;
        }

        //  Index of a pair of two different numbers
        private int GetUnionBetIndex(int first, int second)
        {
            // Numbers the 15 pairs of distinct values 0..5 in order (0,1)=0 through (4,5)=14,
            // where first must be less than second. Example: (1,4) gives 5 + 2 = 7, which is slot
            // 30 after the offset of 23.
            int result = 0;
            for (int i = 0; i < first; i++)
            {
                result += (5 - i);
            }
            result += second - first - 1;

            return result;
        }

        // Refresh the room after reconnecting
        private void OnNetStatus(int objID, object param)
        {
            // Reloads the room when the network status changes, but skips the reload after a
            // reconnect when the server's nonzero sequence equals the stored one.
            ClientProto.SC_CMD_ROOM_ENTER_body ret = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (ret == null)
            {
                return;
            }
            if (ret.isReconnect)
            {
                ClientProto.FixRoomInfo roominfo = ret.roomInfo;
                Poker7Proto.PveRoomPoker7Info pveInfo = JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(roominfo.fixRoomPrivate);
                if (pveInfo.gameStatus.logicSeq != 0 && pveInfo.gameStatus.logicSeq == GetLogicSeq())
                {
                    return;
                }
            }
            OnGameInfo();
        }


        //  Get card type sprite
        internal UnityEngine.Sprite GetCardSprite(int index)
        {
            // Example: with 5 sprites, index 9 returns the last sprite and -3 returns the first.
            index = Mathf.Clamp(index, 0, m_CardTypeSpt.Length - 1);

            return m_CardTypeSpt[index];
        }

        private IEnumerator startShanshuo(int[] ball)
        {
            // Highlights each winning slot and records it in mWinGameBetLst, yielding between
            // highlights. The wait time stays 0, and a null index list highlights nothing.
            int[] betindex = BuildBetIndexesAlt(ball);
            if (betindex == null)
            {
                yield return null;
            }
            else
            {
                float time = 0.0f;
                for (int i = 0; i < betindex.Length; i++)
                {
                    mTableChipsScp.HighlightChip(betindex[i]);
                    mWinGameBetLst.Add(betindex[i]);
                    yield return new WaitForSeconds(time);
                }
            }

            // Clearing the field tells OnClearChip and the result handler that no highlight run is
            // active.
            ShanshuoCor = null;
        }


        // Leave the game and go back to the lobby
        private void Game12_Prompt_OnLeaveConfirmBtn()
        {
            // Marks the lobby page and last game, shows the network tip page and sends the
            // back-to-lobby command. The reply arrives as message 12.
            LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_NumbergamePage);
            LMMonoSingleton<GameManager>.GetInstance().SetLastGameId(GetGameId());
            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
            ClientProto.CS_CMD_ROOM_BACKLOBBY request = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            request.cmd = (int)CommandCodes.CMD_ROOM_BACKLOBBY;
            string strJson = JsonUtility.ToJson(request);
            SocketManager.SendRaw(strJson, false);
        }

        // Send comfirm request
        internal void ConfirmBetsNow()
        {
            // Confirmation is sent only when no pending slot is outside its limits. Otherwise the
            // limits of the offending type are shown.
            if (ReadSelectedBetIndex() == -1)
            {
                //Send comfirm
                PRISALIXProto.SC_SUBS_SEND_BET_CONFIRM request = new PRISALIXProto.SC_SUBS_SEND_BET_CONFIRM();
                string reqStr = JsonUtility.ToJson(request);
                PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 2, reqStr);
            }
            else
            {
                string strSys = LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_PROMPT_CONFIRM_ERROR);
                strSys = string.Format(strSys, GameTables.FormatCompactCount(ReadBlindMinLevels()[ReadSelectedBetIndex()]), GameTables.FormatCompactCount(ReadBlindMaxLevels()[ReadSelectedBetIndex()]));
                ShowTip(strSys);
            }
        }

        // Send double bet request
        internal void SendDoubleBetOrder()
        {
            // Checks the doubled value of every pending slot before sending. Example: 3000 pending
            // against a max of 5000 would become 6000, so the tip shows and no request goes out.
            foreach (KeyValuePair<int, long> kv in mUnConfirmNumberDic)
            {
                BetOddsType curIndex;
                GetOddsAndType(out curIndex, kv.Key);
                if (ReadBlindMinLevels()[(int)curIndex] > (kv.Value * 2) || (kv.Value * 2) > ReadBlindMaxLevels()[(int)curIndex])
                {
                    ShowLimitError(kv.Key);
                    return;
                }
            }

            PRISALIXProto.SC_SUBS_SEND_BET_2X request = new PRISALIXProto.SC_SUBS_SEND_BET_2X();
            string reqStr = JsonUtility.ToJson(request);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 6, reqStr);
        }

        // Resend
        internal void SendSameGameRequest()
        {
            // Asks the server to repeat the previous round's bets; the reply is handled as message
            // 5.
            PRISALIXProto.SC_SUBS_SEND_SAME_GAME request = new PRISALIXProto.SC_SUBS_SEND_SAME_GAME();
            string reqStr = JsonUtility.ToJson(request);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 5, reqStr);
        }

        // Clean up the chips
        internal void SendClearBetNow()
        {
            // Asks the server to clear pending chips; the reply is handled as message 4.
            PRISALIXProto.SC_SUBS_SEND_BET_CLEAR request = new PRISALIXProto.SC_SUBS_SEND_BET_CLEAR();
            string reqStr = JsonUtility.ToJson(request);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 4, reqStr);
        }

        // Undo
        internal void SendBetUndoRequest()
        {
            // Asks the server to undo the last chip; the reply is handled as message 3.
            PRISALIXProto.SC_SUBS_SEND_BET_UNDO request = new PRISALIXProto.SC_SUBS_SEND_BET_UNDO();
            string reqStr = JsonUtility.ToJson(request);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 3, reqStr);
        }

        // Place one chip on a table slot
        internal void PlaceBetOnIndex(int index)
        {
            // Refuses the chip when the balance before pending chips, minus the pending chips and
            // this chip, would drop below zero.
            if (CurPlayerInfo.jetton - GetPendingBet() - GetSelectedChip() < 0)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_PROMPT_CHIPS_NOTENOUGT));
                return;
            }
            // Checks balance and slot limits locally, then sends one chip as bet type plus start
            // value. The chips appear only when the server echoes the bet as message 1.
            BetOddsType oddsType = BetOddsType.enOdds_1In6;
            int betStart = GetOddsAndType(out oddsType, index);
            long total = 0;
            // The slot total counts pending and confirmed chips plus the new chip. Example: 4800
            // on the slot plus a 500 chip gives 5300, which is refused when the type's max is
            // 5000.
            if (mUnConfirmNumberDic.ContainsKey(index))
            {
                total += mUnConfirmNumberDic[index];
            }
            if (mConfirmBeNumberDic.ContainsKey(index))
            {
                total += mConfirmBeNumberDic[index];
            }
            total = GetSelectedChip() + total;
            if (ReadBlindMinLevels()[(int)oddsType] > total || total > ReadBlindMaxLevels()[(int)oddsType])
            {
                ShowLimitError(index);
                return;
            }
            PRISALIXProto.CS_SUBS_SEND_BET request = new PRISALIXProto.CS_SUBS_SEND_BET();
            request.betType = oddsType;
            request.betStart = betStart;
            request.betCount = GetSelectedChip();
            string reqStr = JsonUtility.ToJson(request);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GetGameId(), 1, reqStr);
        }

        internal void SetOneChipAmountNow(long amount)
        {
            // Zero or negative amounts are ignored, so the chip value only ever holds positive
            // amounts once set.
            if (amount > 0)
            {
                Debug.LogError("setOneChipS:" + amount);
                SetSelectedChip(amount);
            }
        }

        // Click button
        internal void ShowBetFloatingBox(int index, bool isDown, bool showOnTop, Vector3 position)
        {
            // Shows the slot's stake range and odds at the given position. With no odds stored,
            // the odds are passed as -1.
            if (m_FloatingBox)
            {
                long low = 0, high = 0;
                float odd = -1;
                BetOddsType curindex = BetOddsType.enOdds_1In6;
                GetOddsAndType(out curindex, index);

                low = ReadBlindMinLevels()[(int)curindex];
                high = ReadBlindMaxLevels()[(int)curindex];

                if (GetOdds() != null)
                    odd = GetOdds()[(int)curindex];


                m_FloatingBox.Show(position, low, high, odd, showOnTop);
            }
        }

        internal void CloseFloatingBox()
        {
            if (m_FloatingBox)
            {
                m_FloatingBox.Close();
            }
        }

        internal void ShowLeaveBox()
        {
            // Same confirm dialog as the back key, but it uses the game-7 text keys.
            mBoxInfoScp.ShowDialog(LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_BOX_TITLE_LEAVE), LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_BOX_CONTENT_LEAVE), new UIGame12Box.ConfirmCallback(Game12_Prompt_OnLeaveConfirmBtn), UIGame12Box.ButtonMode.Button_Ok_Close);
        }

        internal void ShowTip(string text, float time = 2f)
        {
            mTableTipsScp.ShowText(text, time);
        }

        internal void ShowSpriteTip(Sprite sprite, float time = 2f)
        {
            mTableTipsScp.ShowImage(sprite, time);
        }

        internal void ShowNoMoreBetsCue()
        {
            // Shows the no-more-bets image for two seconds with its sound.
            mTableTipsScp.ShowImage(mArtFontChipsBugouSpt, 2f);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_NOMOREBET));
        }

        // Show the bet limits of a table slot
        private void ShowLimitError(int index)
        {
            // Formats the type's min and max limits into the confirm-error text and shows it as a
            // tip.
            BetOddsType curIndex;
            GetOddsAndType(out curIndex, index);
            string strSys = LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_PROMPT_CONFIRM_ERROR);
            strSys = string.Format(strSys, GameTables.FormatCompactCount(ReadBlindMinLevels()[(int)curIndex]), GameTables.FormatCompactCount(ReadBlindMaxLevels()[(int)curIndex]));
            ShowTip(strSys);
        }

        // Shrink the text to its width and size the underline
        internal void FitUnderline(Text text)
        {
            // Lowers the font size one step at a time until the preferred width fits the rect
            // width. The child named image_underline then gets the final width and a height of 1.
            // A missing child throws inside the try and is only logged.
            try
            {
                text.resizeTextForBestFit = false;
                float width = text.rectTransform.sizeDelta.x;
                float preferred = text.preferredWidth;
                while (width < preferred)
                {
                    text.fontSize--;
                    preferred = text.preferredWidth;
                }
                RectTransform underline = text.transform.Find("image_underline") as RectTransform;
                underline.sizeDelta = new Vector2(preferred, 1f);
            }
            catch (Exception e)
            {
                Debug.LogError("add underline error.\n" + e.Message);
            }
        }

        // Server balls start at 1
        private void ConvertBallToIndex(int[] ball)
        {
            // Lowers each die by one in place, for example {1,4,6} becomes {0,3,5}. Every holder
            // of this array sees the change, so the same array must not be converted twice.
            if (ball == null)
            {
                return;
            }
            for (int i = 0; i < ball.Length; i++)
            {
                ball[i]--;
            }
        }

        private void SetChipOnTable(bool unConfirm, PRISALIXProto.oneBet bet)
        {
            // Adds one server bet to the pending or confirmed map. Confirmed bets are also added
            // to the all-players totals, whose entry the display call below reads.
            Dictionary<int, long> dic = unConfirm ? mUnConfirmNumberDic : mConfirmBeNumberDic;
            int index = GetChipArrayIndex(bet.betType, bet.betStart);
            if (index != -1)
            {
                if (dic.ContainsKey(index))
                {
                    dic[index] += bet.betCount;
                }
                else
                {
                    dic.Add(index, bet.betCount);
                }
            }
            if (!unConfirm)
            {
                SetAllUsersChipOnTable(bet);
            }
            // The selected index is set to the bet type and cleared only when the slot's combined
            // pending and confirmed total is within that type's limits.
            bool outOfLimit = true;
            SetSelectedBetIndex((int)bet.betType);
            long total = 0;
            if (mUnConfirmNumberDic.ContainsKey(index))
            {
                total += mUnConfirmNumberDic[index];
            }
            if (mConfirmBeNumberDic.ContainsKey(index))
            {
                total += mConfirmBeNumberDic[index];
            }
            if (ReadBlindMinLevels()[(int)bet.betType] <= total && total <= ReadBlindMaxLevels()[(int)bet.betType])
            {
                outOfLimit = false;
                SetSelectedBetIndex(-1);
            }
            // Pending chips fill only the second amount and mark the slot out of limit. Confirmed
            // chips pass the all-players total and the own confirmed total, with -1 in the
            // remaining position.
            if (unConfirm)
            {
                mTableChipsScp.SetBetAmounts(index, -1, mUnConfirmNumberDic[index], -1, outOfLimit);
            }
            else
            {
                mTableChipsScp.SetBetAmounts(index, mTotalCofmNumberDIc[index], -1, mConfirmBeNumberDic[index], false);
            }
        }

        private void SetAllUsersChipOnTable(PRISALIXProto.oneBet bet)
        {
            // Adds a confirmed bet from any player to the slot's all-players total and redraws
            // only that figure.
            int index = GetChipArrayIndex(bet.betType, bet.betStart);
            if (mTotalCofmNumberDIc.ContainsKey(index))
            {
                mTotalCofmNumberDIc[index] += bet.betCount;
            }
            else
            {
                mTotalCofmNumberDIc.Add(index, bet.betCount);
            }
            mTableChipsScp.SetBetAmounts(index, mTotalCofmNumberDIc[index], -1, -1, false);
        }

        private int GetChipArrayIndex(BetOddsType oddsType, int betStart)
        {
            // Maps a server bet to a table slot. Single numbers 1..6 map to 0..5, any triple to 6,
            // specific triples to 7..12, pairs to 13..18, patterns to 19..22 and two-number bets
            // to 23..37. Unknown types return -1.
            int index = -1;
            switch (oddsType)
            {
                case BetOddsType.enOdds_1In6:
                    index = betStart - 1;
                    break;
                case BetOddsType.enOdds_3sameIn1:
                    index = 6;
                    break;
                case BetOddsType.enOdds_3sameIn6:
                    index = betStart + 7 - 1;
                    break;
                case BetOddsType.enOdds_2sameIn6:
                    index = betStart + 13 - 1;
                    break;
                case BetOddsType.enOdds_3In4:
                    // A pattern bet's start value picks its slot by its thousands digit, for
                    // example 3xxx gives slot 21.
                    index = betStart / 1000 + 19 - 1;
                    break;
                case BetOddsType.enOdds_2In15:
                    {
                        // A two-number start such as 25 is split into digits, made zero-based (1
                        // and 4) and numbered by GetUnionBetIndex, giving 7 + 23 = slot 30.
                        int unionIndex = GetUnionBetIndex(betStart / 10 - 1, betStart % 10 - 1);
                        index = unionIndex + 23;
                        break;
                    }
                default:
                    break;
            }
            return index;
        }

        private int GetOddsAndType(out BetOddsType oddsType, int index)
        {
            // Inverse of GetChipArrayIndex: returns the start value and gives the bet type through
            // the out parameter, using GameTables code arrays for pattern and two-number slots.
            int betStart;
            if (0 <= index && index < 6)
            {
                oddsType = BetOddsType.enOdds_1In6;
                betStart = index + 1;
            }
            else if (6 <= index && index < 7)
            {
                oddsType = BetOddsType.enOdds_3sameIn1;
                betStart = 1;
            }
            else if (7 <= index && index < 13)
            {
                oddsType = BetOddsType.enOdds_3sameIn6;
                betStart = index - 7 + 1;
            }
            else if (13 <= index && index < 19)
            {
                oddsType = BetOddsType.enOdds_2sameIn6;
                betStart = index - 13 + 1;
            }
            else if (19 <= index && index < 23)
            {
                oddsType = BetOddsType.enOdds_3In4;
                int patternIndex = index - 19;
                betStart = GameTables.PatternCodesB[patternIndex];
            }
            else if (23 <= index && index < 38)
            {
                oddsType = BetOddsType.enOdds_2In15;
                int pairIndex = index - 23;
                betStart = GameTables.PairCodesB[pairIndex];
            }
            else
            {
                // An index outside 0..37 logs an error and falls back to a single-number type with
                // start 0.
                Debug.LogError("Error table index " + index);
                betStart = 0;
                oddsType = BetOddsType.enOdds_1In6;
            }
            return betStart;
        }

        /// <summary>
        /// Plain accessors for the round state; only this class changes the values, while other
        /// classes read them through the internal getters.
        /// </summary>
        internal long GetPlayerJetton() { return mPlayerJetton; }
        private void SetPlayerJetton(long value) { mPlayerJetton = value; }

        internal long GetTotalBet() { return mTotalBet; }
        private void SetTotalBet(long value) { mTotalBet = value; }

        internal long GetSelectedChip() { return mSelectedChip; }
        private void SetSelectedChip(long value) { mSelectedChip = value; }

        internal long GetConfirmedBet() { return mConfirmedBet; }
        private void SetConfirmedBet(long value) { mConfirmedBet = value; }

        internal long GetPendingBet() { return mPendingBet; }
        private void SetPendingBet(long value) { mPendingBet = value; }

        internal long GetMinBlind() { return mMinBlind; }
        private void SetMinBlind(long value) { mMinBlind = value; }

        internal long GetLastRoundMark() { return mLastRoundMark; }
        private void SetLastRoundMark(long value) { mLastRoundMark = value; }

        internal long[] ReadBlindShowLevels() { return mBlindShowLevels; }
        private void SetBlindShowLevels(long[] value) { mBlindShowLevels = value; }

        internal long[] ReadBlindMaxLevels() { return mBlindMaxLevels; }
        private void SetBlindMaxLevels(long[] value) { mBlindMaxLevels = value; }

        internal long[] ReadBlindMinLevels() { return mBlindMinLevels; }
        private void SetBlindMinLevels(long[] value) { mBlindMinLevels = value; }

        internal float[] GetOdds() { return mOdds; }
        private void SetOdds(float[] value) { mOdds = value; }

        internal int ReadSelectedBetIndex() { return mSelectedBetIndex; }
        private void SetSelectedBetIndex(int value) { mSelectedBetIndex = value; }

        internal long ReadMaxBlind() { return mMaxBlind; }
        private void SetMaxBlind(long value) { mMaxBlind = value; }

        internal long GetWinLose() { return mWinLose; }
        private void SetWinLose(long value) { mWinLose = value; }

        internal string GetGameId() { return mGameId; }
        private void SetGameId(string value) { mGameId = value; }

        internal string GetRoomId() { return mRoomId; }
        private void SetRoomId(string value) { mRoomId = value; }

        internal int GetLogicSeq() { return mLogicSeq; }
        private void SetLogicSeq(int value) { mLogicSeq = value; }

        internal string GetGameUniqueId() { return mGameUniqueId; }
        private void SetGameUniqueId(string value) { mGameUniqueId = value; }
    }
}
