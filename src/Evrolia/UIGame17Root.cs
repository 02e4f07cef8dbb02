/*
 * Runs one player's seat in a reel slot game: it turns button presses into start requests to the
 * game server, applies the server's start reply to the reels, and sends the end of each spin on to
 * ordinary payout, free-game, jackpot or gamble handling. Most visual actions are mirrored on a
 * main set of components and an optional second set whose fields end in V, which is null-checked
 * before use. Bets travel as tenths: the local float bet is multiplied by 10 for a request, and
 * the server's integer is divided by 10 on receipt. Each start request advances a logic sequence
 * counter, and ValidateSequence compares that counter with server sequence numbers and asks for a
 * game revert on a mismatch. Auto-play fields and the pending free-game and jackpot flags set from
 * the start reply decide what TryStartGame allows and what OnScrollWin does next.
 */
using UnityEngine;
using System;
using Dragons5Proto;

namespace Evrolia
{
    internal sealed partial class UIGame17Root : MonoBehaviour 
    {
        internal void SendSetAutoTimes()
        {
            // The request carries a freshly constructed CS_SUBS_SET_AUTO_TIMES with no fields
            // assigned, so JsonUtility serializes only its default public field values.
            CS_SUBS_SET_AUTO_TIMES TmpSendData = new CS_SUBS_SET_AUTO_TIMES();
            string jsonString = JsonUtility.ToJson(TmpSendData);
            // Sub-command id that tells the server which game message this is; TryStartGame uses a
            // different id for the same command code.
            int m_nSubID = 19;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, m_nSubID, jsonString);
        }

