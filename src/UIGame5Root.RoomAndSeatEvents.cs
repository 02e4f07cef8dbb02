/*
 * Drives the table screen's reactions to room, seat, bet and jackpot events, and opens its side
 * pages. Seat handling keeps the cached room-enter member list in step with sit-downs, then either
 * lays out every slot again or seats one player. mSetOpenSet, indexed by member count and slot,
 * decides which slots are open and how chair ids map onto them. The jackpot counter is driven in a
 * fixed order: StartJumpTo sets the target and the direction in mJumpSpeed, then SetChipNumberText
 * rolls each digit text in that direction. mLogicSeq is read to drop stale sit-down messages and
 * reconnect snapshots, and is preserved across room re-layouts.
 */
using System;
using ClientProto;
using DG.Tweening;
using DominoProto;
using Game5;
using UnityEngine;
using UnityEngine.UI;

public partial class UIGame5Root : MonoBehaviour
{
    /// <summary>
    /// 牌桌击杀
    /// </summary>
    /// <param name="index"></param>
    private void ResetPkPosition(int index)
    {
        //重置牌桌位置
        mTablePKGo.transform.position = mPkGoTf[index].position;
        // The PK text marker is only moved when it exists; both markers are then placed on the
        // anchors for the same index and hidden, ready for the next effect.
        if (mTablePkTxt != null)
        {
            mTablePkTxt.transform.position = mPkTxtTf[index].position;
        }
        // The markers end up hidden after every reset, so a cancelled effect never leaves them
        // showing at a stale position.
        mTablePKGo.SetActive(false);
        mTablePkTxt.SetActive(false);
    }

    private void ExitRoomToLobby(MessageBoxResult result)
    {
        // The result is ignored, so the OK press only closes the message box. This is the callback
        // for the failed sit-down dialog below.
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
    }

    public void SetPreSelectIndex(int index)
    {
        mPreSelectIndex = index;
    }

