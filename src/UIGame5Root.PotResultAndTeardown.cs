/*
 * Handles the Game5 table screen's seat layout, per-frame timers, pot settlement and teardown.
 * RefreshPlayerSeats rotates the seat views so the local player's chair comes first in
 * mGamePlayerList, and most other members index that list by chair. Chips flow through
 * mAllGameChip: AddChipsWithAnimation raises it, and ShowPotResult lowers it by each winner's
 * amount. ShowPotResult also drains the all-in chip stacks from the last slot toward the first,
 * then flips and compares cards. BindEvents detaches every listener and nulls the cached
 * references, so UnbindButtonListeners has to run before it.
 */
using System;
using ClientProto;
using DominoProto;
using DG.Tweening;
using Game5;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public partial class UIGame5Root : MonoBehaviour
{
    /// <summary>
    /// 更新位置
    /// </summary>
    private void RefreshPlayerSeats()
    {
        // The local chair is mapped through ConvertChairIndex. With mMaxPlayer 6, chair 2 becomes
        // position 4.
        int localIndex = LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairIndex();
        int localPos = ConvertChairIndex(localIndex);

        UpdatePlayerSeats();
        // The list is rebuilt as a rotation starting at localPos. With localPos 4 and six seats,
        // it holds chairs 4, 5, 0, 1, 2, 3.
        mGamePlayerList.Clear();
        for (int i = localPos; i < mMaxPlayer; ++i)
        {
            mGamePlayerList.Add(GetPlayerByChair(i));
        }
        for (int i = 0; i < localPos; ++i)
        {
            mGamePlayerList.Add(GetPlayerByChair(i));
        }

        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            // Every seat is first cleared with a null member at its display index, before the real
            // members are placed below.
            mGamePlayerList[i].SitPlayerAtChair(null, i, mRoomID);
        }

        // All table-number labels are hidden so that only seats found in mGame4PlayerArray get one
        // back.
        for (int i = 0; i < mMaxTableNum; ++i)
        {
            mTableNum[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            // The slot is found by reference equality against mGame4PlayerArray. A player that is
            // not in that array keeps j at -1 and gets no label.
            int j = -1;
            for (int jj = 0; jj < mGame4PlayerArray.Length; ++jj)
            {
                if (mGamePlayerList[i] == mGame4PlayerArray[jj])
                {
                    j = jj;
                    break;
                }
            }
            if (j >= 0)
            {
                // A slot at or past mMaxTableNum wraps back into the range of the seat-number
                // labels.
                j = j >= mMaxTableNum ? j - mMaxTableNum : j;
                mTableNum[j].gameObject.SetActive(true);
                // Labels are 1-based in display order, so the seat at list index 0 shows "1".
                mTableNum[j].text = (i + 1).ToString();
            }
        }

        // 二次赋值
        SC_CMD_ROOM_ENTER_body roomModel = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        // The member's chair is used directly as an index into the rotated list, so every chair
        // must be below mGamePlayerList.Count.
        RoomMember[] rms = roomModel.memberlist;
        for (int i = 0; i < rms.Length; ++i)
        {
            mGamePlayerList[rms[i].chair].SitPlayerAtChair(rms[i], rms[i].chair, mRoomID);
        }
    }

    /// <summary>
    /// 退出房间
    /// </summary>
    private void ShowEscapeConfirm()
    {
        // The opened page is kept in mEscapeMessageBox, and Update opens a new one only while that
        // field is null.
        mEscapeMessageBox = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        UIMessageBoxPage dlg = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (dlg != null)
        {
            // This is an OK/Cancel box; HandleBackToLobby is passed as its result callback.
            dlg.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE),
                LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ESCAPE_TABLE), HandleBackToLobby);
        }
    }

    /// <summary>
    /// Runs once per frame: the escape shortcut, jackpot polling and the check-card countdown
    /// label.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && mEscapeMessageBox == null)
        {
            ShowEscapeConfirm();
        }
        // Polls the jackpot at most once every 10 seconds of game time. It is skipped when the
        // object's name, lowercased, ends in "v".
        if (Time.time > mNextQueryJeackPotTime && !gameObject.name.ToLower().EndsWith("v"))
        {
            mNextQueryJeackPotTime = Time.time + 10f;
            LMMonoSingleton<LobbyManager>.GetInstance().RequestJackpot();
        }
        if (mCheckCardEndTime > 0f)
        {
            // The countdown shows only while the end time is still ahead and the remaining time
            // minus mCountSubTime is within mCountAllTime. For example, with the end at 30 s, now
            // at 20 s, sub 0 and all 15, the 10 s left qualifies. realtimeSinceStartup ignores
            // Time.timeScale.
            if (mCheckCardEndTime > Time.realtimeSinceStartup && mCheckCardEndTime - Time.realtimeSinceStartup - mCountSubTime <= mCountAllTime)
            {
                string timeText = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_CHECK_CARD_TIME);
                // The placeholder is replaced with whole seconds rounded up, so 9.2 s left shows
                // "10".
                mCheckCardTimeText.text = timeText.Replace(CHECK_CARD_KEY_TIME, Mathf.Ceil(mCheckCardEndTime - Time.realtimeSinceStartup).ToString());
            }
            else
            {
                // Outside the window the label is blanked. mCheckCardEndTime is not reset, so this
                // check keeps running every frame.
                mCheckCardTimeText.text = string.Empty;
            }
        }
    }

    public GameObject GetSevenPtnObject(int chairid)
    {
        // Chairs outside 0–6 fall back to slot 0.
        chairid = chairid >= 0 && chairid <= 6 ? chairid : 0;
        return mPlayerSevenPtn[chairid];
    }

    int ConvertChairIndex(int locSeat)
    {
        // Chair 0 stays 0 and any other chair s becomes mMaxPlayer - s. With six seats, 1 maps to
        // 5 and 5 maps to 1, so applying the mapping twice gives the original chair back.
        if (locSeat == 0)
        {
            return 0;
        }
        return mMaxPlayer - locSeat;
    }

    /// <summary>
    /// 添加筹码
    /// </summary>
    public void AddChipsWithAnimation(long money, Text _text)
    {
        // The running pot total is raised before the pot label is tweened to it below.
        mAllGameChip += money;
        // The parent of the text is assumed to carry both an Animator and a RectTransform. Its Y
        // scale is tweened back to 1 over 0.4 s.
        _text.transform.parent.GetComponent<Animator>().enabled = true;
        _text.transform.parent.GetComponent<RectTransform>().DOScaleY(1, 0.4f);

        //获得筹码动效
        StartChipsAnimation(money, _text.transform.parent.gameObject, true, 0.1f, false);

        TweenPotValue(money, _text, false, true, () =>
        {
        }, 0.5f);

        // The table pot label animates to the new total, not to the added amount.
        TweenPotValue(mAllGameChip, mTableJackPotText, true, false, null, 0.5f);
    }

    /// <summary>
    /// Only removes hooks and references. GetInstanceWithoutCreate is used so that teardown does
    /// not create the event singleton when it no longer exists.
    /// </summary>
    private void BindEvents()
    {
        // 注销消息
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener((uint)GameEventType.LET_UPDATE_ROOM_EVENT, OnRoomDataUpdated);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener((uint)GameEventType.LET_UPDATE_ROOM_ADD_CHIPS_EVENT, HandleUnusedEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener((uint)GameEventType.LET_UPDATE_ROOM_START_POKER, HandleUnusedEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener((uint)GameEventType.LET_UPDATE_ROOM_SIT_DOWN_EVENT, HandleSitdownEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener((uint)GameEventType.StandUp, HandleStandUp2);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener((uint)GameEventType.EVENT_RECONNECT, ResetAllinChips);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener((uint)GameEventType.JackpotPush, HandleJackpotPush);
            // HandleJackpotPush is also detached from the socket self-broadcast event id.
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener((uint)GlobalEventNotify.EnumEventID.EVENT_ID_SOCKET_BROATCAST_SELF_RSP, HandleJackpotPush);
        }

        // Detaches the five result-control callbacks that drive the card reveal, pot, end, jackpot
        // and final-chip display.
        if (mGameResultControl != null)
        {
            mGameResultControl.OnShowPlayerCard -= ShowAllPlayerCards;
            mGameResultControl.OnShowPot -= ShowPotResult;
            mGameResultControl.OnEnd -= HandleEndResult;
            mGameResultControl.OnShowJackPotWin -= ShowJackpotWin;
            mGameResultControl.OnSetFinalJetton -= SetResultFinalJetton;
        }

        // Clears the Spine tracks and removes the completion handler so nothing fires on this
        // object after teardown.
        if (mGrilAni != null && mGrilAni.AnimationState != null)
        {
            var state = mGrilAni.AnimationState;
            state.ClearTracks();
            state.Complete -= OnGrilAnimationComplete;
        }

        // Every reference below is nulled. Members that dereference these fields, such as
        // UnbindButtonListeners, will fail if called afterwards.
        mPlayerFivePtn = null;
        mPlayerSevenPtn = null;
        mTypeText = null;
        mChipsText = null;
        mBackButton = null;
        mChatButton = null;
        mJackpotButton = null;
        mBackAnimator = null;
        mChatAnimator = null;
        mJackpotAnimator = null;
        mHisdtoryAnimator = null;
        mChipsAnimator = null;
        mTableChipsRootObj = null;
        mTableChipsText = null;
        mGame4PlayerArray = null;
        mGame4CutdownRoot = null;
        mGame4ChipsRoot = null;
        mGame5AllinChipsRoot = null;
        mTurnBar = null;
        mUserBar = null;
        mHistoryButton = null;
        mBroadcast = null;
        mGame4BuyJackpot = null;
        mXipaiAnimation = null;
        mTableNumGo = null;
        mTableJackPotText = null;
        mTablePotChange = null;
        chipsCoroutine = null;

        mTablePKGo = null;
        mTablePkTxt = null;
        mPkGoTf = null;
        mPkTxtTf = null;
        mPkGoTweener = null;
        mPkTxtTweener = null;
        pkCoroutine = null;
        mChipTextChangeCor = null;
        xipaiCoroutine = null;
    }

    private void ResetGrilAnimation()
    {
        // Plays the stand animation once on track 0 and clears all animation flags. The TimeScale
        // set by PlayGirlShootTable is left unchanged.
        var state = mGrilAni.AnimationState;
        state.SetAnimation(0, mGrilStandAniName, false);

        mNowIsRandomDoAni = false;
        mNowIsFaPaiAni = false;
        mNowIsTableAni = false;
        mIsGrilRandomDo = false;
        grilAniDoMost = 0;
    }

    public Texture GetCardFrontTexture2(int poker)
    {
        // A null texture slot falls back to slot 0; poker must still be a valid index.
        return cardForntTexture[poker] ?? cardForntTexture[0];
    }

    void ReservedHandler(int rateType, int position)
    {
       
    }

    void UnbindButtonListeners()
    {
        // Dereferences buttons that BindEvents sets to null, so this must be called before
        // BindEvents.
        mBackButton.onClick.RemoveListener(OpenBackPage);
        mChatButton.onClick.RemoveListener(OpenChatPage);
        mJackpotButton.onClick.RemoveListener(OnClickJackpotButton);
        mHistoryButton.onClick.RemoveListener(OpenHistoryPage);
        mAddChipsButton.onClick.RemoveListener(OnAddChipsClicked);
    }

    private UIGame5Player FindActivePlayerById(string userName)
    {
        // Only active seat objects are matched. The first one whose player id equals userName is
        // returned, or null when none matches.
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            if (mGamePlayerList[i].gameObject.activeSelf == true && mGamePlayerList[i].GetPlayerId() == userName)
            {
                return mGamePlayerList[i];
            }
        }
        return null;
    }

    public int GetPreSelectIndex()
    {
        return mPreSelectIndex;
    }

    // 点击加筹码按钮
    private void OnAddChipsClicked()
    {
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
        // The account balance and the room's minimum and maximum buy-in, parsed from the
        // fixRoomPrivate JSON, feed the buy-in page.
        long moneySum = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin;
        SC_CMD_ROOM_ENTER_body roomModel = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        DominoProto.FixRoomTexasInfo fix = UnityEngine.JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomModel.roomInfo.fixRoomPrivate);
        int localIndex = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        // Players who are not seated get no page.
        if (localIndex < 0) return;
        // The seat chair is used directly as the list index to read the chips currently on the
        // table.
        long oldMoney = mGamePlayerList[localIndex].GetCurrentChipValue();
        GameObject uiTakeCoinPageObj =
            PageManager.OpenPage(PageManager.TakeCoinPageAltPath(), false);
        // 打开买入界面
        if (uiTakeCoinPageObj != null)
        {
            UITakeCoinPage uiTakeCoinPage = uiTakeCoinPageObj.GetComponent<UITakeCoinPage>();
            if (uiTakeCoinPage != null)
            {
                uiTakeCoinPage.ShowTakeCoinInfo(moneySum, fix.minGold, fix.maxGold, roomModel.gameid, mRoomID, 2, -1, false, oldMoney);
            }
        }
    }

    public void SetResultFinalJetton(CmpPlayer[] players)
    {
        Debug.LogError("SetResultFinalJetton");
        // Players without an active seat view are skipped; each one found shows its totalJetton.
        if (players != null)
        {
            UIGame5Player target = null;
            for (int i = 0; i < players.Length; ++i)
            {
                target = FindActivePlayer(players[i].playerid);
                if (target)
                {
                    Debug.LogError("SetFinaleJetton:"+ players[i].playerid+":"+ players[i].totalJetton);
                    target.ShowChipValue(players[i].totalJetton);
                }
            }
        }
    }

    private void HandleUpdateRoomData(int nType, object body)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        // Ignores nType and body and re-runs the whole room-entry setup.
        OnRoomEntered();
    }

    private void ShowWinTypeResult(string name, int[] cardValue, int resultType)
    {
        string moveContent = string.Empty;
        // Null card values add no history line.
        if (cardValue == null)
            return;
        if (resultType == (int)Game5.RESULT_TYPE.SINGLE_RESULT)
        {
            int first = 0;
            int second = 0;
            if (cardValue.Length >= 2)
            {
                // The first score sums the units and tens digits of the first two cards, modulo
                // 10. Cards 34 and 25 give 3+4+2+5 = 14, which becomes 4. Fewer than two cards
                // leaves both scores at 0.
                first = ((cardValue[0] % 10) + (cardValue[0] / 10 % 10) + (cardValue[1] % 10) + (cardValue[1] / 10 % 10)) % 10;
                for (int i = 2; i < cardValue.Length; ++i)
                {
                    // The second score does the same over the remaining cards: 61 and 12 give
                    // 6+1+1+2 = 10, which becomes 0, so the line reads "4/0".
                    second += (cardValue[i] % 10) + (cardValue[i] / 10 % 10);
                }
                second = second % 10;
            }
            moveContent = string.Format("<color=#ffffff>  {0} : </color>{1}/{2}", name, first, second);
            AddMoveHistory(moveContent);
        }
        else
        {
            moveContent = string.Format("<color=#ffffff>  {0} : </color>", name);
            switch (resultType)
            {
                case (int)Game5.RESULT_TYPE.BIG_SERIES_RESULT:
                    moveContent += LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                    break;
                case (int)Game5.RESULT_TYPE.SIX_RESULT:
                    moveContent += LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD);
                    break;
                case (int)Game5.RESULT_TYPE.SMALL_SERIES_RESULT:
                    moveContent += LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                    break;
                case (int)Game5.RESULT_TYPE.TWIN_SERIES_RESULT:
                    moveContent += LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                    break;
            }
            // A resultType of 0 adds nothing. Any other value that matches no case still adds a
            // line holding only the name.
            if (resultType != 0)
                AddMoveHistory(moveContent);
        }
    }

    public Sprite GetChipSprite(int index)
    {
        // Indexes above 5 are capped, and index n reads mChipsImage[n-1], so 1–5 map to slots 0–4.
        // A null slot falls back to slot 0.
        index = index > 5 ? 5 : index;
        return mChipsImage[index - 1] ?? mChipsImage[0];
    }

    private void AddChipsHistory(string name, long chipsValue)
    {
        // The localized template has its name and amount placeholders replaced before being added
        // to the move history.
        string moveContent = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_ADDCHIPS);
        moveContent = moveContent.Replace(MOVEHIS_KEY_NAME, name);
        moveContent = moveContent.Replace(MOVEHIS_KEY_MONEY, chipsValue.ToString());
        AddMoveHistory(moveContent);
    }

    private void HandleStandUp(int nType, object body)
    {
        Debug.Log(" ========================== HandleUpdateStandUpEvent ==========================");
        int selfSeat = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        StandUpEventArgs eStand = (StandUpEventArgs)body;
		// The event is dropped when CheckLogicSeqAndRevert returns true for its logicSeq.
		if (CheckLogicSeqAndRevert(eStand.roomEvent.logicSeq))
		{
			return;
		}
        // The event chair indexes mGamePlayerList directly.
        int chair = eStand.chair;
        AddPlayerLeaveHistory(mGamePlayerList[chair].GetPlayerName());
        // The seat's total is read before OnPlayerLost, which receives it.
        long oldChips = mGamePlayerList[chair].GetTurnAllChip();
        // For a watching seat, the view switches to watch mode, open-seat bans are refreshed and
        // the add-chips button is hidden.
        if (mGamePlayerList[chair].IsSeatWatching())
        {
            mGamePlayerList[chair].SetPlayerMode(PlayerRole.enPlayerMode_Watch, true);
            UpdateBanOnSeat();
            mAddChipsButton.gameObject.SetActive(false);
        }
        SC_CMD_ROOM_ENTER_body tagCmd = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        RoomMember[] roomMembers = tagCmd.memberlist;
        mGamePlayerList[chair].OnPlayerLost(oldChips);

        // Rebuilds the cached member list without the departed chair, so a later
        // RefreshPlayerSeats will not re-seat that member. The array is sized one smaller, which
        // assumes at most one member per chair.
        for (int i = 0; i < roomMembers.Length; ++i)
        {
            if (roomMembers[i].chair == chair)
            {
                tagCmd.memberlist = new RoomMember[roomMembers.Length - 1];
                int index = 0;
                for (int j = 0; j < roomMembers.Length; ++j)
                {
                    if (roomMembers[j].chair != chair)
                    {
                        tagCmd.memberlist[index] = roomMembers[j];
                        ++index;
                    }
                }
                break;
            }
        }
        if (mUserBar != null)
        {
            mUserBar.DisplayUserBarInfo();
        }
        UpdateOpenSeat();

        RefreshChatAndJackpotButtons();

        // The tip appears only for the local player's own chair and only when reason is a positive
        // integer, such as "3". int.Parse throws on non-numeric text.
        if (eStand.roomEvent.reason != null && eStand.roomEvent.reason.Length > 0 && eStand.roomEvent.chair == selfSeat && int.Parse(eStand.roomEvent.reason) > 0)
            GameManager.ShowErrorTips(eStand.roomEvent.reason, GameManager.MessageBoxKind.enType_Tip, string.Empty);
    }

    /// <summary>
    /// 女孩射击桌面攻击效果
    /// </summary>
    public void PlayGirlShootTable()
    {
        Debug.LogError("=============girl shoot table===========");
        // Sets the repeat limit to 2, resets the counter and doubles the Spine playback speed
        // before the table animation plays once on track 0.
        grilAniDoMost = 2;
        grilAniDoTimes = 0;
        var state = mGrilAni.AnimationState;
        state.TimeScale = 2f;

        state.SetAnimation(0, mGrilTableAniName, false);
        mNowIsTableAni = true;
    }

    private void ShowPotResult(PotCmpRes potCmpRes, float time, bool moreInfo)
    {
        if (potCmpRes == null)
        {
            Debug.LogError("3.后台数据错误！！！");
        }
        CmpPlayer[] cmpPlayers = potCmpRes.CmpPlayerList;
        if (cmpPlayers == null)
        {
            Debug.LogError("4.后台数据错误！！！");
        }
        Debug.LogError("cmpPlayerList:" + cmpPlayers.Length+":"+ potCmpRes.winNoticeType+":"+ potCmpRes.WinnerList.Length);

        for (int i = 0; i < cmpPlayers.Length; ++i)
        {
            Debug.LogError("cmp:" + i + ":" + cmpPlayers[i].CharId + ":" + cmpPlayers[i].winJetton + ":" + cmpPlayers[i].cardList.Length+":"+ potCmpRes.ShowKeyCard.Length);
            for (int j = 0; j < cmpPlayers[i].cardList.Length; ++j)
            {
                Debug.LogError("cmpIn:" + i + ":" + j + ":" +cmpPlayers[i].cardList[j] + ":"+ cmpPlayers[i].cardType);
            }
        }
        for (int i = 0; i < potCmpRes.ShowKeyCard.Length; ++i)
        {
            Debug.LogError("keyCard:" + i + ":" + potCmpRes.ShowKeyCard[i]);
        }

        // Every seat's card selection is reset and refreshed before any result is shown.
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            mGamePlayerList[i].ResetPokerChoice();
            mGamePlayerList[i].RefreshPokerPlayers();
        }

        UIGame5Player target = null;
        for (int i = 0; i < cmpPlayers.Length; ++i)
        {
            target = FindActivePlayer(cmpPlayers[i].playerid);
            if (target)
            {
                target.ShowPotResult(potCmpRes);

                long winChip = cmpPlayers[i].winJetton;
                long totalChip = cmpPlayers[i].totalJetton;
                // Each winner's amount is taken off the pot total, clamped at 0, and the pot label
                // tweens to the new value.
                mAllGameChip -= winChip;
                if (mAllGameChip < 0) mAllGameChip = 0;
                TweenPotValue(mAllGameChip, mTableJackPotText, true, false, null, 0.5f);
                long moveMoney = winChip;
                UnityEngine.MonoBehaviour.print("------------------cur zhixing -------------------");
                // Drains the winnings from the all-in stacks, last slot first, until moveMoney
                // reaches 0. Only active stacks at full scale count. Text is parsed with commas
                // removed, and unparseable stacks are skipped. mGame5AllinChipsRoot must be at
                // least as long as mGame5AllinChipsText.
                for (int j = mGame5AllinChipsText.Length - 1; j >= 0 && moveMoney > 0; j--)
                {
                    if (mGame5AllinChipsRoot[j].gameObject.activeSelf && mGame5AllinChipsRoot[j].GetComponent<RectTransform>().localScale == new Vector3(1f, 1f, 1f))
                    {
                        long leftMoney = 0;
                        if (long.TryParse(mGame5AllinChipsText[j].text.Replace(",", string.Empty), out leftMoney))
                        {
                            // A stack no larger than what is left is fully consumed. For example,
                            // a 500 win first empties a 200 stack, leaving 300.
                            if (leftMoney <= moveMoney)
                            {
                                moveMoney -= leftMoney;
                                // Resets the first chip image and hides all eight chip images,
                                // then hides the stack root.
                                mGame5AllinChipsRoot[j].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                                mGame5AllinChipsRoot[j].transform.Find("Chips").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[j].transform.Find("Chips (1)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[j].transform.Find("Chips (2)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[j].transform.Find("Chips (3)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[j].transform.Find("Chips (4)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[j].transform.Find("Chips (5)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[j].transform.Find("Chips (6)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[j].transform.Find("Chips (7)").gameObject.SetActive(false);
                                mGame5AllinChipsRoot[j].SetActive(false);
                            }
                            else
                            {
                                // A larger stack shrinks to the remainder: an 800 stack against
                                // 300 left animates to 500.
                                StartChipsAnimation(leftMoney - moveMoney, mGame5AllinChipsRoot[j], false, 0.1f, true);
                                int index = j;
                                TweenPotValue(leftMoney - moveMoney, mGame5AllinChipsText[index], false, true, () =>
                                {
                                }, 0.5f);
                                // This drives moveMoney to 0 or below, which ends the drain loop.
                                moveMoney -= leftMoney;
                            }
                        }
                    }
                }
				LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_GET_CHIPS));
                // The seat shows its win, total and fee after the pot sound plays.
                target.ShowPotSettlement(winChip, totalChip, cmpPlayers[i].feeJetton);
            }
        }

        // With moreInfo, every active stack is hidden and every stack label is set to "0",
        // whatever the drain left behind.
        if (moreInfo && mGame5AllinChipsRoot != null)
        {
            for (int i = 0; i < mGame5AllinChipsRoot.Length; ++i)
            {
                if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf)
                {
                    mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                    mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].SetActive(false);
                }

                if (mGame5AllinChipsText[i] != null)
                {
                    mGame5AllinChipsText[i].text = "0";
                }
            }
        }

        // A single compared player marked directOver ends the result here, with no card flip or
        // comparison.
        if (cmpPlayers.Length == 1 && cmpPlayers[0].directOver)
        {
            return;
        }

        // 显示结果面板
        int[] keyCard = potCmpRes.ShowKeyCard;
        // All seats flip their cards first. Then each compared player with an active seat shows
        // its cards against the key cards.
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            mGamePlayerList[i].ShowPokerFlip();
        }
        for (int i = 0;i < cmpPlayers.Length;++i)
        {
            target = FindActivePlayer(cmpPlayers[i].playerid);
            if (target)
            {
                target.ShowCompareCards(cmpPlayers[i], keyCard);
            }
        }
    }
}