        /// <summary>
        /// Returns true when the game had to be reverted and false when the sequence was accepted
        /// and stored, so callers can stop processing a message on true.
        /// </summary>
        private bool ValidateSequence(int iSeq)
        {
            Debug.LogError("ISEQ:" + iSeq + ":" + GetLogicSeq());
            // The incoming number may equal the local counter or lead it by one or two; for a
            // local value of 5, incoming 5, 6 or 7 pass, while 4 or 8 trigger a revert.
            if (GetLogicSeq() != iSeq && GetLogicSeq() != iSeq - 1 && GetLogicSeq() != iSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + iSeq + ":" + GetLogicSeq());
                // -1 marks the counter as unsynchronised until an accepted sequence overwrites it
                // at the end of this method.
                SetLogicSeq(-1);
                // The heartbeat time is pushed two seconds past now before the revert request is
                // sent.
                SocketManager.SetHeartBeatTime(Time.realtimeSinceStartup + 2f);
                SocketManager.SendRevertGame();
                return true;
            }
            // On acceptance the local counter jumps to the server's value, so a lead of one or two
            // is absorbed.
            SetLogicSeq(iSeq);
            return false;
        }

        /// <summary>
        /// 发送游戏投币启动
        /// </summary>
        internal bool TryStartGame()
        {
            // Each guard below returns false without sending anything: not this player's turn,
            // reels still spinning, or a free game or jackpot already announced by the last start
            // reply.
            if (_bIsMyPlayNow==false) return false;
            Debug.Log("send game start + " + IsSpinning());
            if (IsSpinning() == true) return false;
            if (_bIsFreeGameWill == true) return false;
            if (_bIsJackpotWIll == true) return false;

            // Cost of one spin is bet × lines × RoomType, converted with rounding; for a bet of
            // 2.5 on 9 lines in room type 2 the player must afford 45 chips.
            if (m_PlayerInfoScp.CanAffordChips(System.Convert.ToInt64(_iBetCount * _iLineCount * RoomType)) == false)
            {
                // With too few chips, auto-play resets the game buttons silently, while a manual
                // press shows the coin-shortage tip instead.
                if(_bIsAuto)
                {
                    ResetGameButtons();
                }
                else
                {
                    ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_TIPS_COIN_SHORTAGE));
                }
                return false;
            }

            CS_SUBS_GAME_START TmpSendData = new CS_SUBS_GAME_START();
            TmpSendData.LineCount = _iLineCount;
            // The bet is sent as an integer in tenths, so 2.5 becomes 25; ApplyGameStart and
            // OnBetChanged divide by 10 on the way back.
            TmpSendData.iBet = System.Convert.ToInt32(_iBetCount * 10.0f);
            TmpSendData.bIsAuto = _bIsAuto;

            string jsonString = JsonUtility.ToJson(TmpSendData);
            int m_nSubID = 1;
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, GameId, m_nSubID, jsonString);
            // The counter is raised only after the request is sent, so it rises once per request
            // actually issued.
            IncrementRound();

            //按钮设置问题
            if(_bIsAuto==false)
            {
                m_GameButtonScp.SetAllButtonCanNotBeClick();
                if(m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetAllButtonCanNotBeClick();
                }
            }

            // Records a deadline of now plus the fade duration for this request; ApplyGameStart
            // sets it back to -1 when the server's reply is applied.
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + GameTiming.FadeDuration;
            return true;
        }

        internal bool TrySendGameStart()
        {
            // Same result as TryStartGame, including its guards and side effects.
            return TryStartGame();
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        internal void ToggleExitBox()
        {
            //玩家在自由局中不可退出
            if (IsMyTurn() == true && CurrentGameStatus() == GameState.enGameState_In_SmallGame)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT));
                return;
            }

            // A non-null handle means a box is already open, so this call closes it and clears the
            // handle.
            if (_gTuichuBox != null)
            {
                PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                _gTuichuBox = null;
                return;
            }

            // If the page opens but has no UIMessageBoxPage, the handle is still kept, so the next
            // call will close it rather than retry.
            _gTuichuBox = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
            if (_gTuichuBox != null)
            {
                UIMessageBoxPage m_Page = _gTuichuBox.GetComponent<UIMessageBoxPage>();
                if (m_Page != null)
                {
                    m_Page
                        .SetMessageBox(
                        MessageBoxType.enMessageBoxType_OK_CACNEL,
                        LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE),
                        LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BACKPAGE_BACK_MAKESURE),
                        OnExitConfirm
                        );
                }
            }
        }

        /// <summary>
        /// 播放jc动画1
        /// </summary>
        private void StartJackpotWinCoroutine(long winGold, long jackpotEnterPoolNum)
        {
            // Only one jackpot-win routine runs at a time; a new win stops the previous one before
            // starting its own.
            if(_jackpotWinCor != null)
            {
                StopCoroutine(_jackpotWinCor);
            }
            _jackpotWinCor = StartCoroutine(JackpotWinRoutine(winGold, jackpotEnterPoolNum));
        }

        internal string CachedText()
        {
            return _cachedText;
        }

        internal void PlayGambleWinSound2(string lines)
        {
            int nLines = -1;
            // Text that is not an integer plays nothing, and so do parsed values outside 0 to 4
            // inclusive; for example "3" plays the sound and "5" does not.
            if (int.TryParse(lines, out nLines))
            {
                if (nLines >= 0 && nLines <= 4)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_GAMBLE_WIN));
                }
            }
        }

        private void StartSettlementRoutine()
        {
            // The routine is not stored, so repeated calls can leave several settlement routines
            // running together.
            StartCoroutine(SettlementRoutine());
        }

        /// <summary>
        /// 敲莲花
        /// </summary>
        internal void ShowLianhuaEffect(bool a)
        {
            Debug.Log("---------------SHow lian hua --------------------");
            // With neither lotus root assigned there is nothing to show, so the call only logs and
            // returns.
            if(m_FreeLianhuaRoot == null && m_FreeLianhuaRootV == null)
            {
                Debug.Log("App error");
                return;
            }

            // A missing root counts as already active, so the method returns when every assigned
            // root is showing; this early return also skips the false branch, meaning
            // GambleRoutine is not restarted while the roots are visible.
            if ((m_FreeLianhuaRoot == null || m_FreeLianhuaRoot.activeSelf == true)
                && (m_FreeLianhuaRootV == null || m_FreeLianhuaRootV.activeSelf == true)) return;

            // True switches on the lotus roots, the frame animations and the multiplier roots on
            // both sets; false restarts GambleRoutine after stopping any earlier run of it.
            if (a)
            {
                if (m_FreeLianhuaRoot != null)
                {
                    m_FreeLianhuaRoot.SetActive(true);
                }

                if (m_FreeLianhuaRootV != null)
                {
                    m_FreeLianhuaRootV.SetActive(true);
                }

                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.Show(true);
                }

                if(m_FrameAniScpV!=null)
                {
                    m_FrameAniScpV.Show(true);
                }

                if (m_FreeMuliteRoot != null)
                {
                    m_FreeMuliteRoot.SetActive(true);
                }

                if(m_FreeMuliteRootV != null)
                {
                    m_FreeMuliteRootV.SetActive(true);
                }
            }
            else
            {
                if (_freeGameShowLianhuaCor != null)
                {
                    StopCoroutine(_freeGameShowLianhuaCor);
                }
                _freeGameShowLianhuaCor = StartCoroutine(GambleRoutine());
            }
        }

        internal bool ShowSelectDragon()
        {
            // A page opened earlier is reactivated as is; SetBonusGame is only called when the
            // page is first created, so the free-game count passed to it is not refreshed on
            // reuse.
            if (m_SelectDragonRoot != null)
            {
                m_SelectDragonRoot.SetActive(true);
                return true;
            }

            m_SelectDragonRoot = PageManager.OpenPage(
                PageManager.Game17ChoiceDragonPagePrefab,
                PlayerPrefKeys.SlotMachineName);

            // Returns false when the page cannot be opened or lacks UIGame17ChoiceDragonPage; in
            // the second case m_SelectDragonRoot stays set, so a later call reactivates it instead
            // of opening a new page.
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

        internal float BetAmount() {
            return _iBetCount;
        }

        private void SetResultIndex(int value)
        {
            viewIndex = value;
        }

        /// <summary>
        /// 滚筒变色
        /// </summary>
        /// <param name="scrollStatus"></param>
        private void OnScrollStatusChanged(UIGame17ScrollWhirlScp.ScrollState scrollStatus)
        {
            if (scrollStatus == UIGame17ScrollWhirlScp.ScrollState.PreScroll)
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
            else if (scrollStatus == UIGame17ScrollWhirlScp.ScrollState.Scrolling)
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
            else if (scrollStatus == UIGame17ScrollWhirlScp.ScrollState.Settlement)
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

        internal static UIGame17Root Instance()
        {
            return _instance;
        }

        /// <summary>
        /// Sends the free-game start only when it is not this player's turn; during this player's
        /// turn it does nothing.
        /// </summary>
        private void ContinueAfterSpin()
        {
            if (IsMyTurn()==true)
            {
                return;
            }

            SendFreeGameStart();
        }

        /// <summary>
        /// 自由局获胜
        /// </summary>
        private void ShowFreeGameWin()
        {
            UnityEngine.Debug.Log("Free game win now");

            // Clearing the pending free-game flag lets TryStartGame accept starts again.
            _bIsFreeGameWill = false;
            // Any earlier free-game win routine is stopped first so only one plays.
            if (_freeGameWinCor != null)
            {
                StopCoroutine(_freeGameWinCor);
            }
            _freeGameWinCor = StartCoroutine(PlayDelayedRoutine());
        }

        private void SetAutoTimes2(int iAutoTimes)
        {
            // Zero or a negative count switches auto-play off and clears the counter; any positive
            // count switches it on with that many spins.
            if(iAutoTimes <= 0)
            {
                _bIsAuto = false;
                _iAutoTimes = 0;
                return;
            }

            _bIsAuto = true;
            _iAutoTimes = iAutoTimes;
            UnityEngine.Debug.Log(PlayerPrefKeys.ColorizeText(4, "change auto bool to true" + _iAutoTimes.ToString()));
        }

        /// <summary>
        /// 按下启动
        /// </summary>
        internal void HandleScrollState()
        {
            // Starting needs idle reels, the ordinary game state and a clickable spin button; the
            // button is set to unclickable only when TryStartGame actually sent a request.
            if (m_ScrollWhirlScp.GetCurScrollUpLockStatus() == UIGame17ScrollWhirlScp.ScrollState.PreScroll 
                && CurrentGameStatus() == GameState.enGameState_In_CommonGame
                && m_SpinButton.ButtonStatusSnapshot() != UIGame17SpinButton.ButtonStatus.CanNotClick)
            {
                if (TryStartGame() == true)
                {
                    m_SpinButton.SetButtonStatus(UIGame17SpinButton.ButtonStatus.CanNotClick);
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.SetButtonStatus(UIGame17SpinButton.ButtonStatus.CanNotClick);
                    }
                }
            }
            else if (m_ScrollWhirlScp.GetCurScrollUpLockStatus() == UIGame17ScrollWhirlScp.ScrollState.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.ForceStopWithPressButton();
                }

                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.ForceStopWithPressButton();
                }

                // On this player's turn a forced stop also hands control to the free-game reel
                // manager.
                if (IsMyTurn() == true)
                {
                    FreeGameScrollWhirlScrollManger();
                }
            }
            else if (m_ScrollWhirlScp.GetCurScrollUpLockStatus() == UIGame17ScrollWhirlScp.ScrollState.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.JumpToSettlement();
                }

                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.JumpToSettlement();
                }
            }
            else if (m_ScrollWhirlScp.GetCurScrollUpLockStatus() == UIGame17ScrollWhirlScp.ScrollState.Settlement)
            {
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.ForceHideScrollLottery();
                }

                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.ForceHideScrollLottery();
                }

                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.ForceScrollDirectlyStop();
                }

                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.ForceScrollDirectlyStop();
                }
            }
        }

        /// <summary>
        /// 滚筒是否中
        /// </summary>
        internal bool CanSpin()
        {
            // True only on this player's turn, in the initial or ordinary game state, with the
            // main reels idle; free games, jackpot and gamble states always give false.
            bool bSuccess = false;

            if (IsMyTurn() == false)
            {
                return false;
            }

            if (CurrentGameStatus() == GameState.enGameState_Init || CurrentGameStatus() == GameState.enGameState_In_CommonGame)
            {
                if (m_ScrollWhirlScp.GetCurScrollUpLockStatus() == UIGame17ScrollWhirlScp.ScrollState.PreScroll)
                {
                    bSuccess = true;
                }
            }
            return bSuccess;
        }

        internal void RefreshButtonStates()
        {
            m_GameButtonScp.SetCloseBtn(true);
            m_GameButtonScp.SetAutoTotalView(_bIsAuto, _iAutoTimes, false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetCloseBtn(true);
                m_GameButtonScpV.SetAutoTotalView(_bIsAuto, _iAutoTimes, false);
            }

            // Auto-play resumes, without the stop-and-continue option, only when spins remain on
            // the counter.
            if(_iAutoTimes > 0)
            {
                ResumeAuto(false);
            }

            // A long press held on the spin button also reschedules the next auto spin.
            if(m_SpinButton!= null && m_SpinButton.CurrentClickStatus() == UIGame17SpinButton.ClickStatus.LongStatus)
            {
                UpdateAutoNextTime(false);
            }
        }

        /// <summary>
        /// Builds a grid indexed [column, row]: entry j of each list's Symbol array goes to column
        /// j, and the list's row is clamped to 0..2, so a list with row 7 writes into row 2 and can
        /// overwrite another list's symbols.
        /// </summary>
        private string[,] BuildSymbolGrid2(SymbolList[] symbolLists)
        {
            if (symbolLists == null)
            {
                return null;
            }

            // Cells no list writes stay null; a Symbol array longer than five entries throws
            // IndexOutOfRangeException.
            string[,] symbolGrid = new string[5, 3];
            for (int i = 0; i < symbolLists.Length; ++i)
            {
                if (symbolLists[i].Symbol != null)
                {
                    for (int j = 0; j < symbolLists[i].Symbol.Length; ++j)
                    {
                        int row = Mathf.Clamp(symbolLists[i].row, 0, 2);
                        symbolGrid[j, row] = symbolLists[i].Symbol[j];
                    }
                }
            }
            return symbolGrid;
        }

        internal void SetIsSpinning(bool value)
        {
            _isSpinning = value;
        }

        private void StartFreeGameTrigger(bool bHaveGold)
        {
            // Stops any running trigger routine so a second call restarts the free-game trigger
            // instead of running two at once.
            if (_freeGameTriggerCor != null)
            {
                StopCoroutine(_freeGameTriggerCor);
            }
            _freeGameTriggerCor = StartCoroutine(FreeGameTriggerRoutine(bHaveGold));
        }

        internal void ShowRule()
        {
            // An existing rule page is only reactivated; the 3D coin roots are hidden only when
            // the page is first opened.
            if (m_RuleRoot != null)
            {
                m_RuleRoot.SetActive(true);
                return;
            }

            m_RuleRoot = PageManager.OpenPage(
                PageManager.Game17RulePagePrefab,
                PlayerPrefKeys.SlotMachineName);

            if (m_RuleRoot != null)
            {
                if (m_CoinAndIngost3DRoot)
                {
                    m_CoinAndIngost3DRoot.SetActive(false);
                }

                if (m_CoinAndIngost3DRootV)
                {
                    m_CoinAndIngost3DRootV.SetActive(false);
                }
            }
        }

        internal bool IsSpinning()
        {
            return _isSpinning;
        }

        internal bool IsMyTurn()
        {
            return _bIsMyPlayNow;
        }

        private void EnterSmallGame()
        {
            // Switching to the small-game state before rescheduling means the auto timer is worked
            // out for the new state.
            OnSwitchGameStatus(GameState.enGameState_In_SmallGame);
            UpdateAutoNextTime(false);
        }

        /// <summary>
        /// Applies the server's start reply: it syncs chips and bet, deducts the spin cost locally,
        /// loads symbols and pay lines into the reels, and records which outcome will follow the
        /// spin. bIsRevert is true when the reply is replayed after a revert, which keeps the last
        /// server timestamp unchanged.
        /// </summary>
        private void ApplyGameStart(SC_SUBS_GAME_START recData, bool bIsRevert)
        {
            // The server chip count is set first, and the local cost of this spin is then deducted
            // from it further down.
            m_PlayerInfoScp.SetServerChipsCount(recData.curJetton);
            _lFreeGameTotalWin = 0;
            UpdateFreeGameView(string.Empty);
            // -1 clears the deadline TryStartGame set, marking that the reply has arrived.
            _fLocalResendOrRecetStartTime = -1;
            if (bIsRevert == false)
            {
                _lLastServerTimestamp = recData.timestamp;
            }
            vCloseLineThenShowOtherRoot();
            // Bet arrives in tenths: iBet 25 gives a bet of 2.5.
            _iBetCount = recData.iBet / 10.0f;
            _iLineCount = recData.iLineCnt;
            _lCurTotalWin = recData.iTotalWinScore;

            m_GameTextScp.SetGameTotalWin(0);

            OnSwitchGameStatus(GameState.enGameState_In_CommonGame);

            UpdateJackpotPool(recData.GrandScore, recData.MajorScore, recData.MinorScore, recData.MiniScore, true);
            m_GameTextScp.SetGameTotalBet(System.Convert.ToInt64(_iBetCount * _iLineCount));
            // Uses the same rounded bet × lines × RoomType cost that TryStartGame checked before
            // sending.
            m_PlayerInfoScp.ReduceChips(System.Convert.ToInt64(_iBetCount * _iLineCount * RoomType));

            string[,] iLineBolck = BuildSymbolGrid2(recData.iLineBolck);

            m_ScrollWhirlScp.SetServerSymbols(iLineBolck, false);
            // The reels receive the winning lines and the total win together, so they can show
            // both at settlement.
            m_ScrollWhirlScp.SetPayLines(recData.winPayLineInfo, _lCurTotalWin);
            m_ScrollWhirlScp.SetServerTime(recData.timestamp);

            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.SetServerSymbols(iLineBolck, false);
                m_ScrollWhirlScpV.SetPayLines(recData.winPayLineInfo, _lCurTotalWin);
                m_ScrollWhirlScpV.SetServerTime(recData.timestamp);
            }

            // These flags block TryStartGame and steer OnScrollWin: a pending free game or jackpot
            // sends the end of the spin into the matching trigger instead of the ordinary payout.
            _bIsJackpotWIll = recData.bHaveJackPot;
            _bIsFreeGameWill = recData.bHaveSmallGame;
            if (_bIsFreeGameWill == true)
            {
                // Auto-play is paused ahead of a free game so no further start request is timed
                // while it is pending.
                PauseAuto();
            }

            SetAutoTimes2(recData.autoTimes);
            // The auto display shows on only when auto-play is on and not paused, so a pending
            // free game shows it off even with spins left.
            m_GameButtonScp.SetAutoTotalView(_bIsAuto && !_bIsAutoPasume, recData.autoTimes, true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoTotalView(_bIsAuto && !_bIsAutoPasume, recData.autoTimes, true);
            }

            m_GameTextScp.SetGameUniqueId(recData.periode.ToString());
            m_GameTextScp.SetJackpotUniqueId(recData.periode.ToString());

            _bOpenGamble = recData.bOpenGamble;

            // One text block per winning line; odds are winScore × SelectMultiplier and win total
            // is odds × bet, so winScore 5, multiplier 2 and bet 2.5 show odds 10 and win total
            // 25.
            if (recData.winPayLineInfo != null)
            {
                string curPeriodAndLineValue = string.Empty;
                for (int i = 0; i < recData.winPayLineInfo.Length; ++i)
                {
                    curPeriodAndLineValue = curPeriodAndLineValue + "Periode : " + recData.periode.ToString() + "\n";
                    curPeriodAndLineValue = curPeriodAndLineValue + "Line : " + recData.winPayLineInfo[i].iLineNum.ToString() + "\n";
                    curPeriodAndLineValue = curPeriodAndLineValue + "combination : " + (recData.winPayLineInfo[i].WinSymbol).ToString() + "\n";
                    curPeriodAndLineValue = curPeriodAndLineValue + "Bet amount : " + BetAmount().ToString() + "\n";
                    curPeriodAndLineValue = curPeriodAndLineValue + "Odds : " + (recData.winPayLineInfo[i].winScore * recData.winPayLineInfo[i].SelectMultiplier).ToString() + "\n";
                    curPeriodAndLineValue = curPeriodAndLineValue + "Win total : " + (recData.winPayLineInfo[i].winScore * recData.winPayLineInfo[i].SelectMultiplier * BetAmount()).ToString() + "\n";
                    curPeriodAndLineValue = curPeriodAndLineValue + "......................................\n";
                }
                m_GameTextScp.SetSpecialText(curPeriodAndLineValue);
            }
        }

        internal void UpdateAutoButtons()
        {
            // While auto-play is running with spins left, a call pauses it and shows it as off
            // without clearing the count; otherwise it only hides the close button.
            if (_bIsAutoPasume == false && _iAutoTimes != 0)
            {
                PauseAuto();
                m_GameButtonScp.SetAutoTotalView(false, _iAutoTimes, false);
                if(m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetAutoTotalView(false, _iAutoTimes, false);
                }
                return;
            }

            m_GameButtonScp.SetCloseBtn(false);
            if(m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetCloseBtn(false);
            }
        }

        private void OnBetChanged(SC_SUBS_BROAD_CHANGE_BET recData)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_CREDIT_CHANGE));


            // Bet arrives in tenths, as in ApplyGameStart; the line count is unchanged.
            _iBetCount = recData.bet / 10.0f;
            m_GameTextScp.SetGameOneBet(_iBetCount, _iLineCount);
            m_GameTextScp.SetGameTotalBet(System.Convert.ToInt64(_iBetCount * _iLineCount));

            m_GameButtonScp.ClickPlusOrReduce();
            if(m_GameButtonScpV != null)
            {
                m_GameButtonScpV.ClickPlusOrReduce();
            }
        }

        private void PauseAuto()
        {
            // -1 marks that no next auto spin is scheduled.
            _fAutoNextTime = -1f;
            _bIsAutoPasume = true;
        }

        /// <summary>
        /// Clears the pause flag before rescheduling so the new schedule is worked out for unpaused
        /// auto-play.
        /// </summary>
        private void ResumeAuto(bool stopAndContine)
        {
            _bIsAutoPasume = false;
            UpdateAutoNextTime(stopAndContine);
        }

        private void IncrementRound()
        {
            // Shares the counter that ValidateSequence compares and overwrites.
            SetLogicSeq(GetLogicSeq() + 1);
        }

        private void OnJackpotStart(SC_SUBS_GAME_START_JACKPOT recData)
        {
            // A reply without a dragon sequence is ignored and the game stays in its current
            // state.
            if(recData.showDragonSeq == null)
            {
                return;
            }

            vCloseLineThenShowOtherRoot();
            PauseAuto();
            OnSwitchGameStatus(GameState.enGameState_In_TURNOVER_DRAGON);
            m_JackpotScp.ShowDragonJackpotView(recData.showDragonSeq);
            if (m_JackpotScpV != null)
            {
                m_JackpotScpV.ShowDragonJackpotView(recData.showDragonSeq);
            }
        }

        /// <summary>
        /// 展示jc数字
        /// </summary>
        private void UpdateJackpotPool(long grandValue, long magorValue, long minorValue, long miniValue, bool bIsInit = false)
        {
            // Stamps the time of this pool update plus the scroll speed; OnScrollWin resets the
            // stamp to the current time when a dragon jackpot win is settled.
            _fUpdateJackpotPoolTime = Time.time + GameTiming.ScrollSpeed;

            m_GameTextScp.SetGameNumbers(grandValue, magorValue, minorValue, miniValue, false);
            m_GameTextScp.SetJackpotNumbers(grandValue, magorValue, minorValue, miniValue, false);
        }

        private void OnSetAutoTimes(SC_SUBS_SET_AUTO_TIMES recData)
        {
            // The server's count replaces the local one, and zero or less turns auto-play off
            // through SetAutoTimes2.
            SetAutoTimes2(recData.autoTimes);
            m_GameButtonScp.SetAutoTotalView(_bIsAuto, recData.autoTimes, false);
            m_GameButtonScp.SetCloseBtn(true);

            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetAutoTotalView(_bIsAuto, recData.autoTimes, false);
                m_GameButtonScpV.SetCloseBtn(true);
            }

            // Resumes with the stop-and-continue option, so auto-play is rescheduled even if it
            // had been paused.
            ResumeAuto(true);
        }

        internal void CloseSelectDragon()
        {
            // The settlement routine starts whether or not a dragon page was open.
            if (m_SelectDragonRoot != null)
            {
                PageManager.ClosePopupByKey(PageManager.Game17ChoiceDragonPagePrefab);
                m_SelectDragonRoot = null;
                m_SelectDragonPage = null;
            }
            StartSettlementRoutine();
        }

        internal int LineCount()
        {
            return _iLineCount;
        }

        private void StartGambleLeave()
        {
            // Stops any earlier leave routine so only one runs.
            if (_gambleLeaveCor != null)
            {
                StopCoroutine(_gambleLeaveCor);
            }
            _gambleLeaveCor = StartCoroutine(GambleLeaveRoutine());
        }

        /// <summary>
        /// 点击退出
        /// </summary>
        internal void HandleExitRequest()
        {
            //玩家在自由局中不可退出
            if(IsMyTurn() == true && CurrentGameStatus() == GameState.enGameState_In_SmallGame)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT));
                return;
            }

            if (_gTuichuBox != null)
            {
                PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
                _gTuichuBox = null;
                return;
            }

            _gTuichuBox = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
            if (_gTuichuBox != null)
            {
                UIMessageBoxPage m_Page = _gTuichuBox.GetComponent<UIMessageBoxPage>();
                if (m_Page != null)
                {
                    m_Page
                        .SetMessageBox(
                        MessageBoxType.enMessageBoxType_OK_CACNEL,
                        LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE),
                        LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_BACKPAGE_BACK_MAKESURE),
                        OnExitConfirm
                        );
                }
            }
        }

        private void OnPlayerLeave(SC_SUBS_LEAVE tmpRecData)
        {
            // Another player's leave resets only this view's seat display, totals and status; the
            // code below runs only when the leaving id matches this account.
            if (tmpRecData.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().id) != 0)
            {
                OnSwitchPlayerStatus(PlayerState.enPlayerState_Init, string.Empty);
                m_GameTextScp.SetGameTotalWin(0);
                m_GameTextScp.SetGameTotalBet(0);
                RefreshSeatView(true);
                return;
            }

            // Any exit box and network tip are closed first so they do not stay open over the
            // exit.
            PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
            _gTuichuBox = null;
            PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);

            if (tmpRecData.result == true)
            {
                // The coin amount is updated only when jetton is above -999999999.
                if (tmpRecData.jetton > -999999999L)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(tmpRecData.jetton);
                }

                _sKnickReason = tmpRecData.reason;
                // While the reels are not idle in the ordinary or small game, the exit waits: the
                // flag is set and OnScrollWin performs the exit once the spin settles.
                if (m_ScrollWhirlScp.GetCurScrollUpLockStatus() != UIGame17ScrollWhirlScp.ScrollState.PreScroll)
                {
                    if (CurrentGameStatus() == GameState.enGameState_In_CommonGame || CurrentGameStatus() == GameState.enGameState_In_SmallGame)
                    {
                        _bKnickFromServerForGetoutAfterScroll = true;
                        return;
                    }
                }

                // With idle reels, a forced leave exits at once; otherwise the exit is left to the
                // next settled spin through the same flag.
                if(tmpRecData.bMustOut)
                {
                    vMC_ExitRoomByWarning();
                }
                else
                {
                    _bKnickFromServerForGetoutAfterScroll = true;
                }

            }
            else
            {
                // A rejected leave only shows the server's reason as a tip.
                GameManager.ShowErrorTips(tmpRecData.reason, GameManager.MessageBoxKind.enType_Tip, string.Empty);
            }
        }

        private void UnsubscribeEvents()
        {
            if (m_WhrilScp != null)
            {
                m_WhrilScp.AddDirectionListener(OnWhirlFinished);
            }
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, OnGlobalEventNotify);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(14, _OnGameClientBackFromBackground);
            }

            // Clearing the static instance makes Instance() return null after this runs.
            _gTuichuBox = null;
            _instance = null;
            if (m_ScrollWhirlScp != null)
            {
                // Each handler is detached from the main reels; on the second reels only the
                // scroll animation handler is detached.
                m_ScrollWhirlScp.onScrollStatusChangeEvent -= OnScrollStatusChanged2;
                m_ScrollWhirlScp.onScrollWinEvent -= OnScrollWin;
                m_ScrollWhirlScp.onRedBagFlyEvent -= StopFrameAnimations;
                m_ScrollWhirlScp.onPlayRechargedEvent -= PlayFrameAnimationRange;
                m_ScrollWhirlScp.onPlayScrollAniEvent -= PlayFrameAnimation2;
                m_ScrollWhirlScp.onPlaySound -= PlaySound;
                m_ScrollWhirlScp.onPlayLianhuaEvent -= ShowLianhuaEffect;
                m_ScrollWhirlScp.onSetLianhuaValueEvent -= SetLianhuaValue;
                m_ScrollWhirlScp.onStopFrameAniEvent -= StopFrameAnimation;
            }

            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.onPlayScrollAniEvent -= PlayFrameAnimation;
            }

            _sKnickReason = null;
        }

        internal void RefreshScrollState()
        {
            // Same stop sequence as HandleScrollState without its start branch or the free-game
            // manager call, so from idle reels this does nothing.
            if (m_ScrollWhirlScp.GetCurScrollUpLockStatus() == UIGame17ScrollWhirlScp.ScrollState.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.ForceStopWithPressButton();
                }

                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.ForceStopWithPressButton();
                }

            }
            else if (m_ScrollWhirlScp.GetCurScrollUpLockStatus() == UIGame17ScrollWhirlScp.ScrollState.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.JumpToSettlement();
                }

                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.JumpToSettlement();
                }
            }
            else if (m_ScrollWhirlScp.GetCurScrollUpLockStatus() == UIGame17ScrollWhirlScp.ScrollState.Settlement)
            {
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.ForceHideScrollLottery();
                }

                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.ForceHideScrollLottery();
                }

                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.ForceScrollDirectlyStop();
                }

                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.ForceScrollDirectlyStop();
                }

            }
        }

        internal void OnScrollWin(long winGold, long addGold)
        {
            // Running text tweens are killed before the new total win tween starts.
            m_GameTextScp.KillTweens();
            if (m_GambleScp != null)
            {
                m_GambleScp.HideGamble();
            }

            long totalWin = winGold;
            long addMoney = addGold;
            // The total win is divided by the room type and cut to a whole number for display: a
            // win of 25 in room type 2 shows 12.
            m_GameTextScp.TweenGameTotalWin(GameTiming.TruncateToLongExt(totalWin / RoomType), 0f, false);
            SetIsScrolling(false);

            // What follows depends on the game state: ordinary play pays out or enters a pending
            // free game or jackpot, a free game counts down, the dragon jackpot plays its win, and
            // gamble adds chips then leaves.
            if (_curGameStatus == GameState.enGameState_In_CommonGame)
            {
                // For a pending free game or jackpot the win is added to the chips without
                // refreshing the display, and the matching trigger routine continues the sequence.
                if (_bIsFreeGameWill == true)
                {
                    if (m_PlayerInfoScp != null && totalWin > 0)
                    {
                        m_PlayerInfoScp.AddChipsNoRefresh(totalWin);
                    }
                    StartFreeGameTrigger(true);
                }
                else if (_bIsJackpotWIll == true)
                {
                    if (m_PlayerInfoScp != null && totalWin > 0)
                    {
                        m_PlayerInfoScp.AddChipsNoRefresh(totalWin);
                    }
                    StartJackpotTrigger(winGold > 0);
                }
                else
                {
                    // Only an ordinary spin with nothing pending schedules the next auto spin
                    // here.
                    UpdateAutoNextTime(false);
                    m_GameButtonScp.SetCheck(totalWin > 0);
                    m_GameButtonScp.SetAutoTotalView(_bIsAuto, _iAutoTimes, false);
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.SetCheck(totalWin > 0);
                        m_GameButtonScpV.SetAutoTotalView(_bIsAuto, _iAutoTimes, false);
                    }

                    // After a winning ordinary spin the chip display is refreshed from the server
                    // value instead of adding the win locally.
                    if (m_PlayerInfoScp != null && totalWin > 0)
                    {
                        m_PlayerInfoScp.ResetChipsFromServer(true);
                    }
                }

                // An exit deferred by OnPlayerLeave happens here, once the ordinary spin has been
                // settled.
                if (_bKnickFromServerForGetoutAfterScroll == true)
                {
                    vMC_ExitRoomByWarning();
                }
            }
            else if (_curGameStatus == GameState.enGameState_In_SmallGame)
            {
                m_GameTextScp.SetFreeGameAllowTime(_iFreeGameAllowTimes);
                // When no free spins remain the free-game win is shown; otherwise the next free
                // spin is scheduled and a deferred exit can still happen.
                if (_iFreeTimes == 0)
                {
                    ShowFreeGameWin();
                }
                else
                {
                    UpdateAutoNextTime(false);
                    if (_bKnickFromServerForGetoutAfterScroll == true)
                    {
                        vMC_ExitRoomByWarning();
                    }
                }
            }
            else if (_curGameStatus == GameState.enGameState_In_TURNOVER_DRAGON)
            {
                _fUpdateJackpotPoolTime = Time.time;
                StartJackpotWinCoroutine(totalWin, addMoney);
            }
            else if(_curGameStatus == GameState.enGameState_In_GAMBLE)
            {
                // In gamble only addGold is credited, with animation; winGold is used only for the
                // total win display.
                if (m_PlayerInfoScp != null && addMoney > 0)
                {
                    m_PlayerInfoScp.AddChipsWithAnimation(addMoney);
                }
                StartGambleLeave();
            }
            else if (_bKnickFromServerForGetoutAfterScroll == true)
            {
                vMC_ExitRoomByWarning();
            }
        }

        private void OnExitConfirm(MessageBoxResult result)
        {
            // OK returns to the lobby; any other button closes the box and clears the handle so
            // the next exit request opens a new box.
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

        internal PlayerState CurrentPlayerStatus2()
        {
            return _curPlayerStatus;
        }
    }
}
