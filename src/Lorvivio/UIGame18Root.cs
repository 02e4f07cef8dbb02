/*
 * Runs the TelriVex slot table screen. It sends spins, bet changes, auto-play counts and balance
 * refreshes as game "18" messages, and it applies the server's replies, which arrive as
 * TelriVexEvent on GlobalEventNotify channel 9, with room re-entry on channel 14.
 * InitRoomFromServer rebuilds all state from the room-enter body and replays the table's last
 * message; IsOutOfStep keeps _logicSeq in step with the server, and DispatchServerEvent routes
 * each sub-id to its handler. A spin's reply starts a timed result display that SettleResult ends,
 * and Update drives that timer, the automatic spin schedule and the reply timeout. A free game
 * runs from a spin reply that reports one until a settled free spin leaves none, and auto play is
 * paused meanwhile.
 */
using System;
using System.Text;
using TelriVexProto;
using UnityEngine;

namespace Lorvivio
{
    /// <summary>The TelriVex (game 18) screen; GetInstance() is null while no screen is on the scene.</summary>
    internal sealed class UIGame18Root : MonoBehaviour
    {
        /// <summary>
        /// Sub-ids of the game "18" message, used both for the requests sent and for matching
        /// TelriVexEvent.Id in replies, in IsOutOfStep and in ReplayLastMessage.
        /// </summary>
        private const string GameIdText = "18";
        private const int SubGameStart = 1;
        private const int SubFreeGameStart = 2;
        private const int SubLeave = 8;
        private const int SubChangeBet = 10;
        private const int SubSetAutoTimes = 15;
        private const int SubRefreshBalance = 17;
        private const int SubReset = 18;

        /// <summary>
        /// Most view components come in a plain and a V variant; any of them may be unset, and each
        /// use checks for null.
        /// </summary>
        [SerializeField] private UIWhirlScp m_WhrilScp;
        [SerializeField] private UIGame18PlayerInfo m_PlayerInfoScp;
        [SerializeField] private UIGame18Text m_GameTextScp;
        [SerializeField] private UIGame18Button m_GameButtonScp;
        [SerializeField] private UIGame18SpinButton m_SpinButton;
        [Space(5)]
        [SerializeField] private UIGame18Button m_GameButtonScpV;
        [SerializeField] private UIGame18SpinButton m_SpinButtonV;
        [Header("Roots")]
        [SerializeField] private GameObject m_MainGameRoot;
        [SerializeField] private GameObject m_FreeGameRoot;
        [SerializeField] private GameObject m_MainGameRootV;
        [SerializeField] private GameObject m_FreeGameRootV;

        /// <summary>
        /// Set by Awake and cleared by OnDestroy only while it still points at this screen, so a
        /// newer screen's instance survives an older screen's teardown.
        /// </summary>
        private static UIGame18Root _instance;

        private CommonGameState _curGameStatus = CommonGameState.enGameState_Init;
        private PlayerState2 _curPlayerStatus = PlayerState2.enPlayerState_Init;
        private string _gameId = GameIdText;
        /// <summary>
        /// Taken from the table on entry and from in-step replies, raised by one for each request
        /// sent with moveSequence, and set to -1 while a table refresh is awaited.
        /// </summary>
        private int _logicSeq;
        private bool _bIsMyPlayNow;
        /// <summary>
        /// The bet per spin in whole units; the server and the bet array count in tenths, so a
        /// betCnt of 25 gives 2.5 here and 25 goes out again in iBet.
        /// </summary>
        private float _iBetCount;
        /// <summary>
        /// The allowed bets in tenths, as the table sends them; the bet buttons step through the
        /// array and the bet menu indexes it.
        /// </summary>
        private int[] _iBetAray;
        /// <summary>
        /// Never 0: InitRoomFromServer turns a 0 from the table into 1, because wins and balances
        /// are divided by it.
        /// </summary>
        private double _roomType = 1;
        private bool _bIsAuto;
        /// <summary>
        /// Set while a pending or running free game holds auto play back; UpdateAutoNextTime
        /// ignores _bIsAuto while it is set.
        /// </summary>
        private bool _bIsAutoPasume;
        private int _iAutoTimes;
        // -1 when no automatic spin is due.
        private float _fAutoNextTime = -1f;
        // -1 when no spin request waits for its reply.
        private float _fLocalResendOrRecetStartTime = -1f;
        /// <summary>True from a spin's result until it is settled.</summary>
        private bool _isShowingResult;
        // -1 when no result is shown.
        private float _fResultEndTime = -1f;
        /// <summary>
        /// The total win of the last reply, shown and sounded by SettleResult and then cleared to
        /// 0.
        /// </summary>
        private long _lCurTotalWin;
        private long _lLastServerTimestamp;
        /// <summary>The last spin won the free game, which has not begun yet.</summary>
        private bool _bIsFreeGameWill;
        private bool _bIsInFreeGame;
        /// <summary>
        /// Free spins still to play, as the server counts them (total minus used).
        /// </summary>
        private int _iFreeTimes;
        private long _lFreeGameTotalWin;
        /// <summary>
        /// A kick came while a result or a free game was still showing; SettleResult leaves for the
        /// lobby once no free game runs.
        /// </summary>
        private bool _bKnickFromServerForGetoutAfterScroll;
        private string _sKnickReason;
        /// <summary>
        /// The exit confirmation box while it is open; OutGame opens or closes it.
        /// </summary>
        private GameObject _gTuichuBox;
        /// <summary>
        /// The rule page once opened; ShowRuleUI reactivates it instead of opening a second page.
        /// </summary>
        private GameObject m_RuleRoot;

        internal static UIGame18Root GetInstance()
        {
            return _instance;
        }

        internal int GetLogicSeq()
        {
            return _logicSeq;
        }

        // Balances and wins are shown divided by the room type.
        internal double RoomType
        {
            get { return _roomType; }
        }

