/*
 * Drives the table view of a Game5 room from server messages. OnGameStatus rebuilds seats, pots,
 * bets, hands and timers from a full status snapshot. OnGameStart clears the table for a new round
 * and replays any betType 7 entries. OnUpdatePotList animates pot changes, and OnCompCardsResult
 * resets seats and hands before starting the comparison coroutine. The handlers share fields such
 * as mIsGameStart, mIsStartPlayResult, mAllGameChip, mSendHandCard and the all-in chip roots, so
 * each one resets what the others leave behind. Smaller helpers format move-history lines, map
 * chip amounts to display levels, lay out seats for a table size and set the user bar's chip
 * limit.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using DominoProto;
using DG.Tweening;
using Game5;

public partial class UIGame5Root : MonoBehaviour
{

    /// <summary>
    /// Handles the end-of-round comparison result. It hides the check-card popup, clears hands and
    /// seats, and resets both bar counters. It then updates the local coin balance from this
    /// player's entry and runs CompCardsRoutine, which receives the whole response.
    /// </summary>
    private void OnCompCardsResult(DominoProto.SC_SUBS_COMP_CARDS_RES rsp)
    {
        Debug.LogError("====ProcessCompCardsRes==" + rsp?.GameResult?.Length);
        // Set before the null check, so even a null response marks the result phase as started;
        // OnGameStart clears this flag again.
        mIsStartPlayResult = true;
        if (rsp == null)
        {
            Debug.LogError("1.后台数据错误！！！");
            return;
        }

        // The check-card popup is closed and mIsGameStart cleared before hands and seats are reset
        // and each seat's chip display is reinitialised.
        PageManager.ClosePopupByKey(PageManager.CheckCardPageAssetPath());
        mIsGameStart = false;
        ResetPlayerHands();
        ResetAllPlayers();
        SetShuffleVisible(false);
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].InitStartUpChip();
            mGamePlayerList[i].RefreshPlayerVisuals();
        }
        
        if (mUserBar != null)
        {
            mUserBar.SetInvalidCount();
        }
        if (mTurnBar != null)
        {
            mTurnBar.SetInvalidCount();
        }
        // FindMySeatChair gives the local player's chair index; each CharId below is compared with
        // it to pick this player's own balance.
        int myCharInfo = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();

        PotCmpRes[] results = rsp.GameResult;
        // A null GameResult is only logged; processing continues, so balances and the comparison
        // routine still run.
        if (results == null)
        {
            Debug.LogError("2.后台数据错误！！！");
        }

        if (rsp.AllPlayerCmpRes != null)
        {
            for (int i = 0; i < rsp.AllPlayerCmpRes.Length; i++)
            {
                if (rsp.AllPlayerCmpRes[i].CharId == myCharInfo)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(rsp.AllPlayerCmpRes[i].allPacketJetton);
                }
            }
        }
        // The comparison routine only starts when the PK table object exists. StopRunningEffects
        // runs first so an earlier effect does not overlap, and the new handle is kept in
        // pkCoroutine.
        if (mTablePKGo != null)
        {
            StopRunningEffects();
            pkCoroutine = StartCoroutine(CompCardsRoutine(rsp));
        }
     }


    /// <summary>
    /// Rebuilds the whole table from a status snapshot; gameStatus.button is used as an index into
    /// mGamePlayerList. Everything is reset first. The detailed seat, bet, card and timer restore
    /// runs only when gameStatus.gameStatus is 2, while the jackpot check and coin balance at the
    /// end are applied for any status.
    /// </summary>
    private void OnGameStatus(SC_SUBS_GAME_STATUS gameStatus, bool isOnline)
    {
                mSendHandCard = null;
        mZhuangJiaChair = gameStatus.button;
                ResetPlayerHands();
        PageManager.ClosePopupByKey(PageManager.WinJackpotPagePrefab);
        mCheckCardTimeText.text = string.Empty;
        mCheckCardEndTime = 0;
                mGameResultControl.Stop();

        ResetAllPlayers();
        mAddChipsButton.gameObject.SetActive(false);
                        HideGame4Players();
                
        // Seats still marked as actively playing are released so the snapshot below can set them
        // again.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsActivePlaying())
            {
                mGamePlayerList[i].ReleasePlayerSlot();
            }
        }

        // The label text is set even for a non-positive id; such ids only hide the label.
        mRoomUniqueId.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_ROOMID_PRE) + gameStatus.gameUniqueId;
        if (gameStatus.gameUniqueId <= 0)
        {
            mRoomUniqueId.gameObject.SetActive(false);
        }
        else
        {
            mRoomUniqueId.gameObject.SetActive(true);
        }
        // Only all-in chip roots that are currently active get their sprite reset and their
        // "Chips" to "Chips (7)" children hidden. Every index's text goes back to "0", which
        // assumes mGame5AllinChipsText is at least as long as mGame5AllinChipsRoot.
        if (mGame5AllinChipsRoot != null)
        {
            for (int j = 0; j < mGame5AllinChipsRoot.Length; j++)
            {
                if (mGame5AllinChipsRoot[j] != null && mGame5AllinChipsRoot[j].activeSelf)
                {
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
                if (mGame5AllinChipsText[j] != null)
                {
                    mGame5AllinChipsText[j].text = "0";
                }

            }
        }

        if (mTablePotChange != null)
        {
            // Kill(true) completes the running pot tween first, so its final value cannot
            // overwrite the zeros written on the next line.
            mTablePotChange.Kill(true);
            mTableJackPotText.text = "000000000";
        }

        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.Init();
        }


        mLastTurnBuyJackPotValue.gameObject.SetActive(false);
        // allChip sums every pot entry; only non-zero entries get a chip box animation.
        long allChip = 0;
        if (gameStatus.potShow != null)
        {
            for (int i = 0; i < gameStatus.potShow.Length; i++)
            {
                allChip += gameStatus.potShow[i];
                if (gameStatus.potShow[i] != 0)
                {

                    // The chip box object is the parent of the text returned by
                    // GetChipsText(true). Its scale is reset to 1 before the formatted amount is
                    // written, the box resized and the chips animated.
                    GameObject go = GetChipsText(true).transform.parent.gameObject;
                    go.transform.localScale = new Vector3(1, 1, 1);
                    GetChipsText(false).text = CoinFormatter.MoneyMinus(gameStatus.potShow[i]);
                    // 调整牌桌筹码背景框的宽度
                    ResizeChipsBox(GetChipsText(false));
                    StartChipsAnimation(gameStatus.potShow[i], go, true, 0, false);
                }
            }
        }
        // Pads the total to nine digits, so 12345 is shown as "000012345"; PadLeft does not cut
        // totals longer than nine digits.
        mTableJackPotText.text = allChip.ToString().PadLeft(9, '0');
        mAllGameChip = allChip;

        Debug.LogError("allGameChip:" + mAllGameChip);

        int myChairId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        // Every player's move tween runs with false first, then the button chair's runs with true,
        // with DoNothing2 as its completion callback.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].TweenPlayerMove(false, null, false);
        }
        Debug.LogError("Dutton:" + gameStatus.button + ":" + myChairId);
        var moveTween = mGamePlayerList[gameStatus.button].TweenPlayerMove(true, null, true);
        moveTween.OnComplete(DoNothing2);
        ResetGrilAnimation();

        mIsGameStart = false;
        // Status 2 is the only value for which chair states are restored; mIsGameStart stays false
        // unless some chair reports isPlaying.
        if (gameStatus.gameStatus == 2)
        {
            // charId is used directly as an index into mGamePlayerList, so each chair id from the
            // server must lie within the seat list.
            for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
            {
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnChipAmount(gameStatus.chairStatusList[i].iTurnJetton);
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetBetValue(gameStatus.chairStatusList[i].betType);
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetIsPlayingFlag(gameStatus.chairStatusList[i].isPlaying);
                mGamePlayerList[gameStatus.chairStatusList[i].charId].ShowTurnChipValue(gameStatus.chairStatusList[i].totalJetton, false);
                // betType 1 is shown as a fold through RefreshFoldState and ConfirmFold. betType 3
                // with a zero turn amount adds nothing, and any other positive betType is cast to
                // BetActionType and replayed. A zero or negative betType with a positive turn
                // amount is replayed as a fold-type bet.
                if (gameStatus.chairStatusList[i].betType > 0)
                {
                    if (gameStatus.chairStatusList[i].iTurnJetton == 0 && gameStatus.chairStatusList[i].betType == 3)
                    {
                    }
                    else if (gameStatus.chairStatusList[i].betType == 1)
                    {
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].RefreshFoldState();
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].ConfirmFold();
                        if (gameStatus.chairStatusList[i].iTurnJetton > 0)
                        {
                            mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnChipAmount(0);
                            mGamePlayerList[gameStatus.chairStatusList[i].charId].AddTurnBet(BetActionType.enTPBetState_FOLD, gameStatus.chairStatusList[i].iTurnJetton, true);
                        }
                    }
                    else
                    {
                        // The turn amount is reset to 0 just before AddTurnBet replays it, instead
                        // of keeping the value set at the top of the loop.
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnChipAmount(0);
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].AddTurnBet(
                            (BetActionType)gameStatus.chairStatusList[i].betType, gameStatus.chairStatusList[i].iTurnJetton, true);
                    }
                }
                else
                {
                    if (gameStatus.chairStatusList[i].iTurnJetton > 0)
                    {
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnChipAmount(0);
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].AddTurnBet(BetActionType.enTPBetState_FOLD, gameStatus.chairStatusList[i].iTurnJetton, true);
                    }
                }

                // Chairs not in the hand get the folded look; a single playing chair is enough to
                // mark the game as started.
                if (!gameStatus.chairStatusList[i].isPlaying)
                {
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].RefreshFoldState();
                }

                if (gameStatus.chairStatusList[i].isPlaying)
                {
                    mIsGameStart = true;
                }
            }

            if (mIsGameStart)
            {
                AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
                // The local account's seat gets visible cards when it is watching and not playing,
                // matched by comparing the seat's player id with the account id.
                for (int i = 0; i < mGamePlayerList.Count; i++)
                {
                    if (mGamePlayerList[i].IsSeatWatching() &&
                        !mGamePlayerList[i].GetIsPlaying() &&
                        mGamePlayerList[i].GetPlayerId() == accountInfo.id)
                    {
                        mGamePlayerList[i].SetPokerVisible(true);
                    }
                }
            }

            bool needShowCard = false;
            Debug.LogError("gameStatus.leftSendCardTime:" + gameStatus.leftSendCardTime + ":" + gameStatus.leftCheckCardTime + ":" + gameStatus.gamePlayingStatus + ":" + gameStatus.leftCheckCardTime);
            bool needShowCardOK = true;

            // True once the dealing time has run out. While that time is still positive, the deal
            // animation is resumed for the remaining time instead of cards being shown at once.
            bool isShowCard = (gameStatus.leftSendCardTime <= 0);
            if (gameStatus.gamePlayingStatus >= 2)
            {
                RefreshPlayingStatus(gameStatus);
            }

            // The check-card countdown is only restored from playing status 3 upward. The
            // remaining value is divided by 1000 and added to Time.realtimeSinceStartup to give an
            // end time on that clock; for example, 15000 becomes an end 15 units after now.
            // Otherwise both countdown counters are cleared.
            if (gameStatus.gamePlayingStatus >= 3 && gameStatus.leftCheckCardTime4 > 0)
            {
                mCheckCardEndTime = gameStatus.leftCheckCardTime4 / 1000 + Time.realtimeSinceStartup;
                mCountAllTime = mCountTableTime;
                mCountSubTime = 0;
            }
            else
            {
                mCountAllTime = 0;
                mCountSubTime = 0;
            }

            if (gameStatus.gamePlayingStatus == 1)
            {
                SetShuffleVisible(true);
            }

            // Second pass over the chairs. The local player's playing chair gets its hole cards,
            // jackpot text and button states. Every other playing chair whose throughCardShow is
            // not -1 gets its watch count updated.
            for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
            {
                print(i + "-------chair is playing---------- " + gameStatus.chairStatusList[i].isPlaying);
                if (gameStatus.chairStatusList[i].isPlaying)
                {
                    if (gameStatus.chairStatusList[i].charId == myChairId)
                    {

                        needShowCard = true;
                        Debug.LogError("MyChairStatus:" + gameStatus.chairStatusList[i].betType);
                        // betType 1 on the local chair offers the add-chips button when the room's
                        // maxGold, read by parsing the room's fixRoomPrivate JSON, is above the
                        // chair's totalJetton. Any other betType refreshes the seat ban instead.
                        if (gameStatus.chairStatusList[i].betType == 1)
                        {
                            DominoProto.FixRoomTexasInfo m_room = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomInfo.fixRoomPrivate);
                            if (m_room.maxGold> gameStatus.chairStatusList[i].totalJetton)
                            {
                                mAddChipsButton.gameObject.SetActive(true);
                            }

                        }
                        else
                            UpdateBanOnSeat();
                        if (gameStatus.chairStatusList[i].lastTurnBuyJackpot > 0)
                        {
                            mLastTurnBuyJackPotValue.gameObject.SetActive(true);
                            mLastTurnBuyJackPotValue.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_BOUGHT_JACKPOT) + gameStatus.chairStatusList[i].lastTurnBuyJackpot;
                        }
                        else
                        {
                            mLastTurnBuyJackPotValue.gameObject.SetActive(false);
                        }

                        // The hole cards go into a new message object in mSendHandCard. Because it
                        // was set to null at the start of this method, it stays null when the
                        // local player has no playing chair.
                        mSendHandCard = new SC_SUBS_SEND_HAND_CARD();
                        mSendHandCard.cardList = gameStatus.chairStatusList[i].holeCards;
                        Debug.LogError("isShowCard:" + gameStatus.leftSendCardTime + "isShowCard :" + isShowCard + " gameStatus.gamePlayingStatus: " + gameStatus.gamePlayingStatus);
                        // While dealing is still running, cards are laid out with the second
                        // argument false and no delay, the card state is set to 3, and the deal
                        // animation resumes for the time left; its last flag is true only below
                        // playing status 4. needShowCardOK is cleared so the table-wide deal
                        // animation after the loop does not start again. Once dealing is over,
                        // cards are shown with a 0.65 delay, except in status 1.
                        if (!isShowCard && gameStatus.gamePlayingStatus >= 2)
                        {
                            mGamePlayerList[myChairId].ShowCardsDefault(mSendHandCard.cardList, false, 0f, true, gameStatus.chairStatusList[i].throughCardShow);
                            mGamePlayerList[myChairId].GetSendCardAnimation().SetCardState(3, true);
                            
                            PlaySendCardAnimation(gameStatus.chairStatusList[i].holeCards, gameStatus.leftSendCardTime, (gameStatus.gamePlayingStatus < 4));
                            
                            needShowCardOK = false;
                        }
                        else if(gameStatus.gamePlayingStatus != 1)
                        {
                            mGamePlayerList[myChairId].ShowCardsDefault(mSendHandCard.cardList, true, 0.65f, true, gameStatus.chairStatusList[i].throughCardShow);
                        }
                        // A type label is only shown for a four-card hand.
                        if (mSendHandCard.cardList.Length == 4)
                        {
                            string resultString = CardTextFormatter.GetWinTypeLabel(mSendHandCard.cardList);
                            mGamePlayerList[myChairId].ShowPlayerTextHint(resultString, 0);
                        }
                        continue;
                    }
                    else
                    {
                        if (gameStatus.chairStatusList[i].throughCardShow != -1)
                        {
                            mGamePlayerList[gameStatus.chairStatusList[i].charId].UpdateWatchCount(gameStatus.chairStatusList[i].throughCardShow);
                        }
                    }
                }
            }
            // Covers the case where dealing is unfinished but the local player has no playing
            // chair; the deal animation still runs, with no cards of its own.
            if (!isShowCard && needShowCardOK && gameStatus.gamePlayingStatus >= 2)
            {
                PlaySendCardAnimation(null, gameStatus.leftSendCardTime, (gameStatus.gamePlayingStatus < 4));
            }
            int myChairStatus = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
            // A pending bet notice is only processed when the current operating chair is the local
            // player's.
            if (gameStatus.noticeBet != null && myChairStatus == gameStatus.curOpChair)
            {
                ProcessNoticeBet(gameStatus.noticeBet);
            }
            // When another chair is acting and the local player is seated, playing and has a bet
            // state other than 1, the user bar's chip limit is recomputed.
            if (myChairStatus != gameStatus.curOpChair && myChairId >= 0)
            {
                Debug.LogError("mastPlaying:" + mGamePlayerList[myChairId].GetIsPlaying());
                if (mGamePlayerList[myChairId].GetIsPlaying() && mGamePlayerList[myChairId].GetBetState() != 1)
                {
                    UpdateUserBarState();
                }
            }

            // The countdown is drawn on the current operator only when time remains and the chair
            // index is not negative.
            if (gameStatus.curOpRemainSec > 0 && gameStatus.curOpChair >= 0)
            {
                mGamePlayerList[gameStatus.curOpChair].ShowBetInfo(gameStatus.curOpRemainSec, gameStatus.curOpAllSce);
            }
        }
        // Runs for any game status. jpValue stays 0 when the local chair is absent, and when
        // several entries match, the last one wins.
        int jpValue = 0;
        for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
        {
            if (gameStatus.chairStatusList[i].charId == myChairId)
            {
                jpValue = gameStatus.chairStatusList[i].thisTurnBuyJackpot;
            }
        }
        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.ShowSelectedCheck(jpValue);
        }

        // The balance comes from the local chair's entry when present; otherwise myAllPackageMoney
        // is used, but only when it is zero or more.
        bool haveMeChair = false;
        for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
        {
            if (gameStatus.chairStatusList[i].charId == myChairId)
            {
                haveMeChair = true;
                LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(gameStatus.chairStatusList[i].allPacketJetton);
                break;
            }
        }
        if (!haveMeChair && gameStatus.myAllPackageMoney >= 0)
        {
            LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(gameStatus.myAllPackageMoney);
        }
        mPublicPokerList.Clear();
    }
    /// <summary>
    /// Builds one move-history line from a localized template chosen by casting keyMoveType to
    /// LocKeys2, then replaces the name, bet, card, card type and fee placeholders. lv is not used.
    /// </summary>
    private void AddMoveHistoryEntry(string userName, int keyMoveType, long betJetton, long fee, int lv, int[] cards)
    {
        string moveString = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys2)keyMoveType);
        moveString = moveString.Replace(MOVEHIS_KEY_NAME, userName);
        moveString = moveString.Replace(MOVEHIS_KEY_MONEY, CoinFormatter.MoneyMinus(betJetton));
        string cardInfo = string.Empty;
        if (cards != null)
        {
            // Each card contributes its tens digit and its ones digit, with a 0 digit counted as
            // 10. The first two cards add to cardMax and any others to cardMin, and both are then
            // taken modulo 10. For cards {23, 40, 15}: 2+3 plus 4+10 gives 19, so 9; 1+5 gives 6;
            // the text is "9/6". Fewer than two cards give "0/0", and a null array leaves the card
            // text empty.
            int cardMax = 0;
            int cardMin = 0;
            if (cards.Length >= 2)
            {
                for (int i = 0; i < (2); i++)
                {
                    int ones = cards[i] % 10;
                    int tens = cards[i] / 10 % 10;
                    cardMax += (tens == 0) ? 10 : tens;
                    cardMax += (ones == 0) ? 10 : ones;
                }
            }
            if (cards.Length >= 3)
            {
                for (int i = 2; i < cards.Length; i++)
                {
                    int ones = cards[i] % 10;
                    int tens = cards[i] / 10 % 10;
                    cardMin += (tens == 0) ? 10 : tens;
                    cardMin += (ones == 0) ? 10 : ones;
                }
            }
            cardMax %= 10;
            cardMin %= 10;
            cardInfo = cardMax + "/" + cardMin;
        }
        

        moveString = moveString.Replace(MOVEHIS_KEY_CARD, cardInfo);
        moveString = moveString.Replace(MOVEHIS_KEY_CARDTYPE, CardTextFormatter.GetWinTypeLabel(cards));
        moveString = moveString.Replace(MOVEHIS_KEY_FEE, CoinFormatter.MoneyMinus(fee));

        AddMoveHistory(moveString);
    }
    
    // 正式开始游戏
    private void OnGameStart(DominoProto.SC_SUBS_GAME_START gameStart)
    {
        // Starts a new round. It invalidates both bar counters, clears the table, all-in chips,
        // pot text and jackpot state, and marks every listed player as playing. It then applies
        // the local balance and jackpot markers, replays betType 7 entries and moves the marker
        // tween to gameStart.button.
        if (mUserBar != null)
        {
            mUserBar.SetInvalidCount();
        }
        if (mTurnBar != null)
        {
            mTurnBar.SetInvalidCount();
        }
        UpdateBanOnSeat();
        // An empty entry is added to the move history before the round's start line from
        // ShowGameStartMoveHistory.
        AddMoveHistory(string.Empty);
        // Clears the flag that OnCompCardsResult sets, so the new round no longer reads as being
        // in the result phase.
        mIsStartPlayResult = false;
        mZhuangJiaChair = gameStart.button;
        Debug.Log("========================ProcessGameStart============================");
        PageManager.ClosePopupByKey(PageManager.WinJackpotPagePrefab);
        mAddChipsButton.gameObject.SetActive(false);
                mGameResultControl.Stop();
        ResetTableForNewRound();
        SetPreSelectIndex(0);
        StopRunningEffects();
        mIsGameStart = true;

        mRoomUniqueId.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_ROOMID_PRE) + gameStart.gameUniqueId;
        if (gameStart.gameUniqueId <= 0)
        {
            mRoomUniqueId.gameObject.SetActive(false);
        }
        else
        {
            mRoomUniqueId.gameObject.SetActive(true);
        }
        // The shuffle view is shown only when the countdown root exists.
        if (mGame4CutdownRoot != null)
        {
            SetShuffleVisible(true);
        }

        
        if (mGame4ChipsText != null)
        {
            mGame4ChipsText.text = "0";
        }
        if (mTablePotChange != null)
        {
            mTablePotChange.Kill(true);
        }
        if (mTableJackPotText != null)
        {
            mTableJackPotText.text = "000000000";
        }
        
        // 清理allin
        if (mGame5AllinChipsRoot != null)
        {
            for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
            {
                // Unlike the reset in OnGameStatus, the "Chips" child keeps its active state here;
                // only its sprite goes back to mChipsImage[0].
                if (mGame5AllinChipsRoot[i] != null && mGame5AllinChipsRoot[i].activeSelf)
                {
                    mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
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
        // Pot total and chip level start from zero, so the first OnUpdatePotList treats its whole
        // sum as newly added chips.
        mAllGameChip = 0;
        curChipsLevel = 0;
        ResizeChipsBox(mGame4ChipsText);

        mLastTurnBuyJackPotValue.gameObject.SetActive(false);

        ShowGameStartMoveHistory(gameStart.gameUniqueId);

        int myChairId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();

        bool haveMeChair = false;

        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.Init();
        }

        // playerIdList charIds index mGamePlayerList directly; only the local chair updates the
        // balance and jackpot display.
        for (int i = 0; i < gameStart.playerIdList.Length; i++)
        {
            mGamePlayerList[gameStart.playerIdList[i].charId].SetIsPlayingFlag(true);

            if (myChairId == gameStart.playerIdList[i].charId)
            {
                haveMeChair = true;
                LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(gameStart.playerIdList[i].allPacketJetton);

                Debug.LogError("myJackPot:" + gameStart.playerIdList[i].lastTurnBuyJackpot + ":" + gameStart.playerIdList[i].thisTurnBuyJackpot);

                if (gameStart.playerIdList[i].lastTurnBuyJackpot > 0)
                {
                    mLastTurnBuyJackPotValue.gameObject.SetActive(true);
                    mLastTurnBuyJackPotValue.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_BOUGHT_JACKPOT) + gameStart.playerIdList[i].lastTurnBuyJackpot;
                }
                else
                {
                    mLastTurnBuyJackPotValue.gameObject.SetActive(false);
                }

                // A jackpot bought for this round is shown as selected; a zero leaves the check as
                // Init set it.
                if (gameStart.playerIdList[i].thisTurnBuyJackpot > 0)
                {
                    mGame4BuyJackpot.ShowSelectedCheck(gameStart.playerIdList[i].thisTurnBuyJackpot);
                }
            }
        }


        // One SC_SUBS_SEND_BET object is reused for every betType 7 entry and passed to
        // ProcessSendBet with false; flag lets only the first such bet add a move-history line.
        SC_SUBS_SEND_BET betCur = new SC_SUBS_SEND_BET();
        int i1 = 0;
        int flag = 0;
        for (; i1 < gameStart.playerIdList.Length; i1++)
        {
            if (gameStart.playerIdList[i1].betType == 7)
            {
                betCur.betType = 7;
                betCur.betCount = gameStart.playerIdList[i1].iTurnJetton;
                betCur.totalJetton = gameStart.playerIdList[i1].totalJetton;
                betCur.iCharId = gameStart.playerIdList[i1].charId;
                betCur.allPacketJetton = gameStart.playerIdList[i1].allPacketJetton;
                ProcessSendBet(betCur, false);
                if (flag == 0)
                {
                    AddMoveHistory(string.Empty, betCur.betType, betCur.betCount);
                    flag = 1;
                }
            }
        }

        // Turn chip values are shown for all listed players before their fold marks are cleared.
        for (int i = 0; i < gameStart.playerIdList.Length; i++)
        {
            mGamePlayerList[gameStart.playerIdList[i].charId].ShowTurnChipValue(gameStart.playerIdList[i].totalJetton, false);
        }

        for (int j = 0; j < gameStart.playerIdList.Length; j++)
        {
            mGamePlayerList[gameStart.playerIdList[j].charId].GetComponent<UIGame5Player>().SetPlayerFolded(false);
        }

        print("-----------D切换位置开始-----------");
        int tableindex = -1;
        Transform t = null;

        // Finds the first seat that returns a seat transform. When one is found, the button's
        // tween moves toward it and NotifyPositionAnimationDone runs on completion; otherwise
        // DoNothing is the completion callback.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            t = mGamePlayerList[i].FindSeatTransform();
            if(t != null)
            {
                tableindex = i;
                break;
            }
        }

        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].TweenPlayerMove(false, null, false);
        }

        if (tableindex >= 0)
        {
            mGamePlayerList[gameStart.button].TweenPlayerMove(true, t, false).OnComplete(NotifyPositionAnimationDone);
        }
        else
        {
            mGamePlayerList[gameStart.button].TweenPlayerMove(true, null, false).OnComplete(DoNothing);
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_GAME_START));
    }

    /// <summary>
    /// 根绝筹码量给出显示筹码类型
    /// </summary>
    public int GetChipsLevel(long _chip)
    {
        // Splits amounts into four bands of mMaxGold. With mMaxGold 1000, up to 250 gives 1, 251
        // to 500 gives 2, 501 to 750 gives 3 and anything above gives 4. Zero and negative amounts
        // give 1. The lower bounds in the else-if tests are already implied by the earlier
        // branches.
        int serverChipType = 1;
        if (_chip <= mMaxGold / 4)
        {
            serverChipType = 1;
        }
        else if (mMaxGold / 4 < _chip && _chip <= mMaxGold / 2)
        {
            serverChipType = 2;
        }
        else if (mMaxGold / 2 < _chip && _chip <= mMaxGold / 4 * 3)
        {
            serverChipType = 3;
        }
        else
        {
            serverChipType = 4;
        }
        return serverChipType;
    }

    private UIGame5Player FindActivePlayer(string userName)
    {
        // Returns the first active seat whose player id equals userName, or null when none
        // matches; inactive seats are skipped even if the id matches.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].gameObject.activeSelf && mGamePlayerList[i].GetPlayerId() == userName)
            {
                return mGamePlayerList[i];
            }
        }
        return null;
    }

    private void AddGameStartHistory(int gameNum)
    {
        // Replaces the game-number placeholder with gameNum and ends the line with a newline
        // before adding it to the move history.
        string moveString = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_GAME_START);
        moveString = moveString.Replace(MOVEHIS_KEY_GAMENUM, gameNum.ToString());
        moveString += "\n";
        AddMoveHistory(moveString);
    }

    public int GetLogicSeq2()
    {
        // Returns mLogicSeq as stored.
        return mLogicSeq;
    }

    private void InitInstance()
    {
        // The second assignment replaces the first with the UIGame5Root returned by
        // GetComponentInChildren on this object's parent, a search that includes the parent itself
        // and its children.
        _instance = this;
        _instance = gameObject.transform.parent.GetComponentInChildren<UIGame5Root>();
    }
    
    // 设置最大玩家数量
    private void SetTableCount(int count)
    {
        // Counts 1 to 5 use the five-seat positions and table image with capacity 5, and 6 and 7
        // use the seven-seat layout with capacity 7. Any other count is logged and laid out as
        // seven seats, but mMaxTableCapatily keeps its previous value.
        mMaxTableNum = count;
        Transform[] trArray = null;
        switch (count)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                // Clone copies the array only; the Transforms in it are the same objects, and only
                // their positions are read.
                trArray = numFiveTrans.Clone() as Transform[];
                mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = true;
                mTable.GetComponent<Image>().enabled =  false;
                mMaxTableCapatily = 5;
                break;
            case 6:
            case 7:
                trArray = numSevenTrans.Clone() as Transform[];
                mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = false;
                mTable.GetComponent<Image>().enabled = true;
                mMaxTableCapatily = 7;
                break;
            default:
                trArray = numSevenTrans.Clone() as Transform[];
                mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = false;
                mTable.GetComponent<Image>().enabled = true;
                Debug.LogError("error player count form server : " + count);
                break;
        }

        // Each seat below count is moved onto its layout position and shown, and its player is
        // placed with (-1, -1). count must not exceed the lengths of trArray, mTableNumGo and
        // mGame4PlayerArray.
        for (int i = 0; i < count; i++)
        {
            if (mTableNumGo[i] != null)
            {
                mTableNumGo[i].transform.position = trArray[i].position;
                mTableNumGo[i].SetActive(true);
            }
            else
            {
                Debug.LogError("error table num counts ." + i);
            }

            if (mGame4PlayerArray[i] != null)
            {
                mGame4PlayerArray[i].PlaceAtSeat(-1, -1);
            }
            else
            {
                Debug.LogError("error player array : " + i);
            }
        }

        // Seat markers from count upward are hidden so a smaller table leaves no extra seats
        // visible.
        for (int i = count; i < mTableNumGo.Length; i++)
        {
            mTableNumGo[i].SetActive(false);
        }

        // The pot text and chip level are reset along with the layout.
        mGame4ChipsText.text = "0";
        curChipsLevel = 0;
    }

    private void OnUpdatePotList(DominoProto.SC_SUBS_UPDATE_POTLIST potlist)
    {
        // An empty pot list is logged and ignored, leaving the pot displays and mAllGameChip
        // unchanged.
        if (potlist.potShow.Length <= 0)
        {
            Debug.LogError("error pot list from server !");
            return;
        }
        StopRunningEffects();
        // The last potShow entry is skipped here. Each earlier entry is compared with the number
        // in the matching all-in text after commas are stripped. For "1,200" against a server
        // value of 1500, the chips animate and the text tweens to 1500 over 0.5. Text that does
        // not parse as an int leaves that pot untouched.
        for (int i = 0; i < potlist.potShow.Length - 1; i++)
        {

            int temOneiMoney = 0;
            if (int.TryParse(mGame5AllinChipsText[i].text.Replace(",", string.Empty), out temOneiMoney))
            {
                if (temOneiMoney != potlist.potShow[i])
                {
                    StartChipsAnimation(potlist.potShow[i], mGame5AllinChipsRoot[i], false, 0, false);
                    TweenPotValue(potlist.potShow[i], mGame5AllinChipsText[i], false, true, delegate ()
                    {

                    }, 0.5f);
                }
            }

        }

        // The new potList total minus the previous mAllGameChip gives the amount just added, and
        // mAllGameChip then becomes the new total for the next update. For a previous 300 and a
        // new sum of 500, chipValue is 200 and the chip sound plays.
        long newMaxBet = 0;
        for (int i = 0; i < potlist.potList.Length; i++)
        {
            newMaxBet += potlist.potList[i];
        }

        long chipValue = newMaxBet - mAllGameChip;
        mAllGameChip = newMaxBet;

        Text chipText = null;
        chipText = GetChipsText(chipValue != 0);

        if (chipValue != 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_ADD_CHIPS));
        }

        // Every seat runs its chip action, and ShowMoveEnd is called with the object each callback
        // supplies; hands are reset after all actions have been started.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            // 从玩家身上移动筹码
            int idx = i;
            mGamePlayerList[i].ApplyChipAction((goAllin) =>
            {
                ShowMoveEnd(goAllin);
            }, false);
        }
        ResetPlayerHands();
    }
    public void ResizeChipsBox(Text _txt)
    {
        // The box is 105 wide for up to six characters, plus 8 per extra character: "12,345,678"
        // has 10 characters and gives 105 + 32 = 137. Height is kept.
        if (_txt.text.Length > 6)
        {
            _txt.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2((105 + 8 * (_txt.text.Length - 6))
                , _txt.transform.parent.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            _txt.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2((105)
              , _txt.transform.parent.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    private void ShowBuyJackpotTip(int dataType, object value)
    {
        // Both parameters are ignored; the same localized tip is shown on every call.
        ShowTipsText(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_3));
    }

    /// <summary>
    /// Empty completion callback passed to the button tween in OnGameStart when no seat transform
    /// is found.
    /// </summary>
    private static void DoNothing()
    {
    }

    private void UpdateUserBarState()
    {
        // Finds the highest turn total among other playing seats, then sets the bar's limit. It is
        // 2 when the local seat's current chips plus its turn total do not exceed that total, 1
        // when only its turn total is below it, and 0 otherwise. For a highest 500: current 200
        // with turn 100 gives 2, current 1000 with turn 100 gives 1, and turn 600 gives 0. A seat
        // with no current chips gets an invalid count, and a negative chair index returns early.
        int myCharId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        if (myCharId < 0)
            return;

        long maxCurrentChip = 0;
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].GetIsPlaying() && i != myCharId && mGamePlayerList[i].GetTurnAllChip() > maxCurrentChip)
            {
                maxCurrentChip = mGamePlayerList[i].GetTurnAllChip();
            }
        }
        if (mGamePlayerList[myCharId].GetCurrentChipValue() > 0)
        {
            if (mUserBar != null)
            {
                if (mGamePlayerList[myCharId].GetCurrentChipValue() + mGamePlayerList[myCharId].GetTurnAllChip() <= maxCurrentChip)
                {
                    mUserBar.EditerSetMaxChip(2);
                }
                else if (mGamePlayerList[myCharId].GetTurnAllChip() < maxCurrentChip)
                {
                    mUserBar.EditerSetMaxChip(1);
                }
                else
                {
                    mUserBar.EditerSetMaxChip(0);
                }
            }
        }
        else
        {
            if (mUserBar != null)
            {
                mUserBar.SetInvalidCount();
            }
        }
    }

}
