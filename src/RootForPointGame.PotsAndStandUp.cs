/*
 * Runs the point-game table's pot, chip, result and stand-up handling. Server events enter through
 * DispatchGameEvent, HandleStandUpEvent or HandleStandUpUpdate; each drops events whose logicSeq
 * CheckLogicSequence flags, then updates seats in mGamePlayerList, the 3D table in m_3DController
 * and the pot widgets in mGame5AllinChipsRoot and mGame5AllinChipsText. mAllGameChip holds the
 * table total: UpdatePotList sets it from the pot list and ShowCompareResult subtracts winnings
 * from it. Move-history text goes into moveHistory, where slot 0 holds a status string and later
 * slots hold entries that wrap around.
 */
using DominoProto;
using DG.Tweening;
using PointGame;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 点游戏7人中，主要显示和交互操作入口类
/// </summary>
public partial class RootForPointGame : MonoBehaviour {
    //变化时间
    public float mAllJumpTime = 1.3f;
    public float mJumpTime = 0.1f;
    public float mJumpDelay = 0.02f;
    private List<Tweener> mJumpTweenerLst = new List<Tweener>();
    public bool mJumpTemp = true;
    public int mStopChar = 5;

    /// <summary>
    /// Fills the localized add-chips template by swapping the name and money placeholders, then
    /// stores the result through AppendMoveHistory. For example, money 500 replaces the money key
    /// with "500".
    /// </summary>
    private void AppendAddChipsHistory(string playerName, long money) {
        string text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_ADDCHIPS);
        text = text.Replace(MOVEHIS_KEY_NAME, playerName);
        text = text.Replace(MOVEHIS_KEY_MONEY, money.ToString());
        AppendMoveHistory(text);
    }

    /// <summary>
    /// Plays the click sound, reads the account coin balance and parses the room's fixRoomPrivate
    /// JSON for its min and max gold before opening the take-coin page.
    /// </summary>
    private void OnAddChipsClicked() {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
        long mGameMoney = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin;
        ClientProto.SC_CMD_ROOM_ENTER_body mRoomInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        FixRoomTexasInfo gInfo = JsonUtility.FromJson<FixRoomTexasInfo>(mRoomInfo.roomInfo.fixRoomPrivate);
        int index = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        // With no seat there is no player entry to read, so the page is not opened.
        if (index < 0)
        {
            return;
        }
        // FindMySeatChair's chair number is used directly as the list index, which matches how
        // RebuildPlayerList places room members by chair.
        long playerh = mGamePlayerList[index].GetChipTurnAmount();

        GameObject uiRoot = PageManager.OpenPage(PageManager.TakeCoinPageAltPath(), false);
        if (uiRoot != null)
        {
            UITakeCoinPage comp = uiRoot.GetComponent<UITakeCoinPage>();
            if (comp != null)
            {
                // The seat's GetChipTurnAmount value goes in as the last argument, next to the
                // balance and the room's gold limits.
                comp.ShowTakeCoinInfo(mGameMoney, gInfo.minGold, gInfo.maxGold, mRoomInfo.gameid, mRoomID, 2, -1, false, playerh);
            }
        }
    }

    /// <summary>
    /// 判断座位是不是庄家
    /// </summary>
    /// <param name="chair"></param>
    /// <returns></returns>
    public bool IsDealerChair(int chair) {
        // This check matters because mZhuangJiaChair starts at -1. Without it, IsDealerChair(-1)
        // would return true while no dealer is assigned.
        if (chair < 0)
            return false;

        if (chair == mZhuangJiaChair)
            return true;

        return false;
    }

    private static void ClearStaticState() {
    }

    #region 下注动画
    /// <summary>
    /// 上面下注筹码的动画
    /// </summary>
    /// <param name="amount">下注金额</param>
    /// <param name="chipsRoot">需要添加筹码的座位</param>
    /// <param name="delay">筹码币之间的延时</param>
    private void AnimateChipsTo(long amount, GameObject chipsRoot = null, bool reserved = false, float delay = 0.1f, bool relocation = false) {

        // With no root given, the chips fly to the parent of the total-pot text returned by
        // ShowAllInChips(false).
        if (chipsRoot == null)
            chipsRoot = ShowAllInChips(false).transform.parent.gameObject;
        // AcquireChipsText(true) leaves newly opened roots collapsed to a y-scale of 0. The root
        // is restored to full scale here before chips land on it.
        if (chipsRoot.GetComponent<RectTransform>().localScale == new Vector3(1, 0, 1))
            chipsRoot.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

        // GetBetRangeLevel turns the amount into a chip count. The coroutine handle is kept in
        // chipsCoroutine.
        int chipsCount = GetBetRangeLevel(amount);
        chipsCoroutine = StartCoroutine(ChipsFlyRoutine(chipsCount, true, chipsRoot, amount, delay, relocation));
    }
    #endregion

    #region 一般
    //整理筹码专用的图片
    public Sprite GetChipSprite(int level) {
        // Levels above 5 are clamped to 5 and then shifted to a zero-based index, so level 5 or 9
        // both read mChipsImage[4]. An empty slot falls back to the first sprite.
        level = (level > 5) ? 5 : level;
        Sprite mSP = mChipsImage[level - 1];
        return (mSP) ?? (mChipsImage[0]);
    }

    /// <summary>
    /// Passing true clears both fake and real cards. Passing false shows all fake cards. Nothing
    /// happens if no 3D controller is set.
    /// </summary>
    private void SetController3DActive(bool clear) {
        if (m_3DController == null)
            return;

        if (clear)
            m_3DController.ClearFakeCardsAndCards();
        else
            m_3DController.ShowAllFakeCards();
    }

    /// <summary>
    /// Plays out one pot's comparison. Every seat's 3D info and poker state is cleared. Each
    /// compared player who is active gets the pot result, and their winnings are taken off the
    /// table total and paid out in 3D. If asked, the pot widgets are reset. Unless the hand ended
    /// directly with a single player, the cards are then revealed.
    /// </summary>
    private void ShowCompareResult(PotCmpRes result, float delay, bool resetPot) {
        if (result == null)
            Debug.LogError("3.后台数据错误！！！");

        //胜利玩家数组
        var playerList = result.CmpPlayerList;
        if (playerList == null)
            Debug.LogError("4.后台数据错误！！！");
        Debug.LogError("cmpPlayerList:" + playerList.Length + ":" + result.winNoticeType + ":" + result.WinnerList.Length);
        for (var ii = 0; ii < playerList.Length; ++ii)
        {
            Debug.LogError("cmp:" + ii + ":" + playerList[ii].CharId + ":" + playerList[ii].winJetton + ":" + playerList[ii].cardList.Length + ":" + result.ShowKeyCard.Length);
            for (var Index = 0; Index < playerList[ii].cardList.Length; Index++)
            {
                Debug.LogError("cmpIn:" + ii + ":" + Index + ":" + playerList[ii].cardList[Index] + ":" + playerList[ii].cardType);
            }
        }

        for (var ii = 0; ii < result.ShowKeyCard.Length; ++ii)
        {
            Debug.LogError("keyCard:" + ii + ":" + result.ShowKeyCard[ii]);
        }

        // The reset runs before any payout so that per-seat 3D info from the previous step does
        // not mix with this pot's results.
        for (var j = 0; j < mGamePlayerList.Count; ++j) {
            m_3DController.ClearPlayerInfo(j);
            mGamePlayerList[j].ResetPokerGame();
        }
          
        for (var i = 0; i < playerList.Length; ++i)
        {
            UIPointPlayer player = FindActivePlayerById(playerList[i].playerid);
            if (player != null)
            {
                player.ShowPotResult(result);

                //赢得的筹码
                long winJetton = playerList[i].winJetton;
                long totalJetton = playerList[i].totalJetton;

                // The total is lowered and clamped at zero. For example, a total of 1000 with
                // winJetton 1200 gives 0, and the jackpot text animates down to it.
                mAllGameChip -= winJetton;

                if (mAllGameChip < 0) mAllGameChip = 0;

                AnimatePotChange(mAllGameChip, mTableJackPotText, true, false, null, 0.5f);
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_GET_CHIPS));
                m_3DController.DistributeWinnings(player.GetChairIndex(), winJetton, totalJetton, playerList[i].feeJetton, true);
            }
        }

        //重设表池数值
        if (resetPot) {
            if (mGame5AllinChipsRoot != null)
            {
                // Only active roots have their chip images reset, with the first sprite restored
                // so the next reuse starts from the lowest chip. Every text, active or not, is set
                // to "0".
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
        }            

        // If one player ended the hand directly, the method stops after the payout, and the
        // card-turn and compare displays below are skipped.
        if(playerList.Length == 1 && playerList[0].directOver)
            return;


        //比牌下来显示牌型
        int[] isKeyList = result.ShowKeyCard;            
        //玩家压牌结果
        for (var j = 0; j < mGamePlayerList.Count; ++j) {
            // Every seat turns its cards first. Only the compared players then show their result,
            // together with ShowKeyCard.
            mGamePlayerList[j].PlayPokerTurn();
        }
        for (int i = 0; i < playerList.Length; ++i)
        {
            UIPointPlayer player = FindActivePlayerById(playerList[i].playerid);
            if (player != null)
            {
                player.ShowCompareResult(playerList[i], isKeyList);
            }
        }
        
    }
    #endregion

    /// <summary>
    /// Waits mCountTableTime of real time, which ignores Time.timeScale. The loop runs only while
    /// mIsFindD is still true. After a second wait it shows the tip once and stops, so with the
    /// flag held true the tip appears after about 16 seconds. If the flag is cleared during that
    /// wait, the routine ends silently.
    /// </summary>
    private IEnumerator ShowResultRoutine() {
        yield return new WaitForSecondsRealtime(mCountTableTime);

        while (mIsFindD) {
            yield return new WaitForSecondsRealtime(mCountTableTime);

            {
                if (mIsFindD)
                {
                    GameManager.ShowErrorTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_CHAT_06), GameManager.MessageBoxKind.enType_Tip, string.Empty);
                    break;
                }
                else
                    yield break;
            }
        }
    }

    #region 历史记录
    public int GetPreSelectIndex() {
        return mPreSelectIndex;
    }

    /// <summary>
    /// Builds the same add-chips entry as AppendAddChipsHistory, from the same template and
    /// placeholders.
    /// </summary>
    private void AppendAddChipsHistoryEntry(string playerName, long money) {
        string sourceStr = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys2.KEY_GAME5_MOVEHISTORY_ADDCHIPS));
        sourceStr = sourceStr.Replace(MOVEHIS_KEY_NAME, playerName);
        sourceStr = sourceStr.Replace(MOVEHIS_KEY_MONEY, money.ToString());
        AppendMoveHistory(sourceStr);
    }

    /// <summary>
    /// moveHistory is a ring. Slot 0 is a status string, and entries start at index 1. Until the
    /// list holds MAX_HISTOYR_STR_COUNT + 1 items, each entry is appended. After that, the entry
    /// overwrites the slot at curHistoryStrHeadIndex, the head moves forward, and slot
    /// MAX_HISTOYR_STR_COUNT receives the head index as text.
    /// </summary>
    private void AppendMoveHistory(string entry) {
        if (moveHistory.Count >= (MAX_HISTOYR_STR_COUNT + 1)) {
            moveHistory[curHistoryStrHeadIndex] = entry;
            // The head wraps back to 1 and never to 0. With the head at MAX_HISTOYR_STR_COUNT, the
            // increment gives MAX_HISTOYR_STR_COUNT + 1, which becomes 1, so the status slot is
            // never overwritten.
            curHistoryStrHeadIndex = ((++curHistoryStrHeadIndex) > MAX_HISTOYR_STR_COUNT) ? (1) : curHistoryStrHeadIndex; //go on
            if (moveHistory.Count == MAX_HISTOYR_STR_COUNT) {//add cur head at tail
                moveHistory.Add(curHistoryStrHeadIndex.ToString());
            }
            else { //change exsit tail node,point to cur head				
                moveHistory[MAX_HISTOYR_STR_COUNT] = curHistoryStrHeadIndex.ToString();
            }
            // Every append, in either branch, resets slot 0 to the UnDone status text.
            moveHistory[0] = UIPointChatPage.GameMoveStatus.UnDone.ToString();
        }
        else {
            moveHistory.Add(entry);
            moveHistory[0] = UIPointChatPage.GameMoveStatus.UnDone.ToString();
        }
    }

    /// <summary>
    /// The list starts with one "0" in the status slot, so the first entry lands at index 1.
    /// </summary>
    private List<string> moveHistory = new List<string>() { "0" };

    public void SetChatPageIsChat(bool isChat) {
        mChatPageIsChat = isChat;
    }
    #endregion

    #region 网络数据
    private static void ResetStaticHandlers() {
    }
    #endregion

    #region 按钮方法
    /// <summary>
    /// 获取筹码图片
    /// </summary>
    /// <returns></returns>
    public Text AcquireChipsText(bool activate = false) {
        // Finds the first inactive pot root. With activate false it returns the text of the root
        // just before it, the last active one. With activate true it opens that root, hides all
        // its chip images and collapses its y-scale to 0, and AnimateChipsTo later restores the
        // scale. It returns null when every root is already active.
        for (int j = 0; j < mGame5AllinChipsRoot.Length; j++)
        {
            if (mGame5AllinChipsRoot[j].activeSelf == false)
            {
                if (activate == false)
                {
                    // When root 0 is already inactive, j is moved to 1 so that j - 1 still points
                    // at text 0. For example, with roots 0 and 1 active and root 2 inactive, the
                    // method returns text 1.
                    if (j == 0)
                        j++;
                    return mGame5AllinChipsText[j - 1];
                }
                mCurChipsCount++;
                mGame5AllinChipsRoot[j].SetActive(true);
                mGame5AllinChipsRoot[j].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                mGame5AllinChipsRoot[j].transform.Find("Chips").gameObject.SetActive(false);
                mGame5AllinChipsRoot[j].transform.Find("Chips (1)").gameObject.SetActive(false);
                mGame5AllinChipsRoot[j].transform.Find("Chips (2)").gameObject.SetActive(false);
                mGame5AllinChipsRoot[j].transform.Find("Chips (3)").gameObject.SetActive(false);
                mGame5AllinChipsRoot[j].transform.Find("Chips (4)").gameObject.SetActive(false);
                mGame5AllinChipsRoot[j].transform.Find("Chips (5)").gameObject.SetActive(false);
                mGame5AllinChipsRoot[j].transform.Find("Chips (6)").gameObject.SetActive(false);
                mGame5AllinChipsRoot[j].transform.Find("Chips (7)").gameObject.SetActive(false);
                mGame5AllinChipsRoot[j].GetComponent<RectTransform>().localScale = new Vector3(1, 0, 1);
                return mGame5AllinChipsText[j];
            }
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Applies a stand-up event. It records history, handles the case where the seat has its own
    /// watch view, removes the chair from the cached room member list, settles the seat's chips in
    /// both the UI and 3D, and refreshes the seat buttons.
    /// </summary>
    private void HandleStandUpEvent(int eventId, object data) {
        Debug.Log(" ========================== HandleUpdateStandUpEvent ==========================");
        // The local chair is read here, before any release below. The reason-tip check at the end
        // compares against this value.
        int mMyChairID = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        StandUpEventArgs rProtoInfo = (StandUpEventArgs)data;
        // CheckLogicSequence returns true for events whose logicSeq should be ignored. In that case no seat or
        // room state changes.
        if (CheckLogicSequence(rProtoInfo.roomEvent.logicSeq) == true)
            return;

        int gChair = rProtoInfo.chair;
        AppendStandUpHistory(mGamePlayerList[gChair].GetPlayerName());
        // The seat's chips are read before HandleTurnEnd, so that HandleTurnEnd and SeatJoin both
        // receive the same amount.
        long mChairJetton = mGamePlayerList[gChair].GetTurnAllChip();


        // A seat with its own watch view switches to watch mode, every 3D seat takes the watch
        // state, the seat is released and adding chips is disabled.
        if (mGamePlayerList[gChair].HasSeparateWatchView())
        {//如果移除游戏的是自己时                                
            mGamePlayerList[gChair].SetPlayerMode(PlayerMode.enPlayerMode_Watch, true);
            m_3DController.ApplyStateToAllSeats(PlayerMode.enPlayerMode_Watch);
            ReleaseSeatIfSeated();
            SetButtonInteractable2(mAddChipsButton, false);
        }

        //更新房间信息
        ClientProto.SC_CMD_ROOM_ENTER_body rMsg = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        ClientProto.RoomMember[] gMembers = rMsg.memberlist;
        for (int i = 0; i < gMembers.Length; ++i)
        {
            if (gMembers[i].chair == gChair)
            {
                // The member array is rebuilt only when a member sits on gChair. It is one shorter
                // and keeps the original order: four members with one on chair 2 become three. If
                // no member sits on that chair, the array is left unchanged.
                rMsg.memberlist = new ClientProto.RoomMember[gMembers.Length - 1];
                int ii = 0;
                for (int j = 0; j < gMembers.Length; ++j)
                {
                    if (gMembers[j].chair != gChair)
                    {
                        rMsg.memberlist[ii] = gMembers[j];
                        ii++;
                    }
                }
                break;
            }

        }//构建房间信息

        if (mUserBar != null) {
            mUserBar.ExitPreSelect();
        }

        mGamePlayerList[gChair].HandleTurnEnd(mChairJetton);

        m_3DController.SeatJoin(gChair, mChairJetton);
        UpdateSeatedButtons();


        //提示信息
        if (rProtoInfo.roomEvent.reason != null && rProtoInfo.roomEvent.reason.Length > 0
            && rProtoInfo.roomEvent.chair == mMyChairID
            && int.Parse(rProtoInfo.roomEvent.reason) > 0)//登陆超时
        {
            GameManager.ShowErrorTips(rProtoInfo.roomEvent.reason, GameManager.MessageBoxKind.enType_Tip, string.Empty);
        }
    }

    /// <summary>
    /// Picks the user bar's chip mode from the largest in-turn amount among the other seats that
    /// are playing. Without a seat the method does nothing.
    /// </summary>
    private void RefreshUserBarState() {
        int myChair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        if (myChair < 0)
            return;

        long maxJetton = 0;
        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            // This finds the largest GetTurnAllChip value among other seats for which IsPlayingNow is true, leaving
            // our own seat out of the comparison.
            if (mGamePlayerList[i].IsPlayingNow() && i != myChair && mGamePlayerList[i].GetTurnAllChip() > maxJetton)
                maxJetton = mGamePlayerList[i].GetTurnAllChip();
        }

        UIPointPlayer myPlayer = mGamePlayerList[myChair];
        // If the local seat has no chips left this turn, the bar leaves preselect instead of
        // choosing a mode.
        if (myPlayer.GetChipTurnAmount() > 0)
        {
            if (mUserBar != null)
            {
                // This picks the bar mode: 2 when even all of our remaining chips, plus what is
                // already in, cannot exceed the maximum; 1 when we are below the maximum but can
                // cover it; 0 when we already match or exceed it. For example, with a maximum of
                // 500, in 100 and GetChipTurnAmount 300, the mode is 2.
                if (myPlayer.GetChipTurnAmount() + myPlayer.GetTurnAllChip() <= maxJetton)
                    mUserBar.EditerSetMaxChip(2);
                else if (myPlayer.GetTurnAllChip() < maxJetton)
                    mUserBar.EditerSetMaxChip(1);
                else
                    mUserBar.EditerSetMaxChip(0);
            }
        }
        else if (mUserBar != null)
        {
            mUserBar.ExitPreSelect();
        }
    }

    /// <summary>
    /// An empty, null or unparseable headId gives index 0, because TryParse writes 0 when it fails.
    /// For example, "3" reads slot 3 and "abc" reads slot 0. A missing array or an index past its
    /// end returns null.
    /// </summary>
    internal Texture GetHeadTexture(string headId) {
        int index = 0;
        if (!string.IsNullOrEmpty(headId))
            int.TryParse(headId, out index);

        if (m_HeadTextureAry == null)
            return null;

        if (index >= m_HeadTextureAry.Length)
            return null;

        return m_HeadTextureAry[index];
    }

    public int GetLogicSeq() {
        return mLogicSeq;
    }

    /// <summary>
    /// Sets the target and direction, then restarts JumpRoutine so only one count runs at a time.
    /// For example, from 100 to 250 the step is 1. A target equal to the current value gets -1,
    /// because only a positive difference counts as upward.
    /// </summary>
    public void StartJumpTo(long target) {
        mToJumpValue = target;
        long diff = mToJumpValue - mCurJumpValue;
        mJumpSpeed = (diff > 0) ? 1 : -1;
        if (mJumpCor != null)
            StopCoroutine(mJumpCor);
        mJumpCor = StartCoroutine(JumpRoutine());
    }

    /// <summary>
    /// Falls back to the first card-front texture when the requested slot is empty.
    /// </summary>
    public Texture GetCardFrontTexture(int index) {
        return cardForntTexture[index] ?? cardForntTexture[0];
    }

    /// <summary>
    /// Row mMaxPlayer of mSetOpenSet decides which Game4 player slots are shown. A nonzero cell
    /// shows the slot and zero hides it.
    /// </summary>
    private void UpdateGame4PlayerVisibility() {
        for (int i = 0; i < mGame4PlayerArray.Length; ++i)
        {
            mGame4PlayerArray[i].gameObject.SetActive(mSetOpenSet[mMaxPlayer, i] != 0);
        }
    }

    /// <summary>
    /// Any index outside 0 to 6 maps to pattern 0. For example, 7 or -1 both return
    /// mPlayerSevenPtn[0].
    /// </summary>
    public GameObject GetPlayerSevenPattern(int index) {
        if (index < 0 || index > 6)
            index = 0;
        return mPlayerSevenPtn[index];
    }

    private void ProcessCompCardsResult(SC_SUBS_COMP_CARDS_RES res) {
        // A null result is logged and dropped.
        Debug.LogError("====ProcessCompCardsRes==" + res?.GameResult?.Length);
        // The flag is set before the null check, so StopPlayResult will still run its reset even
        // when the result was dropped.
        mIsStartPlayResult = true;
        if (res == null)
        {
            Debug.LogError("1.后台数据错误！！！");
            return;
        }

        // Clears the started state, seats, Game4 bets and both bars before the result plays, so
        // leftover turn UI does not overlap the comparison.
        mIsGameStart = false;
        ResetPlayerSeats2();
        ResetGame4Players();

        if (mUserBar != null)
            mUserBar.ExitPreSelect();

        if (mTurnBar != null)
            mTurnBar.AnimateHideBarDelayed();

        int myChair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        PotCmpRes[] gameResult = res.GameResult;
        if (gameResult == null)
            Debug.LogError("2.后台数据错误！！！");

        if (res.AllPlayerCmpRes != null)
        {
            for (int i = 0; i < res.AllPlayerCmpRes.Length; ++i)
            {
                // Only the entry whose CharId equals the local chair updates the stored coin
                // balance, using its allPacketJetton.
                if (res.AllPlayerCmpRes[i].CharId == myChair)
                    LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(res.AllPlayerCmpRes[i].allPacketJetton);
            }
        }

        // The comparison routine starts only if the PK object exists. Running effects are stopped
        // first so they do not overlap it.
        if (mTablePKGo != null)
        {
            StopRunningEffects();
            pkCoroutine = StartCoroutine(CompareCardsRoutine(res));
        }
    }

    /// <summary>
    /// Rotates the seat list. With mMaxPlayer 7 and an offset of 3, it holds the players for chairs
    /// 3, 4, 5, 6, 0, 1, 2. Every position is cleared with a null member first, so seats without a
    /// room member end up empty.
    /// </summary>
    private void RebuildPlayerList() {
        int myChair = LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairIndex();
        int offset = GetRelativeSeat(myChair);
        m_3DController.ShiftChairMap(offset);
        UpdateGame4PlayerVisibility();

        mGamePlayerList.Clear();
        for (int seat = offset; seat < mMaxPlayer; ++seat)
            mGamePlayerList.Add(GetPlayerByChairId(seat));
        for (int seat = 0; seat < offset; ++seat)
            mGamePlayerList.Add(GetPlayerByChairId(seat));

        for (int i = 0; i < mGamePlayerList.Count; ++i)
        {
            m_3DController.InitSeatCards(i);
            mGamePlayerList[i].SetRoomMember(null, i, mRoomID);
        }

        ClientProto.RoomMember[] members = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().memberlist;
        for (int i = 0; i < members.Length; ++i)
        {
            // Members are placed by their chair number as the list index, and each one is mirrored
            // onto its 3D seat.
            mGamePlayerList[members[i].chair].SetRoomMember(members[i], members[i].chair, mRoomID);
            m_3DController.SyncSeatFromMember(members[i]);
        }
    }

    internal string GetRoomId() {
        return mRoomID;
    }

    /// <summary>
    /// Opens an OK/Cancel box with the notice title and the escape text. OnBackLobbyConfirm
    /// receives the answer.
    /// </summary>
    private void ShowEscapeMessageBox() {
        mEscapeMessageBox = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
        UIMessageBoxPage msgPop = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (msgPop != null)
        {
            msgPop.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL,
                LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE),
                LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ESCAPE_TABLE), new MessageBoxCallback(OnBackLobbyConfirm));
        }
    }
    //筹码结算

    private void UpdatePotList(SC_SUBS_UPDATE_POTLIST potInfo) {
        // An empty potShow is logged and ignored. Otherwise every entry except the last goes to a
        // pot widget with its own chip animation, and the last entry is paid into the 3D pool.
        // mAllGameChip is then set to the sum of potList.
        if (potInfo.potShow.Length <= 0) {
            Debug.LogError("error pot list from server !");
            return;
        }

        StopRunningEffects();

        //show pot chips
        int length = potInfo.potShow.Length - 1;
        for (int i = 0; i < length; i++)
        {
            int curValue = 0;
            // The text shown is read with its commas removed. For example, "1,200" becomes 1200.
            // If potShow[i] is 1500, the chips and text animate. Text that does not parse skips
            // the animation but still reaches ApplyPoolChip.
            if (int.TryParse(mGame5AllinChipsText[i].text.Replace(",", string.Empty), out curValue)
                && curValue != potInfo.potShow[i])
            {
                AnimateChipsTo(potInfo.potShow[i], mGame5AllinChipsRoot[i], false, 0f, false);
                AnimatePotChange(potInfo.potShow[i], mGame5AllinChipsText[i], false, true, () => {

                }, 0.5f);
            }
            m_3DController.ApplyPoolChip(i, potInfo.potShow[i]);
        }

        long add = 0;
        for (int i = 0; i < potInfo.potList.Length; i++)
        {
            add += potInfo.potList[i];
        }

        // For example, a total of 800 and a potList of {500, 600} give add 1100 and a change of
        // 300, which turns on the total-pot display and plays the add-chips sound.
        long changeValue = add - mAllGameChip;
        mAllGameChip = add;

        Text text = null;
        text = ShowAllInChips(changeValue != 0);

        if (changeValue != 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_ADD_CHIPS));
        }

        for (int i = 0; i < mGamePlayerList.Count; ++i) {
            mGamePlayerList[i].PrepareChipBet(() => {
            }, false);
        }

        // The callback clears its captured text after resizing the background, so the resize
        // happens at most once.
        m_3DController.PayPoolChips(length, potInfo.potShow[length], true, () => {
            if (text != null)
            {
                ResizeNameBackground(text);
                text = null;
            }
        });

        ResetPlayerSeats2();
    }

    /// <summary>
    /// Works in two passes. The first takes the logicSeq of the sub-message that matches the Id and
    /// asks CheckLogicSequence about it. Ids not listed there, such as 16, are never checked. The
    /// second pass routes the event. Ids 2, 8, 9 and 10 do nothing after the check, and any other
    /// unlisted Id is ignored.
    /// </summary>
    private void DispatchGameEvent(int eventId, object data) {
        DominoEvent rProtoInfo = (DominoEvent)data;
        bool mIsTempIgnoreResEvnet = false;
        switch (rProtoInfo.Id)
        {
            case 14:
                mIsTempIgnoreResEvnet = CheckLogicSequence(rProtoInfo.addChips.logicSeq);
                break;
            case 7:
                mIsTempIgnoreResEvnet = CheckLogicSequence(rProtoInfo.gameStart.logicSeq);
                break;
            case 1:
                mIsTempIgnoreResEvnet = CheckLogicSequence(rProtoInfo.sendHandCard.logicSeq);
                break;
            case 2:
                mIsTempIgnoreResEvnet = CheckLogicSequence(rProtoInfo.sendPublicCards.logicSeq);
                break;
            case 3:
                mIsTempIgnoreResEvnet = CheckLogicSequence(rProtoInfo.noticeBet.logicSeq);
                break;
            case 4:
                mIsTempIgnoreResEvnet = CheckLogicSequence(rProtoInfo.sendBet.logicSeq);
                break;
            case 5:
                mIsTempIgnoreResEvnet = CheckLogicSequence(rProtoInfo.compCardsRes.logicSeq);
                break;
            case 12:
                mIsTempIgnoreResEvnet = CheckLogicSequence(rProtoInfo.potList.logicSeq);
                break;
            default:
                mIsTempIgnoreResEvnet = false;
                break;
        }

        if (mIsTempIgnoreResEvnet == true)
            return;

        switch (rProtoInfo.Id)
        {
            case 14:
                HandleAddChips(rProtoInfo.addChips);
                break;
            case 7:
                HandleGameStart(rProtoInfo.gameStart);
                break;
            case 1:
                OnSendHandCard(rProtoInfo.sendHandCard);
                break;
            case 2:
                break;
            case 3:
                OnNoticeBet(rProtoInfo.noticeBet);
                break;
            case 4:
                OnPlayerBet(rProtoInfo.sendBet, true);
                break;
            case 5:
                ProcessCompCardsResult2(rProtoInfo.compCardsRes);
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 12:
                UpdatePotList(rProtoInfo.potList);
                break;
            case 16:
                ShowLastCard(rProtoInfo.lastCard);
                break;
        }
    }
    //删除事件监听器

    private void OnDisable() {
        // A new UnityAction over the same instance method compares equal to the delegate that was
        // registered, so RemoveListener finds and removes it.
        mBackButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(OnBackClicked));

        mChatButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(OnChatClicked));

        mJackpotButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(OnJackpotButtonClick));

        mHistoryButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(OpenHistoryPage));

        mAddChipsButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(OnAddChipsClicked));
    }

    public void SetPreSelectIndex2(int index) {
        mPreSelectIndex = index;
    }

    /// <summary>
    /// Follows the same steps in the same order as HandleStandUpEvent: history, watch switch,
    /// member removal, seat chip settlement and the reason tip.
    /// </summary>
    private void HandleStandUpUpdate(int eventId, object data) {
        {
            Debug.Log(" ========================== HandleUpdateStandUpEvent ==========================");
            int mMyChairID = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
            StandUpEventArgs rProtoInfo = (StandUpEventArgs)data;
            if (CheckLogicSequence(rProtoInfo.roomEvent.logicSeq) == true)
                return;

            int gChair = rProtoInfo.chair;
            AppendStandUpHistory(mGamePlayerList[gChair].GetPlayerName());
            long mChairJetton = mGamePlayerList[gChair].GetTurnAllChip();


            if (mGamePlayerList[gChair].HasSeparateWatchView())
            {//如果移除游戏的是自己时                                
                mGamePlayerList[gChair].SetPlayerMode(PlayerMode.enPlayerMode_Watch, true);
                m_3DController.ApplyStateToAllSeats(PlayerMode.enPlayerMode_Watch);
                ReleaseSeatIfSeated();
                SetButtonInteractable2(mAddChipsButton, false);
            }

            //更新房间信息
            ClientProto.SC_CMD_ROOM_ENTER_body rMsg = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            ClientProto.RoomMember[] gMembers = rMsg.memberlist;
            for (int i = 0; i < gMembers.Length; ++i)
            {
                if (gMembers[i].chair == gChair)
                {
                    rMsg.memberlist = new ClientProto.RoomMember[gMembers.Length - 1];
                    int ii = 0;
                    for (int j = 0; j < gMembers.Length; ++j)
                    {
                        if (gMembers[j].chair != gChair)
                        {
                            rMsg.memberlist[ii] = gMembers[j];
                            ii++;
                        }
                    }
                    break;
                }

            }//构建房间信息

            if (mUserBar != null)
            {
                mUserBar.ExitPreSelect();
            }

            mGamePlayerList[gChair].HandleTurnEnd(mChairJetton);

            m_3DController.SeatJoin(gChair, mChairJetton);
            UpdateSeatedButtons();


            //提示信息
            if (rProtoInfo.roomEvent.reason != null && rProtoInfo.roomEvent.reason.Length > 0
                && rProtoInfo.roomEvent.chair == mMyChairID
                && int.Parse(rProtoInfo.roomEvent.reason) > 0)//登陆超时
            {
                GameManager.ShowErrorTips(rProtoInfo.roomEvent.reason, GameManager.MessageBoxKind.enType_Tip, string.Empty);
            }
        }
    }

    #region 历史记录
    //移动操作记录

    private void AppendStandUpHistory(string playerName) {
        // Only the name placeholder is replaced, because the stand-up template carries no amount.
        string sourceStr = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_MOVEHISTORY_STANDUP);
        sourceStr = sourceStr.Replace(MOVEHIS_KEY_NAME, playerName);
        AppendMoveHistory(sourceStr);
    }
    #endregion

    private void SetButtonInteractable(Button button, bool interactable) {
        button.interactable = interactable;
    }

    public void SetChatMode(bool isChat) {
        mChatPageIsChat = isChat;
    }

    /// <summary>
    /// Acts only once result playback has been marked as started. It stops the result control, then
    /// resets the table visuals and the 3D table and refreshes card positions.
    /// </summary>
    public void StopPlayResult() {
        if (mIsStartPlayResult) {
            mGameResultControl.Stop();
            ResetTableVisuals();
            m_3DController.ResetTable(false);
            m_3DController.RefreshCardPositions(true);
        }
    }

    /// <summary>
    /// The parent background is 105 wide for up to 6 characters, plus 8 for each extra character.
    /// For example, "12,345,678" has 10 characters, giving a width of 137. The height is kept.
    /// </summary>
    public void ResizeNameBackground(Text label) {
        RectTransform background = label.transform.parent.GetComponent<RectTransform>();
        float width = (label.text.Length > 6) ? 105 + 8 * (label.text.Length - 6) : 105f;
        background.sizeDelta = new Vector2(width, background.sizeDelta.y);
    }

    //玩家状态

    public int mCurSitNum = -1;

    //8S无操作，提示离桌
    private bool mIsFindD = true;

    /// <summary>
    /// This is the real-time wait, in seconds, that ShowResultRoutine uses before each check.
    /// </summary>
    private float mCountTableTime = 8f;

    private int mPreSelectIndex = -1;

    private bool mChatPageIsChat = true;

    //玩家队列

    private List<UIPointPlayer> mGamePlayerList = new List<UIPointPlayer>();

    //公共牌型

    private List<int> mPublicPokerList = new List<int>();

    //庄家座位

    private int mZhuangJiaChair = -1;

    //最大牌桌

    private int mMaxTableNum = 7;

    private int mMaxTableCapatily = 7;

    private float mPkTweenTime = 2f;
    private float mPkWaitTime = 1f;

    private string PlayerWinHisStr = string.Empty;

    /// <summary>
    /// The head starts at 1 because slot 0 of moveHistory is reserved for the status string.
    /// </summary>
    private int curHistoryStrHeadIndex = 1;

    /// <summary>
    /// Clears the bet state on every Game4 player slot, whether it is visible or not.
    /// </summary>
    private void ResetGame4Players() {
        for (int i = 0; i < mGame4PlayerArray.Length; ++i) {
            mGame4PlayerArray[i].ClearBetState();
        }
    }
}
