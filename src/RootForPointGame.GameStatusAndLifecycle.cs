/*
 * Rebuilds the point-game table from a server snapshot and runs the table's setup and teardown.
 * ApplyGameStatus clears the seats, pot chips and timers. It then replays the dealer button, the
 * pots, each chair's bets and hand cards into both mGamePlayerList and m_3DController, and finally
 * syncs the local coin balance. Start registers the global event handlers and result callbacks,
 * then calls ApplyRoomEnter; OnDestroy removes the same handlers and restores screen rotation.
 * mGamePlayerList is shared by nearly every method and is indexed by chair id. RebuildPlayerList2
 * sets its order.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using PointGame;
using DG.Tweening;

public partial class RootForPointGame : MonoBehaviour
{
    /// <summary>
    /// Clears what the previous round drew, then rebuilds the table from _gameStatus. Per-chair
    /// bets, cards, timers and notices are replayed only when gameStatus is 2. The jackpot
    /// selection, coin balance and public card list at the end are applied for any status.
    /// </summary>
    private void ApplyGameStatus(DominoProto.SC_SUBS_GAME_STATUS _gameStatus, bool isOnLine)
    {
        //清除发牌信息
        mSendHandCard = null;
        //取庄家ID
        mZhuangJiaChair = _gameStatus.button;
        ResetPlayerSeats2();
        //清空读秒时间
        mCheckCardTimeText.text = string.Empty;
        // An end time of 0 means no check-card countdown is pending. It is set again below only
        // when gamePlayingStatus is at least 3 and time remains.
        mCheckCardEndTime = 0f;

        // Stops any settlement playback left over from the previous round before the table is
        // rebuilt.
        mGameResultControl.Stop();

        ResetGame4Players();

        // The add-chips button starts disabled. The chair pass below turns it back on only for the
        // local chair with betType 1 whose totalJetton is below the room's maxGold.
        SetButtonInteractable2(mAddChipsButton, false);
        //关闭结算盈注界面
        ResetAllPlayerFlags();
        // Only seats still flagged as playing are reset here, so empty or watching seats keep
        // their current view.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsPlayingNow())
            {
                mGamePlayerList[i].ResetPlayerSeat();
            }
        }

        m_3DController.ResetTable(true);

        // The room id label is built even for an id of 0 or less, but in that case it is hidden
        // just after.
        mRoomUniqueId.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_ROOMID_PRE) + _gameStatus.gameUniqueId;
        if (_gameStatus.gameUniqueId <= 0)
        {
            mRoomUniqueId.gameObject.SetActive(false);
        }
        else
        {
            mRoomUniqueId.gameObject.SetActive(true);
        }
        // Each active pot root gets its "Chips" sprite set back to mChipsImage[0] and its eight
        // chip children hidden, and then the root itself is hidden. Inactive roots are skipped,
        // but every pot label is still set to "0". mGame5AllinChipsText is read with the same
        // index, so it must be at least as long as mGame5AllinChipsRoot.
        if (mGame5AllinChipsRoot != null)
        {
            for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
            {
                if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf == true)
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

        // Kill with complete:true jumps the running pot tween to its end, so its OnComplete writes
        // the final value and runs its callback. The jackpot label is then set to the nine-zero
        // placeholder.
        if (mTablePotChange != null)
        {
            mTablePotChange.Kill(complete: true);
            mTableJackPotText.text = "000000000";
        }
        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.Init();
        }
        mLastTurnBuyJackPotValue.gameObject.SetActive(false);
        // Pots are summed into the table total, and only nonzero pots get chips drawn. For
        // example, potShow {300, 0, 150} gives a total of 450 and draws pots 0 and 2.
        long allGameChip = 0;
        if (_gameStatus.potShow != null)
        {
            for (int i = 0; i < _gameStatus.potShow.Length; i++)
            {
                allGameChip += _gameStatus.potShow[i];
                if (_gameStatus.potShow[i] != 0)
                {
                    // ShowAllInChips is called with true to reach the pot node, through the parent
                    // of what it returns, and with false to reach the pot's Text. The node's scale
                    // is forced to 1 before the chips are animated into it.
                    GameObject potNode = ShowAllInChips(true).transform.parent.gameObject;
                    potNode.transform.localScale = new Vector3(1f, 1f, 1f);
                    ShowAllInChips(false).text = CoinFormatter.MoneyMinus(_gameStatus.potShow[i]);
                    ResizeNameBackground(ShowAllInChips(false));
                    AnimateChipsTo(_gameStatus.potShow[i],
                        potNode, true, 0f, false);
                    m_3DController.ApplyPoolChip(i, _gameStatus.potShow[i]);
                }
            }
        }
        // Left-pads with zeros to nine digits: 450 becomes "000000450". PadLeft never truncates,
        // so a total of ten or more digits is shown in full.
        mTableJackPotText.text = allGameChip.ToString().PadLeft(9, '0');
        m_3DController.SetPoolCountText(allGameChip);
        mAllGameChip = allGameChip;
        Debug.LogError("allGameChip:" + mAllGameChip);

        // A value below 0 means the local player has no seat. OnTakeCoinClicked and the
        // pre-selection branch both test for this.
        int myChairId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        // Every dealer marker is moved off first. Then only the button chair's marker tweens on,
        // and ResetStaticHandlers runs when that tween completes. _gameStatus.button is used
        // directly as a list index, so it must be a valid chair index.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].MoveSeatTween(false, null, false);

        }
        Debug.LogError("Dutton:" + _gameStatus.button + ":" + myChairId);
        Tween moveAni = mGamePlayerList[_gameStatus.button].MoveSeatTween(true, null, true);
        moveAni.OnComplete(ResetStaticHandlers);
        m_3DController.MoveDToSeat(_gameStatus.button, false);

        // Stays false unless at least one chair in the snapshot is playing. The chair loop below
        // sets it.
        mIsGameStart = false;
        // Only a gameStatus of 2 replays a round in progress. Any other status leaves the seats in
        // the reset state built above.
        if (_gameStatus.gameStatus == 2)
        {
            for (int i = 0; i < _gameStatus.chairStatusList.Length; i++)
            {
                // The turn chip is set from iTurnJetton first. The branches below set it back to 0
                // whenever they pass that same amount to AddBet instead, so the amount is not
                // shown twice.
                mGamePlayerList[_gameStatus.chairStatusList[i].charId].SetTurnChip(_gameStatus.chairStatusList[i].iTurnJetton);

                mGamePlayerList[_gameStatus.chairStatusList[i].charId].SetBetState(_gameStatus.chairStatusList[i].betType);
                mGamePlayerList[_gameStatus.chairStatusList[i].charId].SetPlaying(_gameStatus.chairStatusList[i].isPlaying);
                mGamePlayerList[_gameStatus.chairStatusList[i].charId].UpdateChipView(_gameStatus.chairStatusList[i].totalJetton, false);

                // betType above 0 chooses among three cases. An all-in (3) with no turn amount
                // shows nothing in 2D. A fold (1) closes the hand. Every other type is shown as a
                // bet of that type. The 3D chip action after the branches runs in all three cases.
                if (_gameStatus.chairStatusList[i].betType > 0)
                {
                    // ALLIN
                    if (_gameStatus.chairStatusList[i].iTurnJetton == 0 && _gameStatus.chairStatusList[i].betType == 3)
                    {
                        //不显示
                    }
                    // FOLD
                    else if (_gameStatus.chairStatusList[i].betType == 1)
                    {
                        mGamePlayerList[_gameStatus.chairStatusList[i].charId].FoldPlayer();
                        mGamePlayerList[_gameStatus.chairStatusList[i].charId].FoldPlayer();
                        // A folded chair's cards are hidden in 3D. Any amount it put in this turn
                        // is still shown, as a fold bet.
                        m_3DController.ShowPlayerCard(_gameStatus.chairStatusList[i].charId, false);
                        if (_gameStatus.chairStatusList[i].iTurnJetton > 0)
                        {
                            mGamePlayerList[_gameStatus.chairStatusList[i].charId].SetTurnChip(0);
                            //部分投注还是要显示下注信息
                            mGamePlayerList[_gameStatus.chairStatusList[i].charId].AddBet(BetActionType.enTPBetState_FOLD, _gameStatus.chairStatusList[i].iTurnJetton, true);
                        }
                    }
                    else
                    {
                        // betType is cast straight to BetActionType here, so the server's betType
                        // numbers must line up with that enum's values.
                        mGamePlayerList[_gameStatus.chairStatusList[i].charId].SetTurnChip(0);
                        mGamePlayerList[_gameStatus.chairStatusList[i].charId].AddBet((BetActionType)_gameStatus.chairStatusList[i].betType, _gameStatus.chairStatusList[i].iTurnJetton, true);
                    }

                    m_3DController.ApplyChipActionFromState((BetActionType)_gameStatus.chairStatusList[i].betType, _gameStatus.chairStatusList[i].charId, _gameStatus.chairStatusList[i].iTurnJetton);
                }
                else
                {
                    // A chair with betType 0 but a turn amount still shows that amount, as a fold
                    // bet in 2D. The 3D call gets the raw betType of 0.
                    if (_gameStatus.chairStatusList[i].iTurnJetton > 0)
                    {
                        mGamePlayerList[_gameStatus.chairStatusList[i].charId].SetTurnChip(0);
                        //部分投注还是要显示下注信息
                        mGamePlayerList[_gameStatus.chairStatusList[i].charId].AddBet(BetActionType.enTPBetState_FOLD, _gameStatus.chairStatusList[i].iTurnJetton, true);
                        m_3DController.ApplyChipActionFromState((BetActionType)_gameStatus.chairStatusList[i].betType, _gameStatus.chairStatusList[i].charId, _gameStatus.chairStatusList[i].iTurnJetton);
                    }
                }

                //没有状态的 关闭头像上的手牌
                if (_gameStatus.chairStatusList[i].isPlaying == false)
                {
                    // Every non-playing chair has the hand on its avatar closed, even if it was
                    // already folded above.
                    mGamePlayerList[_gameStatus.chairStatusList[i].charId].FoldPlayer();
                }
                //有一个在线就算开始了
                if (_gameStatus.chairStatusList[i].isPlaying == true)
                {
                    mIsGameStart = true;
                }

                // The 3D seat gets the whole chair record, whatever its bet state.
                m_3DController.SetSeatStatus(_gameStatus.chairStatusList[i].charId, _gameStatus.chairStatusList[i]);
            }

            // This runs only when some chair is playing. The account id match limits it to the
            // local player's entry, and only when that entry is not playing but has a separate
            // watch view.
            if (mIsGameStart)
            {
                //重连成功 暗牌
                ClientProto.AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
                for (int i = 0; i < mGamePlayerList.Count; i++)
                {
                    if(mGamePlayerList[i].HasSeparateWatchView() && !mGamePlayerList[i].IsPlayingNow() && mGamePlayerList[i].GetPlayerId() == account.id)
                        mGamePlayerList[i].SetGameTurnVisible(true);
                }
            }
                

            // isShowCard is true once the deal time has run out (0 or less). isChangeCamera is
            // cleared when the local hand is placed directly during dealing, which stops
            // BeginCardCheck from starting the deal animation again further down.
            bool isShowCard = _gameStatus.leftSendCardTime <= 0;
            bool isChangeCamera = true;
            if (_gameStatus.gamePlayingStatus >= 2)
            {
                //手牌
                SyncPlayingChairs(_gameStatus);
            }
            // mCheckCardEndTime becomes a point on the realtimeSinceStartup clock: the remaining
            // time divided by 1000, plus the current time. mCountAllTime is loaded from
            // mCountTableTime only when this countdown exists.
            if (_gameStatus.gamePlayingStatus >= 3 && _gameStatus.leftCheckCardTime4 > 0)
            {
                mCheckCardEndTime = (_gameStatus.leftCheckCardTime4 / 1000) + Time.realtimeSinceStartup;
                mCountAllTime = mCountTableTime;
                mCountSubTime = 0;
            }
            else
            {
                mCountAllTime = 0;
                mCountSubTime = 0;
            }

            // Status 1 turns the 3D controller on here. For the other statuses its state is left
            // as it was.
            if (_gameStatus.gamePlayingStatus == 1)
            {
                SetController3DActive(true);
            }
            // A second pass over the chairs places cards. Only playing chairs are handled. The
            // local chair gets its full hand, and any other chair gets only its revealed card.
            for (int i = 0; i < _gameStatus.chairStatusList.Length; i++)
            {
                //如果是游戏中才显示
                if (_gameStatus.chairStatusList[i].isPlaying)
                {
                    if (_gameStatus.chairStatusList[i].charId == myChairId)
                    {
                        if (_gameStatus.chairStatusList[i].betType == 1)
                        {
                            // The room limits are parsed from fixRoomPrivate JSON on each call.
                            // With maxGold 5000, a totalJetton of 3200 enables the add-chips
                            // button; a totalJetton of 5000 leaves it disabled.
                            DominoProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomInfo.fixRoomPrivate);
                            if (fixRoomTexasInfo.maxGold > _gameStatus.chairStatusList[i].totalJetton)
                            {
                                SetButtonInteractable2(mAddChipsButton, true);
                            }
                        }
                        else
                        {
                            ReleaseSeatIfSeated();
                        }

                        // The bought-jackpot label is shown only for a positive
                        // lastTurnBuyJackpot, with the localized prefix put before the amount.
                        if (_gameStatus.chairStatusList[i].lastTurnBuyJackpot > 0)
                        {
                            mLastTurnBuyJackPotValue.gameObject.SetActive(true);
                            mLastTurnBuyJackPotValue.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_BOUGHT_JACKPOT) + _gameStatus.chairStatusList[i].lastTurnBuyJackpot;
                        }
                        else
                        {
                            mLastTurnBuyJackPotValue.gameObject.SetActive(false);
                        }

                        // A fresh send-hand message is built from the snapshot's hole cards, so
                        // later code that reads mSendHandCard sees the reconnected hand.
                        mSendHandCard = new DominoProto.SC_SUBS_SEND_HAND_CARD();

                        mSendHandCard.cardList = _gameStatus.chairStatusList[i].holeCards;
                        Debug.LogError("isShowCard:" + _gameStatus.leftSendCardTime + "isShowCard :" + isShowCard + " gameStatus.gamePlayingStatus: " + _gameStatus.gamePlayingStatus);
                        if (!isShowCard && _gameStatus.gamePlayingStatus >= 2)
                        {
                            // While dealing is still running, the hand type is 3 before
                            // gamePlayingStatus 4 and 4 from then on. For example, statuses 2 and
                            // 3 give 3, and status 5 gives 4.
                            int type = (_gameStatus.gamePlayingStatus < 4 ? 3 : 4);
                            m_3DController.UpdateSeatHandCards(_gameStatus.chairStatusList[i].charId, _gameStatus.chairStatusList[i].holeCards, type);
                            isChangeCamera = false;
                        }
                        else if (_gameStatus.gamePlayingStatus != 1)
                        {
                            int type = 3;
                            if (_gameStatus.chairStatusList[i].throughCardShow != -1)
                            {
                                type = 4;
                                m_3DController.SetCardState(_gameStatus.chairStatusList[i].charId, _gameStatus.chairStatusList[i].throughCardShow, false, false, false);
                            }
                            m_3DController.UpdateSeatHandCards(_gameStatus.chairStatusList[i].charId, mSendHandCard.cardList, type);
                        }

                        // The hand-type text is worked out only for a four-card hand, and it
                        // floats over the local seat.
                        if (mSendHandCard.cardList.Length == 4)
                        {
                            string cardType = CardTypeJudge.GetWinTypeText(mSendHandCard.cardList);
                            mGamePlayerList[myChairId].ShowFloatingText(cardType, 0f);
                            
                        }
                        // The scan goes on past the local chair so later chairs still show their revealed cards.
                        continue;
                    }
                    else
                    {
                        // For every other playing chair, only a revealed card is placed; its
                        // hidden cards are left as the deal drew them.
                        if (_gameStatus.chairStatusList[i].throughCardShow != -1)
                        {
                            m_3DController.SetCardState(_gameStatus.chairStatusList[i].charId, _gameStatus.chairStatusList[i].throughCardShow, false, false, false);
                        }
                    }
                }

            }
            // The deal animation restarts only if dealing time remains, the local hand was not
            // placed directly, and cards are due (status 2 or more). Its last argument is true
            // while gamePlayingStatus is below 4.
            if (!isShowCard && isChangeCamera && _gameStatus.gamePlayingStatus >= 2)
            {
                //发手牌动会
                BeginCardCheck(null, _gameStatus.leftSendCardTime, _gameStatus.gamePlayingStatus < 4);
            }
            // The bet notice is replayed only when it is the local chair's turn, so the turn timer
            // and controls start only for that player.
            int localChairId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
            //两个人跟到底//新增加条件客户端自己开始计时玩家才计时
            if (_gameStatus.noticeBet != null && localChairId == _gameStatus.curOpChair)
            {
                OnNoticeBet(_gameStatus.noticeBet);
            }
            //预选操作
            if (localChairId != _gameStatus.curOpChair && myChairId >= 0)
            {
                Debug.LogError("mastPlaying:" + mGamePlayerList[myChairId].IsPlayingNow() );
                // The pre-selection bar is refreshed only for a local chair that is playing and
                // whose bet state is not 1, the fold value used above.
                if (mGamePlayerList[myChairId].IsPlayingNow() && mGamePlayerList[myChairId].GetBetState() != 1)
                {
                    RefreshUserBarState();
                }
            }
            //读秒
            if (_gameStatus.curOpRemainSec > 0 && _gameStatus.curOpChair >= 0)
            {

                // Restores the current player's turn countdown in 3D, but only when time remains
                // and a chair is actually acting.
                m_3DController.UpdatePlayerInfoValues(_gameStatus.curOpChair, _gameStatus.curOpRemainSec, _gameStatus.curOpAllSce);
            }

        }
        // Applied for any gameStatus. If the local chair is not in the list, buyJpValue stays 0
        // and the jackpot selection is reset.
        int buyJpValue = 0;
        for (int i = 0; i < _gameStatus.chairStatusList.Length; i++)
        {
            if (_gameStatus.chairStatusList[i].charId == myChairId)
            {
                buyJpValue = _gameStatus.chairStatusList[i].thisTurnBuyJackpot;
            }
        }
        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.SetSelectedJackpot(buyJpValue);
        }
        bool callBackSucc = false;
        // The local chair's allPacketJetton is preferred as the coin balance. myAllPackageMoney is
        // used only when the chair is absent, and a negative value there leaves the balance as it
        // was. For example, no seat and myAllPackageMoney 800 sets the balance to 800.
        for (int i = 0; i < _gameStatus.chairStatusList.Length; i++)
        {
            if (_gameStatus.chairStatusList[i].charId == myChairId)
            {
                callBackSucc = true;
                Debug.Log("---set coin " + i + "  total is " + _gameStatus.chairStatusList[i].allPacketJetton);
                LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(_gameStatus.chairStatusList[i].allPacketJetton);
                break;
            }

        }
        if (!callBackSucc && _gameStatus.myAllPackageMoney >= 0)
        {
            Debug.Log("---set coin " + myChairId + "  total is " + _gameStatus.myAllPackageMoney);
            LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(_gameStatus.myAllPackageMoney);
        }


        // Public cards are cleared last, whatever state the snapshot restored.
        mPublicPokerList.Clear();
    }

    /// <summary>
    /// Hands the pre-selection message to the user bar. If there is no bar, the message is dropped.
    /// </summary>
    private void ProcessPreSelection(DominoProto.SC_SUBS_PRE_SELECTION preSel)
    {
        Debug.Log("==== ProcessPreSelection ====");
        if (mUserBar != null)
        {
            mUserBar.OnPreSelection(preSel);
        }
    }
    public int GetPreSelectIndex2()
    {
        return mPreSelectIndex;
    }
    private void HandleReservedEvent(int _betID, int _betVal)
    {
    }
    /// <summary>
    /// Any room-data update re-runs the full room-enter setup rather than patching single fields.
    /// </summary>
    private void HandleUpdateRoomDataEvent(int tk, object ud)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        ApplyRoomEnter();
    }
    /// <summary>
    /// Looks for the local account id in the room member list. If it is found, the invite-to-sit
    /// prompt is hidden on every seat; if it is not found (including an empty list), the prompt is
    /// shown on all of them.
    /// </summary>
    private void RefreshSeatedState()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body EnterRoomInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        ClientProto.RoomMember[] members = EnterRoomInfo.memberlist;
        bool isInTable = false;
        string mUserID = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().id;
        for (int i = 0; i < members.Length; i++)
        {
            if (members[i].id == mUserID)
            {
                isInTable = true;
                break;
            }
        }

        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].ToggleInviteSitdown(!isInTable);
        }
    }
    private void ShowLastCard(DominoProto.SC_SUBS_SHOW_LAST_CARD showCard)
    {
        int localCharId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        // The last flag is true only when the chair that shows its card is the local seat.
        bool isLocal = (localCharId == showCard.iCharId ? true : false);
        m_3DController.SetCardState(showCard.iCharId, showCard.card, true, true, isLocal);
    }

    /// <summary>
    /// Tweens a numeric label from its current value to num over time seconds. The start value is
    /// parsed from the label with commas removed, or 0 if the label holds the all-in text; "1,250"
    /// starts the tween at 1250. long.Parse throws FormatException for any other non-numeric text.
    /// Only the latest tween is kept in mTablePotChange, and killing it with completion writes num
    /// and fires onEndFunc.
    /// </summary>
    public void AnimatePotChange(long num, Text token, bool visible, bool isMove, ChipTweenCallback onEndFunc = null, float time = 0.5f)
    {
        long val = 0;
        if (token.text != LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_USER_GOLD_ALLIN))
        {
            val = long.Parse(token.text.Replace(",", string.Empty));
        }

        mTablePotChange = DOTween.To(delegate (float v)
        {
            token.text = CoinFormatter.MoneyMinus((long)v);
        }, val, num, time).OnComplete(delegate
        {
            token.text = CoinFormatter.MoneyMinus(num);
            if (onEndFunc != null)
            {
                onEndFunc();
            }
        });
    }

    private static void OnSwitchAnimationFinished()
    {
        print("-----------D切换位置动画播放完毕-----------");
    }

    /// <summary>
    /// Every active seat whose player id matches the sender gets the message. Content type 3 is
    /// passed as the first flag, and the shared emoji sprite list goes with it.
    /// </summary>
    public void ShowChatEmote(ClientProto.SC_CMD_CHAT rsp)
    {
        for (int n = 0; n < mGamePlayerList.Count; n++)
        {
            if (mGamePlayerList[n].gameObject.activeSelf && mGamePlayerList[n].GetPlayerId() == rsp.body.playerId)
            {
                mGamePlayerList[n].ShowTalkMessage(rsp.body.content.type == 3 ? true : false, rsp.body.content.tent, mEmojAllSpriteLists);
            }
        }

    }

    public int GetMaxTableCapacity()
    {
        return mMaxTableCapatily;
    }
    /// <summary>
    /// Maps an action code to a localized history line: 1 fold, 2 check, 3 all-in, 4 call, 5 bet, 7
    /// blind, 8 raise. Any other code, such as 6, is logged and no line is written. The name and
    /// amount placeholders are then replaced, so code 4 with bet 200 gives the call line with "200"
    /// filled in.
    /// </summary>
    private void WriteMoveHistory(string name, int act, long bet)
    {
        string history;
        if (act == 1)
        {
            history = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_FORD);
        }
        else if (act == 2)
        {
            history = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_CHECK);
        }
        else if (act == 3)
        {
            history = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_ALLIN);
        }
        else if (act == 4)
        {
            history = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_CALL);
        }
        else if (act == 8)
        {
            history = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_RAISE);
        }
        else if (act == 5)
        {
            history = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_BET);
        }
        else if (act == 7)
        {
            history = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_BLIND);
        }
        else
        {
            Debug.LogError("Wrong!!! no BetType:" + act);
            return;
        }

        history = history.Replace(MOVEHIS_KEY_NAME, name);
        history = history.Replace(MOVEHIS_KEY_MONEY, bet.ToString());

        AppendMoveHistory(history);
    }

    /// <summary>
    /// Returns false for a negative chair id or a missing list. Otherwise a seat matches by its own
    /// GetChairIndex, not by its list position, and only counts if it carries a nonempty player id.
    /// </summary>
    public bool IsChairOccupied(int chairId)
    {
        if (chairId < 0)
        {
            return false;
        }
        if (mGamePlayerList == null)
        {
            return false;
        }
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].GetChairIndex() == chairId && !string.IsNullOrEmpty(mGamePlayerList[i].GetPlayerId()))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Handles the showdown result. The tables are reset, the pre-selection and turn bars are
    /// closed, and the local coin balance is taken from the matching AllPlayerCmpRes entry. The
    /// comparison coroutine then starts only if mTablePKGo exists.
    /// </summary>
    private void ProcessCompCardsResult2(DominoProto.SC_SUBS_COMP_CARDS_RES _msg)
    {
        Debug.LogError("====ProcessCompCardsRes==" + _msg?.GameResult?.Length);
        // The result flag is set before the null checks; a null message is logged and dropped.
        mIsStartPlayResult = true;
        if (_msg == null)
        {
            Debug.LogError("1.后台数据错误！！！");
            return;
        }
        mIsGameStart = false;

        ResetPlayerSeats2();
        ResetGame4Players();

        if (mUserBar != null)
        {
            mUserBar.ExitPreSelect();
        }

        if (mTurnBar != null)
        {
            mTurnBar.AnimateHideBarDelayed();
        }

        int localPlayer = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        DominoProto.PotCmpRes[] gameResult = _msg.GameResult;
        // A null GameResult is only logged. Processing goes on, and the coroutine still receives
        // the whole message.
        if (gameResult == null)
        {
            Debug.LogError("2.后台数据错误！！！");
        }

        if (_msg.AllPlayerCmpRes != null)
        {
            for (int i = 0; i < _msg.AllPlayerCmpRes.Length; i++)
            {
                if (_msg.AllPlayerCmpRes[i].CharId == localPlayer)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(_msg.AllPlayerCmpRes[i].allPacketJetton);
                }

            }
        }

        if(mTablePKGo != null)
        {
            // Running effects are stopped before the new coroutine is stored in pkCoroutine, so
            // two comparison sequences do not play at once.
            StopRunningEffects();
            pkCoroutine = StartCoroutine(CompareCardsRoutine(_msg));
        }
    }
    public void ShowChatBubble(ClientProto.SC_CMD_CHAT rsp)
    {
        for (int n = 0; n < mGamePlayerList.Count; n++)
        {
            if (mGamePlayerList[n].gameObject.activeSelf && mGamePlayerList[n].GetPlayerId() == rsp.body.playerId)
            {
                mGamePlayerList[n].ShowTalkMessage(rsp.body.content.type == 3 ? true : false, rsp.body.content.tent, mEmojAllSpriteLists);
            }
        }
    }
    /// <summary>
    /// The click sound plays even when no room info is cached. The page is opened only when the
    /// cache, the prefab instance and its UIPointJackpotPage are all present.
    /// </summary>
    private void ShowJackpotPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));

        if (mFixRoomTexasInfoCache == null)
        {
            return;
        }

        GameObject go = UGUIHelper.CreateInstance(LMMonoSingleton<UGUIHelper>.GetInstance().GetJackpotPrefab());
        if (go != null)
        {
            UIPointJackpotPage jp = go.GetComponent<UIPointJackpotPage>();
            if (jp != null)
            {
                jp.SetTimesValues(mFixRoomTexasInfoCache);
            }
        }
    }
    /// <summary>
    /// Rotates the seat list so that it starts at the local player's relative seat. With mMaxPlayer
    /// 6 and headCountTable 2, the list holds chairs 2, 3, 4, 5, 0, 1. Every slot is cleared first,
    /// and then each room member is placed at the list index given by its chair value.
    /// </summary>
    private void RebuildPlayerList2()
    {
        int localViewId = LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairIndex();
        int headCountTable = GetRelativeSeat(localViewId);
        // The 3D chair map is shifted by the same offset before the list is rebuilt, so both views
        // use the same seat order.
        m_3DController.ShiftChairMap(headCountTable);
        UpdateGame4PlayerVisibility();
        mGamePlayerList.Clear();

        for (int n = headCountTable; n < mMaxPlayer; ++n)
        {
            mGamePlayerList.Add(GetPlayerByChairId(n));
        }
        for (int n = 0; n < headCountTable; ++n)
        {
            mGamePlayerList.Add(GetPlayerByChairId(n));
        }
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            m_3DController.InitSeatCards(i);
            mGamePlayerList[i].SetRoomMember(null, i, mRoomID);
        }

        ClientProto.SC_CMD_ROOM_ENTER_body EnterRoomInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        ClientProto.RoomMember[] list = EnterRoomInfo.memberlist;
        for (int i = 0; i < list.Length; i++)
        {
            mGamePlayerList[list[i].chair].SetRoomMember(list[i], list[i].chair, mRoomID);
            m_3DController.SyncSeatFromMember(list[i]);
        }
    }

    /// <summary>
    /// Accepts activeSeq when the stored value equals it or lags it by one or two: with mLogicSeq
    /// 10, values 10, 11 and 12 pass. Any other value resets mLogicSeq to -1, pushes the heartbeat
    /// two seconds ahead, asks the server to revert the game, and returns true. While the value is
    /// -1, only -1, 0 or 1 pass.
    /// </summary>
    private bool CheckLogicSequence(int activeSeq)
    {
        Debug.LogError("ISEQ:" + activeSeq + ":" + mLogicSeq);
        if (mLogicSeq != activeSeq
         && mLogicSeq != activeSeq - 1
           && mLogicSeq != activeSeq - 2
           )
        {
            Debug.LogError("ProcessNeedRevertGame:" + activeSeq + ":" + mLogicSeq);
            mLogicSeq = -1;
            SocketManager.SetHeartBeatTime(Time.realtimeSinceStartup + 2f);
            SocketManager.SendRevertGame();
            return true;
        }
        mLogicSeq = activeSeq;
        return false;
    }
    private void Start()
    {
        //方向设置
        Screen.orientation = ScreenOrientation.AutoRotation;
        // Portrait is turned off while the table is open. OnDestroy turns every orientation back
        // on.
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;

        LMMonoSingleton<SoundManager>.GetInstance().PlayBG(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_BACKGROUND), true);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_GAME_IN));

        mSendHandCard = null;

        mGamePlayerList.Clear();
        mPublicPokerList.Clear();

        //调度事件
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_GAME_POINT_SHOW_SC_GAMEINFO, HandleShowRoomInfoEvent);
        // Each listener added here has a matching removal in OnDestroy; a handler added without
        // its removal stays registered on the global notifier.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_GAME_POINT_SC_GAME_ALLCARDS_RESULT, HandleGameResultEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_GAME_POINT_STOP, HandleBackStressEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_SOCKET_ROOM_CUR_STATUS_RSP, HandleSitDown);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_GAME_POINT_SHOWLASTCARD, HandleStandUpEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_Game_POINT_ABANDON_CARD, OnRoomReset);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_SOCKET_BROATCAST_RSP, OnJackpotPush2);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_SOCKET_BROATCAST_SELF_RSP, OnJackpotPush2);

        // The result-control callbacks are removed one for one in OnDestroy. Subscribing again
        // without that would add a second handler for each event.
        mGameResultControl.OnShowPlayerCard += OnShowPlayerCard;
        mGameResultControl.OnShowPot += OnShowPot;
        mGameResultControl.OnEnd += OnResultEnd;
        mGameResultControl.OnShowJackPotWin += ShowJackpotWin2;
        mGameResultControl.OnSetFinalJetton += SetResultFinalJetton;

        // -1 marks that no jackpot query time has been set yet.
        mNextQueryJeackPotTime = -1f;

        // The fallback chair is reset to -1 before ApplyRoomEnter so the entry is handled as a fresh room.
        LMMonoSingleton<LobbyManager>.GetInstance().SetFallbackChair(-1);
        ApplyRoomEnter();
        // The marquee queue is cleared after room entry, so messages queued before the table
        // opened are not shown.
        LMMonoSingleton<LobbyManager>.GetInstance().MarqueeQueue().Clear();

    }

    /// <summary>
    /// Fills the game number into the localized start line and adds a newline, so the round's moves
    /// begin on a new line in the history.
    /// </summary>
    private void WriteGameStartHistory(int gNum)
    {
        string history = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_GAME_START);
        history = history.Replace(MOVEHIS_KEY_GAMENUM, gNum.ToString());
        history += "\n";

        AppendMoveHistory(history);
    }

    /// <summary>
    /// Clears every pot chip root, the jackpot label, all seats and the pre-selection bar, then
    /// turns off the 3D controller. Unlike the snapshot path, it does not check roots for null or
    /// for being active, and it resets all seats rather than only playing ones.
    /// </summary>
    private void ResetTableVisuals()
    {
        mPublicPokerList.Clear();
        for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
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
        if (mTablePotChange != null)
        {
            mTablePotChange.Kill(complete: true);
            mTableJackPotText.text = "000000000";
        }

        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].ResetPlayerSeat();
        }

        if (mUserBar != null)
        {
            mUserBar.ExitPreSelect();
        }

        SetController3DActive(false);
    }
    private void OnTakeCoinClicked()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));

        // The room JSON and account coin are read before the seat check, but the page opens only
        // for a seated local player.
        long remainCoin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin;
        ClientProto.SC_CMD_ROOM_ENTER_body roomIn = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        DominoProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomIn.roomInfo.fixRoomPrivate);
        int localChairId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        if (localChairId < 0)
        {
            return;
        }
        // The chair id is used directly as the list index to read that seat's current turn chips,
        // which are passed to the page together with the room's min and max gold.
        long allPackCoin = mGamePlayerList[localChairId].GetChipTurnAmount();
        GameObject tcPage = PageManager.OpenPage(PageManager.TakeCoinPageAltPath(), false);
        if (tcPage != null)
        {
            UITakeCoinPage mgPage = tcPage.GetComponent<UITakeCoinPage>();
            if (mgPage != null)
            {
                mgPage.ShowTakeCoinInfo(remainCoin, fixRoomTexasInfo.minGold, fixRoomTexasInfo.maxGold, roomIn.gameid, mRoomID, 2, -1, false, allPackCoin);
            }
        }
    }

    private void OnDestroy()
    {
        // Game listeners are removed first. The global ones are removed only when
        // GetInstanceWithoutCreate returns an instance.
        RemoveGameListener();
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_GAME_POINT_SHOW_SC_GAMEINFO, HandleShowRoomInfoEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_GAME_POINT_SC_GAME_ALLCARDS_RESULT, HandleGameResultEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_GAME_POINT_STOP, HandleBackStressEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_SOCKET_ROOM_CUR_STATUS_RSP, HandleSitDown);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_GAME_POINT_SHOWLASTCARD, HandleStandUpEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_Game_POINT_ABANDON_CARD, OnRoomReset);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_SOCKET_BROATCAST_RSP, OnJackpotPush2);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GlobalEventNotify.EnumEventID.EVENT_ID_SOCKET_BROATCAST_SELF_RSP, OnJackpotPush2);
        }


        if (mGameResultControl != null)
        {
            mGameResultControl.OnShowPlayerCard -= OnShowPlayerCard;
            mGameResultControl.OnShowPot -= OnShowPot;
            mGameResultControl.OnEnd -= OnResultEnd;
            mGameResultControl.OnShowJackPotWin -= ShowJackpotWin2;
            mGameResultControl.OnSetFinalJetton -= SetResultFinalJetton;
        }

        // The cached UI references, tweens and coroutine handles are set to null so this component
        // keeps no references to them after destruction.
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

        // Restores all four orientations after the table's landscape-only setting from Start.
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = true;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = true;
    }
}
