/*
 * Handles the client side of a slot-style game room's server traffic for a five-by-three symbol
 * grid. It builds JSON requests (bet change, auto-spin count, jackpot turn-over, gamble select,
 * balance refresh) and sends them through PageManager.SendGameCommandAlt under CMD_GAME_MESSAGE
 * with a numeric sub-command. Decoded server events are routed by Id to handlers that update both
 * the main component set and the V-suffixed set, which OnWhirlFinished pairs with the vertical
 * direction. Reconnect snapshots go through ApplyPlayerState, and ApplyGameState hides every root,
 * stores _curGameStatus, then shows the roots and music for the new state. After a spin,
 * OnRoundSettled credits wins and picks the next step from _curGameStatus and the pending
 * free-game and jackpot flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Dragons5Proto;
using DG.Tweening;

namespace Evrolia
{
    internal sealed partial class UIGame17Root : MonoBehaviour
    {
        /// <summary>
        /// Asks the server to turn over a jackpot dragon with an empty request body under
        /// sub-command 4. It is dropped silently when _bIsMyPlayNow is false, so no round increment
        /// happens either.
        /// </summary>
        internal void SendJackpotTurnOverRequest()
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON _info = new CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON();
            string _curMessage = JsonUtility.ToJson(_info);
            int _iSubCmd = 4;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, _iSubCmd, _curMessage);
            // The round counter is advanced only after a send, so a rejected call (not my play)
            // leaves it untouched.
            IncrementRound();
        }
        /// <summary>
        /// Restores the screen from a player-state snapshot, typically on entry or reconnect: it
        /// switches the game state first and then feeds the raw scene JSON to the parser for that
        /// state. If m_PlayerInfoScp is null it returns before _curPlayerStatus is stored, so the
        /// recorded status keeps its old value.
        /// </summary>
        void ApplyPlayerState(PlayerState _playerState, string _curMessage)
        {
            if (null == m_PlayerInfoScp)
            {
                return;
            }
            _curPlayerStatus = _playerState;
            switch (_playerState)
            {
                // Both init states hide the player roots and fall back to the common game, with no
                // scene JSON applied.
                case PlayerState.enPlayerState_Init_2:
                case PlayerState.enPlayerState_Init:
                    m_PlayerInfoScp.HidePlayerRoots();
                    {
                        OnSwitchGameStatus(GameState.enGameState_In_CommonGame);
                    }
                    break;
                case PlayerState.enPlayerState_Sit:
                    m_PlayerInfoScp.RefreshChipsText(false);
                    {
                        OnSwitchGameStatus(GameState.enGameState_In_CommonGame);
                    }
                    break;
                // The state switch runs before ApplyCommonGameShow, so the restored auto-spin
                // count is applied to buttons that the common-game state has just reactivated.
                case PlayerState.enPlayerState_Playing_CommonGame_Show:
                    m_PlayerInfoScp.RefreshChipsText(false);
                    {
                        OnSwitchGameStatus(GameState.enGameState_In_CommonGame);
                        ApplyCommonGameShow(_curMessage);
                    }
                    break;
                case PlayerState.enPlayerState_Playing_Small_Game_Show:
                    m_PlayerInfoScp.RefreshChipsText(false);
                    {
                        OnSwitchGameStatus(GameState.enGameState_In_SmallGame);
                        UpdateFreeGameView(_curMessage);
                    }
                    break;
                // The turn-over state is entered before the already-turned dragons are replayed
                // onto the jackpot components.
                case PlayerState.enPlayerState_TurnOver_Dragon:
                    m_PlayerInfoScp.RefreshChipsText(false);
                    {
                        OnSwitchGameStatus(GameState.enGameState_In_TURNOVER_DRAGON);
                        ApplyTurnOverScene(_curMessage);
                    }
                    break;
                // ApplyGambleScene runs after the switch, whose gamble branch calls ShowGamble, so
                // the card history and limits are written into a gamble view that is already open.
                case PlayerState.enPlayerState_Gamble:
                    m_PlayerInfoScp.RefreshChipsText(false);
                    {
                        OnSwitchGameStatus(GameState.enGameState_In_GAMBLE);
                        ApplyGambleScene(_curMessage);
                    }
                    break;
                // Offline only hides the player roots; the game state is not switched, so whatever
                // screen was showing stays active.
                case PlayerState.enPlayerState_OffLine:
                    m_PlayerInfoScp.HidePlayerRoots();
                    break;
                // Unlisted states still update _curPlayerStatus but change nothing on screen.
                default:
                    break;
            }
        }
        /// <summary>
        /// Sends an empty balance-refresh body under sub-command 18, the same Id that
        /// DispatchServerEvent routes to ApplyBalanceRefresh. Unlike most senders here it has no
        /// _bIsMyPlayNow guard and no round increment.
        /// </summary>
        internal void SendRefreshBalance2()
        {
            SC_SUBS_REFRESH_BALANCE _info = new SC_SUBS_REFRESH_BALANCE();
            string _msg = JsonUtility.ToJson(_info);
            int _iSubCmd = 18;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, _iSubCmd, _msg);
        }

        /// <summary>
        /// Forwards a frame animation request to the V-suffixed frame animation component only, and
        /// returns false when that component is missing so the caller can tell nothing played.
        /// </summary>
        internal bool PlayFrameAnimation(int _index, UIGame17FrameAnimation.FrameAnimationKind _info)
        {
            bool _ret = false;
            if (m_FrameAniScpV != null)
            {
                _ret = m_FrameAniScpV.ShowRhomusAni(_index, _info);
            }
            return _ret;
        }

        /// <summary>
        /// Keeps at most one JackpotTrigger coroutine started from here: a running one is stopped
        /// before the new one starts and its handle replaces the old one in _jackpotTriggerCor.
        /// </summary>
        void StartJackpotTrigger(bool _bHaveWin)
        {
            if (_jackpotTriggerCor != null)
            {
                StopCoroutine(_jackpotTriggerCor);
            }
            _jackpotTriggerCor = StartCoroutine(JackpotTrigger(_bHaveWin));
        }

        /// <summary>
        /// Clears the local auto-spin count, re-enables the game buttons on both layouts, then
        /// reports zero auto times to the server. The local reset happens even when SendAutoTimes
        /// returns early because it is not the player's turn.
        /// </summary>
        internal void EnableGameButtons()
        {
            SetAutoTimes2(0);
            m_GameButtonScp.Any(true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.Any(true);
            }
            SendAutoTimes(0);
        }

        /// <summary>
        /// Leaves the game for the home state only when the last state name is "CStateGame", then
        /// shows the server's localized kick reason from _sKnickReason on the lobby status line. In
        /// any other state nothing happens, including no message.
        /// </summary>
        void ReturnToLobbyIfInGame()
        {
            if (StateManager.GetLastStateName() == "CStateGame")
            {
                StateManager.SwitchState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = GameManager.GetServerLocTextByContent(_sKnickReason);
            }
        }

        /// <summary>
        /// Subscribed to onRedBagFlyEvent in InitializeGame: it plays the coins-raining sound and
        /// starts the red bag animation on each frame animation component that exists.
        /// </summary>
        void StopFrameAnimations()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_COINS_RAINING));
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayRedBagAni();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayRedBagAni();
            }
        }
        /// <summary>
        /// Builds an offset whose z is the ceiling of _progress / _tempValue and whose y is the
        /// negated ceiling of (_targetProgress / _tempValue) * (1 - _tempValue); x stays 0. For
        /// _progress 0.5, _targetProgress 1 and _tempValue 0.25, z = ceil(2) = 2 and y = -ceil(4 *
        /// 0.75) = -3. A _tempValue of 0 makes both divisions infinite.
        /// </summary>
        Vector3 CalculateCoinOffset(float _progress, float _targetProgress, float _tempValue)
        {
            Vector3 _tempPos = Vector3.zero;
            _tempPos.z = Mathf.CeilToInt(_progress / _tempValue);
            _tempPos.y = -Mathf.CeilToInt(((_targetProgress / _tempValue) * (1f - _tempValue)));
            return _tempPos;
        }

        /// <summary>
        /// Parses a common-game snapshot and restores the remaining auto-spin count.
        /// ResumeAuto(false) runs between the local count update and the view refresh, so the views
        /// show the _bIsAuto value after resumption.
        /// </summary>
        void ApplyCommonGameShow(string _info)
        {
            Dragons5Proto.CommonGame_Show_Scene _curInfo =
                JsonUtility.FromJson<Dragons5Proto.CommonGame_Show_Scene>(_info);
            SetAutoTimes2(_curInfo.remaindAutoTimes);
            ResumeAuto(false);
            m_GameButtonScp.SetAutoTotalView(_bIsAuto, _curInfo.remaindAutoTimes,false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoTotalView(_bIsAuto, _curInfo.remaindAutoTimes,false);
            }
        }
        /// <summary>
        /// Called by m_WhrilScp when a direction finishes. The horizontal case rebinds the main
        /// jackpot listener and music toggle, the vertical case does the same for the V-suffixed
        /// components, and the music toggle is set to the inverse of IsCloseSounds.
        /// </summary>
        void OnWhirlFinished(UIWhirlScp.WhirlDirection _orientation)
        {
            if (_orientation == UIWhirlScp.WhirlDirection.Horizontal)
            {
                if (null != m_JackpotScp)
                {
                    m_JackpotScp.SetListener();
                }
                if (null != m_GameButtonScp)
                {
                    m_GameButtonScp.SetMusicState(!LMMonoSingleton<SoundManager>.GetInstance().IsCloseSounds());
                }
            }
            else if (_orientation == UIWhirlScp.WhirlDirection.Vertical)
            {
                if (null != m_JackpotScpV)
                {
                    m_JackpotScpV.SetListener();
                }
                if (null != m_GameButtonScpV)
                {
                    m_GameButtonScpV.SetMusicState(!LMMonoSingleton<SoundManager>.GetInstance().IsCloseSounds());
                }
            }
            // Settlement starts for every direction value, including ones matched by neither
            // branch.
            StartSettlementRoutine();
        }
        /// <summary>
        /// Turns server symbol lists into a grid indexed [column, row] with 5 columns and 3 rows.
        /// Each list entry supplies one row; its Symbol array fills that row column by column, so
        /// it may hold at most five symbols. Null input gives null, and cells no entry covers stay
        /// null.
        /// </summary>
        string[,] BuildSymbolGrid(SymbolList[] _initInfo)
        {
            if (null == _initInfo)
            {
                return null;
            }
            string[,] _retInfo = new string[5, 3];
            for (int i = 0; i < _initInfo.Length; i++)
            {
                if (null != _initInfo[i].Symbol)
                {
                    for (int j = 0; j < _initInfo[i].Symbol.Length; j++)
                    {
                        // Out-of-range rows are clamped rather than rejected: row -1 lands in row
                        // 0 and row 7 in row 2, so two entries can write the same row and the
                        // later one wins.
                        int _row = Mathf.Clamp(_initInfo[i].row, 0, 2);
                        _retInfo[j, _row] = _initInfo[i].Symbol[j];
                    }
                }
            }
            return _retInfo;
        }

        /// <summary>
        /// Replays the stored gamble amount as both the win and the total for OnScrollWin;
        /// RepeatGambleWin does the same.
        /// </summary>
        void RefreshGambleWin()
        {
            OnScrollWin(_lGambleAmount, _lGambleAmount);
        }

        /// <summary>
        /// Used in this file as the divisor that turns server amounts into displayed values. As a
        /// double, a zero value yields Infinity or NaN instead of an exception.
        /// </summary>
        internal double RoomType
        {
            get
            {
                return _roomType;
            }
        }

        /// <summary>
        /// Tells the server how many auto spins remain under sub-command 15, and is ignored when it
        /// is not the player's turn. A value of 0 is what the button reset paths send.
        /// </summary>
        internal void SendAutoTimes(int _autoTimes)
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            CS_SUBS_SET_AUTO_TIMES _info = new CS_SUBS_SET_AUTO_TIMES
            {
                autoTimes = _autoTimes
            };
            string _msg = JsonUtility.ToJson(_info);
            int _iSubCmd = 15;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, _iSubCmd, _msg);
            IncrementRound();
        }

        /// <summary>
        /// Reflects the bOpenGamble flag from the last jackpot turn-over or small-game select
        /// message.
        /// </summary>
        internal bool IsGambleOpen
        {
            get
            {
                return _bOpenGamble;
            }
        }

        /// <summary>
        /// Routes a server event to its handler by Id; each Id reads a different payload field of
        /// the event. Ids not listed (for example 7, 9, 11, 16 and 17) are ignored. Only Ids 1 and
        /// 2 receive _bReconnect.
        /// </summary>
        void DispatchServerEvent(Dragons5Event _event, bool _bReconnect)
        {
            switch (_event.Id)
            {
                case 1:
                    ApplyGameStart(_event.scStart, _bReconnect);
                    break;
                case 2:
                    HandleSmallGameStart(_event.scSmallStart, _bReconnect);
                    break;
                case 3:
                    OnReceiveUpdateJackpotPool(_event.message3);
                    break;
                case 4:
                    OnJackpotStart(_event.jackpotStart);
                    break;
                case 5:
                    ApplyJackpotTurnOver(_event.message5);
                    break;
                case 6:
                    ApplySmallGameSelect(_event.scSmallDragon);
                    break;
                case 8:
                    OnPlayerLeave(_event.leaveInfo);
                    break;
                case 10:
                    OnBetChanged(_event.BroadChangeBet);
                    break;
                case 12:
                    HandleGambleStart(_event.message12);
                    break;
                case 13:
                    OnReceiveGambleResult(_event.GambleSelect);
                    break;
                case 14:
                    // Id 14 carries no payload that is read; the stored _lGambleAmount is replayed
                    // instead.
                    RepeatGambleWin();
                    break;
                case 15:
                    OnSetAutoTimes(_event.setAutoTimes);
                    break;
                case 18:
                    ApplyBalanceRefresh(_event.refreshBalance);
                    break;
                case 19:
                    ContinueAfterSpin();
                    break;
            }
        }

        /// <summary>
        /// Advances the logic sequence by one through its getter and setter.
        /// </summary>
        void AdvanceRound()
        {
            SetLogicSeq(GetLogicSeq() + 1);
        }

        /// <summary>
        /// Checks the logicSeq field of an event's payload via ValidateSequence for the Ids listed.
        /// Id 18 and every unlisted Id (8, 14 and 19 among those DispatchServerEvent handles)
        /// return false. A payload field that is null for its Id throws NullReferenceException.
        /// </summary>
        bool IsLogicSeqValid(Dragons5Event _event)
        {
            bool _ret = false;
            switch (_event.Id)
            {
                case 1:
                    _ret = ValidateSequence(_event.scStart.logicSeq);
                    break;
                case 2:
                    _ret = ValidateSequence(_event.scSmallStart.logicSeq);
                    break;
                case 4:
                    _ret = ValidateSequence(_event.jackpotStart.logicSeq);
                    break;
                case 5:
                    _ret = ValidateSequence(_event.message5.logicSeq);
                    break;
                case 6:
                    _ret = ValidateSequence(_event.scSmallDragon.logicSeq);
                    break;
                case 10:
                    _ret = ValidateSequence(_event.BroadChangeBet.logicSeq);
                    break;
                case 15:
                    _ret = ValidateSequence(_event.setAutoTimes.logicSeq);
                    break;
                case 12:
                    _ret = ValidateSequence(_event.message12.logicSeq);
                    break;
                case 13:
                    _ret = ValidateSequence(_event.GambleSelect.logicSeq);
                    break;
                case 3:
                    _ret = ValidateSequence(_event.message3.logicSeq);
                    break;
                case 18:
                    break;
            }
            return _ret;
        }

        /// <summary>
        /// Parses a turn-over snapshot, keeps its total win and clears the displayed jackpot win.
        /// Each dragon already turned is redrawn at its posX, with the number of turned dragons
        /// passed for every entry. A null haveTurnOver list leaves the jackpot display untouched.
        /// </summary>
        void ApplyTurnOverScene(string _info)
        {
            Dragons5Proto.TurnOverDragon_Scene _curInfo = JsonUtility.FromJson<Dragons5Proto.TurnOverDragon_Scene>(_info);
            _lCurTotalWin = _curInfo.totalWin;
            m_GameTextScp.SetJackpotWinValue(0);
            if (_curInfo.haveTurnOver != null)
            {
                for (int i = 0; i < _curInfo.haveTurnOver.Length; i++)
                {
                    m_JackpotScp.SetDragonTrun(_curInfo.haveTurnOver[i].posX, _curInfo.haveTurnOver.Length, _curInfo.haveTurnOver[i].Dragon);
                    if (m_JackpotScpV != null)
                    {
                        m_JackpotScpV.SetDragonTrun(_curInfo.haveTurnOver[i].posX, _curInfo.haveTurnOver.Length, _curInfo.haveTurnOver[i].Dragon);
                    }
                }
            }
        }
        /// <summary>
        /// Starts SettlementRoutine without keeping the coroutine handle, so each call adds another
        /// run that cannot be stopped on its own.
        /// </summary>
        void StartResultRoutine()
        {
            StartCoroutine(SettlementRoutine());
        }

        /// <summary>
        /// Stops the rhombus animation on each frame animation component that exists.
        /// </summary>
        internal void PlayFrameAnimations()
        {
            if (null != m_FrameAniScp)
            {
                m_FrameAniScp.StopRhomusAnim();
            }
            if (null != m_FrameAniScpV)
            {
                m_FrameAniScpV.StopRhomusAnim();
            }
        }
        /// <summary>
        /// The main roots and the coin root are dereferenced without null checks, while their
        /// V-suffixed counterparts are optional.
        /// </summary>
        void ApplyGameState(GameState e)
        {
            //closeojb
            if (e != GameState.enGameState_In_Select_Dragons)
            {
                // Closing pages of other states first means a state change never leaves a previous
                // page such as the dragon selection or gamble open over the new one.
                CloseSelectDragon();
            }

            if (e != GameState.enGameState_In_GAMBLE)
            {
                CloseGamble();
            }

            if (e != GameState.enGameState_In_SmallGame)
            {
                if (m_FreeLianhuaRoot != null) m_FreeLianhuaRoot.SetActive(false);
                if (m_FreeLianhuaRootV != null) m_FreeLianhuaRootV.SetActive(false);
            }


            // Every state starts with the check mark cleared and all content roots hidden, so each
            // case below has to re-enable exactly what it needs.
            m_GameButtonScp.SetCheck(false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetCheck(false);
            }
            m_MainGameRoot.SetActive(false);
            m_MainGameRoot.transform.parent.gameObject.SetActive(false);
            if (m_MainGameRootV != null)
            {
                m_MainGameRootV.SetActive(false);
                m_MainGameRootV.transform.parent.gameObject.SetActive(false);
            }

            m_CoinAndIngost3DRoot.SetActive(false);
            if (m_CoinAndIngost3DRootV != null)
            {
                m_CoinAndIngost3DRootV.SetActive(false);
            }

            m_JackpotRoot.SetActive(false);
            if (m_JackpotRootV != null)
            {
                m_JackpotRootV.SetActive(false);
            }

            m_FreeGameRoot.SetActive(false);
            if (null != m_FreeGameRootV)
            {
                m_FreeGameRootV.SetActive(false);
            }

            m_BigBagRoot.SetActive(false);
            if (null != m_BigBagRootV)
            {
                m_BigBagRootV.SetActive(false);
            }

            m_FreeWinRoot.SetActive(false);
            if (null != m_FreeWinRootV)
            {
                m_FreeWinRootV.SetActive(false);
            }


            // The state is stored after the roots are hidden but before the switch runs. Code
            // reached from the switch, such as ShowGamble, already sees the new
            // state.
            _curGameStatus = e;
            switch (e)
            {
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
                    {
                        m_GameButtonScpV.vSetButtonsActive(true);
                    }
                    // Spin buttons are reset here so a press blocked in the previous state does
                    // not keep the button locked.
                    m_SpinButton.ResetCannotClickState();

                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.ResetCannotClickState();
                    }

                    // The 3D coin root is re-enabled only when m_RuleRoot is null, so an open
                    // rules root keeps it hidden.
                    if (null == m_RuleRoot)
                    {
                        m_CoinAndIngost3DRoot.SetActive(true);
                        if (m_CoinAndIngost3DRootV != null)
                        {
                            m_CoinAndIngost3DRootV.SetActive(true);
                        }
                    }
                    break;
                case GameState.enGameState_In_SmallGame:
                    LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_BG_FREEGAME));

                    m_FreeGameRoot.SetActive(true);
                    m_FreeGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_FreeGameRootV != null)
                    {
                        m_FreeGameRootV.SetActive(true);
                        m_FreeGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                    // Game buttons are disabled in the small game, matching ChangeBet and
                    // ChangeBetByIndex, which in that state toggle auto play instead of changing
                    // the bet.
                    m_GameButtonScp.vSetButtonsActive(false);
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.vSetButtonsActive(false);
                    }

                    if (null == m_RuleRoot)
                    {
                        m_CoinAndIngost3DRoot.SetActive(true);
                        if (m_CoinAndIngost3DRootV != null)
                        {
                            m_CoinAndIngost3DRootV.SetActive(true);
                        }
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
                    // Background music changes only when ShowSelectDragonPage reports success;
                    // otherwise the previous track keeps playing.
                    if (ShowSelectDragonPage())
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_BG_CHOOSEDRAGON));
                    }
                    break;
                case GameState.enGameState_In_TURNOVER_DRAGON:
                    LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_BG_GAMBLE));
                    m_JackpotRoot.SetActive(true);
                    if (m_JackpotRootV != null)
                    {
                        m_JackpotRootV.SetActive(true);
                    }
                    if (null != m_JackpotScp)
                    {
                        m_JackpotScp.vCheckAvatarData();
                    }
                    if (null != m_JackpotScpV)
                    {
                        m_JackpotScpV.vCheckAvatarData();
                    }
                    break;
                // The gamble state re-enables no root here; its visuals come from
                // ShowGamble.
                case GameState.enGameState_In_GAMBLE:
                    LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_BG_DRAGON));
                    ShowGamble();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs the same steps as EnableGameButtons: zero auto times locally, re-enable buttons,
        /// then report zero to the server.
        /// </summary>
        internal void ResetGameButtons()
        {
            SetAutoTimes2(0);
            m_GameButtonScp.Any(true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.Any(true);
            }
            SendAutoTimes(0);
        }

        /// <summary>
        /// Stores the server's full chip total, then resets the displayed chips from it;
        /// ApplyBalanceUpdate does the same two steps.
        /// </summary>
        void ApplyBalanceRefresh(SC_SUBS_REFRESH_BALANCE _info)
        {
            m_PlayerInfoScp.SetServerChipsCount(_info.allPacketJetton);
            m_PlayerInfoScp.ResetChipsFromServer(false);
        }
        /// <summary>
        /// Plays one dragon turn-over on both jackpot layouts and stores the server's current
        /// chips. On an award the jackpot number and win scroll are updated; without one the chip
        /// display is reset from the stored server value at once. bOpenGamble is stored last and
        /// read through IsGambleOpen.
        /// </summary>
        void ApplyJackpotTurnOver(SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON _curInfo)
        {
            m_JackpotScp.MakeTrun(_curInfo.posX, _curInfo.dragonSeqIndex, _curInfo.dragon);
            if (m_JackpotScpV != null)
            {
                m_JackpotScpV.MakeTrun(_curInfo.posX, _curInfo.dragonSeqIndex, _curInfo.dragon);
            }
            m_PlayerInfoScp.SetServerChipsCount(_curInfo.curJetton);
            if (_curInfo.bAward)
            {
                m_JackpotScp.ChangeNumberText(_curInfo.JackPotDragon);
                if (m_JackpotScpV != null)
                {
                    m_JackpotScpV.ChangeNumberText(_curInfo.JackPotDragon);
                }
                // totalWin is passed as the win and jackPotScore as the total, so the scroll can
                // show both values.
                OnScrollWin(_curInfo.totalWin, _curInfo.jackPotScore);
            }
            else
            {
                m_PlayerInfoScp.ResetChipsFromServer(false);
            }
            _bOpenGamble = _curInfo.bOpenGamble;
        }
        /// <summary>
        /// Opens the tips page and shows the text, passing 1f as the second argument. If the page
        /// cannot be opened or has no UITipsPage, the tip is dropped without error.
        /// </summary>
        internal void ShowTip(string _curInfo)
        {
            GameObject _descObj = PageManager.OpenPage(PageManager.TipsPagePath(), false);
            if (_descObj != null)
            {
                UITipsPage _tips = _descObj.GetComponent<UITipsPage>();
                if (_tips != null)
                {
                    _tips.ShowTips(_curInfo, 1f);
                }
            }
        }
        /// <summary>
        /// Prepares the room: resets buttons, whirls and jackpot views, hooks the spin buttons to
        /// this root, subscribes to whirl events and global events 9 and 14, then asks the server
        /// for the room. Each call adds another set of += subscriptions, so calling it twice would
        /// run every handler twice.
        /// </summary>
        internal void InitializeGame()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_BG_DRAGON), true);

            // The pending kick flag is cleared before anything else so a kick from a previous
            // session cannot trigger vMC_ExitRoomByWarning in OnRoundSettled.
            _bKnickFromServerForGetoutAfterScroll = false;
            m_GameButtonScp.ResetInit();
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.ResetInit();
            }
            m_ScrollWhirlScp.ToInit();
            if (null != m_ScrollWhirlScpV)
            {
                m_ScrollWhirlScpV.ToInit();
            }
            m_JackpotScp.ResetInit();
            if (null != m_JackpotScpV)
            {
                m_JackpotScpV.ResetInit();
            }
            if (null != m_SpinButton)
            {
                m_SpinButton.Init(this);
            }

            if (null != m_SpinButtonV)
            {
                m_SpinButtonV.Init(this);
            }



            // The main whirl drives win, sound, red bag, lianhua and frame events, while the
            // V-suffixed whirl only forwards scroll animations to PlayFrameAnimation.
            if (null != m_ScrollWhirlScp)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent += OnScrollStatusChanged2;
                m_ScrollWhirlScp.onScrollWinEvent += OnScrollWin;

                m_ScrollWhirlScp.onRedBagFlyEvent += StopFrameAnimations;
                m_ScrollWhirlScp.onPlayRechargedEvent += PlayFrameAnimationRange;

                m_ScrollWhirlScp.onPlayScrollAniEvent += PlayFrameAnimation2;
                m_ScrollWhirlScp.onPlaySound += PlaySound;

                m_ScrollWhirlScp.onPlayLianhuaEvent += ShowLianhuaEffect;
                m_ScrollWhirlScp.onSetLianhuaValueEvent += SetLianhuaValue;

                m_ScrollWhirlScp.onStopFrameAniEvent += StopFrameAnimation;
            }
            if (null != m_ScrollWhirlScpV)
            {
                m_ScrollWhirlScpV.onPlayScrollAniEvent += PlayFrameAnimation;
            }

            SetSceneId("17");
            LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Clear();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, new GlobalEventHandler(OnGlobalEventNotify));
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, new GlobalEventHandler(_OnGameClientBackFromBackground));
            // The rule root is released before the room is initialized, which also affects the
            // coin root checks on m_RuleRoot in ApplyGameState.
            ReleaseRuleRoot();
            InitRoomFromServer();

            m_GameTextScp.SetSpecialText(string.Empty);
            //add scroll listeren
            if (null != m_WhrilScp)
            {
                m_WhrilScp.AddDirectionListener(OnWhirlFinished);
            }
        }
        /// <summary>
        /// Parses a gamble snapshot, shows the card colour history and whether a card is already
        /// shown, and sets three win limits from the gamble amount divided by RoomType. If that
        /// conversion gives 5, the three limits are 5, 20 and 10. The gamble amount is then taken
        /// off the displayed chips and kept in _lGambleAmount for later replays.
        /// </summary>
        void ApplyGambleScene(string _info)
        {
            Gamble_Scene _curInfo = JsonUtility.FromJson<Gamble_Scene>(_info);
            if (m_GambleScp != null)
            {
                m_GambleScp.SetColors(_curInfo.cardColorHistory);
                m_GambleScp.SetHaveSelect(_curInfo.haveShowCard);
                long _tempValue = GameTiming.TruncateToLongExt(_curInfo.GambleAmount / RoomType);
                m_GambleScp.SetMaxWinValue(_tempValue);
                m_GambleScp.SetMaxWinValueQuadruple(_tempValue * 4);
                m_GambleScp.SetMaxWinValueDoble(_tempValue * 2);
            }
            m_PlayerInfoScp.ReduceChips(_curInfo.GambleAmount);
            _lGambleAmount = _curInfo.GambleAmount;
        }

        /// <summary>
        /// Stores a message in pendingMessage for later use.
        /// </summary>
        void SetPendingMessage(string _message)
        {
            pendingMessage = _message;
        }
        /// <summary>
        /// Enters dragon selection for the small game: lines are closed and the state is switched
        /// before the page opens, and ClickForStartSmallGame is passed as the page's callback. iBet
        /// is divided by 10, so an iBet of 25 shows as 2.5, matching the tenths used by ChangeBet.
        /// </summary>
        void ApplySmallGameSelect(SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON _retInfo)
        {
            vCloseLineThenShowOtherRoot();
            OnSwitchGameStatus(GameState.enGameState_In_Select_Dragons);

            if (null != m_SelectDragonPage)
            {
                m_SelectDragonPage.showSelectDragonPage(_retInfo.SelectWildName, new System.Action(ClickForStartSmallGame));
            }
            m_GameTextScp.SetLineCount(_retInfo.PayLineNum);
            m_GameTextScp.SetFreeGameAllowTime(_retInfo.rmaindSelectDragonTimes);
            m_GameTextScp.SetGameOneBet(_retInfo.iBet / 10f, _iLineCount);

            UpdateJackpotPool(_retInfo.GrandScore, _retInfo.MajorScore, _retInfo.MinorScore, _retInfo.MiniScore, false);
            m_GameTextScp.SetFreeGameTimes(_retInfo.curFreeTimes, _retInfo.curTotalFreeTimes);

            // The free-game total comes from the stored _lFreeGameTotalWin, not from this message.
            m_GameTextScp.TweenFreeGameTotalWin(GameTiming.TruncateToLongExt(_lFreeGameTotalWin / RoomType));
            ShowScrollAdWhirl(_retInfo.SelectWildName);
            //current variable
            _iFreeGameAllowTimes = _retInfo.rmaindSelectDragonTimes;
            _bOpenGamble = _retInfo.bOpenGamble;
        }
        /// <summary>
        /// Moves the bet by _nextPosition steps through _iBetAray and asks the server for it under
        /// sub-command 10. In the small game the buttons toggle auto play instead, and outside it
        /// CanSpin must allow a change.
        /// </summary>
        internal void ChangeBet(int _nextPosition)
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            if (_curGameStatus == GameState.enGameState_In_SmallGame)
            {
                m_GameButtonScp.ChangeGameAuto();
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.ChangeGameAuto();
                }
                return;
            }
            if (!CanSpin())
            {
                return;
            }
            // The current bet is found by comparing _iBetCount times ten, rounded to a long by
            // Convert.ToInt64, with each array entry. With entries 10, 20 and 50 and _iBetCount 5,
            // the match is index 2, and +1 gives 3, which wraps to 0 and requests 10. If no entry
            // matches, _curPosition stays 0 without the step applied.
            int _curPosition = 0;
            for (int i = 0; i < _iBetAray.Length; i++)
            {
                if (System.Convert.ToInt64(_iBetCount * 10f) == _iBetAray[i])
                {
                    _curPosition = i + _nextPosition;
                    break;
                }
            }
            // Stepping below the first entry wraps to the last one, so -1 from index 0 selects the
            // highest bet.
            if (_curPosition < 0)
            {
                _curPosition = _iBetAray.Length - 1;
            }
            if (_curPosition >= _iBetAray.Length)
            {
                _curPosition = 0;
            }
            CS_SUBS_BROAD_CHANGE_BET _info = new CS_SUBS_BROAD_CHANGE_BET
            {
                bet = _iBetAray[_curPosition]
            };
            string _msg = JsonUtility.ToJson(_info);
            int _iSubCmd = 10;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, _iSubCmd, _msg);
            IncrementRound();
        }
        /// <summary>
        /// Plays the gamble win sound when the text parses as an integer from 0 to 4; anything
        /// else, including text that fails to parse, plays nothing.
        /// </summary>
        internal void PlayGambleWinSound(string _info)
        {
            int _value = -1;
            if (int.TryParse(_info, out _value))
            {
                if (_value >= 0 && _value <= 4)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_GAMBLE_WIN));
                }
            }
        }
        void ApplyBalanceUpdate(SC_SUBS_REFRESH_BALANCE _curInfo)
        {
            m_PlayerInfoScp.SetServerChipsCount(_curInfo.allPacketJetton);
            m_PlayerInfoScp.ResetChipsFromServer(false);
        }

        /// <summary>
        /// Sends the free-game start request only when IsMyTurn allows it.
        /// </summary>
        void TryStartRound()
        {
            if (!IsMyTurn())
            {
                return;
            }

            SendFreeGameStart();
        }

        /// <summary>
        /// Runs the same parse-and-apply steps as ApplyGambleScene, so it also deducts the gamble
        /// amount from the displayed chips and replaces _lGambleAmount.
        /// </summary>
        void ApplyGambleResult(string _info)
        {
            Gamble_Scene _curInfo = JsonUtility.FromJson<Gamble_Scene>(_info);
            if (m_GambleScp != null)
            {
                m_GambleScp.SetColors(_curInfo.cardColorHistory);
                m_GambleScp.SetHaveSelect(_curInfo.haveShowCard);
                long _tempValue = GameTiming.TruncateToLongExt(_curInfo.GambleAmount / RoomType);
                m_GambleScp.SetMaxWinValue(_tempValue);
                m_GambleScp.SetMaxWinValueQuadruple(_tempValue * 4);
                m_GambleScp.SetMaxWinValueDoble(_tempValue * 2);
            }
            m_PlayerInfoScp.ReduceChips(_curInfo.GambleAmount);
            _lGambleAmount = _curInfo.GambleAmount;
        }

        /// <summary>
        /// Requests the bet at a given index under sub-command 10. Unlike ChangeBet there is no
        /// CanSpin check and no wrap, so _index must be within _iBetAray. In the small game it
        /// toggles auto play instead.
        /// </summary>
        internal void ChangeBetByIndex(int _index)
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            if (null == _iBetAray)
            {
                return;
            }
            if (_curGameStatus == GameState.enGameState_In_SmallGame)
            {
                m_GameButtonScp.ChangeGameAuto();
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.ChangeGameAuto();
                }
                return;
            }
            CS_SUBS_BROAD_CHANGE_BET _info = new CS_SUBS_BROAD_CHANGE_BET
            {
                bet = _iBetAray[_index]
            };
            string _msg = JsonUtility.ToJson(_info);
            int _iSubCmd = 10;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, _iSubCmd, _msg);
            IncrementRound();
        }

        /// <summary>
        /// Runs the same steps as ApplyTurnOverScene: store the total win, clear the jackpot win
        /// text and redraw every turned dragon.
        /// </summary>
        void ApplyTurnOverResult(string _info)
        {
            Dragons5Proto.TurnOverDragon_Scene _curInfo = JsonUtility.FromJson<Dragons5Proto.TurnOverDragon_Scene>(_info);
            _lCurTotalWin = _curInfo.totalWin;
            m_GameTextScp.SetJackpotWinValue(0);
            if (_curInfo.haveTurnOver != null)
            {
                for (int i = 0; i < _curInfo.haveTurnOver.Length; i++)
                {
                    m_JackpotScp.SetDragonTrun(_curInfo.haveTurnOver[i].posX, _curInfo.haveTurnOver.Length, _curInfo.haveTurnOver[i].Dragon);
                    if (m_JackpotScpV != null)
                    {
                        m_JackpotScpV.SetDragonTrun(_curInfo.haveTurnOver[i].posX, _curInfo.haveTurnOver.Length, _curInfo.haveTurnOver[i].Dragon);
                    }
                }
            }
        }
        /// <summary>
        /// Handler for event Id 14: replays the stored gamble amount as both win and total.
        /// </summary>
        void RepeatGambleWin()
        {
            OnScrollWin(_lGambleAmount, _lGambleAmount);
        }
        /// <summary>
        /// Sends an empty gamble-select body under sub-command 14 when it is the player's turn. No
        /// IncrementRound follows, unlike the bet and auto-times senders.
        /// </summary>
        internal void SendGambleSelect2()
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            CS_SUBS_GAMBLE_SELECT _info = new CS_SUBS_GAMBLE_SELECT();
            string _msg = JsonUtility.ToJson(_info);
            int _iSubCmd = 14;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, _iSubCmd, _msg);
        }

        /// <summary>
        /// Finishes a spin or bonus step: stops text tweens, closes the gamble view, shows the win
        /// converted by RoomType, and clears the scrolling flag. The next step depends on
        /// _curGameStatus; every branch except the small game's last spin and the turn-over and
        /// gamble states checks the pending server kick.
        /// </summary>
        internal void OnRoundSettled(long _deltaChangeValue, long _totalWin)
        {
            m_GameTextScp.KillTweens();
            if (m_GambleScp != null)
            {
                m_GambleScp.HideGamble();
            }
            long _winFlowSum = _deltaChangeValue;
            long _winJetton = _totalWin;
            m_GameTextScp.TweenGameTotalWin(GameTiming.TruncateToLongExt(_winFlowSum / RoomType), 0f, false);

            SetIsScrolling(false);
            if (_curGameStatus == GameState.enGameState_In_CommonGame)
            {
                // A pending free game takes precedence over a pending jackpot when both flags are
                // set. A positive win is added without a refresh before the trigger starts.
                if (_bIsFreeGameWill)
                {
                    if (null != m_PlayerInfoScp && _winFlowSum > 0)
                    {
                        m_PlayerInfoScp.AddChipsNoRefresh(_winFlowSum);
                    }
                    StartFreeGameTrigger(true);
                }
                else if (_bIsJackpotWIll)
                {
                    if (null != m_PlayerInfoScp && _winFlowSum > 0)
                    {
                        m_PlayerInfoScp.AddChipsNoRefresh(_winFlowSum);
                    }
                    // The jackpot trigger is told whether this spin won anything, using the raw
                    // delta.
                    StartJackpotTrigger(_deltaChangeValue > 0);
                }
                else
                {
                    // On a plain spin the auto timer is rescheduled, the check mark lights only
                    // for a positive win, and the chip display refreshes from the server only when
                    // something was won.
                    UpdateAutoNextTime(false);

                    m_GameButtonScp.SetCheck(_winFlowSum > 0f);
                    m_GameButtonScp.SetAutoTotalView(_bIsAuto, _iAutoTimes,false);
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetCheck(_winFlowSum > 0f);
                        m_GameButtonScpV.SetAutoTotalView(_bIsAuto, _iAutoTimes,false);
                    }

                    if (null != m_PlayerInfoScp && _winFlowSum > 0)
                    {
                        m_PlayerInfoScp.ResetChipsFromServer(true);
                    }
                }

                // The kick runs after the win handling, so a pending exit still lets this spin's
                // chips and views update first.
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    vMC_ExitRoomByWarning();
                }
            }
            else if (_curGameStatus == GameState.enGameState_In_SmallGame)
            {
                m_GameTextScp.SetFreeGameAllowTime(_iFreeGameAllowTimes);
                // A free-spin count of 0 ends the small game with the free-game win screen and
                // skips the kick check; otherwise the next free spin is scheduled.
                if (_iFreeTimes == 0)
                {
                    ShowFreeGameWin();
                }
                else
                {
                    UpdateAutoNextTime(false);
                    if (_bKnickFromServerForGetoutAfterScroll)
                    {
                        vMC_ExitRoomByWarning();
                    }
                }
            }
            else if (_curGameStatus == GameState.enGameState_In_TURNOVER_DRAGON)
            {
                // The current time is recorded before the jackpot win coroutine starts, which
                // receives both the delta and the total win.
                _fUpdateJackpotPoolTime = UnityEngine.Time.time;
                StartJackpotWinCoroutine(_winFlowSum, _winJetton);
            }
            else if (_curGameStatus == GameState.enGameState_In_GAMBLE)
            {
                // The gamble credits _totalWin, not the delta, with an animation, then leaves the
                // gamble.
                if (null != m_PlayerInfoScp && _winJetton > 0)
                {
                    m_PlayerInfoScp.AddChipsWithAnimation(_winJetton);
                }
                StartGambleLeave();
            }
            else
            {
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    vMC_ExitRoomByWarning();
                }
            }
        }
    }
}
