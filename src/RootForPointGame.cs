/*
 * Handles room entry and game messages for a card table by keeping two views in step: the
 * mGamePlayerList seat widgets and the seats inside m_3DController. ApplyGameStatus2 is the main
 * path. It resets seats, pots and the all-in chip widgets, replays each chair's chips, bets, folds
 * and hole cards into both views, and then re-syncs the local coin balance. ProcessPlayerBet and
 * ProcessCompareCards update the same seats one message at a time. mGamePlayerList is indexed
 * directly by chair id throughout, and mSetOpenSet[mMaxPlayer, i] decides which mGame4PlayerArray
 * slots count as open seats. BeginCardCheck and ApplyGameStatus2 both write mZhuangJiaChair,
 * mCheckCardEndTime and the count-time fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using PointGame;
using System;
using DG.Tweening;
public partial class RootForPointGame : MonoBehaviour
{
    // 处理玩家数量对应的布局
    private void ProcessPlayerLayout(ClientProto.SC_CMD_ROOM_ENTER_body enter)
    {
        // The enter argument is never read here; membership comes from the room body stored in
        // LobbyManager, through IsLocalUserNotInRoom.
        Debug.LogError("===============ProcessPlayerLayout=============");
        // Both branches touch only the slots whose mSetOpenSet entry for mMaxPlayer is 1, and they
        // differ only in the mode applied: Watch or Game.
        if (IsLocalUserNotInRoom())
        {
            for (int i = 0; i < mGame4PlayerArray.Length; i++)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    mGame4PlayerArray[i].SetPlayerMode(PlayerMode.enPlayerMode_Watch, true);
                }
            }

            // The 3D seats get the same mode across every seat before RebuildPlayerList runs, so
            // the list is rebuilt after the modes are in place.
            m_3DController.ApplyStateToAllSeats(PlayerMode.enPlayerMode_Watch);
            RebuildPlayerList();
        }
        else
        {
            for (int i = 0; i < mGame4PlayerArray.Length; i++)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    mGame4PlayerArray[i].SetPlayerMode(PlayerMode.enPlayerMode_Game, true);
                }
            }

            m_3DController.ApplyStateToAllSeats(PlayerMode.enPlayerMode_Game);
            RebuildPlayerList();
        }
    }
    public Sprite GetCardSprite(int n)
    {
        // The ?? fallback replaces a null entry at slot n with entry 0, but an n outside
        // cardFornt's bounds still throws. Because ?? is a plain C# null test, it does not treat a
        // destroyed Unity object as null.
        return cardFornt[n] ?? cardFornt[0];
    }
    // 检测当前位置是否为庄家位置
    public bool IsDealerChair2(int chairId)
    {
        // Any negative chair id returns false before it is compared with the dealer chair.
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
    // 获取小盲数据
    public int GetSmallBlind2()
    {
        return mSmallBlind;
    }
    //通过编号返回头像贴图
    internal Texture GetHeadTexture2(string num)
    {
        // Null, empty or non-numeric text leaves id at 0, because TryParse writes 0 on failure, so
        // such input maps to the first texture. For example, "3" yields m_HeadTextureAry[3].
        int id = 0;
        if (!string.IsNullOrEmpty(num))
        {
            int.TryParse(num, out id);
        }
        if (m_HeadTextureAry == null) { return null; }
        // An id at or past the array length returns null instead of indexing.
        if (m_HeadTextureAry.Length <= id) { return null; }
        return m_HeadTextureAry[id];
    }
    private void ShowEscapeMessageBox2()
    {
        // The page object is kept in mEscapeMessageBox, and the OK/Cancel choice is routed to
        // OnBackLobbyConfirm.
        mEscapeMessageBox = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        UIMessageBoxPage _page = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (null != _page)
        {
            _page.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL,
            LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE),
            LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ESCAPE_TABLE), new MessageBoxCallback(OnBackLobbyConfirm));
        }
    }

    /// <summary>
    /// Chair ids count only open slots, so chair n is the n-th slot whose mSetOpenSet entry is 1.
    /// For example, with the open pattern 1,0,1,1, chair 0 is slot 0, chair 1 is slot 2 and chair 2
    /// is slot 3.
    /// </summary>
    public UIPointPlayer GetPlayerByChairId(int iChairId)
    {
        int uiPointPlayCount = 0;
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            if (mSetOpenSet[mMaxPlayer, i] == 1)
            {
                if (iChairId == uiPointPlayCount)
                {
                    return mGame4PlayerArray[i];
                }
                // The counter advances only on open slots, so closed slots never consume a chair
                // id.
                uiPointPlayCount += 1;
            }
        }


        // This is reached when the id is negative or at least the number of open slots; the caller
        // then gets null.
        Debug.LogError("收到比实际大的iChairId:" + iChairId + " MaxPlayer:" + mMaxPlayer + "当前玩家数量: " + mGame4PlayerArray.Length + " " + uiPointPlayCount);
        return null;
    }


    private void HandleSeatPair(int seatA, int seatB)
    {
    }
    private int MapChairIndex(int iChairId)
    {
        // Chair 0 stays 0, and every other chair is mirrored against mMaxPlayer. For example, with
        // mMaxPlayer 5, chair 1 maps to 4 and chair 4 maps to 1.
        return iChairId == 0 ? 0 : mMaxPlayer - iChairId;
    }

    public bool IsUserSeated(int chairId)
    {
        if (chairId < 0)
        {
            return false;
        }
        // A null list or a negative chair means no one is seated. Otherwise a seat counts only if
        // its entry has both the matching chair index and a non-empty player id.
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
    private void OpenHistoryPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
        if (mHisdtoryAnimator != null)
        {
            mHisdtoryAnimator.Play("ui_quan", 0, 0);
        }
        Debug.Log("history page open start time : " + Time.realtimeSinceStartup);
        Debug.Log("openhistory:" + Time.realtimeSinceStartup);
        // The heartbeat timer is reset only on the first open, while the counter is still 0. The
        // increment that follows makes later opens skip the reset.
        if (mOpenHistoryPageTimes == 0)
        {
            SocketManager.ResetHeartBeatTime();
        }
        mOpenHistoryPageTimes++;
        GameObject _ui = UGUIHelper.CreateInstance(LMMonoSingleton<UGUIHelper>.GetInstance().GetHistoryPrefab());
        // The wait-tips page opens before the history request is sent, so it is already showing
        // while the request is outstanding.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        if (_ui != null)
        {
            UIPointHistoryPage _page = _ui.GetComponent<UIPointHistoryPage>();
            if (_page != null)
            {
                _page.RequestHistory();
            }
        }
    }

    private bool IsLocalUserNotInRoom()
    {
        // The default is true, so a missing account or room body counts as not being in the room.
        // The scan stops at the first member whose id equals the account id.
        bool _isWatch = true;
        ClientProto.AccountBaseInfo userInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        ClientProto.SC_CMD_ROOM_ENTER_body enter = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (userInfo != null && enter != null)
        {
            string userID = userInfo.id;
            for (int i = 0; i < enter.memberlist.Length; i++)
            {
                ClientProto.RoomMember member = enter.memberlist[i];
                if (member.id == userID)
                {
                    _isWatch = false;
                    break;
                }
            }
        }
        return _isWatch;
    }
    // 显示all in 的筹码图表
    public Text ShowAllInChips(bool force = false)
    {
        // Looks for the first inactive root. Without force, it returns the text of the root before
        // it, which is the last active one; when root 0 is the first inactive root, i is bumped so
        // text[0] is returned. For example, with roots 0 and 1 active and root 2 inactive, text[1]
        // comes back. With force, root i is activated instead. If every root is already active,
        // both modes return null.
        for (int i = 0; i < mGame5AllinChipsRoot.Length; ++i)
        {
            if (!mGame5AllinChipsRoot[i].activeSelf)
            {
                if (!force)
                {
                    if (i == 0)
                    {
                        i++;
                    }
                    return mGame5AllinChipsText[i - 1];
                }
                else
                {
                    // Force mode raises mCurChipsCount, resets the chip sprite to mChipsImage[0],
                    // and hides all eight chip children before showing the root.
                    mCurChipsCount++;
                    mGame5AllinChipsRoot[i].SetActive(true);
                    mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                    mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                    mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);
                    // A y-scale of 0 collapses the root vertically. ApplyGameStatus2 sets the
                    // returned text's parent to scale 1 right after its forced call.
                    mGame5AllinChipsRoot[i].GetComponent<RectTransform>().localScale = new Vector3(1, 0, 1);

                    return mGame5AllinChipsText[i];
                }
            }
        }
        return null;
    }
    private void ApplyPlayingChairStates(DominoProto.SC_SUBS_GAME_STATUS req)
    {
        // Chairs are skipped when they are the local chair, not playing, or at betType 1, which is
        // the value ProcessPlayerBet folds on.
        int selfChairId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        for (int i = 0; i < req.chairStatusList.Length; i++)
        {
            if (req.chairStatusList[i].charId != selfChairId && req.chairStatusList[i].isPlaying && req.chairStatusList[i].betType != 1)
            {
                // Statuses 2 and 3 pass 3 as the last argument, and statuses 4 and 9 pass 4. Every
                // call sends a null card list, and any other status leaves the seat untouched.
                if (req.gamePlayingStatus == 2)
                {
                    m_3DController.UpdateSeatHandCards(req.chairStatusList[i].charId, null, 3);
                }
                else if (req.gamePlayingStatus == 3)
                {
                    m_3DController.UpdateSeatHandCards(req.chairStatusList[i].charId, null, 3);
                }
                else if (req.gamePlayingStatus == 4)
                {
                    m_3DController.UpdateSeatHandCards(req.chairStatusList[i].charId, null, 4);
                }
                else if (req.gamePlayingStatus == 9)
                {
                    m_3DController.UpdateSeatHandCards(req.chairStatusList[i].charId, null, 4);
                }
            }
        }
    }
    private void BeginCardCheck(int[] targetCard, int total, bool isFast)
    {
        // The time left is divided by 250, so 1000 ms gives 4 steps. This step count is subtracted
        // from the total number of steps to get the skip count passed to DealCards.
        int checkTime = total / 250;
        List<int> _needCMPCardChairID = new List<int>();
        // Builds the comparison order with the seats after the dealer first, then seats 0 through
        // the dealer, so the dealer comes last. For example, with 4 seats and the dealer at 1, the
        // order is 2,3,0,1, keeping only active seats that have not folded.
        for (int i = mZhuangJiaChair + 1; i < mGamePlayerList.Count; ++i)
        {
            if (mGamePlayerList[i].IsActivePlaying() && !mGamePlayerList[i].IsPlayerFolded())
            {
                _needCMPCardChairID.Add(mGamePlayerList[i].GetChairIndex());
            }
        }
        for (int i = 0; i < mZhuangJiaChair + 1; ++i)
        {
            if (mGamePlayerList[i].IsActivePlaying() && !mGamePlayerList[i].IsPlayerFolded())
            {
                _needCMPCardChairID.Add(mGamePlayerList[i].GetChairIndex());
            }
        }
        int totalDealSteps = 0;
        int startCardIndex = 0;
        int cardCount = 1;
        if (!isFast)
        {
            // In normal mode each player is one step, dealing one card from index 3, and the
            // count-down total is taken from mCountTableTime.
            totalDealSteps = _needCMPCardChairID.Count;
            startCardIndex = 3;
            cardCount = 1;
            mCountAllTime = mCountTableTime;
            mCountSubTime = 0;
        }
        else
        {
            // Quick mode plays three stages per player, so 3 players give 9 steps dealing all
            // 3 cards from card 0.
            totalDealSteps = _needCMPCardChairID.Count * 3; // 摸牌 定式 牌型
            startCardIndex = 0;
            cardCount = 3;
            mCountAllTime = 0;
            mCountSubTime = 0;
        }
        // The end time is checkTime/4 seconds plus 0.5 plus mCountTableTime, measured from now.
        // For example, total 2000 gives checkTime 8 and therefore 2.5 s plus the table time. Fast
        // mode replaces this with -1.
        mCheckCardEndTime = checkTime / 4.0f + 0.5f + mCountTableTime + Time.realtimeSinceStartup;
        if (isFast)
        {
            mCheckCardEndTime = -1;
        }
        // For example, in normal mode with 3 players and total 500, checkTime is 2 and skipCount
        // is 3 - 2 = 1.
        int skipCount = totalDealSteps - checkTime;
        m_3DController.DealCards(_needCMPCardChairID.ToArray(), targetCard, startCardIndex, cardCount, skipCount, isFast);
    }

    public int GetLogicSeq2()
    {
        return mLogicSeq;
    }
    public Sprite GetCardFaceSprite(int n)
    {
        return cardFornt[n] ?? cardFornt[0];
    }

    /// <summary>
    /// A null hand logs nothing. Type 1 logs two point values, and types 2 to 5 log a localized
    /// label. Any other nonzero type logs only the name, and type 0 logs nothing.
    /// </summary>
    private void AppendWinTypeLog(string name, int[] hand, int type)
    {
        string tempwrite = string.Empty;
        if (hand == null)
        {
            return;//传入空，没牌看，相当于弃牌了。所以这里可以直接弃用return了
        }
        if (type == 1)
        {
            int dianShu1 = 0;
            int dianShu2 = 0;
            if (hand.Length >= 2)
            {
                // Each card adds its ones and tens digits, and both totals are taken mod 10. For
                // example, the hand [12,34,56,6] gives (2+1+4+3)%10 = 0 and (6+5+6+0)%10 = 7,
                // which logs "0/7". A hand shorter than 2 logs 0/0.
                dianShu1 = (hand[0] % 10 + hand[0] / 10 % 10 + hand[1] % 10 + hand[1] / 10 % 10) % 10;
                for (int i = 2; i < hand.Length; i++)
                {
                    dianShu2 += hand[i] % 10 + hand[i] / 10 % 10;
                }
                dianShu2 = dianShu2 % 10;
            }
            tempwrite = "<color=#ffffff>  " + name + " : </color>" + dianShu1 + "/" + dianShu2;
            AppendMoveHistory(tempwrite);
        }
        else
        {
            tempwrite = "<color=#ffffff>  " + name + " : </color>";
            switch (type)
            {
                case 2:
                    tempwrite += LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                    break;
                case 5:
                    tempwrite += LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD);
                    break;
                case 3:
                    tempwrite += LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                    break;
                case 4:
                    tempwrite += LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                    break;
            }
            if (type != 0)
            {
                AppendMoveHistory(tempwrite);
            }
        }
    }
    private void ProcessPreSelection2(DominoProto.SC_SUBS_PRE_SELECTION request)
    {
        Debug.Log("==== ProcessPreSelection ====");
        if (mUserBar != null)
        {
            // The notice is dropped when no user bar exists.
            mUserBar.OnPreSelection(request);
        }
    }

    private void RemoveButtonListeners()
    {
        // Each removal must pass the same method that was registered for it to have any effect;
        // the history button's handler is OpenHistoryPage.
        mBackButton.onClick.RemoveListener(OnBackClicked);
        mChatButton.onClick.RemoveListener(OnChatClicked);
        mJackpotButton.onClick.RemoveListener(OnJackpotButtonClick);
        mHistoryButton.onClick.RemoveListener(OpenHistoryPage);
        mAddChipsButton.onClick.RemoveListener(OnAddChipsClicked);
    }
    // 根据玩家的ID获取头像
    private UIPointPlayer FindActivePlayerById(string userId)
    {
        // Only seats whose GameObject is active are searched. The first id match wins, and null is
        // returned when nothing matches.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].gameObject.activeSelf)
            {
                if (mGamePlayerList[i].GetPlayerId() == userId)
                {
                    return mGamePlayerList[i];
                }
            }
        }
        return null;
    }

    // 各种各样的下注动作
    private void ProcessPlayerBet(DominoProto.SC_SUBS_SEND_BET bet, bool isShowImg = true)
    {
        // Order of work: stop effects, log the move, clear the 3D info, do the local-seat extras,
        // play sounds, update chips and bets, animate the bet, then refresh the user bar.
        StopRunningEffects();
        UGUIHelper.ShowObjectName(LMMonoSingleton<UGUIHelper>.GetInstance().GetConfirmPagePrefab());
        long curjetton = bet.betCount;
        int cur_bettype = bet.betType;
        int curBetChairId = bet.iCharId;
        long totalJetton = bet.totalJetton;
        int chairId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        //动作
        if (isShowImg)
        {
            // When the seat's total drops to 0 or below, the history entry is logged with type 3
            // instead of the real betType.
            AppendBetHistory(mGamePlayerList[curBetChairId].GetPlayerName(), bet.totalJetton <= 0 ? 3 : bet.betType, bet.betCount);
        }
        // 首先轮到动音动画
        m_3DController.ClearPlayerInfo(curBetChairId);
        // The steps in this block apply only when the betting chair is the local chair: the turn
        // bar hides, and the wallet is set from allPacketJetton.
        if (chairId == curBetChairId)
        {
            if (mTurnBar != null)
            {
                mTurnBar.AnimateHideBarDelayed();
            }
            LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(bet.allPacketJetton);
            if (cur_bettype == 1)
            {

                // For betType 1, the add-chips button is enabled only when maxGold, parsed from
                // the room's fixRoomPrivate JSON, is larger than the seat's remaining total.
                DominoProto.FixRoomTexasInfo fixroomSetting = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomInfo.fixRoomPrivate);

                if (fixroomSetting.maxGold > bet.totalJetton)
                {
                    SetButtonInteractable2(mAddChipsButton, true);
                }
            }
        }
        // betType 1 plays its own sound, shows the seat's cards in 3D and folds the seat.
        if (cur_bettype == 1)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_FOLD));
            m_3DController.ShowPlayerCard(curBetChairId, true);
            mGamePlayerList[curBetChairId].FoldPlayer();
        }
        // betType 2 has its own sound, while 4, 5, 6, 7 and 8 share one sound. Other values play
        // nothing here.
        if (cur_bettype == 2)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CHECK));
        }
        else if (cur_bettype == 4)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_ADD_CHIPS));
        }
        else if (cur_bettype == 8)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_ADD_CHIPS));
        }
        else if (cur_bettype == 5)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_ADD_CHIPS));
        }
        else if (cur_bettype == 7)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_ADD_CHIPS));
        }
        else if (cur_bettype == 6)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_ADD_CHIPS));
        }
        // A zero total plays an extra sound on top of any sound chosen above.
        if (totalJetton == 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_ALL_IN));
        }
        // The chip view is updated before AddBet and the 3D animation, which all receive the same
        // values.
        mGamePlayerList[curBetChairId].UpdateChipView(totalJetton, true);
        mGamePlayerList[curBetChairId].AddBet((BetActionType)cur_bettype, curjetton, false);
        // 播放下注动画
        m_3DController.ApplyBetFromState((BetActionType)cur_bettype, curBetChairId, totalJetton, curjetton, true);
        // betType 7 never triggers the refresh. Otherwise the refresh needs a non-negative local
        // chair that is playing and whose bet state is not 1.
        if (bet.betType != 7)
        {
            if (chairId >= 0 && mGamePlayerList[chairId].IsPlayingNow() && mGamePlayerList[chairId].GetBetState() != 1)
            {
                RefreshUserBarState();
            }
        }
        // betType 8 from a seat that is currently playing calls CheckCard on the user bar.
        if (mGamePlayerList[curBetChairId].IsPlayingNow() && cur_bettype == 8)
        {
            mUserBar.CheckCard();
        }
    }
    // 归还所有玩家的牌比牌
    public void ProcessCompareCards(DominoProto.SC_SUBS_COMP_CARDS_RES req)
    {
        DominoProto.CmpPlayer[] cmpPlayerArray = req.AllPlayerCmpRes;
        int curUserId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        // Every seat is reset before any cards are shown, so seats missing from the result stay
        // cleared.
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            mGamePlayerList[i].ResetPokerGame();
        }
        for (int i = 0; i < cmpPlayerArray.Length; ++i)
        {
            // The local chair is skipped, so only other chairs get their hole cards revealed in
            // 3D.
            if (curUserId == cmpPlayerArray[i].CharId)
            {
                continue;
            }
            m_3DController.UpdateSeatCards(cmpPlayerArray[i].CharId, cmpPlayerArray[i].holeCards, true);
        }
    }
    private void SetButtonInteractable2(Button button, bool isEnable)
    {
        button.interactable = isEnable;
    }
    private void HandleExitRequest(MessageBoxResult result)
    {
        // The result is not read; the popup is closed by its path key in every case.
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
    }

    private void AppendGameStartHistory(int gameNum)
    {
        string _content = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_GAME_START);
        // The MOVEHIS_KEY_GAMENUM placeholder is replaced with the game number, and a newline
        // separates this entry from the next.
        _content = _content.Replace(MOVEHIS_KEY_GAMENUM, gameNum.ToString());
        _content += "\n";
        AppendMoveHistory(_content);
    }
    //点击了返回按钮。
    private void OpenBackPage()
    {
        // Mirrors OpenHistoryPage's click sound and animation, but has no heartbeat reset or wait
        // page.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
        if (mBackAnimator != null)
        {
            mBackAnimator.Play("ui_quan", 0, 0);
        }
        GameObject _ui = UGUIHelper.CreateInstance(LMMonoSingleton<UGUIHelper>.GetInstance().GetPagePrefab());
        if (_ui != null)
        {
            UIPointBackPage _page = _ui.GetComponent<UIPointBackPage>();
            if (_page != null)
            {
                _page.RefreshStandOprUi();
            }
        }
    }
    private void OnJackpotPush2(int jumpMsgId, object content)
    {
        JackpotEvent _event = content as JackpotEvent;
        // The pushed coin value is used twice: as the jump target and as the stored mCurJumpValue.
        ClientProto.SC_CMD_JACKPOT_PUSH push = _event.mRefershType;
        long jumpValue = push.body.coin;
        SetJumpTarget(push.body.coin);
        mCurJumpValue = push.body.coin;
    }
    public void SetIsSitDown(bool isSitDown)
    {
        mIsSitDown = isSitDown;
    }

    private void ApplyGameStatus2(DominoProto.SC_SUBS_GAME_STATUS req, bool reconn)
    {
        mSendHandCard = null;
        // The dealer chair is taken from req.button before the resets. Those resets clear the
        // card, timer, result, seat and flag state.
        mZhuangJiaChair = req.button;
        ResetPlayerSeats2();
        mCheckCardTimeText.text = string.Empty;
        mCheckCardEndTime = 0;
        mGameResultControl.Stop();
        ResetGame4Players();
        SetButtonInteractable2(mAddChipsButton, false);
        ResetAllPlayerFlags();
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsActivePlaying())
            {
                mGamePlayerList[i].ResetPlayerSeat();
            }
        }
        m_3DController.ResetTable(true);
        mRoomUniqueId.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_ROOMID_PRE) + req.gameUniqueId;
        // The label text is set in every case but shown only for ids above 0.
        if (req.gameUniqueId <= 0)
        {
            mRoomUniqueId.gameObject.SetActive(false);
        }
        else
        {
            mRoomUniqueId.gameObject.SetActive(true);
        }

        // Active all-in roots are reset and hidden, and every text is reset to "0". The text array
        // is indexed with the same i, so both arrays are read in parallel.
        if (mGame5AllinChipsRoot != null)
        {
            for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
            {
                if (mGame5AllinChipsRoot[i] != null)
                {
                    if (mGame5AllinChipsRoot[i].activeSelf)
                    {
                        mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<UnityEngine.UI.Image>().sprite = mChipsImage[0];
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
                }

                if (mGame5AllinChipsText[i] != null)
                {
                    mGame5AllinChipsText[i].text = "0";
                }
            }
        }
        if (mTablePotChange != null)
        {
            mTablePotChange.Kill(true);
            mTableJackPotText.text = "000000000";
        }
        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.Init();
        }
        mLastTurnBuyJackPotValue.gameObject.SetActive(false);
        long iJetton = 0;
        // For each nonzero pot, the forced call activates the next free root. The plain call then
        // returns that same root's text, since it is now the last active one. For example, potShow
        // [500,0,200] fills two roots and totals 700.
        if (req.potShow != null)
        {
            for (int i = 0; i < req.potShow.Length; ++i)
            {
                iJetton += req.potShow[i];
                if (req.potShow[i] != 0)
                {
                    GameObject uigameObject = (ShowAllInChips(true)).transform.parent.gameObject;
                    uigameObject.transform.localScale = new Vector3(1, 1, 1);
                    ShowAllInChips().text = CoinFormatter.MoneyMinus(req.potShow[i]);

                    ResizeNameBackground(ShowAllInChips());
                    AnimateChipsTo(req.potShow[i], uigameObject, true, 0f, false);
                    m_3DController.ApplyPoolChip(i, req.potShow[i]);
                }
            }
        }

        // The total is zero-padded to 9 digits, so 700 becomes "000000700".
        mTableJackPotText.text = iJetton.ToString().PadLeft(9, '0');
        m_3DController.SetPoolCountText(iJetton);
        mAllGameChip = iJetton;
        Debug.LogError("allGameChip:" + mAllGameChip);
        int curUserId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        // Every seat runs its tween with false first. Then the dealer seat runs a tween with true,
        // and its completion fires PkCompleteCallback, which defaults to ResetStaticHandlers when
        // unset.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].MoveSeatTween(false, null, false);
        }
        Debug.LogError("Dutton:" + req.button + ":" + curUserId);
        Tween _dealtTween = mGamePlayerList[req.button].MoveSeatTween(true, null, true);
        if (null == PkCompleteCallback)
        {
            PkCompleteCallback = ResetStaticHandlers;
        }
        _dealtTween.OnComplete(PkCompleteCallback);
        m_3DController.MoveDToSeat(req.button, false);
        mIsGameStart = false;
        // The per-chair restore below runs only for gameStatus 2. The jackpot and coin sync at the
        // end run for every status.
        if (req.gameStatus == 2)
        {
            //处理玩家筹码显示
            for (int i = 0; i < req.chairStatusList.Length; ++i)
            {
                mGamePlayerList[req.chairStatusList[i].charId].SetTurnChip(req.chairStatusList[i].iTurnJetton);
                mGamePlayerList[req.chairStatusList[i].charId].SetBetState(req.chairStatusList[i].betType);
                mGamePlayerList[req.chairStatusList[i].charId].SetPlaying(req.chairStatusList[i].isPlaying);

                mGamePlayerList[req.chairStatusList[i].charId].UpdateChipView(req.chairStatusList[i].totalJetton, false);
                // betType 3 with no turn chips adds nothing. betType 1 folds the seat and hides
                // its 3D cards, and any turn chips it has are recorded as a FOLD bet. Other
                // positive types move the turn chips into a bet of their own type.
                if (req.chairStatusList[i].betType > 0)
                {
                    if (req.chairStatusList[i].iTurnJetton == 0 && req.chairStatusList[i].betType == 3)
                    {
                    }
                    else if (req.chairStatusList[i].betType == 1)
                    {
                        mGamePlayerList[req.chairStatusList[i].charId].FoldPlayer();
                        mGamePlayerList[req.chairStatusList[i].charId].FoldPlayer();
                        m_3DController.ShowPlayerCard(req.chairStatusList[i].charId, false);
                        if (req.chairStatusList[i].iTurnJetton > 0)
                        {
                            mGamePlayerList[req.chairStatusList[i].charId].SetTurnChip(0);
                            mGamePlayerList[req.chairStatusList[i].charId].AddBet(BetActionType.enTPBetState_FOLD, req.chairStatusList[i].iTurnJetton, true);
                        }
                    }
                    else
                    {
                        mGamePlayerList[req.chairStatusList[i].charId].SetTurnChip(0);
                        mGamePlayerList[req.chairStatusList[i].charId].AddBet((BetActionType)req.chairStatusList[i].betType, req.chairStatusList[i].iTurnJetton, true);
                    }
                    m_3DController.ApplyChipActionFromState((BetActionType)req.chairStatusList[i].betType, req.chairStatusList[i].charId, req.chairStatusList[i].iTurnJetton);
                }
                else if (req.chairStatusList[i].iTurnJetton > 0)
                {
                    mGamePlayerList[req.chairStatusList[i].charId].SetTurnChip(0);
                    mGamePlayerList[req.chairStatusList[i].charId].AddBet((BetActionType.enTPBetState_FOLD), req.chairStatusList[i].iTurnJetton, true);
                    m_3DController.ApplyChipActionFromState((BetActionType)req.chairStatusList[i].betType, req.chairStatusList[i].charId, req.chairStatusList[i].iTurnJetton);
                }
                if (!req.chairStatusList[i].isPlaying)
                {
                    mGamePlayerList[req.chairStatusList[i].charId].FoldPlayer();
                }
                // A single playing chair is enough to mark the game as started.
                if (req.chairStatusList[i].isPlaying)
                {
                    mIsGameStart = true;
                }
                //播放发牌
                m_3DController.SetSeatStatus(req.chairStatusList[i].charId, req.chairStatusList[i]);

            }

            if (mIsGameStart)
            {
                ClientProto.AccountBaseInfo userInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
                for (int i = 0; i < mGamePlayerList.Count; ++i)
                {
                    // A seat with a separate watch view that holds the local account but is not
                    // playing gets its turn display shown.
                    if (mGamePlayerList[i].HasSeparateWatchView() && !mGamePlayerList[i].IsPlayingNow() && mGamePlayerList[i].GetPlayerId() == userInfo.id)
                    {
                        mGamePlayerList[i].SetGameTurnVisible(true);
                    }
                }
            }
            // isShowCard is true once no send-card time remains.
            bool isShowCard = req.leftSendCardTime <= 0;
            bool resetCard = true;
            if (req.gamePlayingStatus >= 2)
            {
                SyncPlayingChairs(req);
            }
            if (req.gamePlayingStatus >= 3 && req.leftCheckCardTime4 > 0)
            {
                // The remaining check time is divided by 1000 and added to the current time, so
                // 5000 gives an end 5 s from now.
                mCheckCardEndTime = req.leftCheckCardTime4 / 1000 + Time.realtimeSinceStartup;
                mCountAllTime = mCountTableTime;
                mCountSubTime = 0;
            }
            else
            {
                mCountAllTime = 0;
                mCountSubTime = 0;
            }
            if (req.gamePlayingStatus == 1)
            {
                SetController3DActive(true);
            }

            // This second pass over playing chairs does all the local-seat work. For other chairs
            // it only shows the throughCardShow card, when that value is not -1.
            for (int i = 0; i < req.chairStatusList.Length; ++i)
            {
                if (req.chairStatusList[i].isPlaying)
                {
                    if (req.chairStatusList[i].charId == curUserId)
                    {
                        if (req.chairStatusList[i].betType == 1)
                        {
                            DominoProto.FixRoomTexasInfo fixroomSetting = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomInfo.fixRoomPrivate);

                            if (fixroomSetting.maxGold > req.chairStatusList[i].totalJetton)
                            {
                                SetButtonInteractable2(mAddChipsButton, true);
                            }
                        }
                        else
                        {
                            // When the local seat's betType is anything but 1, ReleaseSeatIfSeated
                            // is called.
                            ReleaseSeatIfSeated();
                        }
                        if (req.chairStatusList[i].lastTurnBuyJackpot > 0)
                        {
                            mLastTurnBuyJackPotValue.gameObject.SetActive(true);
                            mLastTurnBuyJackPotValue.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_BOUGHT_JACKPOT) + req.chairStatusList[i].lastTurnBuyJackpot;
                        }
                        else
                        {
                            mLastTurnBuyJackPotValue.gameObject.SetActive(false);
                        }
                        mSendHandCard = new DominoProto.SC_SUBS_SEND_HAND_CARD();
                        mSendHandCard.cardList = req.chairStatusList[i].holeCards;
                        Debug.LogError("isShowCard:" + req.leftSendCardTime + "isShowCard :" + isShowCard + " gameStatus.gamePlayingStatus: " + req.gamePlayingStatus);
                        // 播放动画
                        if (!isShowCard && req.gamePlayingStatus >= 2)
                        {
                            int speed = req.gamePlayingStatus < 4 ? 3 : 4;
                            m_3DController.UpdateSeatHandCards(req.chairStatusList[i].charId, req.chairStatusList[i].holeCards, speed);
                            resetCard = false;
                        }
                        else if (req.gamePlayingStatus != 1)
                        {
                            // In every other status except 1, the hand is placed with argument 3,
                            // or with 4 when a through card is shown first.
                            int speed = 3;
                            if (req.chairStatusList[i].throughCardShow != -1)
                            {
                                speed = 4;
                                m_3DController.SetCardState(req.chairStatusList[i].charId, req.chairStatusList[i].throughCardShow, false, false, false);
                            }
                            m_3DController.UpdateSeatHandCards(req.chairStatusList[i].charId, mSendHandCard.cardList, speed);
                        }
                        // A four-card hand puts its win-type text as floating text over the local
                        // seat.
                        if (mSendHandCard.cardList.Length == 4)
                        {
                            string cardType = CardTypeJudge.GetWinTypeText(mSendHandCard.cardList);
                            mGamePlayerList[curUserId].ShowFloatingText(cardType, 0);
                        }
                        // The scan goes on past the local chair so later chairs still show their
                        // public card.
                        continue;
                    }
                    else
                    {
                        if (req.chairStatusList[i].throughCardShow != -1)
                        {
                            m_3DController.SetCardState(req.chairStatusList[i].charId, req.chairStatusList[i].throughCardShow, false, false, false);
                        }
                    }
                }
            }
            // The card check restarts only when the local hand was not already animated. It runs
            // with no target cards, and in fast mode below status 4.
            if (!isShowCard && resetCard && req.gamePlayingStatus >= 2)
            {
                BeginCardCheck(null, req.leftSendCardTime, req.gamePlayingStatus < 4);

            }
            int chairId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
            {
                // chairId comes from the same lookup as curUserId, so the bet notice opens only
                // when the local chair is the one to act.
                if (req.noticeBet != null && chairId == req.curOpChair)
                {
                    OnNoticeBet(req.noticeBet);
                }
            }

            // When someone else is acting, the user bar is refreshed for a local seat that is
            // playing and whose bet state is not 1.
            if (chairId != req.curOpChair && curUserId >= 0)
            {
                Debug.LogError("mastPlaying:" + mGamePlayerList[curUserId].IsPlayingNow());
                if (mGamePlayerList[curUserId].IsPlayingNow() && mGamePlayerList[curUserId].GetBetState() != 1)
                {
                    RefreshUserBarState();
                }
            }
            // The 3D countdown is set only with time remaining and a non-negative acting chair.
            if (req.curOpRemainSec > 0 && req.curOpChair >= 0)
            {
                m_3DController.UpdatePlayerInfoValues(req.curOpChair, req.curOpRemainSec, req.curOpAllSce);
            }
        }
        int BoughtJackpot = 0;
        // The last entry for the local chair provides the jackpot selection, and the selection is
        // 0 when there is none.
        for (int i = 0; i < req.chairStatusList.Length; ++i)
        {
            if (req.chairStatusList[i].charId == curUserId)
            {
                BoughtJackpot = req.chairStatusList[i].thisTurnBuyJackpot;
            }
        }
        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.SetSelectedJackpot(BoughtJackpot);
        }
        bool hasMyinfo = false;
        for (int i = 0; i < req.chairStatusList.Length; ++i)
        {
            if (req.chairStatusList[i].charId == curUserId)
            {
                hasMyinfo = true;
                Debug.Log("---set coin " + i + "  total is " + req.chairStatusList[i].allPacketJetton);
                LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(req.chairStatusList[i].allPacketJetton);
                break;
            }
        }
        // The coin balance comes from the local chair's entry. Without one, a non-negative
        // myAllPackageMoney is used; otherwise the balance is left as is.
        if (!hasMyinfo && req.myAllPackageMoney >= 0)
        {
            Debug.Log("---set coin " + curUserId + "  total is " + req.myAllPackageMoney);
            LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(req.myAllPackageMoney);
        }
        mPublicPokerList.Clear();
    }
}
