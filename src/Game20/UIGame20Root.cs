/*
 * Runs the Super Dragon Deluxe table screen: it builds its state from the room-enter table, sends
 * the player's actions (start, bet, hold, auto count, balance) as game messages and applies the
 * server's answers. A round goes from Idle to Scrolling when a start answer arrives, to Settlement
 * once all three reels report ScrollEnd, and back to Idle in FinishRound, which also schedules the
 * next auto spin. Live messages are checked against a local logic sequence. When one falls out of
 * step, a revert is requested and the sequence is set to -1. Button-bar and spin-button updates go
 * to both the horizontal and the vertical set.
 */
using System;
using System.Collections;
using System.Text;
using SuperDragonDeluxeProto;
using UnityEngine;

namespace Game20
{
    /// <summary>The Super Dragon Deluxe (game 20) screen; GetInstance() is null while no screen is on the scene.</summary>
    internal sealed class UIGame20Root : MonoBehaviour
    {
        /// <summary>
        /// Idle accepts starts and bet changes. Scrolling lasts from a start answer until every
        /// reel has stopped. Settlement covers the win display until FinishRound.
        /// </summary>
        private enum RoundState
        {
            Idle,
            Scrolling,
            Settlement,
        }

        [SerializeField]
        private UIGame20PlayerInfo m_PlayerInfoScp;
        [SerializeField]
        private UIGame20Text m_GameTextScp;
        [SerializeField]
        private UIGame20ScrollReal m_ScrollReal;
        [SerializeField]
        private UIGame20Button m_GameButtonScp;
        [SerializeField]
        private UIGame20SpinButton m_SpinButton;
        [Space(5f)]
        [SerializeField]
        private UIGame20Button m_GameButtonScpV;
        [SerializeField]
        private UIGame20SpinButton m_SpinButtonV;
        [Header("Audience not have")]
        [SerializeField]
        private GameObject m_PlayerHaveMainGameBetRoot;
        [SerializeField]
        private GameObject m_PlayerHaveMainGameBetRootV;
        [SerializeField]
        private GameObject m_ViewRootGo;
        [SerializeField]
        private GameObject m_ViewRootGoV;

        /// <summary>
        /// Set in Awake. OnDestroy clears it only while it still points to this screen, so
        /// destroying an older screen cannot wipe a newer one.
        /// </summary>
        private static UIGame20Root _instance;

        /// <summary>
        /// Sent with every game command, and compared with gameid before a stored last message is
        /// replayed.
        /// </summary>
        private const string GameId = "20";
        /// <summary>
        /// Both the number of ScrollEnd reports that end scrolling and the size of the square
        /// symbol matrix that ReelMatrix builds.
        /// </summary>
        private const int ReelCount = 3;

        /// <summary>
        /// Raised on start, bet and auto-count sends; taken from each accepted server message;
        /// reset from the room-enter table; set to -1 when a revert is requested.
        /// </summary>
        private int _logicSeq;
        /// <summary>
        /// Room multiplier: the stake is the shown bet times this value, and wins are divided by it
        /// for display.
        /// </summary>
        private double _roomType = 1d;
        /// <summary>
        /// True when this account is the table's first member. While false, starts, holds, bet
        /// changes and balance refreshes are refused.
        /// </summary>
        private bool _bIsMyPlayNow;
        // The shown bet; the server's bets are ten times it.
        private float _fBetCount;
        /// <summary>
        /// Bet levels in server units. changeBetMenu finds the current level by multiplying the
        /// shown bet by 10.
        /// </summary>
        private int[] _iBetArray;
        private GameOddsUnit[] _oddsCache;
        /// <summary>
        /// Server time of the room-enter table or of the last live start. ApplyGameStart subtracts
        /// the start's own time from it to get the reels' stop offset.
        /// </summary>
        private long _lLastServerTimestamp;
        private bool _bIsAuto;
        private int _iAutoTimes;
        // When the next auto spin is due; -1 for none.
        private float _fAutoNextTime = -1f;
        // When a start request counts as unanswered; -1 while none waits.
        private float _fStartTimeout = -1f;
        private RoundState _roundState = RoundState.Idle;
        /// <summary>
        /// Counts ScrollEnd reports in the current round; reset to 0 on each start answer and on
        /// room enter.
        /// </summary>
        private int _iStoppedReels;
        private long _lCurTotalWin;
        private int[] _curWinPayLineInfo;
        /// <summary>
        /// Running win display, kept so a new start, a skip or a room enter can stop it.
        /// </summary>
        private Coroutine _settlementCor;
        /// <summary>
        /// The open rule page, reused instead of opening a second copy.
        /// </summary>
        private GameObject m_RuleRoot;
        /// <summary>
        /// Non-null while the quit box is open, so a second Escape or menu press closes it instead
        /// of opening another.
        /// </summary>
        private GameObject _gQuitBox;
        /// <summary>
        /// Set when this account's leave arrives mid-round; FinishRound then goes to the lobby.
        /// </summary>
        private bool _bLeaveAfterRound;
        /// <summary>
        /// Leave reason kept for the lobby status message in GoToLobby.
        /// </summary>
        private string _sKickReason;

        // True from a start request until the round has been shown.
        internal bool IsSpecial { get; private set; }

        internal static UIGame20Root GetInstance()
        {
            return _instance;
        }

        internal int GetLogicSeq()
        {
            return _logicSeq;
        }

        /// <summary>
        /// Returns the room multiplier (see _roomType).
        /// </summary>
        internal double GetDecMul()
        {
            return _roomType;
        }

