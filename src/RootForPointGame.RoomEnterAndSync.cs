/*
 * Drives the point-game table screen as it enters or re-syncs a room, reacts to bet events,
 * animates digit counters and chips, and handles several buttons. OnRoomSync and OnRoomReset skip
 * reconnect snapshots already applied, clear the all-in chip stacks, then hand off to
 * ApplyRoomEnter. ApplyRoomEnter reads the room-enter body from LobbyManager and parses
 * fixRoomPrivate as JSON. It caches mMaxGold, which the chip and bet range levels divide, and
 * mLogicSeq, which the sync guard compares. Bet events update the seat in mGamePlayerList indexed
 * by chair, the 3D controller and the local user bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DominoProto;
using ClientProto;
using UnityEngine.Purchasing;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public partial class RootForPointGame : MonoBehaviour
{
    /// <summary>
    /// Returns the static _instance field as it stands, with no lookup or creation.
    /// </summary>
    public static RootForPointGame GetInstance()
    {
        return _instance;
    }

    #region 重连 离开 退出游戏 初始化界面

    private void ApplyLocalSeatState()
    {
        // FindMySeatChair yields a negative value when the local player has no chair, so the
        // take-coin popup closes only for a seated player.
        var userData = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        if (userData >= 0)
        {
            PageManager.ClosePopupByKey(PageManager.TakeCoinPageAltPath());
        }
    }

    /// <summary>
    /// 根据金币数量计算等级
    /// </summary>
    public int GetChipRangeLevel(long chip)
    {
        // Splits 0..mMaxGold into four equal bands using integer division. With mMaxGold 1000:
        // chip 250 gives 1, 251..500 gives 2, 501..750 gives 3, and anything above 750 gives 4.
        // Zero or negative chips fall into band 1.
        int num = 1;
        if (chip <= mMaxGold / 4)
        {
            num = 1;
        }
        else if (mMaxGold / 4 < chip && chip <= mMaxGold / 2)
        {
            num = 2;
        }
        else if (mMaxGold / 2 < chip && chip <= mMaxGold / 4 * 3)
        {
            num = 3;
        }
        else
        {
            num = 4;
        }

        return num;
    }

    /// <summary>
    /// 根据下注数量计算等级
    /// </summary>
    public int GetBetRangeLevel(long bet)
    {
        // Uses the same four mMaxGold bands as GetChipRangeLevel. With mMaxGold 1001, 1001/4 is
        // 250, so the third limit is 250*3 = 750, not 750.75.
        int num = 1;
        if (bet <= mMaxGold / 4)
        {
            num = 1;
        }
        else if (mMaxGold / 4 < bet && bet <= mMaxGold / 2)
        {
            num = 2;
        }
        else if (mMaxGold / 2 < bet && bet <= mMaxGold / 4 * 3)
        {
            num = 3;
        }
        else
        {
            num = 4;
        }

        return num;
    }

    public Sprite GetChipSprite2(int level)
    {
        // Levels above 5 clamp to 5, and the 1-based level maps to index level-1.
        level = level > 5 ? 5 : level;
        // An empty slot in mChipsImage falls back to the first chip sprite.
        return mChipsImage[level - 1] ?? mChipsImage[0];
    }

    void DisplayDigits(char[] a, bool b)
    {
        char[] c = new char[a.Length];
        a.CopyTo(c, 0);
        // Reversing puts the last character at index 0, so mCenterText[0] shows the rightmost
        // digit. For {'1','2','3'}, slots 0, 1 and 2 show "3", "2" and "1", and any further slots
        // show "0".
        Array.Reverse(c);

        string target = new string(c);
        // Without animation, the visible texts are overwritten in place and no tween is touched.
        if (b == false)
        {
            for (int i = 0; i < mCenterText.Count; i++)
            {
                if (i < target.Count<char>())
                {
                    mCenterText[i].text = target[i] + string.Empty;
                }
                else
                {
                    mCenterText[i].text = "0";
                }
            }

            return;
        }

        // Finishes every recorded jump tween so each text sits at its final position before new
        // start positions are set.
        while (mJumpTweenerLst.Count > 0)
        {
            mJumpTweenerLst[0].Complete();
            mJumpTweenerLst.RemoveAt(0);
        }

        float height = mCenterText[0].rectTransform.sizeDelta.y;

        for (int i = 0; i < mCenterText.Count; i++)
        {
            if (i < target.Count<char>())
            {
                mOtherText[i].text = target[i] + string.Empty;
            }
            else
            {
                mOtherText[i].text = "0";
            }

            // Each visible digit is snapped back to y 0. Its partner in mOtherText is parked one
            // text height above when counting up, or below when counting down, using the visible
            // digit's x.
            mCenterText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x,
                0);
            mOtherText[i].rectTransform.anchoredPosition = new Vector2(mCenterText[i].rectTransform.anchoredPosition.x,
                (mJumpSpeed > 0 ? 1 : -1) * height);
            // Only digits whose value changes move. The visible one slides out the opposite way
            // while the new one slides to 0, and each is delayed by mJumpDelay times its slot, so
            // digits cascade from the rightmost.
            if (mCenterText[i].text != mOtherText[i].text)
            {
                TweenJumpText(mCenterText[i], (mJumpSpeed > 0 ? -1 : 1) * height, mJumpDelay * i);
                TweenJumpText(mOtherText[i], 0, mJumpDelay * i);
                // Swapping the list entries keeps mCenterText pointing at the texts now on screen,
                // so the next call compares against what is shown.
                Text t = mCenterText[i];
                mCenterText[i] = mOtherText[i];
                mOtherText[i] = t;
            }
        }
    }

    /// <summary>
    /// 跳动数字特效
    /// </summary>
    public void SetJumpTarget(long toValue)
    {
        mToJumpValue = toValue;
        // The direction comes from the gap to mCurJumpValue. A gap of zero counts as downward
        // (-1).
        long diff = mToJumpValue - mCurJumpValue;
        mJumpSpeed = diff > 0 ? 1 : -1;

        // Stops any running JumpRoutine so only one coroutine drives the counter toward the latest
        // target.
        if (mJumpCor != null)
        {
            StopCoroutine(mJumpCor);
        }

        mJumpCor = StartCoroutine(JumpRoutine());
    }

    Tween CreateJumpTween(Text target, float toY, float delay)
    {
        // Tweens anchoredPosition through a getter and setter. It keeps the current x and moves y
        // to toY over mJumpTime.
        Tweener t = DOTween.To(() => { return target.rectTransform.anchoredPosition; },
            (x) => { target.rectTransform.anchoredPosition = x; },
            new Vector2(target.rectTransform.anchoredPosition.x, toY), mJumpTime);
        // Recording the tween lets DisplayDigits complete it before the next update.
        mJumpTweenerLst.Add(t);
        return t;
    }

    public GameObject GetFivePlayerObject(int sitCount)
    {
        // Any seat count outside 0..4 maps to the first prefab entry, which keeps the array index
        // in range.
        sitCount = (sitCount >= 0 && sitCount <= 4) ? sitCount : 0;

        return mPlayerFivePtn[sitCount];
    }

    private void ResetPlayerSeats2()
    {
        // Clears the per-turn chip display on every seat in mGame4PlayerArray.
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            mGame4PlayerArray[i].ClearTurnChip();
        }
    }

    #endregion

    #region 按钮方法

    void OnBackClicked()
    {
        // Plays the click sound, then restarts the "ui_quan" state from time 0 on layer 0 so
        // repeated taps replay the effect.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
        if (mBackAnimator != null)
        {
            mBackAnimator.Play("ui_quan", 0, 0);
        }

        // Instantiates the back page and refreshes its stand-up options. Nothing happens if the
        // instance or its component is missing.
        GameObject openPage = PointGame.UGUIHelper.CreateInstance(LMMonoSingleton<PointGame.UGUIHelper>.GetInstance().GetPagePrefab());
        if (openPage != null)
        {
            PointGame.UIPointBackPage Page = openPage.GetComponent<PointGame.UIPointBackPage>();
            if (Page != null)
            {
                Page.RefreshStandOprUi();
            }
        }
    }

    #endregion

    #region 下注

    private void OnPlayerBet(DominoProto.SC_SUBS_SEND_BET betInfo, bool addHistory = true)
    {
        // Stops running effects and shows the confirm page object before any bet state is applied.
        StopRunningEffects();
        PointGame.UGUIHelper.ShowObjectName(LMMonoSingleton<PointGame.UGUIHelper>.GetInstance().GetConfirmPagePrefab());
        long betCount = betInfo.betCount;
        int betType = betInfo.betType;
        int chair = betInfo.iCharId;
        long totalJetton = betInfo.totalJetton;
        int mySeat = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        if (addHistory)
        {
            // When totalJetton is zero or below, the history entry uses type 3 instead of the
            // reported bet type. Callers pass addHistory false to apply a bet without logging it.
            AppendBetHistory(mGamePlayerList[chair].GetPlayerName(), betInfo.totalJetton <= 0 ? 3 : betInfo.betType, betInfo.betCount);
        }

        // The 3D info for the acting chair is cleared first, so the bet animation below starts
        // from a clean seat.
        m_3DController.ClearPlayerInfo(chair);
        if (mySeat == chair)
        {
            if (mTurnBar != null)
            {
                mTurnBar.AnimateHideBarDelayed();
            }

            // For the local seat, the account coin amount is set from allPacketJetton as reported
            // in the message.
            LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(betInfo.allPacketJetton);
            if (betType == 1)
            {
                // After a type 1 bet by the local player, the add-chips button is re-enabled only
                // while the room's maxGold exceeds the player's remaining totalJetton.
                DominoProto.FixRoomTexasInfo fixRoom = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(
                    LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomInfo.fixRoomPrivate);
                if (fixRoom.maxGold > betInfo.totalJetton)
                {
                    SetButtonInteractable2(mAddChipsButton, true);
                }
            }
        }

        if (betType == 1)
        {
            // Type 1 plays the fold sound, reveals the chair's cards in 3D and marks the seat
            // folded.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_FOLD));
            m_3DController.ShowPlayerCard(chair, true);
            mGamePlayerList[chair].FoldPlayer();
        }

        if (betType == 2)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CHECK));
        }
        else if (betType == 4 || betType == 5 || betType == 6 || betType == 7 || betType == 8)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_ADD_CHIPS));
        }

        // The all-in sound plays whenever totalJetton reaches exactly 0. This can be in addition
        // to the type-specific sound above.
        if (totalJetton == 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_ALL_IN));
        }

        // The seat's chip total is updated before the bet is recorded, and the 3D controller then
        // animates the same bet with the same values.
        mGamePlayerList[chair].UpdateChipView(totalJetton, true);
        mGamePlayerList[chair].AddBet((BetActionType)betType, betCount, false);
        m_3DController.ApplyBetFromState((BetActionType)betType, chair, totalJetton, betCount, true);
        // Type 7 bets never refresh the user bar. The bar is also left alone when the local seat's
        // GetBetState() equals 1.
        if (betInfo.betType != 7 && mySeat >= 0 && mGamePlayerList[mySeat].IsPlayingNow() && mGamePlayerList[mySeat].GetBetState() != 1)
        {
            RefreshUserBarState();
        }

        // A type 8 bet by a seat still playing triggers CheckCard on the local user bar.
        if (mGamePlayerList[chair].IsPlayingNow() && betType == 8)
        {
            mUserBar.CheckCard();
        }
    }

    /// <summary>
    /// Picks the local bar state from the largest GetTurnAllChip() among the other seats where IsPlayingNow() is true.
    /// If GetChipTurnAmount() + GetTurnAllChip() cannot exceed that maximum, the mode is 2. If the player is only behind,
    /// the mode is 1. Otherwise it is 0. For example, with maxBet 500, GetTurnAllChip 100 and GetChipTurnAmount 300, 400
    /// &lt;= 500, so the mode is 2.
    /// </summary>
    void UpdateUserBarState()
    {
        int mySeat = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        // Spectators have no seat, so the bar is left unchanged.
        if (mySeat < 0)
        {
            return;
        }

        // maxBet stays 0 when no other seat is playing, which sends a player with chips left to
        // mode 0.
        long maxBet = 0;
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsPlayingNow() && i != mySeat && mGamePlayerList[i].GetTurnAllChip() > maxBet)
            {
                maxBet = mGamePlayerList[i].GetTurnAllChip();
            }
        }

        // A seat with GetChipTurnAmount() at or below zero gets the bar reset through ExitPreSelect() instead.
        if (mGamePlayerList[mySeat].GetChipTurnAmount() > 0)
        {
            if (mUserBar != null)
            {
                if (mGamePlayerList[mySeat].GetChipTurnAmount() + mGamePlayerList[mySeat].GetTurnAllChip() <= maxBet)
                {
                    mUserBar.EditerSetMaxChip(2);
                }
                else if (mGamePlayerList[mySeat].GetTurnAllChip() < maxBet)
                {
                    mUserBar.EditerSetMaxChip(1);
                }
                else
                {
                    mUserBar.EditerSetMaxChip(0);
                }
            }
        }
        else if (mUserBar != null)
        {
            mUserBar.ExitPreSelect();
        }
    }

    #endregion

    #region 游戏牌型比大小结算

    /// <summary>
    /// 游戏结算
    /// </summary>
    public void ShowPotCompareResult(DominoProto.PotCmpRes a, bool b)
    {
        // Shows the comparison for 4 seconds. The history entry uses text key 75 when b is true
        // and 74 otherwise.
        ShowCompareResult(a, 4f, b);
        int textKey = b ? 75 : 74;
        // Only the first entry of CmpPlayerList is written to the move history.
        AppendMoveHistoryEntry(a.CmpPlayerList[0].nickName, textKey, a.CmpPlayerList[0].winJetton, a.CmpPlayerList[0].feeJetton, a.CmpPlayerList[0].cardType, a.CmpPlayerList[0].cardList);
    }

    void OnRoomSync(int a, object b)
    {
        // Without a stored room-enter body there is nothing to sync.
        ClientProto.SC_CMD_ROOM_ENTER_body mData = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (mData == null)
        {
            return;
        }

        if (mData.isReconnect)
        {
            ClientProto.FixRoomInfo fixRoomInfo = mData.roomInfo;
            DominoProto.FixRoomTexasInfo fixRoomTexasInfo =
                JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(fixRoomInfo.fixRoomPrivate);
            // On reconnect, a nonzero logicSeq equal to the mLogicSeq cached by the last
            // ApplyRoomEnter means this snapshot is already applied, so the rebuild is skipped.
            if (fixRoomTexasInfo.gameStatus.logicSeq != 0 && fixRoomTexasInfo.gameStatus.logicSeq == mLogicSeq)
            {
                return;
            }
        }

        // Each all-in stack is reset to the first chip sprite, its eight chip children are hidden,
        // and then the root itself is hidden.
        for (int j = 0; j < mGame5AllinChipsRoot.Length; j++)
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

        // Runs the full room rebuild after the guard and chip cleanup.
        ApplyRoomEnter();
    }

    void OnRoomReset(int a, object b)
    {
        // Performs the same guard, chip cleanup and ApplyRoomEnter sequence as OnRoomSync.
        ClientProto.SC_CMD_ROOM_ENTER_body mData = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (mData == null)
        {
            return;
        }

        if (mData.isReconnect)
        {
            ClientProto.FixRoomInfo fixRoomInfo = mData.roomInfo;
            DominoProto.FixRoomTexasInfo fixRoomTexasInfo =
                JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(fixRoomInfo.fixRoomPrivate);
            // A repeated reconnect snapshot with the same logicSeq is ignored, just as in
            // OnRoomSync.
            if (fixRoomTexasInfo.gameStatus.logicSeq != 0 && fixRoomTexasInfo.gameStatus.logicSeq == mLogicSeq)
            {
                return;
            }
        }

        for (int j = 0; j < mGame5AllinChipsRoot.Length; j++)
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

        ApplyRoomEnter();
    }

    private void ResetTableState()
    {
        // Clears the shared card list before hiding the all-in chip stacks.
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
            // Kill(true) completes the pot tween before killing it, so the fixed zero text written
            // next is what stays on screen.
            mTablePotChange.Kill(true);
            mTableJackPotText.text = "000000000";
        }

        // Resets every seat, then leaves pre-select on the user bar and hides the 3D controller.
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

    private void ShowBuyJackpotTip(int cmd, object data)
    {
        // The cmd and data parameters are not read. The handler always shows the same localized
        // tip.
        ShowTip(LMMonoSingleton<LocManager>.GetInstance().
            GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_3));
    }

    #endregion

    #region 购买jackpot

    public void ResizeTextBackground(Text target)
    {
        // Width stays at 105 up to six characters and grows by 8 per extra character. A
        // nine-character text gives 105 + 8*3 = 129.
        if (target.text.Length > 6)
        {
            target.transform.parent.GetComponent<RectTransform>().sizeDelta =
                new Vector2(105 + 8 * (target.text.Length - 6), target.transform.parent.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            target.transform.parent.GetComponent<RectTransform>().sizeDelta =
                new Vector2(105, target.transform.parent.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    /// <summary>
    /// 展示Jackpot中奖界面
    /// </summary>
    public void ShowJackpotWin2(DominoProto.JackpotRes info)
    {
        // Opens the jackpot page without the flag OpenPage's second argument sets. If the page and
        // its component exist, it plays the jackpot sound and runs the win animation for 3
        // seconds.
        Debug.LogError("showJackPotWin");
        GameObject jackPotNode = PageManager.OpenPage(PageManager.WinJackpotPagePrefab, false);
        if (jackPotNode != null)
        {
            PointGame.UIPointWinJackpotPage uiJackPotNode = jackPotNode.GetComponent<PointGame.UIPointWinJackpotPage>();
            if (uiJackPotNode != null)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_JACKPOT));
                uiJackPotNode.PlayWinAnimation(info.winJetton, 3f);
            }
        }
    }


    #endregion

    #region 存桌预订

    private void ApplyRoomEnter()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body info = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (info != null)
        {
            // A pending win-history string is appended once and then cleared, so a later rebuild
            // does not add it again.
            if (!string.IsNullOrEmpty(PlayerWinHisStr))
            {
                AppendMoveHistory(PlayerWinHisStr);
                PlayerWinHisStr = null;
            }

            // After a local sit-down, seats are laid out again starting from mCurSitNum. This
            // branch skips head and player-list initialization.
            if (mIsSitDown)
            {
                mIsSitDown = false;
                int j = mCurSitNum;
                for (int i = 0; i < mGame4PlayerArray.Length; i++)
                {
                    if (mCurSitNum == -1)
                    {
                        break;
                    }

                    // j walks from mCurSitNum and wraps to 0 past mMaxTableCapatily-1. With
                    // mCurSitNum 3 and capacity 5, seats 0..4 get 3, 4, 0, 1, 2.
                    mGame4PlayerArray[i].LayoutByRoomCount(j, -1);
                    j++;
                    j = (j > mMaxTableCapatily - 1) ? 0 : j;
                }

                for (int i = 0; i < mMaxTableCapatily; i++)
                {
                    if (mCurSitNum == -1)
                    {
                        break;
                    }

                    mGame4PlayerArray[i].LayoutByRoomCount();
                }
            }
            else
            {
                // Without a sit-down, move tweens are stopped and heads and the player list are
                // rebuilt for the room's maxmember.
                for (int i = 0; i < mMaxTableCapatily; i++)
                {
                    if (mCurSitNum == -1)
                    {
                        break;
                    }

                    mGame4PlayerArray[i].KillMoveTweens();
                }

                mMaxPlayer = info.roomInfo.maxmember;
                InitPlayersHead(info.roomInfo.maxmember);
                RebuildPlayerList();
            }

            if (mTurnBar != null)
            {
                mTurnBar.CloseTurnBarImmediately();
            }

            if (mUserBar != null)
            {
                mUserBar.InitUI();
            }

            // Bars, effects and the card-check, chips and chip-text coroutines are stopped so
            // nothing from the previous state keeps animating into the rebuilt table.
            StopRunningEffects();

            if (mCheckCardCor != null)
            {
                StopCoroutine(mCheckCardCor);
                mCheckCardCor = null;
            }

            if (chipsCoroutine != null)
            {
                StopCoroutine(chipsCoroutine);
                chipsCoroutine = null;
            }

            if (mTablePKGo != null)
            {
                ResetPkPosition(0);
            }

            if (mChipTextChangeCor != null)
            {
                StopCoroutine(mChipTextChangeCor);
                mChipTextChangeCor = null;
                ResetPkPosition(0);
            }

            // Only stacks that are currently active are reset here. Every all-in text returns to
            // "0" regardless.
            if (mGame5AllinChipsRoot != null)
            {
                for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
                {
                    if (mGame5AllinChipsRoot[i] != null)
                    {
                        if (mGame5AllinChipsRoot[i].activeSelf)
                        {
                            mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite =
                                mChipsImage[0];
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

            // Closes the waiting popup and shows the top-tip and confirm page objects before the
            // room details are applied.
            PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);

            PointGame.UGUIHelper.ShowObjectName(LMMonoSingleton<PointGame.UGUIHelper>.GetInstance().GetTopTipPagePrefab());
            PointGame.UGUIHelper.ShowObjectName(LMMonoSingleton<PointGame.UGUIHelper>.GetInstance().GetConfirmPagePrefab());

            // A reconnect snapshot also shows the restore-finished tip.
            if (info.isReconnect)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_REVERT_OVER));
            }

            ClientProto.FixRoomInfo roomInfo = info.roomInfo;
            if (roomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }

            string fixRoomPrivate = roomInfo.fixRoomPrivate;
            if (fixRoomPrivate == null)
            {
                Debug.LogError("fixRoomPrivate is null !!");
            }

            // The parsed info is cached, and its maxGold becomes the scale for GetChipRangeLevel
            // and GetBetRangeLevel.
            DominoProto.FixRoomTexasInfo fixRoom =
                JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(fixRoomPrivate);
            mFixRoomTexasInfoCache = fixRoom;
            mMaxGold = fixRoom.maxGold;
            if (fixRoom == null)
            {
                Debug.LogError("fixRoomTexasInfo is null !!");
            }

            // The room id is zero-padded to three digits for display: 7 becomes "007", 42 becomes
            // "042", and 123 stays "123".
            int type = int.Parse(roomInfo.roomId);
            string numstr = string.Empty;
            if (type < 10)
            {
                numstr = "00" + type.ToString();
            }
            else if (type >= 10 && type < 100)
            {
                numstr = "0" + type.ToString();
            }
            else
            {
                numstr = type.ToString();
            }

            mTypeText.text = GetRoomTypeName((RoomType) roomInfo.roomtype) + " " + numstr;

            // The small stake is shown formatted and also kept in mSmallBlind.
            mChipsText.text = CoinFormatter.MoneyMinus(fixRoom.smallStake);

            mSmallBlind = fixRoom.smallStake;

            mMaxPlayer = roomInfo.maxmember;

            mGameID = info.gameid;
            mRoomID = info.roomid;

            if (mGame4BuyJackpot != null)
            {
                mGame4BuyJackpot.ApplyJackpotValues(fixRoom.buyjackpot1, fixRoom.buyjackpot2, fixRoom.buyjackpot3);
            }

            // The 3D controller is active only when the room reports that the countdown has
            // started.
            if (info.isCountDownStart)
            {
                SetController3DActive(true);
            }
            else
            {
                SetController3DActive(false);
            }

            for (int i = 0; i < mGame4PlayerArray.Length; i++)
            {
                // Row mMaxPlayer of mSetOpenSet marks with 1 which seat slots exist for this room
                // size. Only those slots are reset to default mode.
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    mGame4PlayerArray[i].SetPlayerMode(PlayerMode.enPlayerMode_Default, false);
                }
            }

            m_3DController.ApplyStateToAllSeats(PlayerMode.enPlayerMode_Default);

            // Storing logicSeq here lets the reconnect guard in OnRoomSync and OnRoomReset detect
            // a repeated snapshot.
            mLogicSeq = fixRoom.gameStatus.logicSeq;

            // Players are placed first, then the game status is applied, and finally the
            // seated-state buttons are refreshed.
            ProcessPlayerLayout(info);

            Debug.LogError("isContDownStart:" + info.isCountDownStart);
            
            ApplyGameStatus(fixRoom.gameStatus, info.isCountDownStart);
            
            UpdateSeatedButtons();
        }
    }

    /// <summary>
    /// 跳筹码动画
    /// </summary>
    public void AddChipsWithAnimation(long ChipValue, Text uiText)
    {
        // mAllGameChip accumulates across calls and drives the table total animated at the end.
        mAllGameChip += ChipValue;
        (uiText.transform.parent.GetComponent<Animator>()).enabled = true;
        // The text's parent animator is enabled and the parent is scaled to full height over 0.4
        // seconds. Chips then fly to it, and its text counts up before its colour is reset in the
        // callback.
        uiText.transform.parent.GetComponent<RectTransform>().DOScaleY(1f, 0.4f);
        AnimateChipsTo(ChipValue, uiText.transform.parent.gameObject, true, 0.1f, false);
        AnimatePotChange(ChipValue, uiText, false, true, delegate ()
        {
            AnimTextColor(uiText, false);
        }, 0.5f);
        AnimatePotChange(mAllGameChip, mTableJackPotText, true, false, null, 0.5f);
    }

    int FindEmptySeat()
    {
        // Returns 0 both when there is no room body and when every open slot is taken.
        int freeTableChair = 0;
        ClientProto.SC_CMD_ROOM_ENTER_body info = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (info != null)
        {
            int sitCount = info.memberlist.Length;
            int curCount = 0;
            // curCount is the position of an open slot among open slots, and it is compared with
            // member chairs. With member chairs 0, 1 and 3 and at least three open slots, the
            // first unmatched value is 2.
            for (int i = 0; i < 9; ++i)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    bool finded = false;

                    for (int j = 0; j < sitCount; ++j)
                    {
                        ClientProto.RoomMember member = info.memberlist[j];
                        int uIndex = member.chair;
                        if (curCount == uIndex)
                        {
                            finded = true;
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    if (finded == false)
                    {
                        freeTableChair = curCount;
                        break;
                    }
                    curCount++;
                }
            }
        }

        return freeTableChair;
    }

    void OnChatClicked()
    {
        // Plays the click sound and restarts the chat button's "ui_quan" animation from the start.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
        if (mChatAnimator != null)
        {
            mChatAnimator.Play("ui_quan", 0, 0);
        }

        GameObject openPage = PointGame.UGUIHelper.CreateInstance(LMMonoSingleton<PointGame.UGUIHelper>.GetInstance().GetChatPrefab());
        if (openPage != null)
        {
            PointGame.UIPointChatPage Page = openPage.GetComponent<PointGame.UIPointChatPage>();
            if (Page != null)
            {
                // The chat page is given the shared moveHistory and the mChatPageIsChat flag.
                Page.InitializePage(moveHistory, mChatPageIsChat);
            }
        }
    }
    #endregion
}
