/*
 * Drives the screen of a three-reel game whose results come from the server: it builds the table
 * from the room-enter reply, sends bet, spin, auto-count and reel-hold requests as JSON
 * sub-commands, and applies the server's replies to the reels, texts, buttons and animations.
 * Server messages arrive through the global event listeners registered in EnterGame. They pass a
 * logic-sequence check that can ask the server to revert the game, and are then dispatched by
 * sub-command number. A local counter, raised on each bet, start and auto-count send, is the value
 * that check compares against. Automatic and held-button spins are paced from Update by a timer,
 * gated by the pending-request flag that the reel status callbacks set and clear, and most visual
 * actions are repeated on an optional vertical-layout set of controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DG.Tweening;
using SuperDragonProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// Super Dragon游戏界面
    /// </summary>
    sealed class UIGame19Root : MonoBehaviour
    {
        /// <summary>
        /// Reports layout orientation changes; the listener is added at the end of EnterGame and
        /// removed in OnDestroy, so the music icon of whichever button set is showing gets
        /// refreshed.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_WhrilScp;
        [Space(10f)]
        [SerializeField]
        private UIGame19PlayerInfo m_PlayerInfoScp;
        [SerializeField]
        private UIGame19Button m_GameButtonScp;
        [SerializeField]
        private UIGame19ScrollWhirlScp m_ScrollWhirlScp;
        [SerializeField]
        private UIGame19Text m_GameTextScp;
        [SerializeField]
        private UIGame19SpinButton m_SpinButton;
        /// <summary>
        /// The fields ending in V are the vertical-layout counterparts of the controls above; most
        /// calls skip them when null, so a scene may leave them unassigned.
        /// </summary>
        [Space(5f)]
        [SerializeField]
        private UIGame19Button m_GameButtonScpV;
        [SerializeField]
        private UIGame19SpinButton m_SpinButtonV;
        [Space(10f)]
        [Header("Main Game")]
        [SerializeField]
        private GameObject m_MainGameRoot;
        [SerializeField]
        private GameObject m_MainGameRootV;
        /// <summary>
        /// Bet and free-game roots are shown only to the seated player and the view roots only to a
        /// spectator; SetMyPlayingState always sets the two groups to opposite states.
        /// </summary>
        [Space(10f)]
        [Header("Audience not have")]
        [SerializeField]
        private GameObject m_PlayerHaveMainGameBetRoot;
        [SerializeField]
        private GameObject m_PlayerHaveFreeGameRoot;
        [SerializeField]
        private GameObject m_ViewRootGo;
        [Space(5f)]
        [SerializeField]
        private GameObject m_PlayerHaveMainGameBetRootV;
        [SerializeField]
        private GameObject m_PlayerHaveFreeGameRootV;
        [SerializeField]
        private GameObject m_ViewRootGoV;
        [Space(10f)]
        [Header("Animation")]
        [SerializeField]
        private UIGame19FrameAnimation m_FrameAniScp;
        [SerializeField]
        private UIGame19FrameAnimation m_FrameAniScpV;

        /// <summary>
        /// True when the first listed room member is the local account; every bet, spin, hold and
        /// auto-count sender returns early when it is false.
        /// </summary>
        private bool _bIsMyPlayNow;
        /// <summary>
        /// Server time from the table info or from the latest live game start; replayed starts
        /// leave it unchanged.
        /// </summary>
        private long _lLastServerTimestamp;
        /// <summary>
        /// Per-line bet in display units, the server's integer bet divided by 10, so a server bet
        /// of 25 is held as 2.5 and sent back as 25.
        /// </summary>
        private float _iBetCount;
        /// <summary>
        /// Remaining automatic spins; kept in step with _bIsAuto by OnClickAutoBtn, which zeroes it
        /// when auto is off.
        /// </summary>
        private int _iAutoTimes;
        private int _iFreeTimes;
        private bool _bIsAuto;
        private long _lCurTotalWin;
        /// <summary>
        /// Allowed bets in server units (ten times the display value), in the order the server sent
        /// them; ChangeBetByStep walks this order and wraps at both ends.
        /// </summary>
        private int[] _iBetAray;
        /// <summary>
        /// _fAutoNextTime is the realtimeSinceStartup moment after which Update may start the next
        /// automatic or held spin; -1 means no spin is scheduled.
        /// </summary>
        [Header("Auto time")]
        private float _fAutoNextTime;
        /// <summary>
        /// Set while automatic play is paused; SetAutoUpdateTimer then leaves the timer off unless
        /// the spin button is held down.
        /// </summary>
        private bool _bIsAutoPasume;
        /// <summary>
        /// Coroutine handles are kept so DoClearGameText can stop them and reset them to null.
        /// </summary>
        private Coroutine _freeGameTriggerCor;
        private Coroutine _freeGameWinCor;
        private long _lFreeGameTotalWin;
        private Coroutine _freeGameShowLianhuaCor;
        /// <summary>
        /// Rule page instance while it is open; ShowRulePageAlt reactivates it instead of opening a
        /// second one.
        /// </summary>
        [Header("Rule")]
        private GameObject m_RuleRoot;
        /// <summary>
        /// Odds list from the table info, indexed by win type minus one when the result text is
        /// built.
        /// </summary>
        private GameOddsUnit[] _oddsCache;
        /// <summary>
        /// Open quit confirmation box, or null; ToggleQuitBoxAlt uses it to decide between opening
        /// and closing.
        /// </summary>
        private GameObject _gTuichuBox;
        /// <summary>
        /// Set when the server removed this player while a spin still has to finish; OnScrollWin
        /// then returns to the lobby.
        /// </summary>
        private bool _bKnickFromServerForGetoutAfterScroll;
        /// <summary>
        /// Server reason for the removal, shown as the lobby status message when the screen leaves.
        /// </summary>
        private string _sKnickReason;

        #region "属性"
        /// <summary>
        /// Local logic sequence, taken from the table info and raised by one on each bet, start or
        /// auto-count send; incoming start, bet and hold replies are checked against it.
        /// </summary>
        internal int LogicSeqValue { get; private set; }

        internal string GameId { get; private set; }

        /// <summary>
        /// True from a start request until the reels return to None; it blocks new starts and
        /// automatic spins and is the gate for non-forced hold requests.
        /// </summary>
        internal bool IsRequestPending { get; set; }

        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it is null whenever no game screen exists.
        /// </summary>
        internal static UIGame19Root Instance
        {
            get { return _instance; }
        }

        internal bool IsMyPlayNow
        {
            get { return _bIsMyPlayNow; }
        }

        internal long ServerTimestamp
        {
            get { return _lLastServerTimestamp; }
        }

        internal int LineCount
        {
            get { return _iLineCount; }
        }

        /// <summary>
        /// Room multiplier from the table info, with 0 read as 1; stakes are multiplied by it and
        /// shown wins divided by it.
        /// </summary>
        internal double RoomMultiplier
        {
            get { return _roomType; }
        }

        internal float BetCount
        {
            get { return _iBetCount; }
        }

        internal CommonGameState GameStatusAlt
        {
            get { return _curGameStatus; }
        }

        internal PlayerState2 PlayerStatusAlt
        {
            get { return _curPlayerStatus; }
        }
        #endregion

        /// <summary>
        /// 是否为进入开奖通知
        /// </summary>
        /// <param name="a_iLogicSeq"></param>
        /// <returns></returns>
        bool _ProcessNeedRevertGame(int a_iLogicSeq)
        {
            Debug.LogError("ISEQ:" + a_iLogicSeq + ":" + LogicSeqValue);
            // A reply is accepted when its sequence is the local value or up to two ahead: with a
            // local value of 5, sequences 5, 6 and 7 are taken and stored, while 4 or 8 leads to a
            // revert request.
            if (LogicSeqValue != a_iLogicSeq && LogicSeqValue != a_iLogicSeq - 1 && LogicSeqValue != a_iLogicSeq - 2)
            {
                /// 游戏中,收到一个超前的进入开奖通知,
                Debug.LogError("ProcessNeedRevertGame:" + a_iLogicSeq + ":" + LogicSeqValue);
                // -1 will not match a positive table sequence, so the reconnect check in
                // _SubProcessEnterRoom applies the reverted room data instead of skipping it.
                LogicSeqValue = -1;
                // The heartbeat time is moved two seconds past now before the revert request is
                // sent.
                SocketManager.SetHeartBeatTime(Time.realtimeSinceStartup + 2f);
                SocketManager.SendRevertGame();
                return true;
            }
            LogicSeqValue = a_iLogicSeq;
            return false;
        }

        bool _ProcessNeedRevertGame(SuperDragonEvent2 aData)
        {
            bool bNeedRevert = false;
            // Only start (1), bet change (10) and hold (19) replies carry a checked sequence;
            // balance refresh (18), leave and auto-count messages pass through unchecked.
            switch (aData.m_iGame_MSG_ID)
            {
                case 1:
                    bNeedRevert = _ProcessNeedRevertGame(aData.gameStart.logicSeq);
                    break;
                case 10:
                    bNeedRevert = _ProcessNeedRevertGame(aData.changeBet.logicSeq);
                    break;
                case 18:
                    break;
                case 19:
                    bNeedRevert = _ProcessNeedRevertGame(aData.holdReel.logicSeq);
                    break;
            }
            return bNeedRevert;
        }

        void _SubProcessMessage(int eFrameType, object a_body)
        {
            // An exact type match is required, so the shared event channel can carry other games'
            // bodies without reaching this screen.
            if (a_body.GetType() != typeof(SuperDragonEvent2)) return;
            SuperDragonEvent2 aData = (SuperDragonEvent2)a_body;
            if (_ProcessNeedRevertGame(aData))
            {
                /// 需要进入旧的游戏状态
                return;
            }

            // Live messages are processed with force off, which lets a game start update the
            // server timestamp.
            _ProcessServerMessage(aData, false);
        }

        void _SubProcessEnterRoom(int eFrameType, object a_body)
        {
            // The room-enter reply is read from the lobby manager, which keeps the latest one.
            ClientProto.SC_CMD_ROOM_ENTER_body jbData = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (jbData == null) return;
            if (jbData.isReconnect)
            {
                ClientProto.FixRoomInfo roomInfo = jbData.roomInfo;
                SuperDragonProto.TableInfo jbPrivateData = JsonUtility.FromJson<SuperDragonProto.TableInfo>(roomInfo.fixRoomPrivate);
                // On a reconnect whose table sequence equals the local one, the live messages have
                // already brought the screen up to date, so the rebuild is skipped; a sequence of
                // 0 always rebuilds.
                if (jbPrivateData.logicSeq != 0 && jbPrivateData.logicSeq == LogicSeqValue)
                {
                    /// 服务器发过消息， 这里就不用恢复了
                    return;
                }
            }
            _InitReconnectData();
        }

        void Awake()
        {
            // Set in Awake so the instance exists before Start runs EnterGame.
            _instance = this;
        }

        void Start()
        {
            // The game scene is loaded after the room-enter reply, so the table is built
            // from it as soon as the screen starts.
            EnterGame();
        }

        void OnEnable()
        {

        }

        void Update()
        {
            /// 用于处理自动
            if (_fAutoNextTime != -1 && _fAutoNextTime < Time.realtimeSinceStartup && !IsRequestPending && _fLocalResendOrRecetStartTime == -1)
            {
                if (_curGameStatus == CommonGameState.enGameState_In_CommonGame || _curGameStatus == CommonGameState.enGameState_Init)
                {
                    if (_bIsAuto)
                    {
                        // Clearing the time first makes each scheduled moment fire once;
                        // OnScrollWin and the auto-count handlers schedule the next one.
                        _fAutoNextTime = -1;
                        OnClickAutoBtn(_iAutoTimes);
                        RequestGameStart();
                    }
                    else if (m_SpinButton != null && m_SpinButton.GetClickState() == UIGame19SpinButton.ClickState.LongStatus)
                    {
                        _fAutoNextTime = -1;
                        RequestGameStart();
                    }
                }
            }
            /// 服务器超时未回应SC_SUBS_GAME_START时停止自动
            if (_fLocalResendOrRecetStartTime != -1 && _fLocalResendOrRecetStartTime < Time.realtimeSinceStartup)
            {
                if (_curGameStatus == CommonGameState.enGameState_In_CommonGame || _curGameStatus == CommonGameState.enGameState_Init)
                {
                    _fAutoNextTime = -1;
                }
            }

            // The Escape key, which is also the Android back button, opens or closes the quit box.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ToggleQuitBoxAlt();
            }
        }

        void OnDestroy()
        {
            // Teardown undoes each subscription made in EnterGame; the event numbers 9 and 14 and
            // the handler methods must match the ones added there.
            if (m_WhrilScp != null)
            {
                m_WhrilScp.RemoveDirectionListener(_OnTopVerticalSceneChanged);
            }
            // The notifier is only looked up here, not created, and its listeners are removed only
            // when it still exists.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, _SubProcessMessage);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(14, _SubProcessEnterRoom);
            }

            _gTuichuBox = null;
            _instance = null;

            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent -= OnSpinScrollWhirlStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent -= OnScrollWin;
                m_ScrollWhirlScp.onPlayScrollAniEvent -= PlayFrameAnimationEvent;
                m_ScrollWhirlScp.onPlaySound -= PlaySoundEffect;
                m_ScrollWhirlScp.onStopSound -= PlaySoundAndStop;

                m_ScrollWhirlScp.onStopFrameAniEvent -= StopFrameAnimationB;
                m_ScrollWhirlScp.onBigWinAniPlay -= PlayBigWinAnimation;
                m_ScrollWhirlScp.onBigWinAniStop -= StopBigWinAnimation;
            }
            _sKnickReason = null;
        }

        #region "UI消息"

        /// <summary>
        /// 换注
        /// </summary>
        internal bool ChangeBetByStep(int I_Direction)
        {
            bool B_State = false;

            // Spectators and any state in which a spin could not start leave the bet unchanged and
            // return false.
            if (!_bIsMyPlayNow)
                return B_State;

            if (!CanSpinCheck())
            {
                return B_State;
            }

            // The current bet is found by comparing its server value with each entry; when none
            // matches, the index stays 0 and the first bet is sent.
            int I_CurrentIndex = 0; //获取当前注额 
            for (int I_Index = 0; I_Index < _iBetAray.Length; I_Index++)
            {
                if (Convert.ToInt64(_iBetCount * 10) == _iBetAray[I_Index])
                {
                    I_CurrentIndex = I_Index + I_Direction;
                    break;
                }
            }

            // Stepping wraps: with bets [5, 10, 20] and a current 20, direction +1 gives index 3,
            // which wraps to 0 and sends 5; direction -1 from 5 gives -1, which wraps to 20.
            if (I_CurrentIndex < 0)
            {
                I_CurrentIndex = _iBetAray.Length - 1;
            }

            if (I_CurrentIndex >= _iBetAray.Length)
            {
                I_CurrentIndex = 0;
            }

            // Only the request is sent; _iBetCount changes when the server's bet-change broadcast
            // arrives in _Callback_ProcessBroadChangBetCommand.
            SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET a_packet = new CS_SUBS_BROAD_CHANGE_BET();
            a_packet.bet = _iBetAray[I_CurrentIndex];
            string a_sPacket = JsonUtility.ToJson(a_packet);

            int iSubCmd = 10;

            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, iSubCmd, a_sPacket);
            // Raising the local sequence lets the reply, which carries the next sequence, pass the
            // revert check.
            _SetRevertSeq();
            B_State = true;
            return B_State;
        }

        /// <summary>
        /// 选择注额
        /// </summary>
        /// <param name="I_BetLevel"></param>
        internal void SendBetIndex(int I_BetLevel)
        {
            // I_BetLevel must be a valid index into _iBetAray, which has no range check here; it
            // is sent in server units like ChangeBetByStep.
            if (!_bIsMyPlayNow)
                return;
            if (_iBetAray == null)
            {
                return;
            }

            SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET a_packet = new CS_SUBS_BROAD_CHANGE_BET();
            a_packet.bet = _iBetAray[I_BetLevel];
            string a_sPacket = JsonUtility.ToJson(a_packet);

            int iSubCmd = 10;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, iSubCmd, a_sPacket);
            _SetRevertSeq();
        }

        /// <summary>
        /// 进入游戏 初始化界面及事件
        /// </summary>
        internal void EnterGame()
        {
            // Order matters here: the button and reel scripts are set up and subscribed before the
            // table is built, so the rebuild and replay below can drive them.
            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_BGINGAME), true);
            _bKnickFromServerForGetoutAfterScroll = false;
            m_GameButtonScp.BindButtonListeners();
            if (m_GameButtonScpV != null)
                m_GameButtonScpV.BindButtonListeners();
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.InitializeScrollStateAlt();
            }
            if (m_SpinButton != null)
            {
                m_SpinButton.Init(this);
            }
            if (m_SpinButtonV != null)
            {
                m_SpinButtonV.Init(this);
            }
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent += OnSpinScrollWhirlStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent += OnScrollWin;
                m_ScrollWhirlScp.onPlayScrollAniEvent += PlayFrameAnimationEvent;
                m_ScrollWhirlScp.onPlaySound += PlaySoundEffect;
                m_ScrollWhirlScp.onStopSound += PlaySoundAndStop;

                m_ScrollWhirlScp.onStopFrameAniEvent += StopFrameAnimationB;
                m_ScrollWhirlScp.onBigWinAniPlay += PlayBigWinAnimation;
                m_ScrollWhirlScp.onBigWinAniStop += StopBigWinAnimation;
            }

            // GameId must be set before _InitReconnectData, whose replay drops messages whose game
            // id differs, and before any request is sent.
            GameId = "19";
            // The lobby's marquee queue is emptied when the game screen starts.
            LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Clear();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, _SubProcessMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, _SubProcessEnterRoom);

            // A rule page left open from before is closed before the table is rebuilt.
            CloseRulePage();
            _InitReconnectData();

            m_GameTextScp.SetSpecialWinText(string.Empty);

            if (m_WhrilScp != null)
            {
                m_WhrilScp.AddDirectionListener(_OnTopVerticalSceneChanged);
            }

        }

        /// <summary>
        /// 关闭自动 回归默认界面
        /// </summary>
        internal void ClearAutoPlay()
        {
            // Turns auto off locally, restores the default auto panel and tells the server the
            // count is now zero.
            OnClickAutoBtn(0);
            m_GameButtonScp.ToggleAutoPanel(true);
            if (m_GameButtonScpV != null)
                m_GameButtonScpV.ToggleAutoPanel(true);
            SendAutoTimes2(0);
        }

        string GetWinTypeDesc(int winType)
        {
            // Unknown win types give an empty string; each name ends with a space so names can be
            // joined directly.
            var winTypeDesc = string.Empty;

            switch ((WinSuperDragonType)winType)
            {
                case WinSuperDragonType.enWinSuperDragonType_NONE:
                    winTypeDesc = "None ";
                    break;
                case WinSuperDragonType.enWinSuperDragonType_BLUE:
                    winTypeDesc = "Blue ";
                    break;
                case WinSuperDragonType.enWinSuperDragonType_BLACK:
                    winTypeDesc = "Black ";
                    break;
                case WinSuperDragonType.enWinSuperDragonType_RED:
                    winTypeDesc = "Red ";
                    break;
                case WinSuperDragonType.enWinSuperDragonType_ANY:
                    winTypeDesc = "Any ";
                    break;
                default:
                    break;
            }
            return winTypeDesc;
        }

        string GetColorDesc(int color)
        {
            // Unknown colors give an empty string, and each name carries a trailing space so
            // Pmd_GetResultAndType can append them one after another.
            var colorDesc = string.Empty;

            switch ((DragonColor)color)
            {
                case DragonColor.enDragon_EMPTY:
                    colorDesc = "None ";
                    break;
                case DragonColor.enDragon_BLUE:
                    colorDesc = "Blue ";
                    break;
                case DragonColor.enDragon_BLACK:
                    colorDesc = "Black ";
                    break;
                case DragonColor.enDragon_RED:
                    colorDesc = "Red ";
                    break;
                default:
                    break;
            }
            return colorDesc;
        }

        void _ProcessCommonGame_ShowSceneCommand(string oShowScene)
        {
            // The scene info restores the remaining auto count after a reconnect into a shown
            // result, and the timer is set to start the next automatic spin after the banner
            // delay.
            CommonGame_Show_Scene showSceneData = JsonUtility.FromJson<CommonGame_Show_Scene>(oShowScene);
            OnClickAutoBtn(showSceneData.remaindAutoTimes);
            SetAutoBtnPasume(false);

            m_GameButtonScp.RefreshSpinState(this._bIsAuto, showSceneData.remaindAutoTimes, false);

            if(m_GameButtonScpV != null)
                m_GameButtonScpV.RefreshSpinState(this._bIsAuto, showSceneData.remaindAutoTimes, false);
        }

        /// <summary>
        /// 同步自己的筹码
        /// </summary>
        /// <param name="oRefreshBalance"></param>
        private void _Callback_RefreshBalance(SC_SUBS_REFRESH_BALANCE oRefreshBalance)
        {
            // The server's balance is stored and the displayed chips are reset to it.
            m_PlayerInfoScp.SetServerChipsCount(oRefreshBalance.allPacketJetton);
            m_PlayerInfoScp.ResetChipsToServer(false);
        }
        private void _Callback_ProcessSetAutoTimesCommand(SC_SUBS_SET_AUTO_TIMES oSetAutoTimes)
        {
            // The server's auto count replaces the local one; SetAutoBtnPasume(true) clears any
            // pause and makes the next automatic spin due at once.
            OnClickAutoBtn(oSetAutoTimes.autoTimes);
            m_GameButtonScp.RefreshSpinState(this._bIsAuto, oSetAutoTimes.autoTimes, false);

            m_GameButtonScp.ToggleAutoPanel(true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.RefreshSpinState(this._bIsAuto, oSetAutoTimes.autoTimes, false);
                m_GameButtonScpV.ToggleAutoPanel(true);
            }
            

            SetAutoBtnPasume(true);
        }
        private void _Callback_ProcessBroadChangBetCommand(SC_SUBS_BROAD_CHANGE_BET oBroadChangeBet)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_BETCHANGE));
            // The server bet is in tenths: a broadcast of 25 becomes 2.5 per line.
            _iBetCount = oBroadChangeBet.bet / 10f;
            m_GameTextScp.SetOneBetValue(_iBetCount, _iLineCount);

            // With one line the total bet is the per-line bet; Convert.ToInt64 rounds to the
            // nearest integer and halves to even, so 2.5 is shown as 2.
            m_GameTextScp.SetTotalBet(Convert.ToInt64(_iBetCount * _iLineCount));
            m_GameButtonScp.HideBetRoot();
            if (m_GameButtonScpV != null)
                m_GameButtonScpV.HideBetRoot();
        }



        void _Callback_ProcessHoldReelCommand(SC_SUBS_HOLD_REEL oHoldReel)
        {
            // Hold replies count only while a spin is pending, which keeps a late reply from
            // stopping reels after they have settled.
            if (!IsRequestPending)
            {
                return;
            }
            if (m_ScrollWhirlScp != null)
            {
                // haveHoldReel lists the reel indexes the server accepted; those reels stop and
                // their hold buttons are locked.
                m_ScrollWhirlScp.StopScrolls(oHoldReel.haveHoldReel);
            }
            if (m_GameButtonScp != null)
            {
                m_GameButtonScp.LockHoldButtons(oHoldReel.haveHoldReel);
            }
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.LockHoldButtons(oHoldReel.haveHoldReel);
            }
        }

        /// <summary>
        /// 根据进入房间的数据初始化或恢复游戏
        /// </summary>
        void _InitReconnectData()
        {
            // Rebuilds the whole table from the room-enter reply: it is used both on entering and
            // on a reconnect, and returns at once when no reply is stored.
            ClientProto.SC_CMD_ROOM_ENTER_body CMD_ROOM_ENTER_TryRevert = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (CMD_ROOM_ENTER_TryRevert == null)
                return;
            // Running coroutines, tweens and reel animations are stopped before the state below is
            // overwritten.
            DoClearGameText();
            ClientProto.FixRoomInfo roomInfo = CMD_ROOM_ENTER_TryRevert.roomInfo;
            if (roomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            string rooomInfo = roomInfo.fixRoomPrivate;
            if (rooomInfo == null)
            {
                Debug.LogError("fixRoomPrivate is null!!");
            }
            SuperDragonProto.TableInfo jbPrivateData = JsonUtility.FromJson<SuperDragonProto.TableInfo>(rooomInfo);
            _bIsMyPlayNow = true;
            LogicSeqValue = jbPrivateData.logicSeq;
            // A room type of 0 is read as a multiplier of 1.
            _roomType = jbPrivateData.roomType == 0f ? 1f : jbPrivateData.roomType;
            _iLineCount = 1;
            // Table bets use the same tenths as live messages, so betCnt 50 becomes 5.
            _iBetCount = jbPrivateData.betCnt / 10f;

            // Pending, pause and the start-reply deadline are all cleared, so Update and the spin
            // buttons start from an idle state.
            IsRequestPending = false;
            _bIsAutoPasume = false;
            _lFreeGameTotalWin = 0;

            _fLocalResendOrRecetStartTime = -1;
            _iBetAray = jbPrivateData.betArry;

            /// 同步服务器时间
            _lLastServerTimestamp = jbPrivateData.curTimestamp;

            //决定谁可以进行下注， 及显示谁开始的 
            if (CMD_ROOM_ENTER_TryRevert.memberlist.Length > 0)
            {
                m_PlayerInfoScp.InitializePlayerInfo(CMD_ROOM_ENTER_TryRevert.memberlist[0].icon, CMD_ROOM_ENTER_TryRevert.memberlist[0].jetton, CMD_ROOM_ENTER_TryRevert.memberlist[0].name);
                if (CMD_ROOM_ENTER_TryRevert.memberlist[0].id.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().id) != 0)
                {
                    _bIsMyPlayNow = false; //中途进入的非自己
                }
            }
            // The view and bet roots are switched for the role decided above.
            SetMyPlayingState(_bIsMyPlayNow);

            m_GameTextScp.SetUniqueIdText(jbPrivateData.gameUniqueId.ToString());
            m_GameTextScp.SetRoomId(roomInfo.roomId);
            long TotalBet = Convert.ToInt64(_iBetCount * _iLineCount);
            m_GameTextScp.SetTotalBet(TotalBet);
            m_GameTextScp.SetTotalWinValue(0);
            // The odds are cached for the rule page and for the result text built on each game
            // start.
            _oddsCache = jbPrivateData.gameOddsList;
            m_GameTextScp.SetGameOdds(jbPrivateData.gameOddsList);
            m_GameButtonScp.ToggleAutoPanel(true);

            m_GameButtonScp.RefreshSpinState(false, 0, false);

            m_GameButtonScp.HideBetRoot();
            // Each button set builds its bet menu from the same server bet list and locks the
            // holds the server already reports.
            m_GameButtonScp.BuildBetMenu(jbPrivateData.betArry);
            m_GameButtonScp.LockHoldButtons(jbPrivateData.haveHoldReelList);
            

            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.ToggleAutoPanel(true);
                m_GameButtonScpV.RefreshSpinState(false, 0, false);
                m_GameButtonScpV.HideBetRoot();
                m_GameButtonScpV.BuildBetMenu(jbPrivateData.betArry);
                m_GameButtonScpV.LockHoldButtons(jbPrivateData.haveHoldReelList);
            }

            // Auto play always starts off after a rebuild; a shown-result scene or a replayed
            // message below can turn it back on.
            OnClickAutoBtn(0);
            m_GameTextScp.OnBetLevel(1);
            m_GameTextScp.SetOneBetValue(_iBetCount, _iLineCount);

            // The player status is restored first, then the last game message is replayed with
            // force on so the reels and texts match the server.
            CallBack_ChangePlayerStatus((PlayerState2)jbPrivateData.playerState, jbPrivateData.sceneInfo);
            _CallBack_ProcessGameMessageCommand(jbPrivateData.lastSubMessage); 
            GameObject objTips = PageManager.OpenPage(PageManager.TipsPagePath(), false);
            if (objTips != null)
            {
                UITipsPage aTipsPage = objTips.GetComponent<UITipsPage>();
                if (aTipsPage != null)
                {
                    // The tip text is formatted with 1 and the room multiplier and is shown for
                    // two seconds.
                    string sTips = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_OPEN_ROOM_TIPS), 1, RoomMultiplier);
                    aTipsPage.ShowTips(sTips, 2f);
                }
            }
        }

        /// <summary>
        /// 进入帮助界面
        /// </summary>
        internal void ShowRulePageAlt()
        {
            // An already opened rule page is only reactivated, keeping one instance.
            if (m_RuleRoot != null)
            {
                m_RuleRoot.SetActive(true);
                return;
            }

            // The page is opened with the game type name as its key, and the cached odds are
            // passed to it once.
            m_RuleRoot = PageManager.OpenPage(PageManager.Game19RulePagePrefab,
                PlayerPrefKeys.GameTypeKeys.SuperDragon.ToString());

            if (m_RuleRoot != null)
            {
                UIGame19RulePage aGamePage =
                    m_RuleRoot.GetComponent<UIGame19RulePage>();

                if (aGamePage != null)
                {
                    aGamePage.ShowOdds(_oddsCache);
                }
            }
        }
        /// <summary>
        /// 关闭帮助界面
        /// </summary>
        internal void CloseRulePage()
        {
            // Closing goes through the popup key and drops the reference, so the next
            // ShowRulePageAlt opens a new page.
            if (m_RuleRoot != null)
            {
                PageManager.ClosePopupByKey(PageManager.Game19RulePagePrefab);
                m_RuleRoot = null;
            }
        }

        /// <summary>
        /// 玩家点击退出按钮
        /// </summary>
        internal void ToggleQuitBoxAlt()
        {
            // The same call opens and closes the box, so the Escape key and the exit button both
            // toggle it.
            if (_gTuichuBox != null)
            {
                PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                _gTuichuBox = null;
            }
            else
            {
                _gTuichuBox = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
                // GetComponent is called on the opened page without a null check on the page
                // itself.
                UIMessageBoxPage messageboxCtrl = _gTuichuBox.GetComponent<UIMessageBoxPage>();
                if (messageboxCtrl != null)
                {
                    messageboxCtrl.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BACKPAGE_BACK_MAKESURE), _cbMessageForUI_OnBackMessageBox);
                }
            }
        }

        /// <summary>
        /// 玩家退出游戏的回调
        /// </summary>
        /// <param name="eButtonType"></param>
        void _cbMessageForUI_OnBackMessageBox(MessageBoxResult eButtonType)
        {
            // OK starts the leave request; cancel closes the box and clears the reference so the
            // next toggle opens it again.
            if (eButtonType == MessageBoxResult.enButton_OK)
            {
                BackToLobby();
            }
            else
            {
                PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                _gTuichuBox = null;
            }
        }

        /// <summary>
        /// 确认离开房间
        /// </summary>
        internal void BackToLobby()
        {
            // A network wait page is opened and raw command 32 is sent; leaving completes when the
            // server's leave message reaches _CallBack_ProcessExit.
            LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_SuperDragon);
            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);

            string sPackage = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY()
            {
                cmd = 32
            });
            SocketManager.SendRaw(sPackage, false);
        }

        /// <summary>
        /// 退到大厅
        /// </summary>
        private void _ActiveHomeCommon()
        {
            // Switches to the home state only when the last state is the game state, so a second
            // call after leaving does nothing.
            if (StateManager.GetLastStateName() == "CStateGame")
            {
                StateManager.SwitchState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = GameManager.GetServerLocTextByContent(_sKnickReason);
            }
        }

        internal void RefreshButtonsAfterAutoAlt()
        {
            // Both button sets show the auto panel with the current auto state; remaining auto
            // spins are scheduled after the banner delay, and a held spin button is too.
            m_GameButtonScp.ToggleAutoPanel(true);
            m_GameButtonScp.RefreshSpinState(_bIsAuto, _iAutoTimes, false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.ToggleAutoPanel(true);
                m_GameButtonScpV.RefreshSpinState(_bIsAuto, _iAutoTimes, false);
            }
            if (_iAutoTimes > 0)
            {
                SetAutoBtnPasume(false);
            }
            if (m_SpinButton != null && m_SpinButton.GetClickState() == UIGame19SpinButton.ClickState.LongStatus)
            {
                SetAutoUpdateTimer(false);
            }
        }


        /// <summary>
        /// 请求刷新玩家筹码
        /// </summary>
        internal void RequestBalanceRefresh()
        {
            // A balance refresh is sent only while the reels are idle; the reply is handled by
            // _Callback_RefreshBalance and does not touch the logic sequence.
            if (m_ScrollWhirlScp.GetOverallWhirlStatus() != UIGame19ScrollWhirlScp.WhirlStatus.None)
            {
                return;
            }
            SC_SUBS_REFRESH_BALANCE _refresh = new SC_SUBS_REFRESH_BALANCE();
            string sPackage = JsonUtility.ToJson(_refresh);

            int iSubCmd = 18;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, iSubCmd, sPackage);
        }
        #endregion
        #region "游戏逻辑"

        IEnumerator _Do_PlayCoinFly()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_COINFLY));
            yield return new WaitForSeconds(0.5f);
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.Do_StopCoinFall();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.Do_StopCoinFall();
            }
        }

        /// <summary>
        /// 当某条线转完的时候动画状态
        /// </summary>
        /// <param name="eType"></param>
        /// <returns></returns>
        internal bool PlayFrameAnimationEvent(int iIndex, UIGame19FrameAnimation.FrameAnimationEvent eType)
        {
            // The result comes from the horizontal animator alone; the vertical one only repeats
            // the call, and with no horizontal animator nothing plays and false is returned.
            bool isPlayed = false;
            if (m_FrameAniScp != null)
            {
                // The Fire event plays a separate animation for its reel; every other event goes
                // to the status animation for that reel.
                if (eType != UIGame19FrameAnimation.FrameAnimationEvent.Fire)
                {
                    isPlayed = m_FrameAniScp.Do_PlayScrollWhirlStatusAni(iIndex, eType);
                    if (m_FrameAniScpV != null)
                        m_FrameAniScpV.Do_PlayScrollWhirlStatusAni(iIndex, eType);
                }
                else
                {
                    isPlayed = m_FrameAniScp.Do_HardlyMetAni(iIndex);
                    if (m_FrameAniScpV != null)
                        m_FrameAniScpV.Do_HardlyMetAni(iIndex);
                }
            }
            return isPlayed;
        }
        /// <param name="a_eEvent"></param>
        void OnSpinScrollWhirlStatusChange(UIGame19ScrollWhirlScp.WhirlStatus a_eEvent)
        {
            // None ends the spin and frees the spin buttons; Scrolling and Settlement keep a
            // request pending so new starts and automatic spins wait, and any other status leaves
            // the state as it is.
            if (a_eEvent == UIGame19ScrollWhirlScp.WhirlStatus.None)
            {
                IsRequestPending = false;
                if (m_SpinButton != null)
                {
                    m_SpinButton.ApplyButtonState(UIGame19SpinButton.ButtonState.Defalut);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.ApplyButtonState(UIGame19SpinButton.ButtonState.Defalut);
                }
            }
            else if (a_eEvent == UIGame19ScrollWhirlScp.WhirlStatus.Scrolling)
            {
                IsRequestPending = true;
                if (m_SpinButton != null)
                {
                    m_SpinButton.ApplyButtonState(UIGame19SpinButton.ButtonState.StopScroll);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.ApplyButtonState(UIGame19SpinButton.ButtonState.StopScroll);
                }
            }
            else if (a_eEvent == UIGame19ScrollWhirlScp.WhirlStatus.Settlement)
            {
                IsRequestPending = true;
                if (m_SpinButton != null)
                {
                    m_SpinButton.ApplyButtonState(UIGame19SpinButton.ButtonState.StopSettlement);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.ApplyButtonState(UIGame19SpinButton.ButtonState.StopSettlement);
                }
            }
        }


        /// <summary>
        /// 将服务器发送过来的消息进行分捡发送给子处理类
        /// </summary>
        /// <param name="aData"></param>
        /// <param name="a_bForceChange"></param>
        private void _ProcessServerMessage(SuperDragonEvent2 aData, bool a_bForceChange)
        {
            // Messages are dispatched by sub-command number; numbers not listed here are dropped.
            // a_bForceChange is passed on only to the game-start handler.
            switch (aData.m_iGame_MSG_ID)
            {
                case 1:
                    _ProcessGameStartCommand(aData.gameStart, a_bForceChange);
                    break;

                case 8:
                    _CallBack_ProcessExit(aData.leave);
                    break;

                case 10:
                    _Callback_ProcessBroadChangBetCommand(aData.changeBet);
                    break;

                case 15:
                    _Callback_ProcessSetAutoTimesCommand(aData.setAutoTimes);
                    break;

                case 18:
                    _Callback_RefreshBalance(aData.refreshBalance);
                    break;

                case 19:
                    _Callback_ProcessHoldReelCommand(aData.holdReel);
                    break;
            }
        }

        /// <summary>
        /// 处理服务器来的强制踢玩家消息
        /// </summary>
        /// <param name="a_oMess"></param>
        private void _CallBack_ProcessExit(SC_SUBS_LEAVE a_oMess)
        {
            // A leave of another player means the seated player left while this client watched, so
            // the table is cleared and this client becomes the player.
            if (a_oMess.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().id) != 0)
            {
                CallBack_ChangePlayerStatus(PlayerState2.enPlayerState_Init, string.Empty);
                m_GameTextScp.SetTotalWinValue(0);
                m_GameTextScp.SetTotalBet(0);
                SetMyPlayingState(true);
                return;
            }

            // The quit box and the network wait page are closed whichever way the leave ends.
            PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
            _gTuichuBox = null;
            PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);

            // On success the coin amount is stored when it is above the bound checked here, and
            // the reason is kept for the lobby.
            if (a_oMess.result)
            {
                if (a_oMess.jetton > -999999999)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(a_oMess.jetton);
                }
                _sKnickReason = a_oMess.reason;
                // A spectator leaves at once; a player whose reels are still moving in the common
                // game leaves in OnScrollWin after the spin ends.
                if (!IsMyPlayNow)
                {
                    _ActiveHomeCommon();
                }
                else if (m_ScrollWhirlScp.GetOverallWhirlStatus() != UIGame19ScrollWhirlScp.WhirlStatus.None && GameStatusAlt == CommonGameState.enGameState_In_CommonGame)
                {
                    /// 需要等待转完
                    _bKnickFromServerForGetoutAfterScroll = true;
                }
                else if(a_oMess.bMustOut)
                {
                    // bMustOut forces an immediate exit; otherwise leaving is deferred to the end
                    // of the next spin.
                    _ActiveHomeCommon();
                }
                else
                {
                    _bKnickFromServerForGetoutAfterScroll = true;
                }
            }
            else
            {
                // A failed leave only shows the server's reason as a tip and keeps the player in
                // the game.
                GameManager.ShowErrorTips(a_oMess.reason, GameManager.MessageBoxKind.enType_Tip, string.Empty);
            }
        }

        /// <summary>
        /// 滚动停止的回调
        /// </summary>
        /// <param name="I_TotalWinScore"></param>
        internal void OnScrollWin(long I_TotalWinScore, long I_EquWin)
        {
            // Called by the reel script when a spin has settled, with the total win in server
            // units.
            m_GameTextScp.KillTweens();
            
            // Hold requests for all three reels are forced past the pending check; SendHoldReel
            // still sends nothing when this client only watches.
            SendHoldReel(0, true);
            SendHoldReel(1, true);
            SendHoldReel(2, true);

            long I_Win = I_TotalWinScore;
            
            if (m_GameButtonScp != null)
            {
                m_GameButtonScp.LockHoldButtons(null);
            }
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.LockHoldButtons(null);
            }
            /// 有奖励音效
            if (I_TotalWinScore > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_WINCHANGE));
            }
            // The shown win is divided by the room multiplier: a win of 300 in a room of 1.5
            // animates to 200.
            m_GameTextScp.AnimateTotalWinCount(UiTweenHelpers.DoubleToLong(I_Win / RoomMultiplier), 0f, false);
            // The request ends here, which lets Update fire the next automatic or held spin.
            IsRequestPending = false;

            if (_curGameStatus == CommonGameState.enGameState_In_CommonGame)
            {
                // The next automatic spin is scheduled after the banner delay, leaving time for
                // the win display.
                SetAutoUpdateTimer(false);

                m_GameButtonScp.RefreshSpinState(_bIsAuto, _iAutoTimes, false);
                if (m_GameButtonScpV != null)
                    m_GameButtonScpV.RefreshSpinState(_bIsAuto, _iAutoTimes, false);
                // The displayed chips are reset to the server balance only when something was won.
                if (m_PlayerInfoScp != null && I_Win > 0)
                    m_PlayerInfoScp.ResetChipsToServer(true);
                // A removal that arrived during the spin is carried out now that the reels have
                // stopped.
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    _ActiveHomeCommon();
                }


            }
            else if (_bKnickFromServerForGetoutAfterScroll)
            {
                _ActiveHomeCommon();
            }
        }

        private void _CallBack_ProcessGameMessageCommand(string g17Message)
        {
            // Replays the last sub message stored in the table info after a reconnect; an empty
            // string means there is nothing to replay.
            if (string.IsNullOrEmpty(g17Message))
            {
                return;
            }
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(g17Message);

            // Messages of another game id are ignored.
            if (gameMessage.gameid.CompareTo(GameId) != 0)
                return;
            try
            {
            SuperDragonEvent2 aData;
            aData = new SuperDragonEvent2();
            aData.m_iGame_MSG_ID = gameMessage.subcmd;
            bool bCanBeReverce = true;
            /// 只有这四种可改变状态
            switch ((SubCommand)gameMessage.subcmd)
            {
                case SubCommand.SUBS_GAME_START:
                    // The pay line info is dropped, so the replayed start shows no result text.
                    aData.gameStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(gameMessage.body.privatedata);

                    aData.gameStart.winPayLineInfo = null;
                    // Before the replay the displayed chips get the stake added and the total win
                    // taken off, then the server balance is set; _ProcessGameStartCommand deducts
                    // the stake again, which offsets the amount added here.
                    m_PlayerInfoScp.AddChipsAndUpdateView(Convert.ToInt64(_iBetCount * _iLineCount * RoomMultiplier));
                    m_PlayerInfoScp.ReduceChipsAndUpdateView(aData.gameStart.iTotalWinScore);
                    m_PlayerInfoScp.SetServerChipsCount(aData.gameStart.curJetton);
                    break;

                case SubCommand.SUBS_LEAVE:
                    aData.leave = JsonUtility.FromJson<SC_SUBS_LEAVE>(gameMessage.body.privatedata);
                    break;

                case SubCommand.SUBS_BROAD_CHANGE_BET:
                    aData.changeBet = JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(gameMessage.body.privatedata);
                    break;

                case SubCommand.SUBS_SET_AUTO_TIMES:
                    aData.setAutoTimes = JsonUtility.FromJson<SC_SUBS_SET_AUTO_TIMES>(gameMessage.body.privatedata);
                    break;

                default:
                    /// 其他的就默认为不支持倒序
                    bCanBeReverce = false;
                    break;
            }

            if (bCanBeReverce)
            {
                // Replayed messages run with force on, which keeps the stored server timestamp.
                _ProcessServerMessage(aData, true);
            }
            }
            catch (Exception e)
            {
                // Parse errors in the replay are logged with the sub-command and do not stop the
                // rebuild.
                Debug.LogError("reverce last command error! " + e.Message + " " + gameMessage.subcmd);
            }
        }

        #region "子弹处理"
        /// <summary>
        /// 补全二维数组
        /// </summary>
        /// <param name="reels"></param>
        /// <returns></returns>
        private int[][] ChangeReelArrayToMatrix(SymbolList[] reels)
        {
            // The server lists symbols by reel; the reel script wants rows, so the result is
            // transposed into a fixed 3x3 matrix with matrix[row][reel].
            if (reels == null)
            {
                return null;
            }
            // At most three reels of at most three symbols fit; a longer list would index past the
            // matrix.
            int[][] matrix = new int[][] { new int[3], new int[3], new int[3] };
            for (int y = 0; y < reels.Length; y++)
            {
                for (int x = 0; x < reels[y].Symbol.Length; x++)
                {
                    // An empty symbol (0) on the outer reels is filled with a random symbol so
                    // those cells do not stay blank; the middle reel keeps its zeros.
                    if (y != 1 &&  reels[y].Symbol[x] == 0)
                    {
                        // Random.Range with integers excludes the upper bound, so the filler is 1,
                        // 2 or 3.
                        matrix[x][y] = UnityEngine.Random.Range(1, 4); 
                    }
                    else { 
                    matrix[x][y] = reels[y].Symbol[x];
                    }
                }
            }
            return matrix;
        }
        #endregion

        /// <summary>
        /// 显示滚动结果文本
        /// </summary>
        /// <param name="ResultTextAry"></param>
        /// <returns></returns>
        string Pmd_GetResultAndType(int[] ResultTextAry, int a_iType)
        {
            // Builds text such as "Blue Red Blue \nWinType: Any " from the result colors and the
            // win type; a null color list leaves only the win type line.
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            if (ResultTextAry != null)
            {
                for (int i = 0; i < ResultTextAry.Length; i++)
                {
                    result.Append(GetColorDesc(ResultTextAry[i]));
                }
            }
            result.Append("\nWinType: ");
            result.Append(GetWinTypeDesc(a_iType));
            return result.ToString();
        }
        #endregion
        #region "Update 玩家对游戏的请求"
        /// <summary>
        /// 请求免费游戏
        /// </summary>
        internal void RequestFreeGameAlt()
        {
            if (!_bIsMyPlayNow)
            {
                /// 非玩家本人取消
                return;
            }
            Debug.Log("send free game + " + IsRequestPending + " " + _iFreeTimes);
            if (IsRequestPending)
            {
                return;
            }
            if (_iFreeTimes <= 0)
            {
                return;
            }

        }
        /// <summary>
        /// 改变自动状态
        /// </summary>
        /// <param name="a_bIsOpen"></param>
        void SetAutoUpdateTimer(bool a_bIsOpen)
        {
            // The timer is set unless auto play is paused, and a held spin button overrides the
            // pause.
            bool B_Set = false;
            if (_bIsAutoPasume)
            {
                B_Set = false;
            }
            else
            {
                B_Set = true;
            }

            if (m_SpinButton != null && m_SpinButton.GetClickState() == UIGame19SpinButton.ClickState.LongStatus)
            {
                B_Set = true;
            }

            if (B_Set)
            {
                // true makes the next spin due at once; false delays it by the banner display
                // time.
                if (a_bIsOpen)
                {
                    _fAutoNextTime = Time.realtimeSinceStartup;
                }
                else
                {
                    _fAutoNextTime = Time.realtimeSinceStartup + UiTweenHelpers.BannerShowDuration;
                }
            }
            else
            {
                // -1 switches the timer off until something sets it again.
                _fAutoNextTime = -1;
            }
        }

        /// <summary>
        /// 暂停自动按钮
        /// </summary>
        void OnClickAutoPasume()
        {
            // The pause also cancels the spin already scheduled.
            _bIsAutoPasume = true;
            _fAutoNextTime = -1;

        }

        private void SetAutoBtnPasume(bool a_bIsOpen)
        {
            // The pause is always cleared first, so SetAutoUpdateTimer only declines to schedule
            // when the spin button is not held.
            _bIsAutoPasume = false;
            SetAutoUpdateTimer(a_bIsOpen);
        }
        /// <summary>
        /// 向服务器发送开始游戏请求
        /// </summary>
        internal bool RequestGameStart()
        {
            // A start is refused for spectators and while another request is pending; false tells
            // the caller that nothing was sent.
            if (!_bIsMyPlayNow)
            {
                /// 非玩家本人取消
                return false;
            }
            Debug.Log("send game start + " + IsRequestPending);
            if (IsRequestPending)
            {
                return false;
            }

            // The stake is per-line bet × lines × room multiplier: a bet of 2.5 on one line in a
            // room of 2 needs 5 chips.
            if (!m_PlayerInfoScp.IsAmountWithinChips(Convert.ToInt64(_iBetCount * _iLineCount * RoomMultiplier)))
            {
                // Running out of chips ends auto play, including on the server; a manual spin
                // shows a tip instead.
                if (_bIsAuto)
                {
                    ClearAutoPlay();
                }
                else
                {
                    /// 金币不足
                    ShowTipText(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_TIPS_COIN_SHORTAGE));
                }

                return false;
            }

            // The bet goes back to server units, so 2.5 is sent as 25.
            SuperDragonProto.CS_SUBS_GAME_START a_packet = new CS_SUBS_GAME_START
            {
                iBet = Convert.ToInt32(_iBetCount * 10),
                bIsAuto = _bIsAuto,
            };

            string a_sPacket = JsonUtility.ToJson(a_packet);

            int iSubCmd = 1;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, iSubCmd, a_sPacket);
            _SetRevertSeq();
            // A manual start grays the spin button until the reel status callback resets it;
            // automatic spins leave it as it is.
            if(!_bIsAuto)
            {
                m_GameButtonScp.GrayOutSpinButton();
                if (m_GameButtonScpV != null)
                    m_GameButtonScpV.GrayOutSpinButton();
            }
            // A deadline for the start reply; Update stops scheduling automatic spins if it
            // passes, and a game start reply sets it back to -1.
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + UiTweenHelpers.DefaultPulseScale;
            return true;
        }

        #endregion

        #region "旋转按钮"
        internal bool TryHoldReel(int iReel)
        {
            bool bCanProcess = false;
            // With the reels closed, a hold tap starts a spin; while they turn, it holds that
            // reel. A start already sent locks the spin button until the reels turn, so a second
            // tap sends no second start.
            if (m_ScrollWhirlScp.GetOverallWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.None)
            {
                if ((m_SpinButton == null || m_SpinButton.GetButtonState() != UIGame19SpinButton.ButtonState.CanNotClick) && RequestGameStart())
                {
                    bCanProcess = true;
                    if (m_SpinButton != null)
                    {
                        m_SpinButton.ApplyButtonState(UIGame19SpinButton.ButtonState.CanNotClick);
                    }
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.ApplyButtonState(UIGame19SpinButton.ButtonState.CanNotClick);
                    }
                }
            }
            else
            {
                // While the reels turn, the tap is sent as a hold request for that reel only.
                bCanProcess = SendHoldReel(iReel, false);
            }
            return bCanProcess;
        }

        internal void HandleSpinButtonState()
        {
            // When idle in the common game and not locked, a tap starts a spin and locks both spin
            // buttons until the reels report their status.
            if (m_ScrollWhirlScp.GetOverallWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.None && GameStatusAlt == CommonGameState.enGameState_In_CommonGame && m_SpinButton.GetButtonState() != UIGame19SpinButton.ButtonState.CanNotClick)
            {
                if (RequestGameStart())
                {
                    m_SpinButton.ApplyButtonState(UIGame19SpinButton.ButtonState.CanNotClick);
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.ApplyButtonState(UIGame19SpinButton.ButtonState.CanNotClick);
                    }
                }
            }
            else if (m_ScrollWhirlScp.GetOverallWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.Scrolling)
            {
                // While scrolling, the spin button asks the server to hold all three reels.
                SendHoldReel(0, false);
                SendHoldReel(1, false);
                SendHoldReel(2, false);
            }
            else if (m_ScrollWhirlScp.GetOverallWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.Settlement)
            {
                // In settlement the hold animation stops and the reel script restarts the scroll.
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.Do_StopHoldAni();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.Do_StopHoldAni();
                }
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.RestartScroll();
                }
            }
        }

        internal void HandleScrollState()
        {
            // Unlike HandleSpinButtonState, stopping here is done locally for all three reels
            // without a server request.
            if (m_ScrollWhirlScp.GetOverallWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.StopScrolls(new int[] { 0, 1, 2 });
                }
            }
            else if (m_ScrollWhirlScp.GetOverallWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                {
                    // A release after the reels end only calls the reel script's no-op release.
                    m_ScrollWhirlScp.OnReleaseNoop();
                }
            }
            else if (m_ScrollWhirlScp.GetOverallWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.Settlement)
            {
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.Do_StopHoldAni();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.Do_StopHoldAni();
                }
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.RestartScroll();
                }
            }
        }

        #endregion
        #region "Draw WRD游戏界面回调"

        /// <summary>
        /// 是否开始游戏
        /// </summary>
        /// <returns></returns>
        internal bool CanSpinCheck()
        {
            bool B_Return = false;
            // A spin is possible only for the seated player, in the init or common game state,
            // with the reels idle.
            if (!IsMyPlayNow)
                return false;

            if (GameStatusAlt == CommonGameState.enGameState_Init || GameStatusAlt == CommonGameState.enGameState_In_CommonGame)
            {
                if (m_ScrollWhirlScp.GetOverallWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.None)
                {
                    B_Return = true;
                }
            }

            return B_Return;
        }
        internal bool SendHoldReel(int iReel, bool bForce = false)
        {
            bool bCanProcess = false;
            // && binds before ||: a request goes out when one is pending or it is forced, and
            // never from a spectator.
            if (!IsRequestPending && !bForce || !IsMyPlayNow)
            {
                return bCanProcess;
            }


            // Hold requests do not raise the local sequence; the hold reply's sequence is still
            // checked on arrival.
            CS_SUBS_HOLD_REEL _packet = new CS_SUBS_HOLD_REEL();
            _packet.reel = iReel;
            string a_sPacket = JsonUtility.ToJson(_packet);

            int iSubCmd = 19;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, iSubCmd, a_sPacket);
            bCanProcess = true;
            return bCanProcess;
        }
        #region "换图"
        /// <summary>
        /// 横竖屏切换时刷新音乐按钮
        /// </summary>
        /// <param name="eType"></param>
        void _OnTopVerticalSceneChanged(UIWhirlScp.WhirlDirection eType)
        {
            // Only the button set of the current orientation refreshes its music icon; the
            // vertical set is skipped when absent.
            if (eType == UIWhirlScp.WhirlDirection.Horizontal)
            {
                if (m_GameButtonScp != null)
                {
                    m_GameButtonScp.SetMusicButtonIcon(!UiTweenHelpers.IsMusicOff());
                }
            }
            else if(eType == UIWhirlScp.WhirlDirection.Vertical && m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetMusicButtonIcon(!UiTweenHelpers.IsMusicOff());
            }

        }
        #endregion

        /// <summary>
        /// 游戏状态转换
        /// </summary>
        /// <param name="a_eState"></param>
        void CallBack_GameChangeState(CommonGameState a_eState)
        {
            // Both layout roots and their parents are hidden first; only the init and common game
            // states show them again.
            if (m_MainGameRoot != null)
            {
                m_MainGameRoot.SetActive(false);
                m_MainGameRoot.transform.parent.gameObject.SetActive(false);
            }
            if (m_MainGameRootV != null)
            {
                m_MainGameRootV.SetActive(false);
                m_MainGameRootV.transform.parent.gameObject.SetActive(false);
            }

            // The state is stored before the switch, so CanSpinCheck and Update see the new state
            // at once.
            _curGameStatus = a_eState;
            switch (a_eState)
            {
                case CommonGameState.enGameState_Init:
                case CommonGameState.enGameState_In_CommonGame:
                    m_MainGameRoot.SetActive(true);
                    m_MainGameRoot.transform.parent.gameObject.SetActive(true);

                     if (m_MainGameRootV != null)
                     {
                         m_MainGameRootV.SetActive(true);
                         m_MainGameRootV.transform.parent.gameObject.SetActive(true);
                     }
                    // Entering a playable state also shows the bet menus and clears the spin
                    // buttons' limit state.
                    m_GameButtonScp.SetBetMenuVisible(true);
                    if (m_GameButtonScpV != null)
                        m_GameButtonScpV.SetBetMenuVisible(true);
                    m_SpinButton.ClearLimitState();
                    if (m_SpinButtonV != null)
                        m_SpinButtonV.ClearLimitState();
                    break;
                default:
                    /// 其他状态都不用初始化
                    break;
            }
        }

        void CallBack_ChangePlayerStatus(PlayerState2 a_eState, string a_sSceneInfo)
        {
            // The Unity object test also returns early when the player info script has been
            // destroyed.
            if (!m_PlayerInfoScp)
            {
                return;
            }
            _curPlayerStatus = a_eState;
            switch (a_eState)
            {
                case PlayerState2.enPlayerState_Null:
                case PlayerState2.enPlayerState_Init:
                    m_PlayerInfoScp.ConcealPlayerRoots();
                    CallBack_GameChangeState(CommonGameState.enGameState_In_CommonGame);
                    break;

                case PlayerState2.enPlayerState_Sit:
                    m_PlayerInfoScp.SetChipsDisplay(false);
                    CallBack_GameChangeState(CommonGameState.enGameState_In_CommonGame);
                    break;
                // A reconnect into a shown result also restores the remaining auto spins from the
                // scene info.
                case PlayerState2.enPlayerState_Playing_CommonGame_Show:
                    m_PlayerInfoScp.SetChipsDisplay(false);
                    CallBack_GameChangeState(CommonGameState.enGameState_In_CommonGame);
                    _ProcessCommonGame_ShowSceneCommand(a_sSceneInfo);
                    break;
                // Offline only hides the player roots and keeps the current game state.
                case PlayerState2.enPlayerState_OffLine:
                        m_PlayerInfoScp.ConcealPlayerRoots();
                        break;
                default:
                    break;
            }
        }

        internal void SetMyPlayingState(bool bMyPlaing)
        {
            // The flag is stored before the roots are switched, so the views read the new role.
            _bIsMyPlayNow = bMyPlaing;


            if(m_PlayerInfoScp != null)
                m_PlayerInfoScp.SetChipsRootActive(_bIsMyPlayNow);

            if (m_PlayerHaveMainGameBetRoot != null)
                m_PlayerHaveMainGameBetRoot.SetActive(_bIsMyPlayNow);
            if (m_PlayerHaveMainGameBetRootV != null)
                m_PlayerHaveMainGameBetRootV.SetActive(_bIsMyPlayNow);
            if (m_PlayerHaveFreeGameRoot != null)
                m_PlayerHaveFreeGameRoot.SetActive(_bIsMyPlayNow);
            if (m_PlayerHaveFreeGameRootV != null)
                m_PlayerHaveFreeGameRootV.SetActive(_bIsMyPlayNow);

            // The view roots are the inverse of the player roots, so exactly one group shows.
            if (m_ViewRootGo != null)
            {
                m_ViewRootGo.SetActive(!_bIsMyPlayNow);
            }
            if (m_ViewRootGoV != null)
            {
                m_ViewRootGoV.SetActive(!_bIsMyPlayNow);
            }

            if (m_GameButtonScp != null)
            {
                if (bMyPlaing)
                {
                    m_GameButtonScp.UnlockBetControls();
                    if (m_GameButtonScpV != null)
                        m_GameButtonScpV.UnlockBetControls();
                }
                    
                else
                {
                    m_GameButtonScp.DisableBetButtons();
                    if (m_GameButtonScpV != null)
                        m_GameButtonScpV.DisableBetButtons();
                }

                // The bank refresh button is shown only to the seated player.
                m_GameButtonScp.SetBankRefreshVisible(bMyPlaing);
            }
            if (m_GameButtonScpV != null)
                m_GameButtonScpV.SetBankRefreshVisible(bMyPlaing);
        }

        #endregion
        #region "Free按钮"

        private void _StartFreeGameTrigger(bool a_bIsForce)
        {
            if (_freeGameTriggerCor != null)
                StopCoroutine(_freeGameTriggerCor);
            _freeGameTriggerCor = StartCoroutine(_Do_FreeGameTrigger(a_bIsForce));
        }

        IEnumerator _Do_FreeGameTrigger(bool a_bIsForce)
        {
            m_SpinButton.ApplyButtonState(UIGame19SpinButton.ButtonState.CanNotClick);
            m_SpinButtonV.ApplyButtonState(UIGame19SpinButton.ButtonState.CanNotClick);
            yield return new WaitForSeconds(1.5f);
        }
        #endregion
        #region "动画"
        void FrameAni_SoundManager()
        {
            LMMonoSingleton<SoundManager>.GetInstance().Stop(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_COINFLY));
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.Do_StartCoinFall();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.Do_StartCoinFall();
            }
        }

        #endregion

        #region "自动游戏按钮"

        IEnumerator _Do_Wait_ScrollWhirlTime()
        {
            yield return new WaitForSeconds(UiTweenHelpers.BannerFadeDuration);
        }

        internal void DisableSpinButtons()
        {
            // Hides the auto panel on both button sets.
            m_GameButtonScp.ToggleAutoPanel(false);
            if (m_GameButtonScpV != null)
                m_GameButtonScpV.ToggleAutoPanel(false);
        }

        internal void ApplyAutoPausedState()
        {
            // With auto spins left and not paused, a tap pauses them and shows the spin state as
            // stopped; otherwise it only hides the auto panel.
            if (!_bIsAutoPasume && _iAutoTimes != 0)
            {
                OnClickAutoPasume();
                m_GameButtonScp.RefreshSpinState(false, _iAutoTimes, false);
                if (m_GameButtonScpV != null)
                    m_GameButtonScpV.RefreshSpinState(false, _iAutoTimes, false);
            }
            else
            {
                m_GameButtonScp.ToggleAutoPanel(false);
                if (m_GameButtonScpV != null)
                    m_GameButtonScpV.ToggleAutoPanel(false);
            }
        }

        #endregion
        #region "比较老按钮接口"
        /// <summary>
        /// 停止协程及所有表现
        /// </summary>
        void DoClearGameText()
        {
            // Each coroutine is stopped and its handle cleared, then the text tweens, reels and
            // hold animations are reset; used before a rebuild and before each new game start.
            if (_freeGameTriggerCor != null)
                StopCoroutine(_freeGameTriggerCor);
            _freeGameTriggerCor = null;

            if (_freeGameShowLianhuaCor != null)
                StopCoroutine(_freeGameShowLianhuaCor);
            _freeGameShowLianhuaCor = null;

            if (_freeGameWinCor != null)
                StopCoroutine(_freeGameWinCor);
            _freeGameWinCor = null;

            if (m_GameTextScp != null)
                m_GameTextScp.KillTweens();
            if (m_ScrollWhirlScp != null)
                m_ScrollWhirlScp.StopAndResetAll();
            if (m_FrameAniScp != null)
                m_FrameAniScp.Do_StopHoldAni();
            if (m_FrameAniScpV != null)
                m_FrameAniScpV.Do_StopHoldAni();
        }

        internal void ResetRoundAndStatusAlt()
        {
            // Clears every running display and puts the screen back in the common game state.
            DoClearGameText();
            CallBack_GameChangeState(CommonGameState.enGameState_In_CommonGame);
        }

        #endregion
        #region "通用接口1"

        internal void PlaySoundEffect(SuperDragonEvent type, bool loop)
        {

            // Looping sounds go through PlaySync; others play once through PlaySound.
            if (loop)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySync(
                 LMMonoSingleton<LocManager>.GetInstance().GetSoundName(type));
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                 LMMonoSingleton<LocManager>.GetInstance().GetSoundName(type));
            }
        }

        internal void PlaySoundAndStop(SuperDragonEvent type, bool loop)
        {
            // Stops the named sound; the loop flag is not used, which keeps the signature of the
            // reel script's sound events.
            LMMonoSingleton<SoundManager>.GetInstance().Stop(
                LMMonoSingleton<LocManager>.GetInstance().GetSoundName(type));
        }

        internal void PlayBigWinSound(string a_sLevel)
        {
            int iLevel = -1;
            // Only levels 0 to 4 play a sound, all the same big-win sound; text that does not
            // parse plays nothing.
            if (int.TryParse(a_sLevel, out iLevel) && 0 <= iLevel && iLevel <= 4)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                    LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_WINBIG));
            }
        }


        #endregion
        #region "通用接口"
        /// <summary>
        /// 改变自动次数
        /// </summary>
        /// <param name="a_iTimes"></param>
        internal void SendAutoTimes2(int a_iTimes)
        {
            // The server answers with sub-command 15, handled by
            // _Callback_ProcessSetAutoTimesCommand, which applies the count it confirms.
            if (!_bIsMyPlayNow)
                return;
            SuperDragonProto.CS_SUBS_SET_AUTO_TIMES a_packet = new CS_SUBS_SET_AUTO_TIMES();
            a_packet.autoTimes = a_iTimes;
            string a_sPacket = JsonUtility.ToJson(a_packet);
            int iSubCmd = 15;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, iSubCmd, a_sPacket);
            // Raises the local sequence like the other requests that expect a checked or broadcast
            // reply.
            _SetRevertSeq();
        }

        #endregion


        #region "Testing"
        /// <summary>
        /// 显示提示消息
        /// </summary>
        /// <param name="mess"></param>
        internal void ShowTipText(string mess)
        {
            // The tip is shown for one second.
            GameObject aErr = PageManager.OpenPage(PageManager.TipsPagePath(), false);
            if (aErr != null)
            {
                UITipsPage aTipsPage = aErr.GetComponent<UITipsPage>();
                if (aTipsPage != null)
                {
                    aTipsPage.ShowTips(mess, 1.0f);
                }
            }
        }
        #endregion

        
        #region "按钮回调"

        internal void StopFrameAnimationB()
        {
            // Subscribed to the reel script's stop-animation event; stops the hold animation on
            // both layouts.
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.Do_StopHoldAni();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.Do_StopHoldAni();
            }
        }

        internal void PlayFrameAnimationStart()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.Do_StartCoinFall();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.Do_StartCoinFall();
            }
        }

        internal void ShowFrameAnimationIdle()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.Do_StopCoinFall();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.Do_StopCoinFall();
            }
        }

        internal void PlayBigWinAnimation()
        {
            // Subscribed to the reel script's big-win events, starting and stopping the big-win
            // animation on both layouts.
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.Do_StartBigWinAni();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.Do_StartBigWinAni();
            }
        }

        internal void StopBigWinAnimation()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.Do_StopBigWinAni();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.Do_StopBigWinAni();
            }
        }

        #endregion
        #region "子处理函数"
        void _SetRevertSeq()
        {
            // Each sent request expects its reply one sequence ahead: with a local value of 5,
            // sending a start makes it 6.
            LogicSeqValue = LogicSeqValue + 1;
        }

        void _ProcessGameStartCommand(SC_SUBS_GAME_START a_oMess, bool a_bForceChange)
        {
            // The server balance is stored first; the stake is deducted from the display further
            // down.
            m_PlayerInfoScp.SetServerChipsCount(a_oMess.curJetton);
            _lFreeGameTotalWin = 0;
            // The start reply has arrived, so the reply deadline is cleared and Update may
            // schedule automatic spins again.
            _fLocalResendOrRecetStartTime = -1;
            // A replayed start keeps the stored server timestamp; only live starts update it.
            if (!a_bForceChange)
            {
                _lLastServerTimestamp = a_oMess.timestamp;
            }

            // Displays left from the previous round are cleared before the new result is loaded.
            DoClearGameText();

            // The bet is taken from the reply in tenths, so another client's bet change is also
            // picked up.
            _iBetCount = a_oMess.iBet / 10f;
            _iLineCount = 1;
            // The total win is divided by 100 with integer division: 12345 becomes 123 and drops
            // the rest.
            _lCurTotalWin = a_oMess.iTotalWinScore / 100L;
            m_GameTextScp.SetTotalWinValue(0);

            CallBack_GameChangeState(CommonGameState.enGameState_In_CommonGame);
            /// 我压注这游戏我才能看到金额
            m_GameTextScp.SetTotalBet(Convert.ToInt64(_iBetCount * _iLineCount));
            // The stake shown as deducted is bet × lines × room multiplier, the same amount
            // RequestGameStart checked.
            m_PlayerInfoScp.ReduceChipsAndUpdateView(Convert.ToInt64(_iBetCount * _iLineCount * RoomMultiplier));

            // The symbols, pay line and win are handed to the reel script before the spin starts,
            // so it settles on that result.
            int[][] aReel = ChangeReelArrayToMatrix(a_oMess.iLineBolck);
            m_ScrollWhirlScp.SetWinSymbolsRaw(aReel);
            m_ScrollWhirlScp.SetWinResult(a_oMess.winPayLineInfo, _lCurTotalWin, a_oMess.winType);
            m_ScrollWhirlScp.StartWhirlWithBet(a_oMess.timestamp);

            if (m_GameButtonScp != null)
            {
                m_GameButtonScp.LockHoldButtons(null);
            }
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.LockHoldButtons(null);
            }
            // The server's remaining auto count replaces the local one on each start.
            OnClickAutoBtn(a_oMess.autoTimes);
            // The spin state shows auto only when it is on and not paused.
            m_GameButtonScp.RefreshSpinState(_bIsAuto && !_bIsAutoPasume, a_oMess.autoTimes, true);
            if (m_GameButtonScpV != null)
                m_GameButtonScpV.RefreshSpinState(_bIsAuto && !_bIsAutoPasume, a_oMess.autoTimes, true);

            m_GameTextScp.SetUniqueIdText(a_oMess.periode.ToString());
            // The result text is built only when pay line info exists and the win type is above
            // zero; otherwise it is set to an empty string.
            if (a_oMess.winPayLineInfo != null)
            {
                StringBuilder stringBuilder = new StringBuilder();
                if (a_oMess.winType > 0)
                {
                    stringBuilder.AppendFormat("Periode : {0} \n", a_oMess.periode);
                    stringBuilder.Append(Pmd_GetResultAndType(a_oMess.winPayLineInfo, a_oMess.winType) + "\n");
                    stringBuilder.AppendFormat("Bet amount: {0} \n", _iBetCount);
                    // The odds are looked up at win type minus one, so win type 1 reads the first
                    // cached entry.
                    stringBuilder.AppendFormat("Odds : {0} \n", _oddsCache[a_oMess.winType - 1].odds);
                    // The win total is divided by the room multiplier as in OnScrollWin.
                    stringBuilder.AppendFormat("Win total {0} \n", UiTweenHelpers.DoubleToLong(_lCurTotalWin / RoomMultiplier));
                    stringBuilder.Append("......................................\n");
                }
                m_GameTextScp.SetSpecialWinText(stringBuilder.ToString());
            }
        }

        #endregion


        #region "通用全局变量"
        /// <summary>
        /// 当前游戏状态
        /// </summary>
        private CommonGameState _curGameStatus = CommonGameState.enGameState_Init;
        /// <summary>
        /// 玩家在本局游戏中的状态()
        /// </summary>
        private PlayerState2 _curPlayerStatus = PlayerState2.enPlayerState_Init;
        /// <summary>
        /// 线数
        /// </summary>
        private int _iLineCount = 1;

        /// <summary>
        /// 场次判断
        /// </summary>
        private float _roomType = 1f;

        /// <summary>
        /// Backing field of Instance.
        /// </summary>
        private static UIGame19Root _instance = null;

        /// <summary>
        /// Deadline for the start reply in realtimeSinceStartup seconds; -1 means no reply is being
        /// waited for.
        /// </summary>
        private float _fLocalResendOrRecetStartTime = -1;
        #endregion
        #region "gamebutton调用"

        internal void SetSpinButtonStatus(UIGame19SpinButton.ClickState eState)
        {
            // Click states are applied only in the common game state.
            if (_curGameStatus == CommonGameState.enGameState_In_CommonGame)
            {
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetClickState(eState);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetClickState(eState);
                }
                // A long press starts a spin at once; Update then repeats spins while the button
                // stays in the long state.
                if (eState == UIGame19SpinButton.ClickState.LongStatus)
                    RequestGameStart();
            }
        }


        #endregion

        #region "开启自动游戏"

        void OnClickAutoBtn(int a_iAutoTimes)
        {
            // A count of zero or below turns auto off and stores 0, so a negative count never
            // remains.
            if (a_iAutoTimes <= 0)
            {
                _bIsAuto = false;
                _iAutoTimes = 0;
            }
            else
            {
                _bIsAuto = true;
                _iAutoTimes = a_iAutoTimes;
                Debug.Log(PlayerPrefKeys.ColorizeText(4, "change auto bool to true" + _iAutoTimes));
            }
        }
        #endregion
    }
}