    string GetRoomTypeText(RoomType sceneType)
    {
        string _groupRoomNmae = string.Empty;

        // Room types not listed in the switch fall through and return the empty string.
        switch (sceneType)
        {
            case RoomType.enRoomType_Smallest: _groupRoomNmae = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_SAMLLEST); break;
            case RoomType.enRoomType_Small: _groupRoomNmae = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_SAMLL); break;
            case RoomType.enRoomType_Medium: _groupRoomNmae = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_MEDIUM); break;
            case RoomType.enRoomType_Large: _groupRoomNmae = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_LARGE); break;
            case RoomType.enRoomType_VIP: _groupRoomNmae = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_VIP); break;
        }

        return _groupRoomNmae;
    }

    private void OnRoomDataUpdated(int eventId, object param)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        // The members changed (a sit-down or a stand-up): the room is laid out again, but the
        // sequence stays where the game's messages took it, past the room-enter snapshot's.
        int logicSeq = mLogicSeq;
        OnRoomEntered();
        mLogicSeq = logicSeq;
    }

    /// <summary>
    /// 启动文本数值滚动动画
    /// </summary>
    /// <param name="value"></param>
    public void TweenPotValue(long value, Text text, bool isPreDizhu, bool notForbidTweenTxt, CompletionCallback cb = null, float duration = 0.5f)
    {
        long _curValue = 0;
        // The starting value is read back from what the text currently shows, with thousands
        // separators stripped, so "1,250" starts the roll at 1250. If the text is the all-in
        // label, the roll starts from 0 instead. Any other non-numeric text makes long.Parse
        // throw.
        if (text.text != LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_USER_GOLD_ALLIN))
        {
            _curValue = long.Parse(text.text.Replace(",", String.Empty));
        }

        // The tween runs a float from the start value to value over duration. Each step casts it
        // to int and formats it for display. The tween is kept in mTablePotChange.
        mTablePotChange = DOTween.To(delegate (float x)
        {
            text.text = CoinFormatter.MoneyMinus((int)x);

            // During the pre-dizhu phase only the number is updated; the bet level lookup below is
            // skipped.
            if (isPreDizhu)
            {
                return;
            }

            if (text.text != LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_USER_GOLD_ALLIN))
            {
                GetBetLevel(long.Parse(text.text.Replace(",", String.Empty)));
            }

        }, _curValue, value, duration).OnComplete(delegate ()
        {
            // The callback is optional and only fires once the full roll has finished.
            if (cb != null)
            {
                cb();
            }
        });
    }

    private void HandleUnusedEvent(int eventId, object param)
    {
    }

    public void StartJumpTo(long value)
    {
        mToJumpValue = value;
        // Only the sign of the offset is kept. For example, current 1000 and target 1500 gives
        // mJumpSpeed 1. An offset of 0 counts as downward (-1).
        long _offset = mToJumpValue - mCurJumpValue;
        mJumpSpeed = _offset > 0 ? 1 : -1;
        // Any running roll is stopped first, so only one JumpValueRoutine drives the counter at a
        // time. mCurJumpValue is not changed here.
        if (mJumpCor != null)
        {
            StopCoroutine(mJumpCor);
        }
        mJumpCor = StartCoroutine(JumpValueRoutine());
    }

    private void UpdateOpenSeat()
    {
        // This only runs while no fallback chair is set (a negative value). Once it has been set
        // to 0 or more, it is not recomputed here.
        if (LMMonoSingleton<LobbyManager>.GetInstance().FallbackChair < 0)
        {
            int _maxMember = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomInfo.maxmember;
            int _openCount = 0;
            // The fallback chair is reset to 0 first, so it stays 0 when no slot qualifies.
            LMMonoSingleton<LobbyManager>.GetInstance().SetFallbackChair(0);
            // The row used is the room's max-member count. Example: max members 6, mMaxTableNum 5,
            // and slots 0 to 3 all open. Slots 0, 1 and 2 are counted, and reaching slot 3 sets
            // the fallback chair to 6 - 3 = 3.
            for (int i = 0; i < mSetOpenSet.GetLength(1); i++)
            {
                if (mSetOpenSet[_maxMember, i] > 0)
                {
                    // Reaching an open slot at index 3 or more (4 or more when mMaxTableNum is not
                    // 5) sets the fallback chair to max members minus the open slots counted before it,
                    // then stops.
                    if (i >= (mMaxTableNum == 5 ? 3 : 4))
                    {
                        LMMonoSingleton<LobbyManager>.GetInstance().SetFallbackChair(_maxMember - _openCount);
                        return;
                    }
                    _openCount++;
                }
            }
        }
    }

    private void HandleDealHandCards(SC_SUBS_SEND_HAND_CARD handCard)
    {
        // Leftover PK and result effects are cut off, and the shuffle animation is hidden, before
        // the new cards are dealt.
        StopRunningEffects();
        SetShuffleVisible(false);
        mSendHandCard = handCard;
        // On a hand's first turn, any player still shown as folded from the previous hand has that
        // state refreshed.
        if (handCard.isFirstTurn)
        {
            for (int i = 0; i < mGame4PlayerArray.Length; i++)
            {
                if (mGame4PlayerArray[i].GetFoldState())
                {
                    mGame4PlayerArray[i].RefreshFoldState();
                }
            }
        }
        PlaySendCardAnimation(handCard.cardList, 5000000, handCard.isFirstTurn);
        int _myChair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        // Our own cards are shown face up only when we are seated and the message carries more
        // than one card. mGamePlayerList is indexed by chair id.
        if (_myChair >= 0 && handCard.cardList != null && handCard.cardList.Length > 1)
        {
            mGamePlayerList[_myChair].ShowCardsDefault(mSendHandCard.cardList, false, 0f, false, -1);
        }
    }

    private void SetShuffleVisible(bool visible)
    {
        if (visible)
        {
            // The shuffle coroutine is only started when its root is present and not already
            // active, so repeated show calls do not start a second routine.
            if (mGame4CutdownRoot != null && !mGame4CutdownRoot.activeSelf)
            {
                xipaiCoroutine = StartCoroutine(ShuffleRoutine());
            }
        }
        else if (mGame4CutdownRoot != null)
        {
            // Hiding stops the shuffle coroutine if one was started, then deactivates the root.
            if (xipaiCoroutine != null)
            {
                StopCoroutine(xipaiCoroutine);
            }
            mGame4CutdownRoot.SetActive(false);
        }
    }

    private void StartChipsAnimation(long chipValue, GameObject chipsRoot = null, bool isAllin = false, float interval = 0.1f, bool fromPlayer = false)
    {
        if (chipsRoot == null)
        {
            // Without an explicit root, the parent of the chips text returned by
            // GetChipsText(false) is animated.
            chipsRoot = GetChipsText(false).transform.parent.gameObject;
        }
        // A root collapsed to a y scale of 0 is restored to full scale, so the chip animation is
        // visible.
        if (chipsRoot.GetComponent<RectTransform>().localScale == new Vector3(1f, 0f, 1f))
        {
            chipsRoot.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
        // The number of chips animated is the bet level, from 1 to 4, that GetBetLevel derives
        // from the chip value.
        int _chipsCount = GetBetLevel(chipValue);
        chipsCoroutine = StartCoroutine(ChipAnimationRoutine(_chipsCount, true, chipsRoot, chipValue, interval, fromPlayer));
    }

    private void ResetAllPlayers()
    {
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            mGame4PlayerArray[i].ResetBetState();
        }
    }

    private void OpenBackPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
        if (mBackAnimator != null)
        {
            // Replaying "ui_quan" from time 0 on layer 0 restarts the button feedback even if it
            // is mid-play.
            mBackAnimator.Play("ui_quan", 0, 0f);
        }
        GameObject backObj = PageManager.OpenPage(PageManager.Game5BackPageAltPath(), false);
        if (backObj != null)
        {
            // Every back page found under the opened object is told to take the current path, not
            // just the first one.
            UIGame5BackPage[] backPages = backObj.GetComponentsInChildren<UIGame5BackPage>();
            if (backPages != null)
            {
                foreach (UIGame5BackPage backPage in backPages)
                {
                    backPage.SetCurrentPath();
                }
            }
        }
    }

    public Texture GetCardFrontTexture(int index)
    {
        // A null entry at the given index falls back to texture 0. An index outside the array
        // throws.
        return cardForntTexture[index] ?? cardForntTexture[0];
    }

    private void StopRunningEffects()
    {
        // Both the chip-text coroutine and the PK coroutine reset the PK markers to slot 0 when
        // stopped, so an interrupted effect does not leave them mid-move.
        if (mChipTextChangeCor != null)
        {
            StopCoroutine(mChipTextChangeCor);
            mChipTextChangeCor = null;
            ResetPkPosition(0);
        }
        if (mPkGoTweener != null)
        {
            // Kill(true) completes the tweens to their end values before killing them.
            mPkGoTweener.Kill(true);
            mPkTxtTweener.Kill(true);
        }
        if (pkCoroutine != null)
        {
            StopCoroutine(pkCoroutine);
            pkCoroutine = null;
            ResetPkPosition(0);
        }
        // The game result display is stopped on every call, whether or not anything else was
        // running.
        mGameResultControl.Stop();
    }

    private void StandUpIfSeated()
    {
        int _myChair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        // When we hold a seat, only the take-coin popup is closed here.
        if (_myChair >= 0)
        {
            PageManager.ClosePopupByKey(PageManager.TakeCoinPageAltPath());
        }
    }

    public bool IsDealerChair(int chairId)
    {
        // A negative chair is never the dealer, even if mZhuangJiaChair is also negative.
        if (chairId < 0)
        {
            return false;
        }
        if (chairId == mZhuangJiaChair)
        {
            return true;
        }
        return false;
    }

    private void AddMoveHistory(string playerName, int betType, long money)
    {
        LocKeys2 _key;
        // Bet type codes map to history texts: 1 fold, 2 check, 3 all-in, 4 call, 5 bet, 7 blind,
        // 8 raise. Code 6 and any other value log an error and add no history line.
        if (betType == 1)
        {
            _key = LocKeys2.KEY_GAME5_MOVEHISTORY_FORD;
        }
        else if (betType == 2)
        {
            _key = LocKeys2.KEY_GAME5_MOVEHISTORY_CHECK;
        }
        else if (betType == 3)
        {
            _key = LocKeys2.KEY_GAME5_MOVEHISTORY_ALLIN;
        }
        else if (betType == 4)
        {
            _key = LocKeys2.KEY_GAME5_MOVEHISTORY_CALL;
        }
        else if (betType == 8)
        {
            _key = LocKeys2.KEY_GAME5_MOVEHISTORY_RAISE;
        }
        else if (betType == 5)
        {
            _key = LocKeys2.KEY_GAME5_MOVEHISTORY_BET;
        }
        else if (betType == 7)
        {
            _key = LocKeys2.KEY_GAME5_MOVEHISTORY_BLIND;
        }
        else
        {
            Debug.LogError("Wrong!!! no BetType:" + betType);
            return;
        }
        string _history = LMMonoSingleton<LocManager>.GetInstance().GetText(_key);
        // The localized template's name and money placeholders are filled in. The money is
        // inserted with plain ToString, without thousands separators.
        _history = _history.Replace(MOVEHIS_KEY_NAME, playerName);
        _history = _history.Replace(MOVEHIS_KEY_MONEY, money.ToString());
        AddMoveHistory(_history);
    }

    private void OpenChatPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
        if (mChatAnimator != null)
        {
            mChatAnimator.Play("ui_quan", 0, 0f);
        }
        GameObject chatObj = PageManager.OpenPage(PageManager.Game5ChatPagePath(), false);
        if (chatObj != null)
        {
            UIGame5ChatPage[] chatPages = chatObj.GetComponentsInChildren<UIGame5ChatPage>();
            if (chatPages != null)
            {
                foreach (UIGame5ChatPage chatPage in chatPages)
                {
                    // The chat page receives the accumulated move history together with the
                    // mChatPageIsChat flag.
                    chatPage.InitChatPage(moveHistory, mChatPageIsChat);
                }
            }
        }
    }

    private void ShowJackpotTips(int eventId, object param)
    {
        ShowTipsText(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_3));
    }

    private void HandleBetNotice(SC_SUBS_NOTICE_BET notice)
    {
        // A new bet turn first cancels leftover effects, then refreshes every player's action
        // display.
        StopRunningEffects();
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].ShowPlayerAction();
        }
        mGame4PlayerArray[0].ShowPlayerTurn();
        int _chairId = notice.iCharId;
        int _remainSec = notice.remaindSec;
        int _myChair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        Debug.LogError("MyChairId:" + _myChair + ":" + notice.iCharId);
        // The card-check end time is set one second in the past, so any check-card window counts
        // as already over.
        mCheckCardEndTime = Time.realtimeSinceStartup - 1f;
        if (_myChair == _chairId)
        {
            // When the turn is ours, a tip built from the notice is shown for 2 seconds.
            GameObject tipsObj = PageManager.OpenPage(PageManager.TipsPagePath(), false);
            if (tipsObj != null)
            {
                UITipsPage tipsPage = tipsObj.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.ShowTips(BuildBetNoticeText(notice), 2f);
                }
            }
            Debug.LogError("UGUITools.S_CHECKCARD");
        }
        // The bet countdown is only shown when the server reports time left. Note that
        // mGamePlayerList is indexed directly by the notice's chair id.
        if (_remainSec > 0)
        {
            mGamePlayerList[_chairId].ShowBetInfo(_remainSec, _remainSec);
        }
        if (_myChair == _chairId)
        {
            // On our turn the user bar is hidden and the turn bar opens with this turn's total
            // chips and our current chip value. On anyone else's turn the turn bar is hidden.
            if (mUserBar != null)
            {
                mUserBar.HidePanel();
            }
            if (mTurnBar != null)
            {
                long _turnAllChip = mGamePlayerList[_chairId].GetTurnAllChip();
                long _currentChip = mGamePlayerList[_chairId].GetCurrentChipValue();
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_TRUN_ON));
                mTurnBar.ShowPanel(notice, _turnAllChip, _currentChip);
            }
        }
        else if (mTurnBar != null)
        {
            mTurnBar.HidePanel();
        }
    }

    private void SetChipNumberText(char[] digits, bool animate)
    {
        char[] _reversed = new char[digits.Length];
        digits.CopyTo(_reversed, 0);
        // The digits are reversed so text slot 0 gets the last digit. For example, '1','2' across
        // 4 slots shows "2","1","0","0". Missing slots are padded with "0", and digits beyond the
        // slot count are dropped.
        Array.Reverse(_reversed);
        string _number = new string(_reversed);

        if (!animate)
        {
            // Without animation, the digits are written straight into the visible texts.
            for (int i = 0; i < mCenterText.Count; i++)
            {
                mCenterText[i].text = i < _number.Length ? _number[i].ToString() : "0";
            }
            return;
        }

        // Pending digit tweens are completed before being cleared, so every text starts from its
        // settled position before the new roll is set up.
        while (mJumpTweenerLst.Count > 0)
        {
            mJumpTweenerLst[0].Complete();
            mJumpTweenerLst.RemoveAt(0);
        }

        float _height = mCenterText[0].rectTransform.sizeDelta.y;
        for (int i = 0; i < mCenterText.Count; i++)
        {
            // The hidden text receives the new digit and is parked one text-height above the
            // visible one when counting up (mJumpSpeed 1), or below it when counting down.
            mOtherText[i].text = i < _number.Length ? _number[i].ToString() : "0";

            float _x = mCenterText[i].rectTransform.anchoredPosition.x;
            mCenterText[i].rectTransform.anchoredPosition = new Vector2(_x, 0f);
            mOtherText[i].rectTransform.anchoredPosition = new Vector2(_x, (mJumpSpeed > 0 ? 1 : -1) * _height);

            // Only changed digits move: the visible text slides out the opposite way while the
            // hidden one slides to 0.
            if (mCenterText[i].text != mOtherText[i].text)
            {
                TweenTextPosition(mCenterText[i], (mJumpSpeed > 0 ? -1 : 1) * _height, mJumpDelay * i);
                TweenTextPosition(mOtherText[i], 0f, mJumpDelay * i);

                // The swap keeps mCenterText holding whichever text is now on display, for the
                // next call.
                Text _swap = mCenterText[i];
                mCenterText[i] = mOtherText[i];
                mOtherText[i] = _swap;
            }
        }
    }

    private void ShowWinResult(string playerName, int[] cards, int winType)
    {
        string _result = string.Empty;
        if (cards == null)
        {
            // A null card array adds nothing to the history.
            return;
        }
        if (winType == 1)
        {
            int _headPoint = 0;
            int _tailPoint = 0;
            // With win type 1, the head point is the sum of the decimal digits of the first two
            // cards, mod 10. The tail point is the same sum over the remaining cards. For example,
            // cards 23, 45, 16 give head (3+2+5+4)%10=4 and tail (6+1)%10=7, shown as "4/7". Fewer
            // than two cards shows "0/0".
            if (cards.Length >= 2)
            {
                _headPoint = (cards[0] % 10 + cards[0] / 10 % 10 + cards[1] % 10 + cards[1] / 10 % 10) % 10;
                for (int i = 2; i < cards.Length; i++)
                {
                    _tailPoint += cards[i] % 10 + cards[i] / 10 % 10;
                }
                _tailPoint %= 10;
            }
            _result = "<color=#ffffff>  " + playerName + " : </color>" + _headPoint + "/" + _tailPoint;
            AddMoveHistory(_result);
        }
        else
        {
            _result = "<color=#ffffff>  " + playerName + " : </color>";
            // Types 2 to 5 append a localized win label. Type 0 adds no history line. Any other
            // type adds the name with no label.
            switch (winType)
            {
                case 2: _result += LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES); break;
                case 5: _result += LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD); break;
                case 3: _result += LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES); break;
                case 4: _result += LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES); break;
            }
            if (winType != 0)
            {
                AddMoveHistory(_result);
            }
        }
    }

    /// <summary>
    /// 当别的玩家坐下响应
    /// </summary>
    private void HandleSitdownEvent(int eventId, object param)
    {
        RoomSitdownEvent Package = (RoomSitdownEvent)param;
        int _myChairID = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        int _newChairID = Package.chairId;

        // A negative chair id means the sit-down failed. An OK message box is shown, whose
        // callback only closes it.
        if (_newChairID < 0)
        {
            GameObject confirmObj = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
            if (confirmObj != null)
            {
                UIMessageBoxPage msgBoxPage = confirmObj.GetComponent<UIMessageBoxPage>();
                if (msgBoxPage != null)
                {
                    msgBoxPage.SetMessageBox(MessageBoxType.enMessageBoxType_OK,
                        LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_SITDOWN_FAIL_TITLE),
                        LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_SITDOWN_FAIL_CONTENT),
                        new MessageBoxCallback(ExitRoomToLobby));
                }
            }

            return;
        }

        // Our own sit-down only adds the chat entry. It returns before the sequence check and the
        // layout work.
        if (_myChairID == Package.chairId)
        {
            AddSitDownHistory(Package.memberInfo.member.name);
            return;
        }

        // Messages that CheckLogicSeqAndRevert reports as stale are dropped without touching the
        // member list or the layout.
        if (CheckLogicSeqAndRevert(Package.memberInfo.logicSeq))
        {
            return;
        }

        Debug.Log(" ========================== HandleUpdateSitdownEvent ==========================" + Package.memberInfo.member.jetton);

        //在聊天中显示消息
        AddSitDownHistory(Package.memberInfo.member.name);

        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_PLAYER_SIT));

        // 刷新数据
        RoomMember _sitDownMemberInfo = Package.memberInfo.member;
        SC_CMD_ROOM_ENTER_body _roomInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        RoomMember[] _members = _roomInfo.memberlist;
        bool _fundSitdownMemberInfo = false;
        // The cached room-enter body is patched in place. A member with the same id gets its ip,
        // chair, ready flag and jetton updated, and every duplicate id is updated too.
        for (int i = 0; i < _members.Length; i++)
        {
            if (_members[i].id == _sitDownMemberInfo.id)
            {
                _fundSitdownMemberInfo = true;
                _members[i].ip = _sitDownMemberInfo.ip;
                _members[i].chair = _sitDownMemberInfo.chair;
                _members[i].bReady = _sitDownMemberInfo.bReady;
                _members[i].jetton = _sitDownMemberInfo.jetton;
            }
        }
        if (!_fundSitdownMemberInfo)
        {
            // An unknown member is appended by copying the list into an array one slot longer.
            _roomInfo.memberlist = new RoomMember[_members.Length + 1];
            for (int i = 0; i < _members.Length; i++)
            {
                _roomInfo.memberlist[i] = _members[i];
            }
            _roomInfo.memberlist[_members.Length] = _sitDownMemberInfo;
        }

        // With no players laid out yet, or when the sitter is the logged-in account, every slot is
        // laid out again. Otherwise only the new chair is seated. In all three paths the fold
        // state is refreshed once the game has started.
        if (mGamePlayerList.Count < 1)
        {
            LayoutPlayers(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody());
            if (mIsGameStart)
            {
                mGamePlayerList[_newChairID].RefreshFoldState();
            }
        }
        else
        {
            AccountBaseInfo _curLoginAccountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
            if (_curLoginAccountInfo.id == _sitDownMemberInfo.id)
            {
                //是我
                LayoutPlayers(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody());
                if (mIsGameStart)
                {
                    mGamePlayerList[_newChairID].RefreshFoldState();
                }
            }
            else
            {
                mGamePlayerList[_newChairID].SitPlayerAtChair(_sitDownMemberInfo, _newChairID, mRoomID);
                if (mIsGameStart)
                {
                    mGamePlayerList[_newChairID].RefreshFoldState();
                }
            }
        }
        if (_newChairID == _myChairID)
        {
            Debug.Log("Waiting for a new game!!");
        }
        // The chat and jackpot buttons are refreshed after every accepted sit-down.
        RefreshChatAndJackpotButtons();
    }

    public UIGame5Player GetPlayerByChair(int iChairId)
    {
        int n = 0;
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            // Chair ids count only open slots (value 1) in row mMaxPlayer. With a row of 1,0,1,1,
            // chair 0 is slot 0, chair 1 is slot 2 and chair 2 is slot 3. Chair 3 logs an error
            // and returns null.
            if (mSetOpenSet[mMaxPlayer, i] == 1)
            {
                if (iChairId == n)
                    return mGame4PlayerArray[i];

                else
                    n++;
            }
        }
        Debug.LogError("收到比实际大的iChairId:" + iChairId + " MaxPlayer:" + mMaxPlayer + "当前玩家数量: " + mGame4PlayerArray.Length + " " + n);
        return null;
    }

    /// <summary>
    /// 单个玩家骨牌跳转动画
    /// </summary>
    /// <param name="text">目标文本</param>
    /// <param name="value">跳转高度</param>
    /// <param name="time">延时时间</param>
    /// <returns></returns>
    private Tween TweenTextPosition(Text text, float value, float time)
    {
        Text target = text;
        // Only y changes: the tween runs anchoredPosition to (current x, value) over mJumpTime.
        Tweener tweener = DOTween.To(() => target.rectTransform.anchoredPosition, delegate (Vector2 x)
        {
            target.rectTransform.anchoredPosition = x;
        }, new Vector2(target.rectTransform.anchoredPosition.x, value), mJumpTime);

        // Each tween is recorded so SetChipNumberText can complete it before the next roll.
        mJumpTweenerLst.Add(tweener);
        return tweener;
    }

    void ResetAllinChips(int nEventID, object oEventParam)
    {
        SC_CMD_ROOM_ENTER_body enterRoomBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();

        // Without a room-enter body there is nothing to reset.
        if (enterRoomBody == null)
        {
            return;
        }

        if (enterRoomBody.isReconnect)
        {
            FixRoomInfo _curlRoom = enterRoomBody.roomInfo;
            // On reconnect, the room's private JSON is parsed to compare its logic sequence with
            // ours.
            DominoProto.FixRoomTexasInfo _fixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(_curlRoom.fixRoomPrivate);

            if (_fixRoomTexasInfo.gameStatus.logicSeq != 0 && _fixRoomTexasInfo.gameStatus.logicSeq == mLogicSeq)
            {
                //重连时且房间内局数和当前一致的情况下不做操作，等下一次牌桌初始化数据到来时更新相关消息即可
                return;
            }
        }

        //初始化下注的信息
        for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
        {
            // Each all-in chip pile is reset: the first chip gets sprite 0, children "Chips" to
            // "Chips (7)" are hidden, and so is the root. OnRoomEntered then rebuilds the room.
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

        OnRoomEntered();
    }

    /// <summary>
    /// 排列玩家位置 
    /// </summary>
    void LayoutPlayers(SC_CMD_ROOM_ENTER_body enterRoomBody)
    {
        Debug.LogError("===============ProcessPlayerLayout=============");

        // A room owner gets every open slot in watch mode, and anyone else gets game mode. The
        // seats are refreshed afterwards in both cases.
        if (GetRoomOwner())
        {
            for (int i = 0; i < mGame4PlayerArray.Length; i++)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    mGame4PlayerArray[i].SetPlayerMode(PlayerRole.enPlayerMode_Watch, true);
                }
            }
            RefreshPlayerSeats();
        }
        else
        {
            for (int i = 0; i < mGame4PlayerArray.Length; i++)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    mGame4PlayerArray[i].SetPlayerMode(PlayerRole.enPlayerMode_Game, true);
                }
            }
            RefreshPlayerSeats();
        }
    }

    private void HandleJackpotPush(int eventId, object param)
    {
        JackpotEvent Package = (JackpotEvent)param;
        SC_CMD_JACKPOT_PUSH _spinRes = Package.mRefershType;
        // StartJumpTo must run before mCurJumpValue is overwritten, because it derives the roll
        // direction from the old value. In the other order the offset would be 0 and the roll
        // would always count down.
        StartJumpTo(_spinRes.body.coin);
        mCurJumpValue = _spinRes.body.coin;
    }

    //检测金币数值来设置motion参数 
    public int GetBetLevel(long currentChip)
    {
        int currenttype = 1;
        // Levels by share of mMaxGold: up to a quarter is 1, up to a half is 2, up to three
        // quarters is 3, anything above is 4. With mMaxGold 400: 100 gives 1, 150 gives 2, 250
        // gives 3, 350 gives 4.
        if (currentChip <= mMaxGold / 4)
        {
            currenttype = 1;
        }
        else if (mMaxGold / 4 < currentChip && currentChip <= mMaxGold / 2)
        {
            currenttype = 2;
        }
        else if (mMaxGold / 2 < currentChip && currentChip <= (mMaxGold / 4) * 3)
        {
            currenttype = 3;
        }

        else
        {
            currenttype = 4;
        }
        return currenttype;
    }

    public void ShowJackpotWin(JackpotRes rsp)
    {
        Debug.LogError("showJackPotWin");
        GameObject confirmObj = PageManager.OpenPage(PageManager.Game5WinJackpotPagePrefab, false);
        if (confirmObj != null)
        {
            UIGame5WinJackpotPage jackpotWinPage = confirmObj.GetComponent<UIGame5WinJackpotPage>();
            // The jackpot sound only plays when the win page component is found. The page is given
            // rsp.winJetton and 3f.
            if (jackpotWinPage != null)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_JACKPOT));
                jackpotWinPage.InitPage(rsp.winJetton, 3f);
            }
        }
    }

    private void OpenHistoryPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
        if (mHisdtoryAnimator != null)
        {
            mHisdtoryAnimator.Play("ui_quan", 0, 0f);
        }
        MonoBehaviour.print("history page open start time : " + Time.realtimeSinceStartup);
        Debug.Log("openhistory:" + Time.realtimeSinceStartup);
        // The heartbeat time is reset only on the first history-page open. The counter keeps
        // growing with each later open.
        if (mOpenHistoryPageTimes == 0)
        {
            SocketManager.ResetHeartBeatTime();
        }
        mOpenHistoryPageTimes++;

        GameObject confirmObj = PageManager.OpenPage(PageManager.Game5HistoryPagePrefab, false);
        // The wait-tips page opens whether or not the history page opened. The history request is
        // only sent when the page's component is present.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        if (confirmObj != null)
        {
            UIGame5HistoryPage HistoryPage = confirmObj.GetComponent<UIGame5HistoryPage>();
            if (HistoryPage != null)
            {
                HistoryPage.RequestGameHistory();
            }
        }
    }
}
