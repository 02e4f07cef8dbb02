/*
 * Handles the game's state changes and its traffic with the server. Incoming server messages
 * arrive at the OnReceive handlers. Stored messages are replayed through _vCheckDelayMessage into
 * DispatchServerEvent. Player states go through OnSwitchPlayerStatus, which calls
 * OnSwitchGameStatus; that method hides every UI root and then shows only the roots and background
 * music for the new state. Outgoing commands are gated on _bIsMyPlayNow, serialized with
 * JsonUtility, sent with GameId and a per-command type code, and each is followed by
 * IncrementRound. Coroutine starters stop the previous handle first, so at most one of each
 * routine runs. The V-suffixed mirror objects are optional and null-checked wherever they are
 * used.
 */
using Dragons5Proto;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    // main game class 
    internal sealed partial class UIGame17Root : MonoBehaviour
    {
        /// <summary>
        /// Static handle assigned by RegisterInstance; because it is static, the most recently
        /// registered instance replaces any earlier one.
        /// </summary>
        private static UIGame17Root _instance = null;

        /// <summary>
        /// Hides everything first and then re-enables only what the new state needs, so callers
        /// never have to undo the previous state themselves. The select-dragon and gamble pages are
        /// closed only when leaving those states, which lets a repeated switch into the same state
        /// keep them open. The non-V roots and m_GameButtonScp are used without null checks, so
        /// they must be assigned before any switch.
        /// </summary>
        private void OnSwitchGameStatus(GameState enNewStatus)
        {
            // Closing these pages only when the new state differs means re-entering the same state
            // does not tear them down and rebuild them.
            if (enNewStatus != GameState.enGameState_In_Select_Dragons)
                CloseSelectDragon();

            if (enNewStatus != GameState.enGameState_In_GAMBLE)
                CloseGamble();

            // The lianhua roots stay untouched while in the small game, so an effect started by
            // ShowFreeGameLianhua survives a repeated switch into that state.
            if (enNewStatus != GameState.enGameState_In_SmallGame)
            {
                // close sholian effect anyway
                if (m_FreeLianhuaRoot != null)
                    m_FreeLianhuaRoot.SetActive(false);

                if (m_FreeLianhuaRootV != null)
                    m_FreeLianhuaRootV.SetActive(false);
            }

            // close all roots
            m_GameButtonScp.SetCheck(false);
            if (m_GameButtonScpV != null) 
                m_GameButtonScpV.SetCheck(false);

            // The parent object is deactivated along with the root, and the matching cases
            // re-activate both; activating only the child would leave it hidden under an inactive
            // parent.
            m_MainGameRoot.SetActive(false);
            m_MainGameRoot.transform.parent.gameObject.SetActive(false);
            if (m_MainGameRootV != null)
            {
                m_MainGameRootV.SetActive(false);
                m_MainGameRootV.transform.parent.gameObject.SetActive(false);
            }

            m_CoinAndIngost3DRoot.SetActive(false);
            if (m_CoinAndIngost3DRootV != null) 
                m_CoinAndIngost3DRootV.SetActive(false);

            m_JackpotRoot.SetActive(false);
            if (m_JackpotRootV != null) 
                m_JackpotRootV.SetActive(false);

            m_FreeGameRoot.SetActive(false);
            if (m_FreeGameRootV != null) 
                m_FreeGameRootV.SetActive(false);

            m_BigBagRoot.SetActive(false);
            if (m_BigBagRootV != null) 
                m_BigBagRootV.SetActive(false);

            m_FreeWinRoot.SetActive(false);
            if(m_FreeWinRootV != null)
                m_FreeWinRootV.SetActive(false);

            // The status is recorded before the switch runs, so code called from inside a case
            // (for example ShowSelectDragonPage or ShowGamble) already sees the new value. The
            // default case leaves every root hidden.
            _curGameStatus = enNewStatus;
            switch (enNewStatus)
            {
                // Init and common game share one setup. It restores the main reels and buttons,
                // clears the spin button's blocked state and shows the coin root.
                case GameState.enGameState_Init:
                case GameState.enGameState_In_CommonGame:
                    LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_BG_DRAGON));
                    m_MainGameRoot.SetActive(true);
                    m_MainGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_MainGameRootV != null)
                    {
                        m_MainGameRootV.SetActive(true);
                        m_MainGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                    m_GameButtonScp.vSetButtonsActive(true);
                    if (m_GameButtonScpV != null)
                        m_GameButtonScpV.vSetButtonsActive(true);
                    m_SpinButton.ResetCannotClickState();
                    if (m_SpinButtonV != null)
                        m_SpinButtonV.ResetCannotClickState();
                    // The coin root is shown only when m_RuleRoot is null; otherwise it stays
                    // hidden from the reset above.
                    if (m_RuleRoot == null)
                    {
                        m_CoinAndIngost3DRoot.SetActive(true);
                        if (m_CoinAndIngost3DRootV != null)
                            m_CoinAndIngost3DRootV.SetActive(true);
                    }
                    break;
                case GameState.enGameState_In_SmallGame:
                    LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_BG_FREEGAME));
                    // m_FreeGameRoot's parent is only activated here and is never deactivated by
                    // the reset at the top.
                    m_FreeGameRoot.SetActive(true);
                    m_FreeGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_FreeGameRootV != null)
                    {
                        m_FreeGameRootV.SetActive(true);
                        m_FreeGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                    // The game buttons are disabled for the small game; ChangeBet2 and
                    // ChangeBetByIndex2 divert to ChangeGameAuto in this state instead of sending
                    // a bet change.
                    m_GameButtonScp.vSetButtonsActive(false);
                    if (m_GameButtonScpV != null)
                        m_GameButtonScpV.vSetButtonsActive(false);
                    if (m_RuleRoot == null)
                    {
                        m_CoinAndIngost3DRoot.SetActive(true);
                        if (m_CoinAndIngost3DRootV != null)
                            m_CoinAndIngost3DRootV.SetActive(true);
                    }
                    break;
                case GameState.enGameState_In_Select_Dragons:
                    m_MainGameRoot.SetActive(true);
                    m_MainGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_MainGameRootV != null)
                    {
                        m_MainGameRootV.SetActive(true);
                        m_MainGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                    // The dragon-choice music only starts when ShowSelectDragonPage reports
                    // success. On failure the previous background track keeps playing.
                    if (ShowSelectDragonPage())
                        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_BG_CHOOSEDRAGON));
                    break;
                case GameState.enGameState_In_TURNOVER_DRAGON:
                    // for dragon gamble
                    LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_BG_GAMBLE));
                    m_JackpotRoot.SetActive(true);
                    if (m_JackpotRootV != null) m_JackpotRootV.SetActive(true);
                    // Both jackpot views refresh their avatar data each time this state is
                    // entered; either may be null independently.
                    if (m_JackpotScp != null)
                        m_JackpotScp.vCheckAvatarData();
                    if (m_JackpotScpV != null)
                        m_JackpotScpV.vCheckAvatarData();
                    break;
                case GameState.enGameState_In_GAMBLE:
                    LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_BG_DRAGON));
                    // ShowGamble creates the gamble page on first use. OnReceiveGambleStartInfo
                    // relies on this call having run before it checks m_GambleScp.
                    ShowGamble();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Restarts the free-game trigger routine; stopping the old handle first keeps two routines
        /// from running at once.
        /// </summary>
        private void vReprocessLastCmd(bool bUseAction)
        {
            if (_freeGameTriggerCor != null)
                StopCoroutine(_freeGameTriggerCor);

            _freeGameTriggerCor = StartCoroutine(FreeGameTriggerRoutine(bUseAction));
        }

        /// <summary>
        /// Same restart pattern for the gamble leave routine.
        /// </summary>
        private void vCheckPlayerLeave()
        {
            if (_gambleLeaveCor != null)
                StopCoroutine(_gambleLeaveCor);

            _gambleLeaveCor = StartCoroutine(GambleLeaveRoutine());
        }

        /// <summary>
        /// Splits on whether the leaving player is someone else or this account. For another player
        /// only the seat view and totals reset. For this account the game closes its popups and
        /// then either exits now or sets a flag so the exit happens after the current scroll.
        /// </summary>
        private void OnReceivePlayerLeave(SC_SUBS_LEAVE data)
        {
            // for other player in level, it only change the player's state to watch;
            if (data.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().id) != 0)
            {
                // Going through the Init player status also switches the game back to common game
                // via OnSwitchPlayerStatus.
                OnSwitchPlayerStatus(PlayerState.enPlayerState_Init, string.Empty);
                m_GameTextScp.TweenFreeGameTotalWin(0);
                m_GameTextScp.SetGameTotalWin(0);
                RefreshSeatView(true);
            }
            else
            {
                // for self, only server knick
                PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                // Cleared together with closing the message box so the field does not keep a popup
                // that is no longer open.
                _gTuichuBox = null;
                PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
                if (data.result)
                {
                    // The coin amount is updated only when jetton is above this bound; any lower
                    // value leaves the stored amount as it is.
                    if (data.jetton > -999999999L)
                        LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(data.jetton);
                    // Saved here because vMC_ExitRoomByWarning reads it later, possibly after a
                    // deferred exit.
                    _sKnickReason = data.reason;
                    // if is scrolling
                    if (m_ScrollWhirlScp.GetCurScrollUpLockStatus() != UIGame17ScrollWhirlScp.ScrollState.PreScroll)
                    {
                        // for dragon gamble knick right now
                        if (CurrentGameStatus() == GameState.enGameState_In_CommonGame ||
                            CurrentGameStatus() == GameState.enGameState_In_SmallGame)
                        {
                            // While reels are not in PreScroll during common or small game, the
                            // exit is only flagged and this method returns, so bMustOut is not
                            // checked until the scroll finishes. Example: a forced kick mid-spin
                            // in common game sets the flag and returns without calling
                            // vMC_ExitRoomByWarning.
                            _bKnickFromServerForGetoutAfterScroll = true;
                            return;
                        }
                    }

                    // must leave room
                    if (data.bMustOut)
                        vMC_ExitRoomByWarning();
                    else
                        _bKnickFromServerForGetoutAfterScroll = true;

                }
                else
                    GameManager.ShowErrorTips(data.reason, GameManager.MessageBoxKind.enType_Tip, string.Empty);
            }
        }

        /// <summary>
        /// Reuses the gamble page once created. If OpenPage returns null nothing is cached and the
        /// next call tries again. The can-play flag is passed to the gamble script only when the
        /// page is first created; the reuse path only activates it.
        /// </summary>
        internal void ShowGamble()
        {
            if (m_GambleRoot != null)
            {
                m_GambleRoot.SetActive(true);
                return;
            }
            m_GambleRoot = PageManager.OpenPage(PageManager.Game17GamblePagePrefab, PlayerPrefKeys.SlotMachineName);
            if (m_GambleRoot != null)
            {
                m_GambleScp = m_GambleRoot.GetComponent<UIGame17Gamble>();
                m_GambleScp.vLoadAssetDone();
                m_GambleScp.vSetCanPlay(_bIsMyPlayNow);
            }
        }

        /// <summary>
        /// Only OK leaves for the lobby; any other result closes the confirm box and clears
        /// _gTuichuBox.
        /// </summary>
        private void OnExitConfirmResult(MessageBoxResult result)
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

        /// <summary>
        /// Returns false without sending when it is not this player's turn. True only means the
        /// command was sent, not that the server accepted it. posY is always sent as 0.
        /// </summary>
        internal bool SendTurnOverDragon(int dragonSeqIndex, int posX)
        {
            if (!_bIsMyPlayNow)
                return false;

            CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON cs_play_evt = new CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON()
            {
                dragonSeqIndex = dragonSeqIndex,
                posX = posX,
                posY = 0,
            };
            string event_to_server = JsonUtility.ToJson(cs_play_evt);
            // Type code that goes with this command; SendJackpotTurnOver sends the same payload
            // with the same code.
            int gameType = 5;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, gameType, event_to_server);

            IncrementRound();

            return true;
        }

        /// <summary>
        /// Sets the function page, opens the net tips page, then sends the back-to-lobby command
        /// straight over the socket. Unlike the game commands, it does not go through
        /// SendGameCommandAlt and does not call IncrementRound.
        /// </summary>
        internal void BackToLobby()
        {
            LMMonoSingleton <GameManager>.GetInstance().SetFunctionPage(FunctionPage.enFunc_FiveDragon);
            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
            string msg_backlobby = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY()
            {
                cmd = 32,
            });
            SocketManager.SendRaw(msg_backlobby, false);
        }
        /// <summary>
        /// The final true is passed on to UpdateJackpotPool; OnReceiveSmallGameChooseDragon passes
        /// false for the same call.
        /// </summary>
        private void OnReceiveUpdateJackpotPool(SC_SUBS_UPDATE_JACKPOT_POOL cmdJp)
        {
            UpdateJackpotPool(cmdJp.GrandScore, cmdJp.MajorScore, cmdJp.MinorScore, cmdJp.MiniScore, true);
        }

        /// <summary>
        /// Sets the pause flag and puts the next auto time at -1. OnCancelWinSound clears the flag
        /// and recomputes the time through UpdateAutoNextTime.
        /// </summary>
        private void vMC_EnablePasume()
        {
            _bIsAutoPasume = true;
            _fAutoNextTime = -1f;
        }

        /// <summary>
        /// Restarts the jackpot trigger routine, replacing any one already running.
        /// </summary>
        private void _vCheckDealyAction(bool bUseAction)
        {
            if (_jackpotTriggerCor != null)
                StopCoroutine(_jackpotTriggerCor);

            _jackpotTriggerCor = StartCoroutine(JackpotTrigger(bUseAction));
        }

        /// <summary>
        /// Order matters here. OnSwitchGameStatus with the gamble state calls ShowGamble, which
        /// creates m_GambleScp on first use, so the null check below has to come after the switch.
        /// </summary>
        private void OnReceiveGambleStartInfo(SC_SUBS_GAMBLE_SELECT_START CmdAck)
        {
            // close pay line
            vCloseLineThenShowOtherRoot();
            // The gamble stake is taken off the displayed chips when the gamble starts.
            m_PlayerInfoScp.ReduceChips(CmdAck.GambleAmount);

            OnSwitchGameStatus(GameState.enGameState_In_GAMBLE);
            PauseAuto();

            if (m_GambleScp != null)
            {
                // Display values are the stake divided by RoomType, then doubled and quadrupled.
                // Example: GambleAmount 1000 with RoomType 100 shows 10, 20 and 40.
                long showwin = GameTiming.TruncateToLongExt(CmdAck.GambleAmount / RoomType);
                m_GambleScp.SetMaxWinValue(showwin);
                m_GambleScp.SetMaxWinValueDoble(showwin * 2);
                m_GambleScp.SetMaxWinValueQuadruple(showwin * 4);
                m_GambleScp.vGambleHistoryCard(CmdAck.cardHistory);
            }
            // Stored for SelectGambleSuit, which refuses to send while this is zero or less.
            _lGambleAmount = CmdAck.GambleAmount;
        }

        /// Server accept this gamble cmd.will reply next cmd, now update current gamble
        private void OnReceiveGambleResult(SC_SUBS_GAMBLE_SELECT CmdAck)
        {
            // Updates the history, flips the card, and recomputes the three max-win values from
            // the new amount as in OnReceiveGambleStartInfo. The int suit from the server is cast
            // straight to GambleCardSuit.
            if (m_GambleScp != null)
            {
                m_GambleScp.vGambleHistoryCard(CmdAck.cardHistory);
                m_GambleScp.vFlopCard((GambleCardSuit)CmdAck.selectNextCardSuit, CmdAck.cardValue);
                long showwin = GameTiming.TruncateToLongExt(CmdAck.GambleAmount / RoomType);
                m_GambleScp.SetMaxWinValue(showwin);
                m_GambleScp.SetMaxWinValueDoble(showwin * 2);
                m_GambleScp.SetMaxWinValueQuadruple(showwin * 4);
            }
            // Stored even when no gamble script exists, so SelectGambleSuit still sees the latest
            // amount.
            _lGambleAmount = CmdAck.GambleAmount;
        }

        /// <summary>
        /// Sends nothing unless it is this player's turn, no spin is running, and at least one free
        /// time remains.
        /// </summary>
        internal void SendFreeGameStart()
        {
            if (!_bIsMyPlayNow)
                return;
            UnityEngine.Debug.Log("send free game + " + IsSpinning()+" "+ _iFreeTimes);
            if (IsSpinning())
                return;

            if (_iFreeTimes <= 0)
                return;

            CS_SUBS_GAME_START cs_stat = new CS_SUBS_GAME_START();
            string event_to_server = JsonUtility.ToJson(cs_stat);
            int gameType = 2;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, gameType, event_to_server);
            IncrementRound();

            // set block resend or gamestart timeout 
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + GameTiming.FadeDuration;
        }

        /// <summary>
        /// Looping sounds go through PlaySync; one-shots go through PlaySound. Both look up the
        /// name via LocManager. PlaySoundKey behaves the same way.
        /// </summary>
        internal void PlaySound(AudioKeys audioid, bool bLoop)
        {
            if (bLoop)
                LMMonoSingleton<SoundManager>.GetInstance().PlaySync(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(audioid));
            else
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(audioid));
        }

        /// <summary>
        /// Replays a stored server message. It is parsed into an event, adjusted where needed, and
        /// passed to DispatchServerEvent with true. Messages for another game id are dropped, and
        /// so are gamble select messages and a turnover that arrives while the player is in another
        /// state.
        /// </summary>
        private void _vCheckDelayMessage(string msg_response)
        {
            if (string.IsNullOrEmpty(msg_response))
                return;
            // check is this message for this game?
            ClientProto.SC_CMD_GAME_MESSAGE getData = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(msg_response);
            // Messages for a different game id end here before any body is parsed.
            if (getData.gameid.CompareTo(GameId) != 0)
                return;

            // Exceptions from body parsing or dispatch are caught and logged with the subcommand
            // id, so one bad stored message does not stop the caller.
            try
            {
                Dragons5Event notifyTemp = new Dragons5Event();
                notifyTemp.Id = getData.subcmd;
                bool bIsUsefulCmd = true;
                switch ((SubCommand2)getData.subcmd)
                {
                    case SubCommand2.SUBS_GAME_START:
                        notifyTemp.scStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(getData.body.privatedata);
                        // The pay line info is cleared only when the start has neither a jackpot
                        // nor a small game.
                        if (!notifyTemp.scStart.bHaveJackPot)
                        {
                            if (!notifyTemp.scStart.bHaveSmallGame)
                                notifyTemp.scStart.winPayLineInfo = null;
                        }

                        // when use lian hua +> x, the info will delay 
                        m_PlayerInfoScp.AddChipsWithAnimation(System.Convert.ToInt64(_iBetCount * _iLineCount * RoomType));
                        m_PlayerInfoScp.ReduceChips(notifyTemp.scStart.iTotalWinScore);
                        m_PlayerInfoScp.SetServerChipsCount(notifyTemp.scStart.curJetton);
                        break;
                    case SubCommand2.SUBS_GAME_SMALLGAME_START:
                        notifyTemp.scSmallStart = JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_START>(getData.body.privatedata);
                        notifyTemp.scSmallStart.winPayLineInfo = null;
                        m_GameTextScp.TweenFreeGameTotalWin(GameTiming.TruncateToLongExt(notifyTemp.scSmallStart.iTotalWinScore / RoomType));
                        // When used free times equal total free times and fewer than one dragon
                        // selection remains, nothing is dispatched and the game returns to common
                        // state. Example: 10 of 10 used with 0 selections left hits this branch.
                        if (notifyTemp.scSmallStart.curUseFreeTimes - notifyTemp.scSmallStart.curTotalFreeTimes == 0 &&
                            notifyTemp.scSmallStart.rmaindSelectDragonTimes < 1)
                        {
                            notifyTemp.scSmallStart = null;
                            bIsUsefulCmd = false;
                            OnSwitchGameStatus(GameState.enGameState_In_CommonGame);
                        }
                        else
                        {
                            m_PlayerInfoScp.ReduceChips(notifyTemp.scSmallStart.iTotalWinScore);
                        }
                        break;
                    case SubCommand2.SUBS_UPDATE_JACKPOT_POOL:
                        notifyTemp.message3 = JsonUtility.FromJson<SC_SUBS_UPDATE_JACKPOT_POOL>(getData.body.privatedata);
                        break;
                    case SubCommand2.SUBS_GAME_START_JACKPOT:
                        notifyTemp.jackpotStart = JsonUtility.FromJson<SC_SUBS_GAME_START_JACKPOT>(getData.body.privatedata);
                        break;
                    case SubCommand2.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
                        // The turnover result is only dispatched while the player is in the
                        // turnover state; otherwise the method returns with nothing dispatched.
                        if (_curPlayerStatus == PlayerState.enPlayerState_TurnOver_Dragon)
                            notifyTemp.message5 = JsonUtility.FromJson<SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(getData.body.privatedata);
                        else
                            return;
                        break;

                    case SubCommand2.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
                        notifyTemp.scSmallDragon = JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(getData.body.privatedata);
                        // A positive remaining selection count is raised by one before dispatch;
                        // zero stays zero. Example: 2 becomes 3.
                        if (notifyTemp.scSmallDragon.rmaindSelectDragonTimes > 0)
                            notifyTemp.scSmallDragon.rmaindSelectDragonTimes++;
                        break;

                    case SubCommand2.SUBS_LEAVE:
                        notifyTemp.leaveInfo = JsonUtility.FromJson<SC_SUBS_LEAVE>(getData.body.privatedata);
                        break;
                    case SubCommand2.SUBS_BROAD_CHANGE_BET:
                        notifyTemp.BroadChangeBet = JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(getData.body.privatedata);
                        break;
                    case SubCommand2.SUBS_BROAD_CHANGE_LINE:
                        bIsUsefulCmd = false;
                        break;


                    // Both gamble select messages return here without dispatch.
                    case SubCommand2.SUBS_GAMBLE_SELECT_START:
                    case SubCommand2.SUBS_GAMBLE_SELECT:                        
                        return;

                    case SubCommand2.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
                        bIsUsefulCmd = false;
                        break;

                    case SubCommand2.SUBS_SET_AUTO_TIMES:
                        notifyTemp.setAutoTimes = JsonUtility.FromJson<SC_SUBS_SET_AUTO_TIMES>(getData.body.privatedata);
                        break;
                    default:
                        bIsUsefulCmd = false;
                        break;
                }
                if (bIsUsefulCmd)
                    DispatchServerEvent(notifyTemp, true);
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError("reverce last command error! " + ex.Message + " " + getData.subcmd);
            }
        }

        /// <summary>
        /// Records the player status and drives OnSwitchGameStatus for it. Most states refresh the
        /// chip text first and then apply the state's payload from msg_for_res. If m_PlayerInfoScp
        /// is missing, the method returns before the status is even stored.
        /// </summary>
        private void OnSwitchPlayerStatus(PlayerState enNewStatus, string msg_for_res)
        {
            if (!m_PlayerInfoScp)
                return;
            _curPlayerStatus = enNewStatus;
            switch (enNewStatus)
            {
                case PlayerState.enPlayerState_Init:
                case PlayerState.enPlayerState_Init_2:
                    m_PlayerInfoScp.HidePlayerRoots();
                    OnSwitchGameStatus(GameState.enGameState_In_CommonGame);
                    break;
                case PlayerState.enPlayerState_Sit:
                    m_PlayerInfoScp.RefreshChipsText(false);
                    OnSwitchGameStatus(GameState.enGameState_In_CommonGame);
                    break;
                case PlayerState.enPlayerState_Playing_CommonGame_Show:
                    m_PlayerInfoScp.RefreshChipsText(false);
                    OnSwitchGameStatus(GameState.enGameState_In_CommonGame);
                    ApplyCommonGameShow(msg_for_res);
                    break;
                case PlayerState.enPlayerState_Playing_Small_Game_Show:
                    // Already in free game when show
                    m_PlayerInfoScp.RefreshChipsText(false);
                    OnSwitchGameStatus(GameState.enGameState_In_SmallGame);
                    UpdateFreeGameView(msg_for_res);
                    break;
                case PlayerState.enPlayerState_TurnOver_Dragon:
                    m_PlayerInfoScp.RefreshChipsText(false);
                    OnSwitchGameStatus(GameState.enGameState_In_TURNOVER_DRAGON);
                    ApplyTurnOverScene(msg_for_res);
                    break;
                case PlayerState.enPlayerState_Gamble:
                    m_PlayerInfoScp.RefreshChipsText(false);
                    OnSwitchGameStatus(GameState.enGameState_In_GAMBLE);
                    ApplyGambleScene(msg_for_res);
                    break;
                // Offline only hides the player roots and leaves the game status as it was.
                case PlayerState.enPlayerState_OffLine:
                    m_PlayerInfoScp.HidePlayerRoots();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Spin clicks are only acted on in common game; in every other state the status is not
        /// forwarded and no game starts. A long press also tries to start the game at once.
        /// </summary>
        internal void OnSpinButtonStatus(UIGame17SpinButton.ClickStatus enActaion)
        {
            // for free auto
            if (_curGameStatus == GameState.enGameState_In_CommonGame)
            {
                if (m_SpinButton != null) m_SpinButton.SetClickStatus(enActaion);
                if (m_SpinButtonV != null) m_SpinButtonV.SetClickStatus(enActaion);
                if (enActaion == UIGame17SpinButton.ClickStatus.LongStatus)
                    TryStartGame();
            }
        }

        /// <summary>
        /// Only the primary frame script is used here. Returns false when it is absent; otherwise
        /// returns whatever ShowRhomusAni reports.
        /// </summary>
        internal bool PlayFrameAnimation2(int iCountGrid, UIGame17FrameAnimation.FrameAnimationKind enScore)
        {
            bool bScore = false;
            if (m_FrameAniScp != null)
            {
                bScore = m_FrameAniScp.ShowRhomusAni(iCountGrid, enScore);
            }
            return bScore;
        }

        /// show + or X 
        internal void ShowLianhuaChar(int msg_id, char perchar)
        {
            Sprite target = null;
            if (perchar == '+')
                target = m_PlusSpt;
            else if (perchar == 'x' || perchar == 'X')
                target = m_MultSpt;

            if (target != null)
            {
                if (m_LianhuaChar != null) { m_LianhuaChar.gameObject.SetActive(true); m_LianhuaChar.sprite = target; }
                if (m_LianhuaCharV != null) { m_LianhuaCharV.gameObject.SetActive(true); m_LianhuaCharV.sprite = target; }
            }
            else
            {
                if (m_LianhuaChar != null) { m_LianhuaChar.gameObject.SetActive(false); }
                if (m_LianhuaCharV != null) { m_LianhuaCharV.gameObject.SetActive(false); }
            }

            m_GameTextScp.SetFreeGameEnvelopeTimes(msg_id);
        }

        /// <summary>
        /// Clears the pause set by vMC_EnablePasume and recomputes the next auto time with the
        /// given flag.
        /// </summary>
        private void OnCancelWinSound(bool bCloseButton)
        {
            _bIsAutoPasume = false;
            UpdateAutoNextTime(bCloseButton);
        }

        /// <summary>
        /// Acts only when the last state is "CStateGame". It then switches to home and hands the
        /// localized kick reason saved in _sKnickReason to the lobby as its status message.
        /// </summary>
        private void vMC_ExitRoomByWarning()
        {
            if (StateManager.GetLastStateName() == "CStateGame")
            {
                StateManager.SwitchState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = GameManager.GetServerLocTextByContent(_sKnickReason);
            }
        }

        /// <summary>
        /// Same guard, payload and type code as SendTurnOverDragon.
        /// </summary>
        internal bool SendJackpotTurnOver(int dragonSeqIndex, int posX)
        {
            if (!_bIsMyPlayNow)
                return false;

            CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON cs_play_evt = new CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON()
            {
                dragonSeqIndex = dragonSeqIndex,
                posX = posX,
                posY = 0,
            };
            string event_to_server = JsonUtility.ToJson(cs_play_evt);
            int gameType = 5;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, gameType, event_to_server);
            IncrementRound();
            return true;
        }

        /// <summary>
        /// start lian hua effect 
        /// </summary>
        internal void ShowFreeGameLianhua(bool bForce)
        {
            UnityEngine.Debug.Log("---------------SHow lian hua --------------------");
            if (m_FreeLianhuaRoot == null && m_FreeLianhuaRootV == null)
            {
                UnityEngine.Debug.Log("App error");
                return;
            }
            if ((m_FreeLianhuaRoot == null || m_FreeLianhuaRoot.activeSelf) &&
                (m_FreeLianhuaRootV == null || m_FreeLianhuaRootV.activeSelf))
                return;

            if (bForce)
            {
                if (m_FreeLianhuaRoot != null)
                    m_FreeLianhuaRoot.SetActive(true);
                if (m_FreeLianhuaRootV != null)
                    m_FreeLianhuaRootV.SetActive(true);
                if (m_FrameAniScp != null)
                    m_FrameAniScp.Show(true);
                if (m_FrameAniScpV != null)
                    m_FrameAniScpV.Show(true);
                if (m_FreeMuliteRoot != null)
                    m_FreeMuliteRoot.SetActive(true);
                if (m_FreeMuliteRootV != null)
                    m_FreeMuliteRootV.SetActive(true);
            }
            else
            {
                if (_freeGameShowLianhuaCor != null)
                    StopCoroutine(_freeGameShowLianhuaCor);
                _freeGameShowLianhuaCor = StartCoroutine(GambleRoutine());
            }
        }

        /// <summary>
        /// Switches to the select-dragon state first, which shows the main roots and the page; then
        /// it opens the page with ClickForStartSmallGame as the callback and fills in the free-game
        /// texts.
        /// </summary>
        private void OnReceiveSmallGameChooseDragon(SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON cmdDragon)
        {
            vCloseLineThenShowOtherRoot();
            OnSwitchGameStatus(GameState.enGameState_In_Select_Dragons);
            if (m_SelectDragonPage != null)
            {
                m_SelectDragonPage.showSelectDragonPage(cmdDragon.SelectWildName, ClickForStartSmallGame);
            }
            m_GameTextScp.SetLineCount(cmdDragon.PayLineNum);
            m_GameTextScp.SetFreeGameAllowTime(cmdDragon.rmaindSelectDragonTimes);
            // The server bet is shown divided by ten. Example: iBet 25 displays as 2.5 per line
            // with _iLineCount lines.
            m_GameTextScp.SetGameOneBet(cmdDragon.iBet/10f, _iLineCount);
            UpdateJackpotPool(cmdDragon.GrandScore, cmdDragon.MajorScore,
                cmdDragon.MinorScore, cmdDragon.MiniScore, false);
            m_GameTextScp.SetFreeGameTimes(cmdDragon.curFreeTimes, cmdDragon.curTotalFreeTimes);
            m_GameTextScp.TweenFreeGameTotalWin(GameTiming.TruncateToLongExt(_lFreeGameTotalWin / RoomType));
            ShowScrollAdWhirl(cmdDragon.SelectWildName);

            // current select dragon times
            _iFreeGameAllowTimes = cmdDragon.rmaindSelectDragonTimes;
            _bOpenGamble = cmdDragon.bOpenGamble;
        }

        /// <summary>
        /// Compared with each incoming message's gameid in _vCheckDelayMessage and sent with every
        /// game command.
        /// </summary>
        internal string GameId
        {
            get { return pendingMessage; }
        }

        /// <summary>
        /// Steps the bet by newValue through _iBetAray, wrapping at both ends, and sends the new
        /// value. In the small game it only calls ChangeGameAuto and sends nothing.
        /// </summary>
        internal void ChangeBet2(int newValue)
        {
            if (!_bIsMyPlayNow)
                return;

            // when free game, we may need to change bet lines
            if (_curGameStatus == GameState.enGameState_In_SmallGame)
            {
                m_GameButtonScp.ChangeGameAuto();
                if (m_GameButtonScpV != null)
                    m_GameButtonScpV.ChangeGameAuto();
                return;
            }

            if (!CanSpin())
                return;

            int iIndex = 0;
            for (int i = 0; i < _iBetAray.Length; i++)
            {
                // The array holds bets times ten, so the current bet is scaled the same way to
                // find its slot. If no entry matches, iIndex stays 0 and the first bet is sent.
                if (Convert.ToInt64(_iBetCount * 10f) == _iBetAray[i])
                {
                    iIndex = i + newValue;
                    break;
                }
            }
            // Wrapping only resets to the opposite end; it does not take the remainder. Example:
            // with four entries, index 0 and newValue -1 gives 3, and index 3 and newValue +1
            // gives 0.
            if (iIndex < 0)
                iIndex = _iBetAray.Length - 1;
            if (iIndex >= _iBetAray.Length)
                iIndex = 0;

            CS_SUBS_BROAD_CHANGE_BET cs_stat = new CS_SUBS_BROAD_CHANGE_BET()
            {
                bet = _iBetAray[iIndex],
            };
            string event_to_server = JsonUtility.ToJson(cs_stat);
            int gameType = 10;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, gameType, event_to_server);
            IncrementRound();
        }

        /// <summary>
        /// Whichever instance calls this last becomes the one held in _instance.
        /// </summary>
        private void RegisterInstance()
        {
            _instance = this;
        }

        /// <summary>
        /// Plays the effect on both frame scripts but the win sound only once.
        /// </summary>
        internal void PlayFreeGameWinEffect(int[][] winGrids)
        {
            if (m_FrameAniScp != null)
                m_FrameAniScp.vPlayFreeWinEffect(winGrids);
            if (m_FrameAniScpV != null)
                m_FrameAniScpV.vPlayFreeWinEffect(winGrids);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_WIN_REDBAG_FREEGAME));
        }

        /// <summary>
        /// Clears _bIsFreeGameWill before restarting the delayed routine, replacing any earlier
        /// run.
        /// </summary>
        private void vMC_ShowDelayFreeWin()
        {
            UnityEngine.Debug.Log("Free game win now");
            _bIsFreeGameWill = false;
            if (_freeGameWinCor != null)
                StopCoroutine(_freeGameWinCor);

            _freeGameWinCor = StartCoroutine(PlayDelayedRoutine());
        }

        /// <summary>
        /// Sends _iBetAray[iIndex] directly, with no stepping or wrapping, unless the game is in
        /// the small game, where only ChangeGameAuto runs.
        /// </summary>
        internal void ChangeBetByIndex2(int iIndex)
        {
            if (!_bIsMyPlayNow)
                return;

            if (_iBetAray == null) return;

            // when free game, we may need to change bet lines
            if (_curGameStatus == GameState.enGameState_In_SmallGame)
            {
                m_GameButtonScp.ChangeGameAuto();
                if (m_GameButtonScpV != null)
                    m_GameButtonScpV.ChangeGameAuto();
            }
            else
            {
                Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET cs_stat = new CS_SUBS_BROAD_CHANGE_BET()
                {
                    bet = _iBetAray[iIndex],
                };
                string event_to_server = JsonUtility.ToJson(cs_stat);
                int gameType = 10;
                PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, gameType, event_to_server);
                IncrementRound();
            }
        }

        /// <summary>
        /// Pushes the four pool values to both the game and jackpot texts and sets the next pool
        /// update time to Time.time plus ScrollSpeed.
        /// </summary>
        private void vShowNewJackpotScore(long Grand, long Major, long Minor, long Mini, bool bDelayShow = false)
        {
            _fUpdateJackpotPoolTime = Time.time + GameTiming.ScrollSpeed;

            m_GameTextScp.SetGameNumbers(Grand, Major, Minor, Mini, false);
            m_GameTextScp.SetJackpotNumbers(Grand, Major, Minor, Mini, false);
        }

        /// <summary>
        /// A null dragon sequence leaves every state unchanged. Otherwise the turnover state is
        /// entered before the view is filled, so m_JackpotRoot is already active when
        /// ShowDragonJackpotView runs. m_JackpotScp is used here without a null check.
        /// </summary>
        private void vMC_RecordJackpotEvent(SC_SUBS_GAME_START_JACKPOT CmdJackpot)
        {
            if (CmdJackpot.showDragonSeq == null)
            {
                return;
            }
            vCloseLineThenShowOtherRoot();
            PauseAuto();
            OnSwitchGameStatus(GameState.enGameState_In_TURNOVER_DRAGON);
            m_JackpotScp.ShowDragonJackpotView(CmdJackpot.showDragonSeq);
            if (m_JackpotScpV != null)
                m_JackpotScpV.ShowDragonJackpotView(CmdJackpot.showDragonSeq);
        }
        internal void PlaySoundKey(AudioKeys assetid, bool bLoop)
        {
            if (bLoop)
                LMMonoSingleton<SoundManager>.GetInstance().PlaySync(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(assetid));
            else
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(assetid));
        }

        /// <summary>
        /// Needs this player's turn and a positive stored gamble amount. When the amount is zero or
        /// below, it shows the coin-shortage tip instead of sending.
        /// </summary>
        internal void SelectGambleSuit(GambleCardSuit iGambleSuit)
        {
            if (!_bIsMyPlayNow)
                return;
            if (_lGambleAmount <= 0)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_TIPS_COIN_SHORTAGE));
                return;
            }
            CS_SUBS_GAMBLE_SELECT cs_gSelect = new CS_SUBS_GAMBLE_SELECT()
            {
                selectNextCardSuit = (int)iGambleSuit,
            };
            string event_to_server = JsonUtility.ToJson(cs_gSelect);

            int gameType = 13;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, gameType, event_to_server);
            IncrementRound();
        }

        /// <summary>
        /// SetAutoTimes2 runs before the views are refreshed, so they read _bIsAuto as it stands
        /// after that call. Auto play then resumes with true.
        /// </summary>
        private void OnReceiveAutoTimesTypeSucess(SC_SUBS_SET_AUTO_TIMES setAutoTimes)
        {
            SetAutoTimes2(setAutoTimes.autoTimes);
            m_GameButtonScp.SetAutoTotalView(_bIsAuto, setAutoTimes.autoTimes, false);
            m_GameButtonScp.SetCloseBtn(true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoTotalView(_bIsAuto, setAutoTimes.autoTimes, false);
                m_GameButtonScpV.SetCloseBtn(true);
            }

            ResumeAuto(true);
        }
        /// <summary>
        /// Hides the close button on both game button scripts.
        /// </summary>
        internal void HideAutoButtons()
        {
            m_GameButtonScp.SetCloseBtn(false);
            if (m_GameButtonScpV != null)
                m_GameButtonScpV.SetCloseBtn(false);
        }
        /// <summary>
        /// Restores the auto view from the stored _iAutoTimes. Auto resumes only when times remain,
        /// and the next auto time is recomputed while the primary spin button is held in long
        /// status.
        /// </summary>
        internal void ShowAutoButtons()
        {
            m_GameButtonScp.SetCloseBtn(true);
            m_GameButtonScp.SetAutoTotalView(_bIsAuto, _iAutoTimes, false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetCloseBtn(true);
                m_GameButtonScpV.SetAutoTotalView(_bIsAuto, _iAutoTimes, false);
            }

            if (_iAutoTimes > 0)
                ResumeAuto(false);

            if (m_SpinButton != null && m_SpinButton.CurrentClickStatus() == UIGame17SpinButton.ClickStatus.LongStatus)
                UpdateAutoNextTime(false);
        }

        /// <summary>
        /// Forwards the jackpot flag to the callback of whichever frame scripts exist.
        /// </summary>
        internal void SetFrameIndex(int iJackpotFlag)
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.vCheckDealyJp_Callback(iJackpotFlag);
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.vCheckDealyJp_Callback(iJackpotFlag);
            }
        }
    }
}