        #region life

        private void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// The whole table is built here, after every Awake has run, so the serialized components
        /// already exist.
        /// </summary>
        private void Start()
        {
            EnterGame();
        }

        private void Update()
        {
            // The due time is cleared before the spin, so a refused rotateReel is not retried
            // every frame. The spin goes ahead only while auto-play is on or the spin button is
            // still held long.
            if (_fAutoNextTime != -1f && _fAutoNextTime < Time.realtimeSinceStartup && !IsSpecial)
            {
                _fAutoNextTime = -1f;
                if (_bIsAuto || IsLongPress())
                {
                    rotateReel();
                }
            }
            // A start request the server did not answer frees the buttons and stops auto-play.
            if (_fStartTimeout != -1f && _fStartTimeout < Time.realtimeSinceStartup)
            {
                _fStartTimeout = -1f;
                _fAutoNextTime = -1f;
                // If a round has already begun, the buttons stay as that round set them.
                if (_roundState == RoundState.Idle)
                {
                    IsSpecial = false;
                    SetSpinButtons(UIGame20SpinButton.ButtonStatus.Defalut);
                    RefreshSpinButtons(false);
                }
            }
            // Escape opens the quit box, or closes it if it is already open.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                turnOnMenu();
            }
        }

        private void OnDestroy()
        {
            // Nothing is removed when no notifier instance exists, because this check comes first.
            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(9, OnGameMessage);
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(14, OnEnterRoomMessage);
            }
            if (m_ScrollReal != null)
            {
                m_ScrollReal.onStatusChange -= OnReelStatusChange;
            }
            if (_instance == this)
            {
                _instance = null;
            }
        }

        /// <summary>
        /// Wires both button bars, both spin buttons and the reel events, subscribes to events 9
        /// and 14, closes any rule page and then builds the table with InitFromRoomEnter.
        /// </summary>
        private void EnterGame()
        {
            if (m_GameButtonScp != null)
            {
                m_GameButtonScp.RegisterButtonListeners();
            }
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.RegisterButtonListeners();
            }
            if (m_SpinButton != null)
            {
                m_SpinButton.Init(this);
            }
            if (m_SpinButtonV != null)
            {
                m_SpinButtonV.Init(this);
            }
            if (m_ScrollReal != null)
            {
                m_ScrollReal.InitializeState();
                // Removing before adding leaves exactly one subscription, even if this runs more
                // than once.
                m_ScrollReal.onStatusChange -= OnReelStatusChange;
                m_ScrollReal.onStatusChange += OnReelStatusChange;
            }
            LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Clear();
            // The same remove-then-add keeps each of events 9 and 14 registered once.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, OnGameMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnGameMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(14, OnEnterRoomMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, OnEnterRoomMessage);
            DoCloseRulePage();
            InitFromRoomEnter();
            if (m_GameTextScp != null)
            {
                // Comes after InitFromRoomEnter, so result text written by a replayed start is
                // blanked on entering.
                m_GameTextScp.SetSpecialText(string.Empty);
            }
        }

        #endregion

        #region buttons

        /// <summary>
        /// Sends a spin request. Returns false without sending when this account only watches, a
        /// start is pending, a round is running or the chips cannot cover the stake. On success it
        /// raises the sequence, blocks further starts through IsSpecial and arms the start timeout.
        /// </summary>
        internal bool rotateReel()
        {
            if (!_bIsMyPlayNow || IsSpecial || _roundState != RoundState.Idle)
            {
                return false;
            }
            // For example, a shown bet of 2.5 in a room of type 100 needs 250 chips.
            long stake = Stake();
            if (m_PlayerInfoScp != null && !m_PlayerInfoScp.IsChipsAmountValid(stake))
            {
                // Too few chips end auto-play quietly; a manual spin shows a tip.
                if (_bIsAuto)
                {
                    onRestoreNormal();
                }
                else
                {
                    GameManager.ShowErrorTips(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_TIPS_COIN_SHORTAGE), GameManager.MessageBoxKind.enType_Tip, string.Empty);
                }
                return false;
            }
            // iBet is in server units: a shown bet of 2.5 sends 25.
            CS_SUBS_GAME_START packet = new CS_SUBS_GAME_START
            {
                iBet = Convert.ToInt32(_fBetCount * 10),
                bIsAuto = _bIsAuto,
            };
            SendGameMessage(1, JsonUtility.ToJson(packet), true);
            // Set before any answer arrives, so auto-play and repeated clicks cannot send a second
            // start.
            IsSpecial = true;
            SetSpinButtons(UIGame20SpinButton.ButtonStatus.CanNotClick);
            // During auto-play the spin button stays usable so the player can still stop or skip.
            if (!_bIsAuto)
            {
                ForEachButtonBar(b => b.DisableSpinButton());
            }
            // If no start answer clears this within DoubleDuration seconds, Update frees the
            // buttons.
            _fStartTimeout = Time.realtimeSinceStartup + GameHelpers.DoubleDuration;
            return true;
        }

        /// <summary>
        /// On an idle table a hold click starts a spin; during a round it asks for that reel to be
        /// held.
        /// </summary>
        internal bool clickHoldIcon(int reel)
        {
            if (_roundState == RoundState.Idle)
            {
                return rotateReel();
            }
            return refreshholdState(reel, false);
        }

        /// <summary>
        /// Sends a hold request for one reel. Without force it is refused on an idle table. It is
        /// always refused while this account only watches.
        /// </summary>
        internal bool refreshholdState(int reel, bool force)
        {
            if (!_bIsMyPlayNow || (!force && _roundState == RoundState.Idle))
            {
                return false;
            }
            CS_SUBS_HOLD_REEL packet = new CS_SUBS_HOLD_REEL();
            packet.reel = reel;
            // Hold requests leave the local sequence as it is, unlike start, bet and auto count.
            SendGameMessage(19, JsonUtility.ToJson(packet), false);
            return true;
        }

        /// <summary>
        /// Steps through the bet levels and wraps at both ends. With levels {10, 20, 50} and a
        /// shown bet of 2 (20), step +1 sends 50, and another +1 wraps to 10. Step -1 from 10 wraps
        /// to 50.
        /// </summary>
        internal bool changeBetMenu(int step)
        {
            if (!IsGaming() || _iBetArray == null || _iBetArray.Length == 0)
            {
                return false;
            }
            int index = Array.IndexOf(_iBetArray, Convert.ToInt32(_fBetCount * 10));
            // A bet that is not in the list steps from the first level.
            index = index < 0 ? 0 : index + step;
            if (index < 0)
            {
                index = _iBetArray.Length - 1;
            }
            if (index >= _iBetArray.Length)
            {
                index = 0;
            }
            SendBet(_iBetArray[index]);
            return true;
        }

        /// <summary>
        /// An invalid index or a busy table only hides the panel. A valid index sends the bet, and
        /// the panel is hidden when ApplyBetChange receives the answer.
        /// </summary>
        internal void onAddBetByMenu(int index)
        {
            if (!IsGaming() || _iBetArray == null || index < 0 || index >= _iBetArray.Length)
            {
                ForEachButtonBar(b => b.HideBetPanel());
                return;
            }
            SendBet(_iBetArray[index]);
        }

        /// <summary>
        /// True only for the playing account on an idle table with no start pending.
        /// </summary>
        internal bool IsGaming()
        {
            return _bIsMyPlayNow && _roundState == RoundState.Idle && !IsSpecial;
        }

        internal void turnOnMenu()
        {
            if (_gQuitBox != null)
            {
                PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                _gQuitBox = null;
                return;
            }
            // Cleared to null when the page cannot be opened, so the next press tries again.
            _gQuitBox = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
            if (_gQuitBox == null)
            {
                return;
            }
            UIMessageBoxPage box = _gQuitBox.GetComponent<UIMessageBoxPage>();
            if (box != null)
            {
                box.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL,
                    LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE),
                    LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BACKPAGE_BACK_MAKESURE),
                    OnQuitBoxClosed);
            }
        }

        // Only with the reels at rest, so the answer cannot overwrite chips a round is still settling.
        internal void onTurnOnRefresh()
        {
            if (!_bIsMyPlayNow || _roundState != RoundState.Idle)
            {
                return;
            }
            SendGameMessage(18, JsonUtility.ToJson(new SC_SUBS_REFRESH_BALANCE()), false);
        }

        /// <summary>
        /// The odds come from the room-enter table's list held in _oddsCache.
        /// </summary>
        internal void onTurnOnRule()
        {
            if (m_RuleRoot != null)
            {
                m_RuleRoot.SetActive(true);
                return;
            }
            // A rule page that is open already is only shown again; it is not reloaded.
            m_RuleRoot = PageManager.OpenPage(PageManager.Game20RulePagePrefab,
                PlayerPrefKeys.GameTypeKeys.SuperDragonDeluxe.ToString());
            if (m_RuleRoot != null)
            {
                UIGame20RulePage page = m_RuleRoot.GetComponent<UIGame20RulePage>();
                if (page != null)
                {
                    page.RefreshOddsTexts(_oddsCache);
                }
            }
        }

        internal void DoCloseRulePage()
        {
            if (m_RuleRoot != null)
            {
                PageManager.ClosePopupByKey(PageManager.Game20RulePagePrefab);
                m_RuleRoot = null;
            }
        }

        /// <summary>
        /// Ends auto-play locally at once; the server is told only when this account is playing.
        /// </summary>
        internal void onRestoreNormal()
        {
            SetAuto(0);
            ForEachButtonBar(b => b.ToggleAutoRoot(true));
            RefreshSpinButtons(false);
            if (!_bIsMyPlayNow)
            {
                return;
            }
            CS_SUBS_SET_AUTO_TIMES packet = new CS_SUBS_SET_AUTO_TIMES();
            packet.autoTimes = 0;
            SendGameMessage(15, JsonUtility.ToJson(packet), true);
        }

        /// <summary>
        /// Skipping is offered only to the playing account while a round is scrolling or settling.
        /// </summary>
        internal bool canSkipAni()
        {
            return _bIsMyPlayNow && _roundState != RoundState.Idle;
        }

        /// <summary>
        /// While scrolling, a skip asks the server to hold every reel. While settling, it ends the
        /// win display at once.
        /// </summary>
        internal void onSkipAni()
        {
            if (_roundState == RoundState.Scrolling)
            {
                HoldAllReels();
            }
            else if (_roundState == RoundState.Settlement)
            {
                FinishRound();
            }
        }

        internal void OnSpinButtonClick()
        {
            if (_roundState == RoundState.Idle)
            {
                rotateReel();
            }
            else
            {
                onSkipAni();
            }
        }

        /// <summary>
        /// Both spin buttons show the same click state. A long press starts a spin at once, and
        /// ScheduleAutoSpin keeps spinning while IsLongPress stays true.
        /// </summary>
        internal void OnClickStatusChanged(UIGame20SpinButton.ClickStatus status)
        {
            if (m_SpinButton != null)
            {
                m_SpinButton.SetClickStatus(status);
            }
            if (m_SpinButtonV != null)
            {
                m_SpinButtonV.SetClickStatus(status);
            }
            if (status == UIGame20SpinButton.ClickStatus.LongStatus)
            {
                rotateReel();
            }
        }

        #endregion

        #region server messages

        /// <summary>
        /// Events that do not carry a SuperDragonDeluxeEvent are ignored.
        /// </summary>
        private void OnGameMessage(int eventId, object data)
        {
            SuperDragonDeluxeEvent msg = data as SuperDragonDeluxeEvent;
            if (msg == null)
            {
                return;
            }
            // When a revert was asked for, the message is dropped: the server sends the table again.
            if (NeedRevert(msg))
            {
                return;
            }
            ProcessMessage(msg, false);
        }

        /// <summary>
        /// Rebuilds the table from the room-enter data unless this is a reconnect whose table
        /// sequence is nonzero and equals the local one.
        /// </summary>
        private void OnEnterRoomMessage(int eventId, object data)
        {
            ClientProto.SC_CMD_ROOM_ENTER_body enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (enter == null)
            {
                return;
            }
            if (enter.isReconnect && enter.roomInfo != null && !string.IsNullOrEmpty(enter.roomInfo.fixRoomPrivate))
            {
                TableInfo table = JsonUtility.FromJson<TableInfo>(enter.roomInfo.fixRoomPrivate);
                // The live messages already brought the table to this sequence.
                if (table != null && table.logicSeq != 0 && table.logicSeq == _logicSeq)
                {
                    return;
                }
            }
            InitFromRoomEnter();
        }

        /// <summary>
        /// Only start, bet-change and hold answers (ids 1, 10, 19) are checked against the
        /// sequence. The other ids pass without changing it.
        /// </summary>
        private bool NeedRevert(SuperDragonDeluxeEvent msg)
        {
            switch (msg.Id)
            {
                case 1:
                    return msg.gameBegin != null && NeedRevert(msg.gameBegin.logicSeq);
                case 10:
                    return msg.changeBet != null && NeedRevert(msg.changeBet.logicSeq);
                case 19:
                    return msg.HoldReel != null && NeedRevert(msg.HoldReel.logicSeq);
            }
            return false;
        }

        // A sequence equal to ours or up to two ahead is taken over; any other asks for the game state again.
        private bool NeedRevert(int logicSeq)
        {
            // With _logicSeq 5, sequences 5, 6 and 7 are accepted and become the new value; 4 or 8
            // triggers a revert.
            if (_logicSeq != logicSeq && _logicSeq != logicSeq - 1 && _logicSeq != logicSeq - 2)
            {
                // -1 cannot equal a nonzero table sequence, so OnEnterRoomMessage will not skip
                // the next room-enter table.
                _logicSeq = -1;
                // Sets the heartbeat time to two seconds from now before the revert request is
                // sent.
                SocketManager.SetHeartBeatTime(Time.realtimeSinceStartup + 2f);
                SocketManager.SendRevertGame();
                return true;
            }
            _logicSeq = logicSeq;
            return false;
        }

        /// <summary>
        /// replay is true only for the stored last message, which ReplayLastMessage builds for ids
        /// 1, 8, 10 and 15. Balance (18) and hold (19) are handled only when they arrive live.
        /// </summary>
        private void ProcessMessage(SuperDragonDeluxeEvent msg, bool replay)
        {
            switch (msg.Id)
            {
                case 1:
                    ApplyGameStart(msg.gameBegin, replay);
                    break;
                case 8:
                    ApplyLeave(msg.LeaveData);
                    break;
                case 10:
                    ApplyBetChange(msg.changeBet);
                    break;
                case 15:
                    ApplyAutoTimes(msg.autoTimes);
                    break;
                case 18:
                    ApplyBalance(msg.refreshBalance);
                    break;
                case 19:
                    ApplyHoldReel(msg.HoldReel);
                    break;
            }
        }

        /// <summary>
        /// Starts a round from the server's answer: stores the bet, win and pay lines, updates
        /// chips and texts, and starts the reels toward the given result.
        /// </summary>
        private void ApplyGameStart(SC_SUBS_GAME_START msg, bool replay)
        {
            if (msg == null)
            {
                return;
            }
            // The answer has arrived, so Update's start timeout must not fire.
            _fStartTimeout = -1f;
            // A replayed start keeps the older server time, so its reels start nearer their stop.
            if (!replay)
            {
                _lLastServerTimestamp = msg.timestamp;
            }
            // A win display still running from the previous round is stopped before its texts are
            // reset.
            StopSettlement();
            if (m_GameTextScp != null)
            {
                m_GameTextScp.KillTweens();
                m_GameTextScp.SetTotalWin(0);
            }
            // Server units back to the shown bet: iBet 25 gives 2.5.
            _fBetCount = msg.iBet / 10f;
            _lCurTotalWin = msg.iTotalWinScore;
            _curWinPayLineInfo = msg.winPayLineInfo;
            if (m_PlayerInfoScp != null)
            {
                // Taking the server balance and then deducting the stake shows the chips after
                // this spin's bet is paid.
                m_PlayerInfoScp.UpdateServerChips(msg.curJetton);
                // A replayed start is already in the balance the room-enter data brought.
                if (!replay)
                {
                    m_PlayerInfoScp.DeductChips(Stake());
                }
            }
            if (m_GameTextScp != null)
            {
                m_GameTextScp.SetTotalBet(Convert.ToInt64(_fBetCount));
                m_GameTextScp.SetUniqueId(msg.periode.ToString());
                m_GameTextScp.SetSpecialText(ResultText(msg));
            }

            // IsSpecial stays true through the round; FinishRound clears it.
            _roundState = RoundState.Scrolling;
            _iStoppedReels = 0;
            IsSpecial = true;
            SetSpinButtons(UIGame20SpinButton.ButtonStatus.StopScroll);
            ForEachButtonBar(b => b.LockHeldIndices(null));
            // The server's remaining auto count for this start replaces the local one.
            SetAuto(msg.autoTimes);
            RefreshSpinButtons(true);
            if (m_ScrollReal != null)
            {
                m_ScrollReal.SetWinData(ReelMatrix(msg.iLineBolck));
                // For a live start the offset is 0. For a replayed one it is the table time minus
                // the start time, for example 5000 - 2000 = 3000.
                m_ScrollReal.BeginStopAtTime(_lLastServerTimestamp - msg.timestamp);
            }
            else
            {
                // With no reel component, the round goes straight to settlement.
                BeginSettlement();
            }
        }

        /// <summary>
        /// Ignored outside Scrolling, so a late hold answer cannot move reels of a finished round.
        /// </summary>
        private void ApplyHoldReel(SC_SUBS_HOLD_REEL msg)
        {
            if (msg == null || _roundState != RoundState.Scrolling)
            {
                return;
            }
            if (m_ScrollReal != null && msg.haveHoldReel != null)
            {
                for (int i = 0; i < msg.haveHoldReel.Length; i++)
                {
                    // Each listed reel is moved to its stop window at once.
                    m_ScrollReal.ShiftToStopWindow(msg.haveHoldReel[i]);
                }
            }
            // The bars lock exactly the reels the server reports as held.
            ForEachButtonBar(b => b.LockHeldIndices(msg.haveHoldReel));
        }

        private void ApplyBetChange(SC_SUBS_BROAD_CHANGE_BET msg)
        {
            if (msg == null)
            {
                return;
            }
            // For example, a bet of 25 in server units is shown as 2.5.
            _fBetCount = msg.bet / 10f;
            if (m_GameTextScp != null)
            {
                m_GameTextScp.SetOneBet(_fBetCount, Convert.ToInt64(_roomType));
                m_GameTextScp.SetTotalBet(Convert.ToInt64(_fBetCount));
            }
            ForEachButtonBar(b => b.HideBetPanel());
        }

        /// <summary>
        /// Applies the server's auto count. When auto-play is on, or the spin button is held long,
        /// the next spin is due immediately; otherwise any pending auto spin is cancelled.
        /// </summary>
        private void ApplyAutoTimes(SC_SUBS_SET_AUTO_TIMES msg)
        {
            if (msg == null)
            {
                return;
            }
            SetAuto(msg.autoTimes);
            ForEachButtonBar(b => b.ToggleAutoRoot(true));
            RefreshSpinButtons(false);
            ScheduleAutoSpin(true);
        }

        /// <summary>
        /// Takes the balance the server reports. FinishRound passes true to RestoreServerChips;
        /// this passes false.
        /// </summary>
        private void ApplyBalance(SC_SUBS_REFRESH_BALANCE msg)
        {
            if (msg == null || m_PlayerInfoScp == null)
            {
                return;
            }
            m_PlayerInfoScp.UpdateServerChips(msg.allPacketJetton);
            m_PlayerInfoScp.RestoreServerChips(false);
        }

        // Another player's leave frees the seat; this player's own leave waits for the reels to stop.
        private void ApplyLeave(SC_SUBS_LEAVE msg)
        {
            if (msg == null)
            {
                return;
            }
            // IDs are compared with an ordinal string comparison; a null levelPlayerId is treated
            // as another player's leave.
            string myId = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().id;
            if (msg.levelPlayerId == null || msg.levelPlayerId.CompareTo(myId) != 0)
            {
                if (m_GameTextScp != null)
                {
                    m_GameTextScp.SetTotalWin(0);
                    m_GameTextScp.SetTotalBet(0);
                }
                // Once another player leaves, this account becomes the one playing the table.
                SetMyPlayingState(true);
                return;
            }
            // The quit box and the network tip are closed, whether the leave succeeded or failed.
            PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
            _gQuitBox = null;
            PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
            if (!msg.result)
            {
                GameManager.ShowErrorTips(msg.reason, GameManager.MessageBoxKind.enType_Tip, string.Empty);
                return;
            }
            // At or below -999999999 no balance is attached, and the stored one is kept.
            if (msg.jetton > -999999999)
            {
                LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(msg.jetton);
            }
            _sKickReason = msg.reason;
            // Leaves at once when watching, when the server forces it or when no round runs.
            // Otherwise the leave waits for FinishRound so the spin can end.
            if (!_bIsMyPlayNow || msg.bMustOut || _roundState == RoundState.Idle)
            {
                GoToLobby();
            }
            else
            {
                _bLeaveAfterRound = true;
            }
        }

        #endregion

        #region the round

        /// <summary>
        /// Counts reel stops only while Scrolling; a third ScrollEnd starts settlement.
        /// </summary>
        private void OnReelStatusChange(int reel, UIGame20ScrollReal.ScrollStatus status)
        {
            if (status != UIGame20ScrollReal.ScrollStatus.ScrollEnd || _roundState != RoundState.Scrolling)
            {
                return;
            }
            _iStoppedReels++;
            if (_iStoppedReels >= ReelCount)
            {
                BeginSettlement();
            }
        }

        /// <summary>
        /// A round with no total win and no pay lines ends at once. Otherwise the win display runs
        /// until ShowWin or a skip calls FinishRound.
        /// </summary>
        private void BeginSettlement()
        {
            _roundState = RoundState.Settlement;
            SetSpinButtons(UIGame20SpinButton.ButtonStatus.StopSettlement);
            if (_lCurTotalWin <= 0 && (_curWinPayLineInfo == null || _curWinPayLineInfo.Length == 0))
            {
                FinishRound();
                return;
            }
            // A display still running from an earlier round is stopped, so only one coroutine ever
            // calls FinishRound.
            StopSettlement();
            _settlementCor = StartCoroutine(ShowWin());
        }

        /// <summary>
        /// Animates the total win and then ends the round after CountDuration seconds.
        /// </summary>
        private IEnumerator ShowWin()
        {
            if (m_GameTextScp != null)
            {
                // Shown in room units: a win of 5000 in a room of type 100 counts up to 50.
                m_GameTextScp.AnimateTotalWinDelayed(_lCurTotalWin / _roomType, 0f, false);
            }
            yield return new WaitForSeconds(GameHelpers.CountDuration);
            // Cleared before FinishRound, whose StopSettlement would otherwise stop this same
            // coroutine.
            _settlementCor = null;
            FinishRound();
        }

        /// <summary>
        /// Ends a round: releases holds, returns the buttons to their default state, restores chips
        /// after a win, schedules the next auto spin and carries out a pending leave.
        /// </summary>
        private void FinishRound()
        {
            // A second call, for example a skip during ShowWin, finds the table idle and does
            // nothing.
            if (_roundState == RoundState.Idle)
            {
                return;
            }
            StopSettlement();
            // The holds are released with force, to keep the server's hold state in step with the stopped reels.
            for (int i = 0; i < ReelCount; i++)
            {
                refreshholdState(i, true);
            }
            // Idle is set only after the hold releases, which are sent while the state is still
            // Scrolling or Settlement.
            _roundState = RoundState.Idle;
            IsSpecial = false;
            ForEachButtonBar(b => b.LockHeldIndices(null));
            SetSpinButtons(UIGame20SpinButton.ButtonStatus.Defalut);
            // Chips are restored from the server balance only when the round won something.
            if (m_PlayerInfoScp != null && _lCurTotalWin > 0)
            {
                m_PlayerInfoScp.RestoreServerChips(true);
            }
            RefreshSpinButtons(false);
            // The next auto or long-press spin waits PanScale seconds, giving the result time to
            // be seen.
            ScheduleAutoSpin(false);
            // A leave that arrived during the round takes effect only now.
            if (_bLeaveAfterRound)
            {
                GoToLobby();
            }
        }

        private void StopSettlement()
        {
            if (_settlementCor != null)
            {
                StopCoroutine(_settlementCor);
                _settlementCor = null;
            }
        }

        /// <summary>
        /// Requests a hold for every reel. Each request is refused if the table is idle or this
        /// account only watches.
        /// </summary>
        private void HoldAllReels()
        {
            for (int i = 0; i < ReelCount; i++)
            {
                refreshholdState(i, false);
            }
        }

        #endregion

        #region table

        /// <summary>
        /// Rebuilds the whole table from the room-enter data: clears the round state, reads the
        /// table, decides whether this account plays or watches, refreshes texts and bars, restores
        /// the auto count and replays the stored last message.
        /// </summary>
        private void InitFromRoomEnter()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (enter == null || enter.roomInfo == null || string.IsNullOrEmpty(enter.roomInfo.fixRoomPrivate))
            {
                Debug.LogError("game 20: no room-enter table");
                return;
            }
            TableInfo table = JsonUtility.FromJson<TableInfo>(enter.roomInfo.fixRoomPrivate);
            // All round state is cleared first, so a round that was running before cannot finish
            // after the rebuild.
            StopSettlement();
            _roundState = RoundState.Idle;
            _iStoppedReels = 0;
            _lCurTotalWin = 0;
            _curWinPayLineInfo = null;
            _bLeaveAfterRound = false;
            IsSpecial = false;
            _fStartTimeout = -1f;
            _fAutoNextTime = -1f;
            _logicSeq = table.logicSeq;
            // A room type of zero is read as multiplier 1, so chip amounts are never divided by 0.
            _roomType = table.roomType == 0f ? 1d : table.roomType;
            _fBetCount = table.betCnt / 10f;
            _iBetArray = table.betArry;
            _oddsCache = table.gameOddsList;
            // The reference time a replayed start's reel offset is measured from.
            _lLastServerTimestamp = table.curTimestamp;

            // The first member is the player of this table; anyone else only watches.
            bool myTable = true;
            // With no member list, this account is treated as the player.
            if (enter.memberlist != null && enter.memberlist.Length > 0)
            {
                ClientProto.RoomMember player = enter.memberlist[0];
                if (m_PlayerInfoScp != null)
                {
                    m_PlayerInfoScp.ApplyPlayerInfo(player.icon, player.jetton, player.name);
                    m_PlayerInfoScp.UpdateServerChips(player.jetton);
                }
                // The account plays only if its id equals the first member's id; a null id makes
                // it a watcher.
                myTable = player.id != null && player.id.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().id) == 0;
            }
            SetMyPlayingState(myTable);

            if (m_GameTextScp != null)
            {
                m_GameTextScp.KillTweens();
                m_GameTextScp.SetUniqueId(table.gameUniqueId.ToString());
                m_GameTextScp.SetRoomId(enter.roomInfo.roomId);
                // The same values as a live bet change, so entering and betting show alike.
                m_GameTextScp.SetOneBet(_fBetCount, Convert.ToInt64(_roomType));
                m_GameTextScp.SetTotalBet(Convert.ToInt64(_fBetCount));
                m_GameTextScp.SetTotalWin(0);
                m_GameTextScp.RefreshGameOdds(table.gameOddsList);
            }
            // Auto-play starts off here; only a shown scene or a replayed start or auto message
            // turns it on.
            SetAuto(0);
            ForEachButtonBar(b =>
            {
                b.ToggleAutoRoot(true);
                b.HideBetPanel();
                b.BuildBetMenu(table.betArry);
                // Reels already held when the table was saved stay locked on the bars.
                b.LockHeldIndices(table.haveHoldReelList);
            });
            SetSpinButtons(UIGame20SpinButton.ButtonStatus.Defalut);
            RefreshSpinButtons(false);

            // While the result was shown, the remaining auto count comes back with the scene.
            if (table.playerState == (int)PlayerState2.enPlayerState_Playing_CommonGame_Show && !string.IsNullOrEmpty(table.sceneInfo))
            {
                CommonGame_Show_Scene scene = JsonUtility.FromJson<CommonGame_Show_Scene>(table.sceneInfo);
                SetAuto(scene.remaindAutoTimes);
                RefreshSpinButtons(false);
                // The next spin then comes PanScale seconds later, as at the end of a live round.
                ScheduleAutoSpin(false);
            }
            // Replayed after the table is set up, so it works on the restored sequence, bet and
            // timestamp.
            ReplayLastMessage(table.lastSubMessage);

            GameObject tips = PageManager.OpenPage(PageManager.TipsPagePath(), false);
            if (tips != null)
            {
                UITipsPage page = tips.GetComponent<UITipsPage>();
                if (page != null)
                {
                    // The opening tip is formatted with 1 and the room multiplier and stays for
                    // two seconds.
                    page.ShowTips(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_OPEN_ROOM_TIPS), 1, _roomType), 2f);
                }
            }
        }

        /// <summary>
        /// Rebuilds the stored last message as an event and applies it with replay set. It skips
        /// sequence checks and NeedRevert, ignores other games and unlisted ids, and only logs
        /// parse errors.
        /// </summary>
        private void ReplayLastMessage(string lastMessage)
        {
            if (string.IsNullOrEmpty(lastMessage))
            {
                return;
            }
            try
            {
                ClientProto.SC_CMD_GAME_MESSAGE gameMessage = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(lastMessage);
                if (gameMessage == null || gameMessage.gameid != GameId)
                {
                    return;
                }
                string body = gameMessage.body.privatedata;
                SuperDragonDeluxeEvent msg = new SuperDragonDeluxeEvent();
                // The sub-id decides which field of the event is filled from the private body.
                msg.Id = gameMessage.subcmd;
                switch (gameMessage.subcmd)
                {
                    case 1:
                        msg.gameBegin = JsonUtility.FromJson<SC_SUBS_GAME_START>(body);
                        break;
                    case 8:
                        msg.LeaveData = JsonUtility.FromJson<SC_SUBS_LEAVE>(body);
                        break;
                    case 10:
                        msg.changeBet = JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(body);
                        break;
                    case 15:
                        msg.autoTimes = JsonUtility.FromJson<SC_SUBS_SET_AUTO_TIMES>(body);
                        break;
                    default:
                        return;
                }
                ProcessMessage(msg, true);
            }
            catch (Exception e)
            {
                Debug.LogError("game 20: last message not replayed: " + e.Message);
            }
        }

        /// <summary>
        /// Playing shows chips, name, the bet roots and the refresh control and enables betting.
        /// Watching shows the viewer roots and disables the bet controls.
        /// </summary>
        private void SetMyPlayingState(bool myPlay)
        {
            _bIsMyPlayNow = myPlay;
            if (m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.ApplyChipsAndNameVisible(myPlay);
            }
            SetActive(m_PlayerHaveMainGameBetRoot, myPlay);
            SetActive(m_PlayerHaveMainGameBetRootV, myPlay);
            SetActive(m_ViewRootGo, !myPlay);
            SetActive(m_ViewRootGoV, !myPlay);
            ForEachButtonBar(b =>
            {
                if (myPlay)
                {
                    b.OnBetEnabled();
                }
                else
                {
                    b.DisableBetControls();
                }
                b.SetBankRefreshVisible(myPlay);
            });
        }

        #endregion

        #region helpers

        /// <summary>
        /// Chips one spin costs, rounded by Convert.ToInt64: 2.5 × 100 = 250.
        /// </summary>
        private long Stake()
        {
            return Convert.ToInt64(_fBetCount * _roomType);
        }

        /// <summary>
        /// bet is in server units; the shown value changes only when ApplyBetChange receives the
        /// answer.
        /// </summary>
        private void SendBet(int bet)
        {
            CS_SUBS_BROAD_CHANGE_BET packet = new CS_SUBS_BROAD_CHANGE_BET();
            packet.bet = bet;
            SendGameMessage(10, JsonUtility.ToJson(packet), true);
        }

        // Start, bet and auto count raise the local sequence that the server's answers are checked against.
        private void SendGameMessage(int subCmd, string body, bool raiseSeq)
        {
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, subCmd, body);
            if (raiseSeq)
            {
                _logicSeq++;
            }
        }

        /// <summary>
        /// Zero or a negative count turns auto-play off and stores 0.
        /// </summary>
        private void SetAuto(int autoTimes)
        {
            _bIsAuto = autoTimes > 0;
            _iAutoTimes = _bIsAuto ? autoTimes : 0;
        }

        /// <summary>
        /// With auto-play off and no long press, any pending spin is cancelled. Otherwise the spin
        /// is due now or PanScale seconds from now.
        /// </summary>
        private void ScheduleAutoSpin(bool now)
        {
            if (!_bIsAuto && !IsLongPress())
            {
                _fAutoNextTime = -1f;
                return;
            }
            _fAutoNextTime = Time.realtimeSinceStartup + (now ? 0f : GameHelpers.PanScale);
        }

        /// <summary>
        /// Only the horizontal spin button is read; OnClickStatusChanged gives both buttons the
        /// same state.
        /// </summary>
        private bool IsLongPress()
        {
            return m_SpinButton != null && m_SpinButton.ReadClickStatus() == UIGame20SpinButton.ClickStatus.LongStatus;
        }

        private void SetSpinButtons(UIGame20SpinButton.ButtonStatus status)
        {
            if (m_SpinButton != null)
            {
                m_SpinButton.SetButtonStatus(status);
            }
            if (m_SpinButtonV != null)
            {
                m_SpinButtonV.SetButtonStatus(status);
            }
        }

        /// <summary>
        /// rotateIcon is true only when a start answer arrives.
        /// </summary>
        private void RefreshSpinButtons(bool rotateIcon)
        {
            ForEachButtonBar(b => b.ApplySpinAndAutoState(_bIsAuto, _iAutoTimes, rotateIcon));
        }

        private void ForEachButtonBar(Action<UIGame20Button> action)
        {
            if (m_GameButtonScp != null)
            {
                action(m_GameButtonScp);
            }
            if (m_GameButtonScpV != null)
            {
                action(m_GameButtonScpV);
            }
        }

        // The server's list is by reel; row i of the matrix holds symbol i of each reel (missing cells are 0).
        private static int[][] ReelMatrix(SuperDragonProto.SymbolList[] reels)
        {
            // For reels {1,2,3}, {4,5,6} and {7,8}, the rows are {1,4,7}, {2,5,8} and {3,6,0}.
            int[][] matrix = new int[ReelCount][];
            for (int i = 0; i < ReelCount; i++)
            {
                matrix[i] = new int[ReelCount];
                // Reels beyond ReelCount are ignored, and a null list leaves every cell 0.
                for (int j = 0; reels != null && j < ReelCount && j < reels.Length; j++)
                {
                    int[] symbols = reels[j] != null ? reels[j].Symbol : null;
                    matrix[i][j] = symbols != null && i < symbols.Length ? symbols[i] : 0;
                }
            }
            return matrix;
        }

        /// <summary>
        /// Text for a winning start: period, win type, shown bet, odds and the total win in room
        /// units. It is empty when there is no win type or no pay-line list.
        /// </summary>
        private string ResultText(SC_SUBS_GAME_START msg)
        {
            if (msg.winType <= 0 || msg.winPayLineInfo == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Periode : {0} \n", msg.periode);
            sb.AppendFormat("WinType: {0} \n", msg.winType);
            sb.AppendFormat("Bet amount: {0} \n", msg.iBet / 10f);
            if (_oddsCache != null)
            {
                for (int i = 0; i < _oddsCache.Length; i++)
                {
                    // Only the first odds entry whose type matches the win type is printed.
                    if (_oddsCache[i] != null && _oddsCache[i].type == msg.winType)
                    {
                        sb.AppendFormat("Odds : {0} \n", _oddsCache[i].odds);
                        break;
                    }
                }
            }
            // For example, a total of 5050 in a room of type 100 is printed as 50.
            sb.AppendFormat("Win total {0} \n", GameHelpers.ToLongTruncated(msg.iTotalWinScore / _roomType));
            return sb.ToString();
        }

        /// <summary>
        /// OK starts the return to the lobby; any other answer closes the box.
        /// </summary>
        private void OnQuitBoxClosed(MessageBoxResult result)
        {
            if (result == MessageBoxResult.enButton_OK)
            {
                BackToLobby();
            }
            else
            {
                PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                _gQuitBox = null;
            }
        }

        /// <summary>
        /// Only sends the back-to-lobby request; the scene switch happens in ApplyLeave when this
        /// account's leave answer arrives.
        /// </summary>
        private void BackToLobby()
        {
            LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_SDDeluxe);
            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
            SocketManager.SendRaw(JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY() { cmd = 32 }), false);
        }

        /// <summary>
        /// Clears the pending leave, then switches to the home state and passes on the server's
        /// reason.
        /// </summary>
        private void GoToLobby()
        {
            _bLeaveAfterRound = false;
            // Only while the game state is current, so a late leave cannot switch twice.
            if (StateManager.GetLastStateName() == "CStateGame")
            {
                StateManager.SwitchState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = GameManager.GetServerLocTextByContent(_sKickReason);
            }
        }

        private static void SetActive(GameObject go, bool active)
        {
            if (go != null)
            {
                go.SetActive(active);
            }
        }

        #endregion
    }
}