        internal CommonGameState CurrentGameStatus()
        {
            return _curGameStatus;
        }

        void Awake()
        {
            _instance = this;
        }

        void Start()
        {
            EnterGame();
        }

        /// <summary>
        /// Undoes what EnterGame registered. The event board is reached through
        /// GetInstanceWithoutCreate, and no listener is removed when that call gives null.
        /// </summary>
        void OnDestroy()
        {
            if (m_WhrilScp != null)
            {
                m_WhrilScp.RemoveDirectionListener(OnWhirlChanged);
            }
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, OnGameMessage);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(14, OnEnterRoomMessage);
            }
            _gTuichuBox = null;
            if (_instance == this)
            {
                _instance = null;
            }
        }

        /// <summary>
        /// Hooks up the buttons, listens on channel 9 (game messages) and channel 14 (room
        /// re-entry), and builds the table from the room-enter body. GlobalEventNotify calls a
        /// handler once per registration, so a second call with no OnDestroy in between would
        /// deliver each message twice.
        /// </summary>
        internal void EnterGame()
        {
            _bKnickFromServerForGetoutAfterScroll = false;
            if (m_GameButtonScp != null)
            {
                m_GameButtonScp.RegisterAllListeners();
            }
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.RegisterAllListeners();
            }
            if (m_SpinButton != null)
            {
                m_SpinButton.Init(this);
            }
            if (m_SpinButtonV != null)
            {
                m_SpinButtonV.Init(this);
            }
            _gameId = GameIdText;
            LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Clear();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnGameMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, OnEnterRoomMessage);
            CloseRuleUI();
            InitRoomFromServer();
            if (m_GameTextScp != null)
            {
                m_GameTextScp.ShowSpecialText(string.Empty);
            }
            if (m_WhrilScp != null)
            {
                m_WhrilScp.AddDirectionListener(OnWhirlChanged);
            }
        }

        /// <summary>
        /// Runs three timers. The result timer uses Time.time, while the auto-play and reply timers
        /// use Time.realtimeSinceStartup, so only the result display follows the time scale.
        /// </summary>
        void Update()
        {
            if (_isShowingResult && _fResultEndTime >= 0f && _fResultEndTime <= Time.time)
            {
                SettleResult();
            }

            // An automatic spin waits until its time has passed, no result is shown and no request
            // is pending; if no branch below sends a spin, the time stays set and is checked again
            // on the next frame.
            if (_fAutoNextTime != -1f && _fAutoNextTime < Time.realtimeSinceStartup && !_isShowingResult && _fLocalResendOrRecetStartTime == -1f)
            {
                // In the free game only free spins are sent, and only while some remain; the auto
                // settings do not matter here.
                if (_bIsInFreeGame)
                {
                    if (_iFreeTimes > 0)
                    {
                        _fAutoNextTime = -1f;
                        SendFreeGameStart();
                    }
                }
                else if (_curGameStatus == CommonGameState.enGameState_In_CommonGame || _curGameStatus == CommonGameState.enGameState_Init)
                {
                    // SetAutoTimes applies the current count again before the spin; a long press
                    // on the plain spin button also starts spins without auto play.
                    if (_bIsAuto)
                    {
                        _fAutoNextTime = -1f;
                        SetAutoTimes(_iAutoTimes);
                        RequestGameStart();
                    }
                    else if (m_SpinButton != null && m_SpinButton.GetClickStatus() == UIGame18SpinButton.ClickStatus.LongStatus)
                    {
                        _fAutoNextTime = -1f;
                        RequestGameStart();
                    }
                }
            }

            // No reply in time: nothing more is started automatically until one comes.
            if (_fLocalResendOrRecetStartTime != -1f && _fLocalResendOrRecetStartTime < Time.realtimeSinceStartup)
            {
                // The pending time itself stays set, so CanSpin and RequestGameStart keep refusing
                // until ApplyGameStart, ApplyFreeGameStart or InitRoomFromServer clears it.
                _fAutoNextTime = -1f;
            }

            // Escape works like the exit button, so a second press closes an open confirmation
            // box.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OutGame();
            }
        }

        #region Buttons

        /// <summary>
        /// The player may not leave during a free game and gets a tip instead; a watcher
        /// (_bIsMyPlayNow false) may leave. Otherwise the confirmation box is toggled: an open box
        /// is closed, else a box is opened with OnExitConfirm taking the answer.
        /// </summary>
        internal void OutGame()
        {
            if (_bIsMyPlayNow && _bIsInFreeGame)
            {
                GameManager.ShowErrorTips(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT), GameManager.MessageBoxKind.enType_Tip, string.Empty);
                return;
            }
            if (_gTuichuBox != null)
            {
                PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                _gTuichuBox = null;
                return;
            }
            _gTuichuBox = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
            if (_gTuichuBox == null)
            {
                return;
            }
            UIMessageBoxPage page = _gTuichuBox.GetComponent<UIMessageBoxPage>();
            if (page != null)
            {
                page.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL,
                    LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE),
                    LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BACKPAGE_BACK_MAKESURE),
                    OnExitConfirm);
            }
        }

        /// <summary>
        /// Asks for the balance (sub 17) without moving _logicSeq; the reply comes back under the
        /// same sub and goes to OnBalance.
        /// </summary>
        internal void RefreshUserGold()
        {
            SendGameMessage(SubRefreshBalance, JsonUtility.ToJson(new CS_SUBS_REFRESH_BALANCE()), false);
        }

        internal void ShowRuleUI()
        {
            if (m_RuleRoot != null)
            {
                m_RuleRoot.SetActive(true);
                return;
            }
            m_RuleRoot = PageManager.OpenPage(PageManager.Game18RulePagePrefab, PlayerPrefKeys.GameTypeKeys.TelriVex.ToString());
        }

        /// <summary>
        /// Closes the rule page by its prefab key and forgets the cached root, so the next
        /// ShowRuleUI opens a new page.
        /// </summary>
        internal void CloseRuleUI()
        {
            if (m_RuleRoot != null)
            {
                PageManager.ClosePopupByKey(PageManager.Game18RulePagePrefab);
                m_RuleRoot = null;
            }
        }

        /// <summary>
        /// Returns whether a spin request went out: never while a free game runs or is pending,
        /// otherwise as RequestGameStart decides.
        /// </summary>
        internal bool IsSpecialForCanSpin()
        {
            if (_bIsInFreeGame || _bIsFreeGameWill)
            {
                return false;
            }
            return RequestGameStart();
        }

        /// <summary>
        /// True when the player has something to skip: a result on show, a free game waiting to
        /// start, or free spins left.
        /// </summary>
        internal bool IsSpecialForCanSkip()
        {
            return _bIsMyPlayNow && (_isShowingResult || _bIsFreeGameWill || (_bIsInFreeGame && _iFreeTimes > 0));
        }

        /// <summary>
        /// A shown result is settled first, because SendFreeGameStart refuses while one is on show.
        /// A pending free game becomes the running one with its win total reset, and _iFreeTimes is
        /// raised to at least 1 so the first free spin is not refused, since no count is known
        /// until ApplyFreeGameStart.
        /// </summary>
        internal void StartFreeGame()
        {
            if (_isShowingResult)
            {
                SettleResult();
            }
            if (_bIsFreeGameWill)
            {
                _bIsFreeGameWill = false;
                _bIsInFreeGame = true;
                _lFreeGameTotalWin = 0;
                ShowFreeGameRoots(true);
                if (_iFreeTimes <= 0)
                {
                    _iFreeTimes = 1;
                }
            }
            if (_bIsInFreeGame)
            {
                SendFreeGameStart();
            }
        }

        /// <summary>
        /// Ends the result display at once, with the same effects as its timer running out.
        /// </summary>
        internal void RequestSkipAni()
        {
            if (_isShowingResult)
            {
                SettleResult();
            }
        }

        /// <summary>
        /// Moves the bet by step positions through _iBetAray, wrapping at both ends, and finds the
        /// current bet by comparing in tenths. With bets 10, 25, 50 and a bet of 2.5, step 1 finds
        /// 25 at index 1 and sends 50; step -1 from 10 gives -1, which wraps to 50. If the current
        /// bet is not in the array, index stays 0 and the first bet is sent.
        /// </summary>
        internal void OnButtonClicked(int step)
        {
            if (!_bIsMyPlayNow || !CanSpin() || _iBetAray == null || _iBetAray.Length == 0)
            {
                return;
            }
            int index = 0;
            for (int i = 0; i < _iBetAray.Length; i++)
            {
                if (Convert.ToInt64(_iBetCount * 10f) == _iBetAray[i])
                {
                    index = i + step;
                    break;
                }
            }
            if (index < 0)
            {
                index = _iBetAray.Length - 1;
            }
            if (index >= _iBetAray.Length)
            {
                index = 0;
            }
            SendBet(_iBetAray[index]);
        }

        /// <summary>
        /// The menu closes for any valid index, even when the bet cannot change now; an index out
        /// of range does nothing.
        /// </summary>
        internal void OnBetMenuSelected(int index)
        {
            if (_iBetAray != null && index >= 0 && index < _iBetAray.Length)
            {
                CloseBetRoots();
                if (_bIsMyPlayNow && CanSpin())
                {
                    SendBet(_iBetAray[index]);
                }
            }
        }

        internal bool CanShowBetMenu()
        {
            return _bIsMyPlayNow && CanSpin();
        }

        /// <summary>
        /// The spin button's click status changes only during the common game and not in a free
        /// game. A long press sends a spin at once; any other status ends auto play and tells the
        /// server only if auto play was on.
        /// </summary>
        internal void ChangeStatus(UIGame18SpinButton.ClickStatus status)
        {
            if (_curGameStatus != CommonGameState.enGameState_In_CommonGame || _bIsInFreeGame)
            {
                return;
            }
            if (m_SpinButton != null)
            {
                m_SpinButton.SetClickStatus(status);
            }
            if (m_SpinButtonV != null)
            {
                m_SpinButtonV.SetClickStatus(status);
            }
            if (status == UIGame18SpinButton.ClickStatus.LongStatus)
            {
                RequestGameStart();
            }
            else
            {
                ClearAutoPlay();
            }
        }

        /// <summary>
        /// The single action of the main button, tried in order: settle a shown result, else start
        /// or continue the free game, else spin when the plain spin button is clickable. Both spin
        /// buttons are greyed once the request is sent.
        /// </summary>
        internal void SetUnis()
        {
            if (_isShowingResult)
            {
                SettleResult();
                return;
            }
            if (_bIsInFreeGame || _bIsFreeGameWill)
            {
                StartFreeGame();
                return;
            }
            if (_curGameStatus == CommonGameState.enGameState_In_CommonGame && m_SpinButton != null
                && m_SpinButton.GetButtonStatus() != UIGame18SpinButton.ButtonStatus.CanNotClick)
            {
                if (RequestGameStart())
                {
                    SetSpinButtonsStatus(UIGame18SpinButton.ButtonStatus.CanNotClick);
                }
            }
        }

        #endregion

        #region Requests

        /// <summary>
        /// Sends a normal spin only when this client plays, no result is shown and no request is
        /// pending. The chip check uses the bet times RoomType: a bet of 2.5 in room type 100
        /// checks 250. Too few chips ends auto play quietly, or shows a tip for a manual spin.
        /// </summary>
        internal bool RequestGameStart()
        {
            if (!_bIsMyPlayNow || _isShowingResult || _fLocalResendOrRecetStartTime != -1f)
            {
                return false;
            }
            if (m_PlayerInfoScp != null && !m_PlayerInfoScp.IsValidChipsAmount(Convert.ToInt64(_iBetCount * RoomType)))
            {
                if (_bIsAuto)
                {
                    ClearAutoPlay();
                }
                else
                {
                    GameManager.ShowErrorTips(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_TIPS_COIN_SHORTAGE), GameManager.MessageBoxKind.enType_Tip, string.Empty);
                }
                return false;
            }
            SendSpin(SubGameStart);
            // The spin button is greyed only for manual spins; during auto play the bar keeps its
            // auto state.
            if (!_bIsAuto)
            {
                ForEachButtonBar(bar => bar.GrayOutSpinButton());
            }
            return true;
        }

        /// <summary>
        /// Sends sub 2 under the same gates as a normal spin and also needs a free spin left; the
        /// server's reply sets the new count.
        /// </summary>
        private void SendFreeGameStart()
        {
            if (!_bIsMyPlayNow || _isShowingResult || _fLocalResendOrRecetStartTime != -1f || _iFreeTimes <= 0)
            {
                return;
            }
            SendSpin(SubFreeGameStart);
        }

        /// <summary>
        /// Both spin kinds send the bet in tenths (2.5 becomes 25) and the auto flag, move
        /// _logicSeq, and mark a request as pending until now plus GameUtils.ShortDuration; the
        /// reply clears that mark.
        /// </summary>
        private void SendSpin(int subCmd)
        {
            CS_SUBS_GAME_START request = new CS_SUBS_GAME_START
            {
                iBet = Convert.ToInt32(_iBetCount * 10f),
                bIsAuto = _bIsAuto,
            };
            SendGameMessage(subCmd, JsonUtility.ToJson(request), true);
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + GameUtils.ShortDuration;
        }

        /// <summary>
        /// The bet is only requested here; _iBetCount changes when the server's sub 10 reply
        /// reaches OnBetChanged.
        /// </summary>
        private void SendBet(int bet)
        {
            SendGameMessage(SubChangeBet, JsonUtility.ToJson(new CS_SUBS_BROAD_CHANGE_BET { bet = bet }), true);
        }

        /// <summary>
        /// Watchers send nothing; the server's sub 15 reply sets the count in OnSetAutoTimes.
        /// </summary>
        internal void SendAutoTimes(int autoTimes)
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            SendGameMessage(SubSetAutoTimes, JsonUtility.ToJson(new CS_SUBS_SET_AUTO_TIMES { autoTimes = autoTimes }), true);
        }

        /// <summary>
        /// Every request goes out as CMD_GAME_MESSAGE for _gameId. With moveSequence, _logicSeq
        /// rises by one after sending, and IsOutOfStep accepts replies up to two ahead of it.
        /// </summary>
        private void SendGameMessage(int subCmd, string json, bool moveSequence)
        {
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, _gameId, subCmd, json);
            if (moveSequence)
            {
                _logicSeq = _logicSeq + 1;
            }
        }

        /// <summary>
        /// Asks to leave the room: it marks the TelriVex page for the lobby, shows the network tips
        /// page and sends the back-lobby command raw. The leave reply (sub 8) closes that tips page
        /// in OnPlayerLeave.
        /// </summary>
        private void BackToLobby()
        {
            LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_TelriVex);
            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
            SocketManager.SendRaw(JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY { cmd = 32 }), false);
        }

        /// <summary>
        /// OK leaves; any other answer closes the box and forgets it, so OutGame opens a new one
        /// next time.
        /// </summary>
        private void OnExitConfirm(MessageBoxResult result)
        {
            if (result == MessageBoxResult.enButton_OK)
            {
                BackToLobby();
            }
            else
            {
                PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                _gTuichuBox = null;
            }
        }

        #endregion

        #region Messages

        /// <summary>
        /// Channel 9 carries the messages of every game; only data of exactly type TelriVexEvent is
        /// taken, and messages out of step are dropped before dispatch.
        /// </summary>
        private void OnGameMessage(int eventId, object data)
        {
            if (data == null || data.GetType() != typeof(TelriVexEvent))
            {
                return;
            }
            TelriVexEvent message = (TelriVexEvent)data;
            if (IsOutOfStep(message))
            {
                return;
            }
            DispatchServerEvent(message, false);
        }

        /// <summary>
        /// On a reconnect whose table still carries this client's nonzero _logicSeq, the screen
        /// keeps its state; in every other case it is rebuilt from the room-enter body.
        /// </summary>
        private void OnEnterRoomMessage(int eventId, object data)
        {
            ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (body == null)
            {
                return;
            }
            if (body.isReconnect && body.roomInfo != null && !string.IsNullOrEmpty(body.roomInfo.fixRoomPrivate))
            {
                TableInfo table = JsonUtility.FromJson<TableInfo>(body.roomInfo.fixRoomPrivate);
                if (table != null && table.logicSeq != 0 && table.logicSeq == _logicSeq)
                {
                    return;
                }
            }
            InitRoomFromServer();
        }

        /// <summary>
        /// Routes a message by its sub-id; a message whose payload for that id is null, or whose id
        /// is not listed, is ignored. isReplay only stops the server timestamp from being taken
        /// from a replayed message.
        /// </summary>
        private void DispatchServerEvent(TelriVexEvent message, bool isReplay)
        {
            switch (message.Id)
            {
                case SubGameStart:
                    if (message.GameStart != null)
                    {
                        ApplyGameStart(message.GameStart, isReplay);
                    }
                    break;
                case SubFreeGameStart:
                    if (message.TELRIVEX_SC_GAME_SMALLGAME_START != null)
                    {
                        ApplyFreeGameStart(message.TELRIVEX_SC_GAME_SMALLGAME_START, isReplay);
                    }
                    break;
                case SubLeave:
                    if (message.leave != null)
                    {
                        OnPlayerLeave(message.leave);
                    }
                    break;
                case SubChangeBet:
                    if (message.msg != null)
                    {
                        OnBetChanged(message.msg);
                    }
                    break;
                case SubSetAutoTimes:
                    if (message.AutoTimes != null)
                    {
                        OnSetAutoTimes(message.AutoTimes);
                    }
                    break;
                case SubRefreshBalance:
                    if (message.RefreshBalance != null)
                    {
                        OnBalance(message.RefreshBalance);
                    }
                    break;
                case SubReset:
                    // The server closed the round: a result still shown settles now.
                    if (_isShowingResult)
                    {
                        SettleResult();
                    }
                    break;
            }
        }

        // Same sequence or one or two ahead is in step; anything else asks for the table again (true: dropped).
        private bool IsOutOfStep(TelriVexEvent message)
        {
            // Only subs 1, 2, 10 and 15 carry a sequence; other subs, and these four with no
            // payload, always pass.
            int seq;
            switch (message.Id)
            {
                case SubGameStart:
                    if (message.GameStart == null) return false;
                    seq = message.GameStart.logicSeq;
                    break;
                case SubFreeGameStart:
                    if (message.TELRIVEX_SC_GAME_SMALLGAME_START == null) return false;
                    seq = message.TELRIVEX_SC_GAME_SMALLGAME_START.logicSeq;
                    break;
                case SubChangeBet:
                    if (message.msg == null) return false;
                    seq = message.msg.logicSeq;
                    break;
                case SubSetAutoTimes:
                    if (message.AutoTimes == null) return false;
                    seq = message.AutoTimes.logicSeq;
                    break;
                default:
                    return false;
            }
            // With _logicSeq 5, a message carrying 5, 6 or 7 is in step and 4 or 8 is not. On a
            // gap, _logicSeq becomes -1, the heartbeat time is set two seconds ahead and
            // SendRevertGame asks for the table again.
            if (_logicSeq != seq && _logicSeq != seq - 1 && _logicSeq != seq - 2)
            {
                _logicSeq = -1;
                SocketManager.SetHeartBeatTime(Time.realtimeSinceStartup + 2f);
                SocketManager.SendRevertGame();
                return true;
            }
            // An in-step message adopts the server's number, so the next check starts from it.
            _logicSeq = seq;
            return false;
        }

        // The first member is the player; anyone else only watches.
        private void InitRoomFromServer()
        {
            // Rebuilds the whole table from the fixRoomPrivate JSON of the room-enter body;
            // without it nothing changes. Every timer, result and free-game flag is reset before
            // the table's player state and last message are applied again.
            ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (body == null || body.roomInfo == null || string.IsNullOrEmpty(body.roomInfo.fixRoomPrivate))
            {
                return;
            }
            TableInfo table = JsonUtility.FromJson<TableInfo>(body.roomInfo.fixRoomPrivate);
            if (table == null)
            {
                return;
            }
            _logicSeq = table.logicSeq;
            // A room type of 0 becomes 1, so the divisions by RoomType in the win display always
            // have a nonzero divisor.
            _roomType = table.roomType == 0f ? 1 : table.roomType;
            _iBetCount = table.betCnt / 10f;
            _iBetAray = table.betArry;
            _lLastServerTimestamp = table.curTimestamp;
            _isShowingResult = false;
            _fResultEndTime = -1f;
            _fLocalResendOrRecetStartTime = -1f;
            _bIsAutoPasume = false;
            _bIsFreeGameWill = false;
            _bIsInFreeGame = false;
            _iFreeTimes = 0;
            _lFreeGameTotalWin = 0;

            // With no member list, this client is taken as the player.
            bool myPlay = true;
            if (body.memberlist != null && body.memberlist.Length > 0)
            {
                if (m_PlayerInfoScp != null)
                {
                    m_PlayerInfoScp.SetPlayerInfo(body.memberlist[0].icon, body.memberlist[0].jetton, body.memberlist[0].name);
                    m_PlayerInfoScp.SetChipsFromServer(body.memberlist[0].jetton);
                }
                if (body.memberlist[0].id.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().id) != 0)
                {
                    myPlay = false;
                }
            }
            SetMyPlayingState(myPlay);

            if (m_GameTextScp != null)
            {
                m_GameTextScp.SetUniqueId(table.gameUniqueId.ToString());
                m_GameTextScp.SetRoomId(body.roomInfo.roomId);
                m_GameTextScp.SetTotalBetValue(Convert.ToInt64(_iBetCount));
                m_GameTextScp.SetTotalWinValue(0);
                m_GameTextScp.SetOneBetAmount(_iBetCount, 1);
            }
            ForEachButtonBar(bar =>
            {
                bar.CloseBetRoot();
                bar.ToggleAutoRoot(true);
                bar.BuildBetMenu(table.betArry);
                bar.RestoreSpinButton();
            });
            // Auto play starts off; only the table's scene (through ApplyPlayerState) or the
            // replayed message can turn it on again.
            SetAutoTimes(0);
            ApplyGameState(CommonGameState.enGameState_In_CommonGame);
            ApplyPlayerState((PlayerState2)table.playerState, table.sceneInfo);
            // Replayed last, after the reset, so its result display and counts land on a clean
            // table.
            ReplayLastMessage(table.lastSubMessage);

            // The room-open tip text is formatted with 1 and RoomType.
            GameObject tipsObj = PageManager.OpenPage(PageManager.TipsPagePath(), false);
            if (tipsObj != null)
            {
                UITipsPage tips = tipsObj.GetComponent<UITipsPage>();
                if (tips != null)
                {
                    tips.ShowTips(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_OPEN_ROOM_TIPS), 1, RoomType), 2f);
                }
            }
        }

        /// <summary>
        /// Only the common-game show state with scene data restores anything: the remaining auto
        /// count comes from the scene, unpaused, and the next spin is scheduled after the usual
        /// delay when due.
        /// </summary>
        private void ApplyPlayerState(PlayerState2 state, string sceneInfo)
        {
            _curPlayerStatus = state;
            if (state == PlayerState2.enPlayerState_Playing_CommonGame_Show && !string.IsNullOrEmpty(sceneInfo))
            {
                CommonGame_Show_Scene scene = JsonUtility.FromJson<CommonGame_Show_Scene>(sceneInfo);
                if (scene != null)
                {
                    SetAutoTimes(scene.remaindAutoTimes);
                    _bIsAutoPasume = false;
                    UpdateAutoNextTime(false);
                    ForEachButtonBar(bar => bar.UpdateSpinState(_bIsAuto, _iAutoTimes, false));
                }
            }
        }

        /// <summary>
        /// Turns the table's stored last game message back into a TelriVexEvent and dispatches it
        /// as a replay, skipping IsOutOfStep because _logicSeq was just taken from the table.
        /// Messages for another game id, or subs other than 1, 2, 10 and 15, change nothing, and a
        /// failure is logged rather than thrown.
        /// </summary>
        private void ReplayLastMessage(string lastSubMessage)
        {
            if (string.IsNullOrEmpty(lastSubMessage))
            {
                return;
            }
            try
            {
                ClientProto.SC_CMD_GAME_MESSAGE message = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(lastSubMessage);
                if (message == null || message.body == null || message.gameid != _gameId)
                {
                    return;
                }
                TelriVexEvent replay = new TelriVexEvent();
                replay.Id = message.subcmd;
                switch (message.subcmd)
                {
                    case SubGameStart:
                        replay.GameStart = JsonUtility.FromJson<TelriVexProto.SC_SUBS_GAME_START>(message.body.privatedata);
                        break;
                    case SubFreeGameStart:
                        replay.TELRIVEX_SC_GAME_SMALLGAME_START = JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_START>(message.body.privatedata);
                        break;
                    case SubChangeBet:
                        replay.msg = JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(message.body.privatedata);
                        break;
                    case SubSetAutoTimes:
                        replay.AutoTimes = JsonUtility.FromJson<SC_SUBS_SET_AUTO_TIMES>(message.body.privatedata);
                        break;
                    default:
                        return;
                }
                DispatchServerEvent(replay, true);
            }
            catch (Exception ex)
            {
                Debug.LogError("replay last command error! " + ex.Message);
            }
        }

        /// <summary>
        /// Applies a spin's reply: the pending request ends, the bet comes back in tenths, and
        /// bHaveSmallGame marks a free game to come. The balance is set from curJetton and then
        /// lowered by the bet times RoomType.
        /// </summary>
        private void ApplyGameStart(TelriVexProto.SC_SUBS_GAME_START result, bool isReplay)
        {
            _fLocalResendOrRecetStartTime = -1f;
            if (!isReplay)
            {
                _lLastServerTimestamp = result.timestamp;
            }
            _iBetCount = result.iBet / 10f;
            _lCurTotalWin = result.iTotalWinScore;
            _bIsFreeGameWill = result.bHaveSmallGame;
            if (m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.SetChipsFromServer(result.curJetton);
                m_PlayerInfoScp.ReduceChipsAndRefresh(Convert.ToInt64(_iBetCount * RoomType));
            }
            ApplyGameState(CommonGameState.enGameState_In_CommonGame);
            SetAutoTimes(result.autoTimes);
            if (_bIsFreeGameWill)
            {
                // Auto play waits while the free game is played.
                _bIsAutoPasume = true;
                _fAutoNextTime = -1f;
            }
            if (m_GameTextScp != null)
            {
                m_GameTextScp.SetUniqueId(result.periode.ToString());
                m_GameTextScp.SetTotalBetValue(Convert.ToInt64(_iBetCount));
                m_GameTextScp.SetTotalWinValue(0);
                m_GameTextScp.SetOneBetAmount(_iBetCount, 1);
                m_GameTextScp.ShowSpecialText(DescribeLines(result.periode.ToString(), result.winPayLineInfo));
            }
            // The bar shows auto play as off while it is paused for the free game.
            ForEachButtonBar(bar => bar.UpdateSpinState(_bIsAuto && !_bIsAutoPasume, result.autoTimes, true));
            ShowResult();
        }

        /// <summary>
        /// A free spin's reply also makes the free game the running one even when StartFreeGame did
        /// not run first, as on a replay. Free spins left are total minus used: 10 and 3 give 7,
        /// and a result of 0 ends the free game when SettleResult runs.
        /// </summary>
        private void ApplyFreeGameStart(SC_SUBS_GAME_SMALLGAME_START result, bool isReplay)
        {
            _fLocalResendOrRecetStartTime = -1f;
            if (!isReplay)
            {
                _lLastServerTimestamp = result.timestamp;
            }
            _bIsFreeGameWill = false;
            _bIsInFreeGame = true;
            ShowFreeGameRoots(true);
            _iFreeTimes = result.curTotalFreeTimes - result.curUseFreeTimes;
            _lCurTotalWin = result.iTotalWinScore;
            if (m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.SetChipsFromServer(result.curJetton);
            }
            if (m_GameTextScp != null)
            {
                m_GameTextScp.SetFreeGameTimes(result.curUseFreeTimes, result.curTotalFreeTimes);
                // The win field starts at 0, and SettleResult animates the total into it.
                m_GameTextScp.SetTotalWinValue(0);
                m_GameTextScp.ShowSpecialText(DescribeLines("-", result.winPayLineInfo));
            }
            ShowResult();
        }

        private void OnPlayerLeave(TelriVexProto.SC_SUBS_LEAVE leave)
        {
            // Another player left the table: the seat is free and this client plays now.
            if (leave.levelPlayerId == null || leave.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().id) != 0)
            {
                ApplyPlayerState(PlayerState2.enPlayerState_Init, string.Empty);
                if (m_GameTextScp != null)
                {
                    m_GameTextScp.SetTotalWinValue(0);
                    m_GameTextScp.SetTotalBetValue(0);
                }
                SetMyPlayingState(true);
                return;
            }
            // This client left: the exit box and the network tips page are closed. A failed leave
            // shows the server's reason and keeps the table.
            PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
            _gTuichuBox = null;
            PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
            if (!leave.result)
            {
                GameManager.ShowErrorTips(leave.reason, GameManager.MessageBoxKind.enType_Tip, string.Empty);
                return;
            }
            // The stored coin amount changes only when jetton is above -999999999.
            if (leave.jetton > -999999999L)
            {
                LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(leave.jetton);
            }
            _sKnickReason = leave.reason;
            // A result still shown, or a free game, is finished first; the kick follows it.
            if (_bIsMyPlayNow && (_isShowingResult || _bIsInFreeGame) && !leave.bMustOut)
            {
                _bKnickFromServerForGetoutAfterScroll = true;
                return;
            }
            // A watcher, a forced leave (bMustOut), or a screen with nothing on show leaves at
            // once.
            ReturnToLobby();
        }

        /// <summary>
        /// Besides a table rebuild or a spin reply, the bet changes only here, from the server's
        /// value in tenths; the bet menus close as well.
        /// </summary>
        private void OnBetChanged(TelriVexProto.SC_SUBS_BROAD_CHANGE_BET change)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_BET_CHANGE));
            _iBetCount = change.bet / 10f;
            if (m_GameTextScp != null)
            {
                m_GameTextScp.SetOneBetAmount(_iBetCount, 1);
                m_GameTextScp.SetTotalBetValue(Convert.ToInt64(_iBetCount));
            }
            CloseBetRoots();
        }

        /// <summary>
        /// A new count from the server lifts the pause and, when a spin is due, schedules it for
        /// now instead of after the usual delay.
        /// </summary>
        private void OnSetAutoTimes(TelriVexProto.SC_SUBS_SET_AUTO_TIMES autoTimes)
        {
            SetAutoTimes(autoTimes.autoTimes);
            ForEachButtonBar(bar => bar.UpdateSpinState(_bIsAuto, autoTimes.autoTimes, false));
            _bIsAutoPasume = false;
            UpdateAutoNextTime(true);
        }

        /// <summary>
        /// Sets the shown balance to the server's whole balance.
        /// </summary>
        private void OnBalance(TelriVexProto.SC_SUBS_REFRESH_BALANCE balance)
        {
            if (m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.SetChipsFromServer(balance.allPacketJetton);
                m_PlayerInfoScp.ResetChipsFromServer(false);
            }
        }

        #endregion

        #region Result

        /// <summary>
        /// Starts the result display. _fResultEndTime is Time.time plus GameUtils.ShortDuration,
        /// when Update settles the result unless a skip comes first; meanwhile the spin buttons
        /// show the stop state.
        /// </summary>
        private void ShowResult()
        {
            _isShowingResult = true;
            _fResultEndTime = Time.time + GameUtils.ShortDuration;
            SetSpinButtonsStatus(UIGame18SpinButton.ButtonStatus.StopSettlement);
        }

        /// <summary>
        /// Ends a result display: it plays the win sound for a win, animates the win divided by
        /// RoomType (5000 in room type 100 shows 50), restores the buttons and decides what runs
        /// next.
        /// </summary>
        private void SettleResult()
        {
            _isShowingResult = false;
            _fResultEndTime = -1f;
            if (_lCurTotalWin > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_BET_WIN));
            }
            if (m_GameTextScp != null)
            {
                m_GameTextScp.AnimateTotalWin(_lCurTotalWin / RoomType, 0f, _bIsInFreeGame);
            }
            if (m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.ResetChipsFromServer(_lCurTotalWin > 0);
            }
            SetSpinButtonsStatus(UIGame18SpinButton.ButtonStatus.Defalut);
            ForEachButtonBar(bar => bar.RestoreSpinButton());

            // In a free game the running total takes the reply's total win; with no free spins
            // left the free game ends, otherwise the next free spin is scheduled.
            if (_bIsInFreeGame)
            {
                _lFreeGameTotalWin = _lCurTotalWin;
                if (m_GameTextScp != null)
                {
                    m_GameTextScp.ShowFreeGameWin(GameUtils.ToLongTruncated(_lFreeGameTotalWin / RoomType));
                }
                if (_iFreeTimes <= 0)
                {
                    EndFreeGame();
                }
                else
                {
                    UpdateAutoNextTime(false);
                }
            }
            else if (!_bIsFreeGameWill)
            {
                UpdateAutoNextTime(false);
            }
            // Cleared so that a later settle without a new reply shows no win.
            _lCurTotalWin = 0;

            // A deferred kick is carried out only here, once no free game runs. On the last free
            // spin, EndFreeGame has just cleared the flag, so the kick follows in the same call.
            if (_bKnickFromServerForGetoutAfterScroll && !_bIsInFreeGame)
            {
                ReturnToLobby();
            }
        }

        /// <summary>
        /// Leaves the free game and lifts the pause on auto play, so a count set before the free
        /// game resumes after the usual delay.
        /// </summary>
        private void EndFreeGame()
        {
            _bIsInFreeGame = false;
            _iFreeTimes = 0;
            ShowFreeGameRoots(false);
            _bIsAutoPasume = false;
            UpdateAutoNextTime(false);
        }

        /// <summary>
        /// A next spin is due in a free game, in unpaused auto play, or while the plain spin button
        /// is long pressed; otherwise none is scheduled. immediately gives now instead of now plus
        /// GameUtils.DefaultWeight.
        /// </summary>
        private void UpdateAutoNextTime(bool immediately)
        {
            bool due = _bIsInFreeGame
                || (_bIsAuto && !_bIsAutoPasume)
                || (m_SpinButton != null && m_SpinButton.GetClickStatus() == UIGame18SpinButton.ClickStatus.LongStatus);
            if (!due)
            {
                _fAutoNextTime = -1f;
                return;
            }
            _fAutoNextTime = immediately ? Time.realtimeSinceStartup : Time.realtimeSinceStartup + GameUtils.DefaultWeight;
        }

        /// <summary>
        /// A count of 0 or less turns auto play off; any positive count turns it on with that
        /// count.
        /// </summary>
        private void SetAutoTimes(int autoTimes)
        {
            if (autoTimes <= 0)
            {
                _bIsAuto = false;
                _iAutoTimes = 0;
                return;
            }
            _bIsAuto = true;
            _iAutoTimes = autoTimes;
        }

        /// <summary>
        /// Turns auto play off locally at once and resets both bars; the server is told only when
        /// auto play was on, and only when this client plays.
        /// </summary>
        private void ClearAutoPlay()
        {
            bool wasAuto = _bIsAuto;
            SetAutoTimes(0);
            _fAutoNextTime = -1f;
            ForEachButtonBar(bar => bar.UpdateSpinState(false, 0, false));
            if (wasAuto)
            {
                SendAutoTimes(0);
            }
        }

        #endregion

        #region View

        /// <summary>
        /// The bet may change only when this client plays, no result is shown, no request is
        /// pending, no free game runs or waits, and the game is in the init or common state.
        /// </summary>
        private bool CanSpin()
        {
            return _bIsMyPlayNow && !_isShowingResult && !_bIsInFreeGame && !_bIsFreeGameWill
                && _fLocalResendOrRecetStartTime == -1f
                && (_curGameStatus == CommonGameState.enGameState_Init || _curGameStatus == CommonGameState.enGameState_In_CommonGame);
        }

        /// <summary>
        /// Records the state; the main roots are shown whatever the state is.
        /// </summary>
        private void ApplyGameState(CommonGameState state)
        {
            _curGameStatus = state;
            if (m_MainGameRoot != null)
            {
                m_MainGameRoot.SetActive(true);
            }
            if (m_MainGameRootV != null)
            {
                m_MainGameRootV.SetActive(true);
            }
        }

        private void ShowFreeGameRoots(bool show)
        {
            if (m_FreeGameRoot != null)
            {
                m_FreeGameRoot.SetActive(show);
            }
            if (m_FreeGameRootV != null)
            {
                m_FreeGameRootV.SetActive(show);
            }
        }

        /// <summary>
        /// Switches between playing and watching: a watcher's chips are hidden, the bet buttons
        /// disabled and the spin buttons made unclickable.
        /// </summary>
        private void SetMyPlayingState(bool myPlaying)
        {
            _bIsMyPlayNow = myPlaying;
            if (m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.SetChipsVisible(myPlaying);
            }
            ForEachButtonBar(bar =>
            {
                if (myPlaying)
                {
                    bar.UnlockBetButtons();
                    bar.RestoreSpinButton();
                }
                else
                {
                    bar.DisableBetButtons();
                    bar.GrayOutSpinButton();
                }
            });
            SetSpinButtonsStatus(myPlaying ? UIGame18SpinButton.ButtonStatus.Defalut : UIGame18SpinButton.ButtonStatus.CanNotClick);
        }

        private void SetSpinButtonsStatus(UIGame18SpinButton.ButtonStatus status)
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

        private void CloseBetRoots()
        {
            ForEachButtonBar(bar => bar.CloseBetRoot());
        }

        /// <summary>
        /// Applies the action to the plain and the V button bar, skipping one that is unset.
        /// </summary>
        private void ForEachButtonBar(Action<UIGame18Button> action)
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

        /// <summary>
        /// On a change of layout direction, the bar for that direction (m_GameButtonScp for
        /// horizontal, m_GameButtonScpV otherwise) gets its music icon set from whether sound is
        /// on.
        /// </summary>
        private void OnWhirlChanged(UIWhirlScp.WhirlDirection direction)
        {
            UIGame18Button bar = direction == UIWhirlScp.WhirlDirection.Horizontal ? m_GameButtonScp : m_GameButtonScpV;
            if (bar != null)
            {
                bar.SetMusicIcon(!LMMonoSingleton<SoundManager>.GetInstance().IsSoundOn());
            }
        }

        /// <summary>
        /// Builds the win text as one four-line block per winning line. The line number is the
        /// position in the array, so a null entry is skipped but still uses up its number; two
        /// lines give blocks numbered 1 and 2. The free game passes "-" as periode.
        /// </summary>
        private static string DescribeLines(string periode, winPayLine[] lines)
        {
            if (lines == null || lines.Length == 0)
            {
                return string.Empty;
            }
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i] == null)
                {
                    continue;
                }
                text.Append("Periode : ").Append(periode).Append('\n');
                text.Append("Line : ").Append(i + 1).Append('\n');
                text.Append("Win total : ").Append(lines[i].winScore).Append('\n');
                text.Append("......................................\n");
            }
            return text.ToString();
        }

        /// <summary>
        /// Clears the deferred kick. Only while the last state is "CStateGame" does it switch home
        /// and put the server's kick reason into the lobby status message; from any other state
        /// nothing more happens.
        /// </summary>
        private void ReturnToLobby()
        {
            _bKnickFromServerForGetoutAfterScroll = false;
            if (StateManager.GetLastStateName() == "CStateGame")
            {
                StateManager.SwitchState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = GameManager.GetServerLocTextByContent(_sKnickReason);
            }
        }

        #endregion
    }
}
