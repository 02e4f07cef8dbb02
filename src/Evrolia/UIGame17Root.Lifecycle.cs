/*
 * Drives one slot-game table screen: it sets up the table, sends player requests, applies server
 * replies and schedules automatic spins. OnEnterGame resets the child views and registers event
 * handlers, then InitRoomFromServer reads the room-enter body, parses its TableInfo JSON and
 * restores bet, line, status and scene state. Server events from global event 9 pass the
 * IsLogicSeqValid filter in OnGlobalEventNotify before they are dispatched. Outgoing requests are
 * JSON-serialized with JsonUtility and sent through PageManager.SendGameCommandAlt under a numeric
 * message id, and most sends call IncrementRound. Update polls timestamps for the next auto spin,
 * the periodic jackpot-pool request and the resend wait. Most view calls go to a main component
 * and a "V" twin, and the twin is null-checked.
 */
using Dragons5Proto;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    internal sealed partial class UIGame17Root : MonoBehaviour
    {
        /// <summary>
        /// Has an effect only during the common game and is ignored in every other state. It pushes
        /// the status to both spin buttons, and LongStatus also starts a game at once, so a held
        /// button spins without waiting for Update.
        /// </summary>
        internal void SetSpinButtonStatus(UIGame17SpinButton.ClickStatus status)
        {
            if (_curGameStatus == GameState.enGameState_In_CommonGame)
            {
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetClickStatus(status);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetClickStatus(status);
                }

                if (status == UIGame17SpinButton.ClickStatus.LongStatus)
                {
                    TryStartGame();
                }
            }
        }

        /// <summary>
        /// The popup is closed and both references are cleared only if the gamble root exists. The
        /// settlement routine starts either way, so this also works as a plain "finish this round"
        /// call when no gamble popup was ever opened.
        /// </summary>
        internal void CloseGambleAndReset()
        {
            if (m_GambleRoot != null)
            {
                PageManager.ClosePopupByKey(PageManager.Game17GamblePagePrefab);
                m_GambleRoot = null;
                m_GambleScp = null;
            }
            StartSettlementRoutine();
        }

        /// <summary>
        /// If auto play is running and not paused (a non-zero _iAutoTimes), this pauses it and
        /// shows the remaining count with the auto view off. Otherwise it only hides the close
        /// button. m_GameButtonScp is not null-checked, so it must be assigned before this is
        /// called.
        /// </summary>
        internal void UpdateGameButtons()
        {
            if (!_bIsAutoPasume && _iAutoTimes != 0)
            {
                PauseAuto();
                m_GameButtonScp.SetAutoTotalView(false, _iAutoTimes, false);
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetAutoTotalView(false, _iAutoTimes, false);
                }
            }
            else
            {
                m_GameButtonScp.SetCloseBtn(false);
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetCloseBtn(false);
                }
            }
        }

        /// <summary>
        /// Sends message id 3 with a freshly constructed request that has no fields set. This is
        /// the same id and payload that SendJackpotPoolRequest sends, and it also counts a round.
        /// </summary>
        internal void SendAutoTimesReset()
        {
            var request = new CS_SUBS_SET_AUTO_TIMES();
            var json = UnityEngine.JsonUtility.ToJson(request);
            int messageId = 3;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, messageId, json);
            IncrementRound();
        }

        /// <summary>
        /// Handler for the scroll view's onPlayRechargedEvent. It forwards the frame range to each
        /// frame animator that is present.
        /// </summary>
        internal void PlayFrameAnimationRange(int startFrame, int endFrame)
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayRechargedAni(startFrame, endFrame);
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayRechargedAni(startFrame, endFrame);
            }
        }

        void Update()
        {
            // -1 means no auto spin is scheduled. A spin fires only after the deadline has passed,
            // while IsSpinning() is false and while no resend/reconnect wait is pending.
            if (_fAutoNextTime != -1f && _fAutoNextTime < Time.realtimeSinceStartup && !IsSpinning() && _fLocalResendOrRecetStartTime == -1f)
            {
                // Auto mode clears the deadline before it starts, so the same deadline cannot fire
                // twice. SetAutoTimes2 gets the current count again before TryStartGame runs.
                if (_curGameStatus == GameState.enGameState_In_CommonGame || _curGameStatus == GameState.enGameState_Init)
                {
                    if (_bIsAuto)
                    {
                        _fAutoNextTime = -1f;
                        SetAutoTimes2(_iAutoTimes);
                        TryStartGame();
                    }
                    else
                    {
                        // Without auto mode, a spin button held in LongStatus works as continuous
                        // play. If neither branch applies, _fAutoNextTime stays set and the check
                        // runs again on the next frame.
                        if (m_SpinButton != null && m_SpinButton.CurrentClickStatus() == UIGame17SpinButton.ClickStatus.LongStatus)
                        {
                            _fAutoNextTime = -1f;
                            TryStartGame();
                        }
                    }
                }
                else
                {
                    // In the small game a pending deadline is used to send the next free spin
                    // while any remain. _iFreeTimes is set by HandleSmallGameStart.
                    if (_curGameStatus == GameState.enGameState_In_SmallGame && _iFreeTimes > 0)
                    {
                        _fAutoNextTime = -1f;
                        SendFreeGameStart();
                    }
                }
            }

            // This timer uses Time.time, which is scaled, while the auto-spin timer uses
            // realtimeSinceStartup. With timeScale at 0, pool polling stops but auto spins can
            // still fire. The request is sent whether or not this client holds the seat.
            if (_fUpdateJackpotPoolTime < Time.time)
            {
                SendJackpotPoolRequest();
                _fUpdateJackpotPoolTime = Time.time + GameTiming.ScrollSpeed;
            }

            // After the resend/reconnect wait expires, any pending auto spin is cancelled in the
            // states that could start one. This block does not reset
            // _fLocalResendOrRecetStartTime, so it runs again every frame until
            // HandleSmallGameStart or InitRoomFromServer sets it back to -1.
            if (_fLocalResendOrRecetStartTime != -1f && _fLocalResendOrRecetStartTime < Time.realtimeSinceStartup)
            {
                if (_curGameStatus == GameState.enGameState_In_CommonGame || _curGameStatus == GameState.enGameState_Init)
                {
                    _fAutoNextTime = -1f;
                }
                else
                {
                    if (_curGameStatus == GameState.enGameState_In_SmallGame && _iFreeTimes > 0)
                    {
                        _fAutoNextTime = -1f;
                    }
                }
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                HandleExitRequest();
            }
        }

        /// <summary>
        /// Observers (_bIsMyPlayNow false) send nothing. Sends message id 12, the same id and
        /// payload as SendSpinAutoCancel.
        /// </summary>
        internal void SendAutoPlayStopRequest()
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            var request = new Dragons5Proto.CS_SUBS_SET_AUTO_TIMES();
            var json = UnityEngine.JsonUtility.ToJson(request);
            int messageId = 12;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, messageId, json);
            IncrementRound();
        }
        /// <summary>
        /// Called from Update on the ScrollSpeed interval. It has no seat check, so observers also
        /// poll the pool.
        /// </summary>
        internal void SendJackpotPoolRequest()
        {
            var request = new CS_SUBS_SET_AUTO_TIMES();
            var json = UnityEngine.JsonUtility.ToJson(request);
            int messageId = 3;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, messageId, json);
            IncrementRound();
        }

        /// <summary>
        /// Closes the rules popup through PageManager and drops the reference, so the next open
        /// creates a new one. It does the same as ReleaseRuleRoot.
        /// </summary>
        internal void CloseRuleRoot()
        {
            if (m_RuleRoot != null)
            {
                PageManager.ClosePopupByKey(PageManager.Game17RulePagePrefab);
                m_RuleRoot = null;
            }
        }

        /// <summary>
        /// Applies a server small-game (free spin) start to the local state and to both views. When
        /// isReplay is true the message is being replayed, and only the stored server timestamp is
        /// left unchanged.
        /// </summary>
        private void HandleSmallGameStart(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START message, bool isReplay)
        {
            // The server's curJetton replaces the local chip count, so earlier local deductions
            // are overwritten.
            m_PlayerInfoScp.SetServerChipsCount(message.curJetton);
            vCloseLineThenShowOtherRoot();

            // A reply from the server ends any pending resend/reconnect wait, which lets Update
            // schedule spins again.
            _fLocalResendOrRecetStartTime = -1f;
            if (!isReplay)
            {
                _lLastServerTimestamp = message.timestamp;
            }
            // Remaining free spins are total minus used. For example, total 10 and used 3 leave 7,
            // and Update keeps calling SendFreeGameStart while this count is above 0.
            _iFreeTimes = message.curTotalFreeTimes - message.curUseFreeTimes;
            _lCurTotalWin = message.iTotalWinScore;
            OnSwitchGameStatus(GameState.enGameState_In_SmallGame);
            UpdateJackpotPool(message.GrandScore, message.MajorScore, message.MinorScore, message.MiniScore, true);
            // Total bet is bet × lines, rounded by Convert.ToInt64, which rounds halves to even.
            // For example, 2.5 × 5 = 12.5 gives 12, and 2.5 × 3 = 7.5 gives 8.
            m_GameTextScp.SetGameTotalBet(System.Convert.ToInt64(_iBetCount * _iLineCount));
            m_GameTextScp.SetLineCount(message.PayLineNum);
            m_GameTextScp.SetFreeGameTimes(message.curUseFreeTimes, message.curTotalFreeTimes);
            _iFreeGameAllowTimes = message.rmaindSelectDragonTimes;
            // A red-envelope count above 1 shows the value with the '+' sign. The same test tells
            // SetServerSymbols whether envelopes are active.
            if (message.RedEnvelopeTimes > 1)
            {
                SetLianhuaValue(message.RedEnvelopeTimes, '+');
            }
            if (m_FreeLianhuaRoot != null)
            {
                m_FreeLianhuaRoot.SetActive(false);
            }
            if (m_FreeLianhuaRootV != null)
            {
                m_FreeLianhuaRootV.SetActive(false);
            }
            // BuildSymbolGrid2 is called once for each view, so each view gets its own result
            // built from the same server block data.
            m_ScrollWhirlScp.SetServerSymbols(BuildSymbolGrid2(message.iLineBolck), message.RedEnvelopeTimes > 1);
            m_ScrollWhirlScp.SetPayLines(message.winPayLineInfo, _lCurTotalWin);
            m_ScrollWhirlScp.SetServerTime(message.timestamp);
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.SetServerSymbols(BuildSymbolGrid2(message.iLineBolck), message.RedEnvelopeTimes > 1);
                m_ScrollWhirlScpV.SetPayLines(message.winPayLineInfo, _lCurTotalWin);
                m_ScrollWhirlScpV.SetServerTime(message.timestamp);
            }

            _bIsFreeGameAdd = message.bAddSmallGame;
            if (message.bHaveJackPot == 0)
            {
                Debug.Log("do nothing at jackpot ");
            }

            _lFreeGameTotalWin = message.iTotalWinScore;
            _bOpenGamble = message.bOpenGamble;

            // When winPayLineInfo is null, the previous special text stays on screen. An empty
            // array replaces it with an empty string.
            if (message.winPayLineInfo != null)
            {
                string detail = string.Empty;
                for (int i = 0; i < message.winPayLineInfo.Length; i++)
                {
                    detail += "Periode : - \n";
                    string current = detail;
                    detail = current + "Line : " + message.winPayLineInfo[i].iLineNum + "\n";
                    detail += "combination : " + message.winPayLineInfo[i].WinSymbol + "\n";
                    detail += "Bet amount : " + BetAmount() + "\n";
                    // Odds are winScore × SelectMultiplier, and the win total multiplies that by
                    // BetAmount(). For example, winScore 5, multiplier 2 and bet 10 give odds 10
                    // and a total of 100.
                    detail += "Odds : " + message.winPayLineInfo[i].winScore * message.winPayLineInfo[i].SelectMultiplier + "\n";
                    detail += "Win total : " + (message.winPayLineInfo[i].winScore * message.winPayLineInfo[i].SelectMultiplier * BetAmount()).ToString() + "\n";
                    detail += "......................................\n";
                }
                m_GameTextScp.SetSpecialText(detail);
            }
        }
        /// <summary>
        /// Hides the close button on both button panels and changes nothing else.
        /// </summary>
        internal void HideGameButtons()
        {
            m_GameButtonScp.SetCloseBtn(false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetCloseBtn(false);
            }
        }
        /// <summary>
        /// Removes every handler that OnEnterGame added. Each removal builds a new delegate, which
        /// still matches because delegate equality compares the target and the method.
        /// </summary>
        private void OnDestroy()
        {
            if (m_WhrilScp != null)
            {
                m_WhrilScp.RemoveDirectionListener(new UIWhirlScp.WhirlCallback(OnWhirlFinished));
            }
            // Listener removal is skipped when the lookup returns no instance, so teardown creates
            // nothing new.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, new GlobalEventHandler(OnGlobalEventNotify));
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(14, new GlobalEventHandler(_OnGameClientBackFromBackground));
            }

            _gTuichuBox = null;
            // Clears the static reference that Awake set.
            _instance = null;
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent -= new UIGame17ScrollWhirlScp.ScrollStatusChangeHandler(OnScrollStatusChanged2);
                m_ScrollWhirlScp.onScrollWinEvent -= new UIGame17ScrollWhirlScp.ScrollWinHandler(OnScrollWin);
                m_ScrollWhirlScp.onRedBagFlyEvent -= new UIGame17ScrollWhirlScp.RedBagFlyHandler(StopFrameAnimations);
                m_ScrollWhirlScp.onPlayRechargedEvent -= new UIGame17ScrollWhirlScp.PlayRechargedHandler(PlayFrameAnimationRange);
                m_ScrollWhirlScp.onPlayScrollAniEvent -= new UIGame17ScrollWhirlScp.ScrollAniHandler(PlayFrameAnimation2);
                m_ScrollWhirlScp.onPlaySound -= new UIGame17ScrollWhirlScp.ScrollSoundHandler(PlaySound);
                m_ScrollWhirlScp.onPlayLianhuaEvent -= new Action<bool>(ShowLianhuaEffect);
                m_ScrollWhirlScp.onSetLianhuaValueEvent -= new Action<int, char>(SetLianhuaValue);
                m_ScrollWhirlScp.onStopFrameAniEvent -= new Action(StopFrameAnimation);
            }

            // The vertical scroll view only had onPlayScrollAniEvent bound, and it was bound to
            // PlayFrameAnimation rather than PlayFrameAnimation2.
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.onPlayScrollAniEvent -= new UIGame17ScrollWhirlScp.ScrollAniHandler(PlayFrameAnimation);
            }

            _sKnickReason = null;
        }
        /// <summary>
        /// Sets when Update may fire the next spin. The small game, or an auto run that is not
        /// paused, schedules one, a paused auto run cancels it with -1, and a held LongStatus
        /// button always schedules one. With immediately set the spin is due now, otherwise after
        /// GameTiming.BounceDuration. This method only stores the deadline, and Update does the
        /// firing.
        /// </summary>
        private void UpdateAutoNextTime(bool immediately)
        {
            bool sp_IsInNoNeedAutoSpinStatus = false;
            if (_curGameStatus == GameState.enGameState_In_SmallGame)
            {
                sp_IsInNoNeedAutoSpinStatus = true;
            }
            else if (_bIsAutoPasume)
            {
                sp_IsInNoNeedAutoSpinStatus = false;
            }
            else
            {
                sp_IsInNoNeedAutoSpinStatus = true;
            }

            if (null != m_SpinButton && m_SpinButton.CurrentClickStatus() == UIGame17SpinButton.ClickStatus.LongStatus)
            {
                sp_IsInNoNeedAutoSpinStatus = true;
            }

            if (sp_IsInNoNeedAutoSpinStatus)
            {
                if (immediately)
                {
                    _fAutoNextTime = Time.realtimeSinceStartup;
                }
                else
                {
                    _fAutoNextTime = Time.realtimeSinceStartup + GameTiming.BounceDuration;
                }
            }
            else
            {
                _fAutoNextTime = -1f;
            }
        }

        /// <summary>
        /// x stays 0. z is the ceiling of distance / ratio, and y is the negated ceiling of length
        /// / ratio × (1 − ratio). For example, distance 10, length 8 and ratio 0.25 give z = 40 and
        /// y = −ceil(32 × 0.75) = −24.
        /// </summary>
        private Vector3 CalculateScrollOffset(float distance, float length, float ratio)
        {
            Vector3 result = Vector3.zero;
            result.z = Mathf.CeilToInt(distance / ratio);
            result.y = -Mathf.CeilToInt(length / ratio * (1 - ratio));
            return result;
        }

        /// <summary>
        /// Handler for onStopFrameAniEvent. It stops the rhombus animation on each frame animator
        /// that is present.
        /// </summary>
        internal void StopFrameAnimation()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopRhomusAnim();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopRhomusAnim();
            }
        }

        /// <summary>
        /// Rebuilds the whole table from the lobby's stored room-enter body. If there is no body,
        /// the method returns and the UI is left as it is.
        /// </summary>
        private void InitRoomFromServer()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body sC_CMD_ROOM_ENTER_body2 = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (sC_CMD_ROOM_ENTER_body2 == null)
            {
                return;
            }
            vCloseLineThenShowOtherRoot();

            ClientProto.FixRoomInfo sp_FixRoomInfo = sC_CMD_ROOM_ENTER_body2.roomInfo;
            if (sp_FixRoomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }

            string sp_FixRoomPrivate = sp_FixRoomInfo.fixRoomPrivate;
            if (sp_FixRoomPrivate == null)
            {
                Debug.LogError("fixRoomPrivate is null!!");
            }

            // The table's private state comes as a JSON string inside the room info and is parsed
            // into TableInfo.
            Dragons5Proto.TableInfo priTableInfo = UnityEngine.JsonUtility.FromJson<TableInfo>(sp_FixRoomPrivate);
            // The client is assumed to hold the seat until the member check below shows otherwise.
            _bIsMyPlayNow = true;

            SetLogicSeq(priTableInfo.logicSeq);

            // A room type of 0 is treated as 1, which keeps RoomType from being 0 when it is
            // used as a divisor in HandleGambleStart.
            _roomType = priTableInfo.roomType == 0 ? 1 : priTableInfo.roomType;
            _iLineCount = priTableInfo.lineCnt;
            // Bet is stored in tenths. For example, betCnt 25 becomes 2.5 per line.
            _iBetCount = priTableInfo.betCnt / 10f;

            SetIsScrolling(false);
            _bIsFreeGameWill = false;
            _bIsJackpotWIll = false;
            // Clears scroll, free-game, jackpot, pause and resend flags left from an earlier
            // session before the server state is applied.
            _bIsAutoPasume = false;
            _lFreeGameTotalWin = 0;
            _fLocalResendOrRecetStartTime = -1f;
            _iBetAray = priTableInfo.betArry;
            _bOpenGamble = priTableInfo.bOpenGamble;
            _lLastServerTimestamp = priTableInfo.curTimestamp;

            // The first member is the seated player. If that member's id differs from the
            // logged-in account, this client only watches, and each Send method guarded by
            // _bIsMyPlayNow returns without sending.
            if (sC_CMD_ROOM_ENTER_body2.memberlist.Length > 0)
            {
                m_PlayerInfoScp.SetupPlayer(sC_CMD_ROOM_ENTER_body2.memberlist[0].icon, sC_CMD_ROOM_ENTER_body2.memberlist[0].jetton, sC_CMD_ROOM_ENTER_body2.memberlist[0].name);
                if (sC_CMD_ROOM_ENTER_body2.memberlist[0].id.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().id) != 0)
                {
                    _bIsMyPlayNow = false;
                }
            }
            RefreshSeatView(_bIsMyPlayNow);
            UpdateJackpotPool(priTableInfo.GrandScore, priTableInfo.MajorScore, priTableInfo.MinorScore, priTableInfo.MiniScore, false);
            m_GameTextScp.SetGameUniqueId(priTableInfo.gameUniqueId.ToString());
            m_GameTextScp.SetJackpotUniqueId(priTableInfo.gameUniqueId.ToString());
            m_GameTextScp.SetGameRoomId(sp_FixRoomInfo.roomId);
            // The same rounded bet × lines total is used for the game and jackpot displays. Both
            // win displays start at 0.
            long sp_OnBotBet = System.Convert.ToInt64(_iBetCount * _iLineCount);
            m_GameTextScp.SetGameTotalBet(sp_OnBotBet);
            m_GameTextScp.SetJackpotTotalBet(sp_OnBotBet);
            m_GameTextScp.SetGameTotalWin(0L);
            m_GameTextScp.SetJackpotTotalWin(0L);
            // The server's game status is applied before buttons and scene restore, so the OnSwitchPlayerStatus/_vCheckDelayMessage
            // restore below sees the right state.
            OnSwitchGameStatus((GameState)priTableInfo.gameStatus);
            // Auto panel closed, close button shown and auto count 0, with the bet menu rebuilt
            // from the table's betArry.
            m_GameButtonScp.SetAutoPanelActive(false);
            m_GameButtonScp.SetCloseBtn(true);
            m_GameButtonScp.SetAutoTotalView(false, 0, false);
            m_GameButtonScp.HideBetRoot();
            m_GameButtonScp.BuildBetMenu(priTableInfo.betArry);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoPanelActive(false);
                m_GameButtonScpV.SetCloseBtn(true);
                m_GameButtonScpV.SetAutoTotalView(false, 0, false);
                m_GameButtonScpV.HideBetRoot();
                m_GameButtonScpV.BuildBetMenu(priTableInfo.betArry);
            }
            // Auto play always starts off after entering a room.
            SetAutoTimes2(0);
            m_GameTextScp.SetLineCount(priTableInfo.lineCnt);
            m_GameTextScp.SetGameOneBet(_iBetCount, _iLineCount);
            if (m_JackpotScp != null)
            {
                m_JackpotScp.ResetDragonBoard();
            }
            if (m_JackpotScpV != null)
            {
                m_JackpotScpV.ResetDragonBoard();
            }

            OnSwitchPlayerStatus((PlayerState)priTableInfo.playerState, priTableInfo.sceneInfo);
            // The server's last sub-message runs after the player state is restored, so it lands
            // on the restored scene.
            _vCheckDelayMessage(priTableInfo.lastSubMessage);

            var tipsObj = PageManager.OpenPage(PageManager.TipsPagePath(), false);
            if (tipsObj != null)
            {
                var tipsPage = tipsObj.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    // The localized room tip is formatted with the fixed value 1 and the current
                    // RoomType.
                    var tipsText = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_OPEN_ROOM_TIPS), 1, RoomType);
                    tipsPage.ShowTips(tipsText, 2);
                }
            }
        }
        /// <summary>
        /// Sends message id 14 only when this client holds the seat. Unlike most sends, it does not
        /// call IncrementRound.
        /// </summary>
        internal void SendGambleSelect()
        {
            if (_bIsMyPlayNow)
            {
                var request = new CS_SUBS_GAMBLE_SELECT();
                var json = UnityEngine.JsonUtility.ToJson(request);
                int messageId = 14;
                PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, messageId, json);
            }
        }
        /// <summary>
        /// Sends the jackpot turnover request under id 4, only when this client holds the seat, and
        /// counts a round.
        /// </summary>
        internal void SendJackpotTurnover()
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            var request = new Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON();
            var json = UnityEngine.JsonUtility.ToJson(request);
            int messageId = 4;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, messageId, json);
            IncrementRound();
        }
        /// <summary>
        /// Sends message id 12 only when this client holds the seat, then counts a round.
        /// </summary>
        internal void SendSpinAutoCancel()
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            var request = new CS_SUBS_SET_AUTO_TIMES();
            var json = UnityEngine.JsonUtility.ToJson(request);
            int messageId = 12;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, messageId, json);
            IncrementRound();
        }

        /// <summary>
        /// Chooses the sign image from the character: '+' gives the plus sprite and 'x' or 'X'
        /// gives the multiply sprite. Any other character, or an unassigned sprite, hides both sign
        /// images. The value is written to the text view in every case.
        /// </summary>
        internal void SetLianhuaValue(int value, char sign)
        {
            var sprite = default(Sprite);
            if (sign == '+')
            {
                sprite = m_PlusSpt;
            }
            else
            {
                if (sign == 'x' || sign == 'X')
                {
                    sprite = m_MultSpt;
                }
            }

            if (sprite != null)
            {
                if (m_LianhuaChar != null)
                {
                    m_LianhuaChar.gameObject.SetActive(true);
                    m_LianhuaChar.sprite = sprite;
                }
                if (m_LianhuaCharV != null)
                {
                    m_LianhuaCharV.gameObject.SetActive(true);
                    m_LianhuaCharV.sprite = sprite;
                }
            }
            else
            {
                if (m_LianhuaChar != null)
                {
                    m_LianhuaChar.gameObject.SetActive(false);
                }
                if (m_LianhuaCharV != null)
                {
                    m_LianhuaCharV.gameObject.SetActive(false);
                }
            }
            m_GameTextScp.SetFreeGameEnvelopeTimes(value);
        }
        /// <summary>
        /// Sends message id 18 whether or not this client holds the seat, and does not count a
        /// round.
        /// </summary>
        internal void SendRefreshBalance()
        {
            Dragons5Proto.SC_SUBS_REFRESH_BALANCE request = new Dragons5Proto.SC_SUBS_REFRESH_BALANCE();
            string wjsonData = UnityEngine.JsonUtility.ToJson(request);
            int blMessageID = 18;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, blMessageID, wjsonData);
        }

        /// <summary>
        /// Runs the entry sequence. Child views are reset, spin buttons are bound to this root,
        /// scroll events and the global events are registered, the rules popup is closed, and then
        /// the room state is loaded. The handlers are registered before InitRoomFromServer restores
        /// the state.
        /// </summary>
        internal void OnEnterGame()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_BG_DRAGON), true);
            _bKnickFromServerForGetoutAfterScroll = false;
            m_GameButtonScp.ResetInit();
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.ResetInit();
            }
            // m_ScrollWhirlScp and m_JackpotScp are used here without a null check, so both must
            // be assigned.
            m_ScrollWhirlScp.ToInit();
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.ToInit();
            }
            m_JackpotScp.ResetInit();
            if (m_JackpotScpV != null)
            {
                m_JackpotScpV.ResetInit();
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
                m_ScrollWhirlScp.onScrollStatusChangeEvent += new UIGame17ScrollWhirlScp.ScrollStatusChangeHandler(OnScrollStatusChanged2);
                m_ScrollWhirlScp.onScrollWinEvent += new UIGame17ScrollWhirlScp.ScrollWinHandler(OnScrollWin);
                m_ScrollWhirlScp.onRedBagFlyEvent += new UIGame17ScrollWhirlScp.RedBagFlyHandler(StopFrameAnimations);
                m_ScrollWhirlScp.onPlayRechargedEvent += new UIGame17ScrollWhirlScp.PlayRechargedHandler(PlayFrameAnimationRange);
                m_ScrollWhirlScp.onPlayScrollAniEvent += new UIGame17ScrollWhirlScp.ScrollAniHandler(PlayFrameAnimation2);
                m_ScrollWhirlScp.onPlaySound += new UIGame17ScrollWhirlScp.ScrollSoundHandler(PlaySound);
                m_ScrollWhirlScp.onPlayLianhuaEvent += new Action<bool>(ShowLianhuaEffect);
                m_ScrollWhirlScp.onSetLianhuaValueEvent += new Action<int, char>(SetLianhuaValue);
                m_ScrollWhirlScp.onStopFrameAniEvent += new Action(StopFrameAnimation);
            }

            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.onPlayScrollAniEvent += new UIGame17ScrollWhirlScp.ScrollAniHandler(PlayFrameAnimation);
            }

            SetSceneId("17");

            // Pending marquee messages from the lobby are dropped when the game is entered.
            LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Clear();
            // Event 9 delivers server game events to OnGlobalEventNotify, and event 14 is handled
            // by _OnGameClientBackFromBackground. OnDestroy removes both.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, new GlobalEventHandler(OnGlobalEventNotify));
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, new GlobalEventHandler(_OnGameClientBackFromBackground));
            ReleaseRuleRoot();
            InitRoomFromServer();
            // Clears any win-detail text that HandleSmallGameStart left from an earlier session.
            m_GameTextScp.SetSpecialText("");

            if (m_WhrilScp != null)
            {
                m_WhrilScp.AddDirectionListener(new UIWhirlScp.WhirlCallback(OnWhirlFinished));
            }
        }

        /// <summary>
        /// Stores the id in pendingMessage, and GetSceneId reads it back.
        /// </summary>
        private void SetSceneId(string sceneId)
        {
            pendingMessage = sceneId;
        }

        /// <summary>
        /// Marks the function page, shows the network tips page and sends the back-to-lobby command
        /// (cmd 32) as raw JSON through SocketManager rather than through the game-command path.
        /// </summary>
        internal void ExitToLobby()
        {
            LMMonoSingleton<GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_FiveDragon);
            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
            ClientProto.CS_CMD_ROOM_BACKLOBBY request = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            request.cmd = 32;
            var json = UnityEngine.JsonUtility.ToJson(request);
            SocketManager.SendRaw(json, false);
        }
        /// <summary>
        /// Publishes this instance in _instance, which OnDestroy clears.
        /// </summary>
        void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// Starts the gamble round. The stake is deducted from the local chip view, the status
        /// switches to gamble, auto play is paused and the tier values are set on the gamble page.
        /// </summary>
        private void HandleGambleStart(Dragons5Proto.SC_SUBS_GAMBLE_SELECT_START message)
        {
            vCloseLineThenShowOtherRoot();
            m_PlayerInfoScp.ReduceChips(message.GambleAmount);

            OnSwitchGameStatus(GameState.enGameState_In_GAMBLE);
            PauseAuto();

            if (m_GambleScp != null)
            {
                // The three gamble tiers are base, 2× base and 4× base, where base is TruncateToLongExt of
                // amount / RoomType. For example, amount 1000 in room type 2 passes 500 to TruncateToLongExt.
                var baseAmount = GameTiming.TruncateToLongExt(message.GambleAmount / RoomType);
                m_GambleScp.SetMaxWinValue(baseAmount);
                m_GambleScp.SetMaxWinValueDoble(baseAmount * 2);
                m_GambleScp.SetMaxWinValueQuadruple(baseAmount * 4);
                m_GambleScp.vGambleHistoryCard(message.cardHistory);
            }

            // SendGambleSelectCard reads the stored stake and refuses to send when it is 0 or
            // less.
            _lGambleAmount = message.GambleAmount;
        }
        /// <summary>
        /// Only starts the settlement routine. It does not close the gamble popup the way
        /// CloseGambleAndReset does.
        /// </summary>
        private void ResetGambleState()
        {
            StartSettlementRoutine();
        }

        /// <summary>
        /// An existing root is shown again and returns true without another SetBonusGame call, so
        /// the allowed count is passed only when the page is opened. If the page has no
        /// UIGame17ChoiceDragonPage, this returns false but keeps the root, so the next call
        /// reactivates it and returns true.
        /// </summary>
        internal bool ShowSelectDragonPage()
        {
            if (m_SelectDragonRoot != null)
            {
                m_SelectDragonRoot.SetActive(true);
                return true;
            }
            m_SelectDragonRoot = PageManager.OpenPage(PageManager.Game17ChoiceDragonPagePrefab, PlayerPrefKeys.SlotMachineName);
            if (m_SelectDragonRoot != null)
            {
                m_SelectDragonPage = m_SelectDragonRoot.GetComponent<UIGame17ChoiceDragonPage>();
                if (m_SelectDragonPage != null)
                {
                    m_SelectDragonPage.SetBonusGame(_iFreeGameAllowTimes);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Runs the same deadline, jackpot-poll, resend and Escape checks as Update.
        /// </summary>
        private void PollGameState()
        {
            if (_fAutoNextTime != -1f && _fAutoNextTime < Time.realtimeSinceStartup && !IsSpinning() && _fLocalResendOrRecetStartTime == -1f)
            {
                if (_curGameStatus == GameState.enGameState_In_CommonGame || _curGameStatus == GameState.enGameState_Init)
                {
                    if (_bIsAuto)
                    {
                        _fAutoNextTime = -1f;
                        SetAutoTimes2(_iAutoTimes);
                        TryStartGame();
                    }
                    else
                    {
                        if (m_SpinButton != null && m_SpinButton.CurrentClickStatus() == UIGame17SpinButton.ClickStatus.LongStatus)
                        {
                            _fAutoNextTime = -1f;
                            TryStartGame();
                        }
                    }
                }
                else
                {
                    if (_curGameStatus == GameState.enGameState_In_SmallGame && _iFreeTimes > 0)
                    {
                        _fAutoNextTime = -1f;
                        SendFreeGameStart();
                    }
                }
            }

            if (_fUpdateJackpotPoolTime < Time.time)
            {
                SendJackpotPoolRequest();
                _fUpdateJackpotPoolTime = Time.time + GameTiming.ScrollSpeed;
            }

            if (_fLocalResendOrRecetStartTime != -1f && _fLocalResendOrRecetStartTime < Time.realtimeSinceStartup)
            {
                if (_curGameStatus == GameState.enGameState_In_CommonGame || _curGameStatus == GameState.enGameState_Init)
                {
                    _fAutoNextTime = -1f;
                }
                else
                {
                    if (_curGameStatus == GameState.enGameState_In_SmallGame && _iFreeTimes > 0)
                    {
                        _fAutoNextTime = -1f;
                    }
                }
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                HandleExitRequest();
            }
        }

        /// <summary>
        /// Handler for the vertical scroll view's onPlayScrollAniEvent. It passes the frame to
        /// vCheckDealyJp_Callback on each frame animator that is present.
        /// </summary>
        internal void PlayFrameAnimation(int frame)
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.vCheckDealyJp_Callback(frame);
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.vCheckDealyJp_Callback(frame);
            }
        }

        /// <summary>
        /// Maps the scroll phase to the spinning flag and the button face. PreScroll clears the
        /// flag and shows the default face. Scrolling and Settlement set the flag and show their
        /// stop faces. Any other state changes nothing.
        /// </summary>
        private void OnScrollStatusChanged2(UIGame17ScrollWhirlScp.ScrollState state)
        {
            if (state == UIGame17ScrollWhirlScp.ScrollState.PreScroll)
            {

                SetIsScrolling(false);
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetButtonStatus(UIGame17SpinButton.ButtonStatus.Defalut);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetButtonStatus(UIGame17SpinButton.ButtonStatus.Defalut);
                }
            }
            else
            {
                if (state == UIGame17ScrollWhirlScp.ScrollState.Scrolling)
                {

                    SetIsScrolling(true);
                    if (m_SpinButton != null)
                    {
                        m_SpinButton.SetButtonStatus(UIGame17SpinButton.ButtonStatus.StopScroll);
                    }
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.SetButtonStatus(UIGame17SpinButton.ButtonStatus.StopScroll);
                    }

                }
                else
                {
                    if (state == UIGame17ScrollWhirlScp.ScrollState.Settlement)
                    {

                        SetIsScrolling(true);
                        if (m_SpinButton != null)
                        {
                            m_SpinButton.SetButtonStatus(UIGame17SpinButton.ButtonStatus.StopSettlement);

                        }
                        if (m_SpinButtonV != null)
                        {
                            m_SpinButtonV.SetButtonStatus(UIGame17SpinButton.ButtonStatus.StopSettlement);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called from OnEnterGame so no rules popup from earlier stays open. It does the same as
        /// CloseRuleRoot.
        /// </summary>
        internal void ReleaseRuleRoot()
        {
            if (m_RuleRoot != null)
            {
                PageManager.ClosePopupByKey(PageManager.Game17RulePagePrefab);
                m_RuleRoot = null;
            }
        }

        internal GameState CurrentGameStatus()
        {
            return _curGameStatus;
        }

        /// <summary>
        /// data must not be null, because GetType is called on it. The exact type test also rejects
        /// subclasses of Dragons5Event.
        /// </summary>
        private void OnGlobalEventNotify(int eventId, object data)
        {

            if (data.GetType() != typeof(Dragons5Event))
            {
                return;
            }
            var evt = (Dragons5Event)data;

            // Events that IsLogicSeqValid() claims are consumed there and are not dispatched.
            if (IsLogicSeqValid(evt))
            {
                return;
            }
            DispatchServerEvent(evt, false);
        }

        private void SetLogicSeq(int logicSeq)
        {
            // Stores the logic sequence from TableInfo, and GetLogicSeq reads it back.
            _logicSeq = logicSeq;
        }

        internal void SetIsScrolling(bool isScrolling)
        {
            // Called by the scroll handlers and InitRoomFromServer. It is the only write to
            // _isSpinning shown here.
            _isSpinning = isScrolling;
        }

        internal bool IsMyPlayNow()
        {
            return _bIsMyPlayNow;
        }

        /// <summary>
        /// Filters events in the same way as OnGlobalEventNotify: only exact Dragons5Event
        /// instances that IsLogicSeqValid does not consume are dispatched.
        /// </summary>
        private void OnFreeGameEventNotify(int eventId, object data)
        {
            if (data.GetType() != typeof(Dragons5Event))
            {
                return;
            }
            var evt = (Dragons5Event)data;

            if (IsLogicSeqValid(evt))
            {
                return;
            }
            DispatchServerEvent(evt, false);
        }


        /// <summary>
        /// Routes a server event by Id to its handler. Ids with no case (such as 7, 9 and 11) are
        /// ignored without a log. isReplay reaches only the game-start and small-game-start
        /// handlers.
        /// </summary>
        private void DispatchServerMessage(Dragons5Event evt, bool isReplay)
        {
            switch (evt.Id)
            {
                case 1:
                    {
                        ApplyGameStart(evt.scStart, isReplay);
                        break;
                    }
                case 2:
                    {
                        HandleSmallGameStart(evt.scSmallStart, isReplay);
                        break;
                    }
                case 3:
                    {
                        OnReceiveUpdateJackpotPool(evt.message3);
                        break;
                    }
                case 4:
                    {
                        OnJackpotStart(evt.jackpotStart);
                        break;
                    }
                case 5:
                    {
                        ApplyJackpotTurnOver(evt.message5);
                        break;
                    }
                case 6:
                    {
                        ApplySmallGameSelect(evt.scSmallDragon);
                        break;
                    }
                case 8:
                    {
                        OnPlayerLeave(evt.leaveInfo);
                        break;
                    }
                case 10:
                    {
                        OnBetChanged(evt.BroadChangeBet);
                        break;
                    }
                case 12:
                    {
                        HandleGambleStart(evt.message12);
                        break;
                    }
                case 13:
                    {
                        OnReceiveGambleResult(evt.GambleSelect);
                        break;
                    }
                case 14:
                    {
                        RepeatGambleWin();
                        break;
                    }
                case 15:
                    {
                        OnSetAutoTimes(evt.setAutoTimes);
                        break;
                    }
                case 18:
                    {
                        ApplyBalanceRefresh(evt.refreshBalance);
                        break;
                    }
                case 19:
                    {
                        ContinueAfterSpin();
                        break;
                    }
            }
        }

        /// <summary>
        /// Observers return before any check. A stake of 0 or less shows the coin-shortage tip
        /// instead of sending. The suit goes to the server as its enum's integer value under
        /// message id 13.
        /// </summary>
        internal void SendGambleSelectCard(GambleCardSuit suit)
        {
            var request = default(Dragons5Proto.CS_SUBS_GAMBLE_SELECT);
            string json;
            int messageId;
            if (!_bIsMyPlayNow)
            {
                return;
            }
            if (_lGambleAmount <= 0)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_TIPS_COIN_SHORTAGE));
                return;
            }
            request = new Dragons5Proto.CS_SUBS_GAMBLE_SELECT();
            request.selectNextCardSuit = (int)suit;
            json = UnityEngine.JsonUtility.ToJson(request);
            messageId = 13;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, messageId, json);
            IncrementRound();
        }

        private void OnReserved()
        {
        }

        internal bool IsGambleOpen2()
        {
            return _bOpenGamble;
        }

        internal int GetLogicSeq()
        {
            return _logicSeq;
        }

        internal string GetSceneId()
        {
            return pendingMessage;
        }

        /// <summary>
        /// Any count of 0 or less turns auto off and stores 0, so a negative count works like 0. A
        /// positive count turns auto on with that many spins.
        /// </summary>
        private void SetAutoTimes(int times)
        {
            if (times <= 0)
            {
                _bIsAuto = false;
                _iAutoTimes = 0;
            }
            else
            {
                _bIsAuto = true;
                _iAutoTimes = times;
                Debug.Log(PlayerPrefKeys.ColorizeText(4, "change auto bool to true" + _iAutoTimes));
            }
        }

        /// <summary>
        /// Sends the chosen wild's name under id 6, only when this client holds the seat, and
        /// counts a round.
        /// </summary>
        internal void SendSmallGameDragonSelect(string wildName)
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            var request = new Dragons5Proto.CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON();
            request.SelectWildName = wildName;
            var json = UnityEngine.JsonUtility.ToJson(request);
            int messageId = 6;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, messageId, json);
            IncrementRound();
        }

        private void OnSceneCleanup()
        {

        }

        internal PlayerState CurrentPlayerStatus()
        {
            return _curPlayerStatus;
        }
    }

}
