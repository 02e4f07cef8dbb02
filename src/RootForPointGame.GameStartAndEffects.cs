/*
 * Starts a round at a point-based card table and drives its chip, pot and card-comparison effects.
 * HandleGameStart clears the previous round's UI and effects, applies each listed player's chips
 * and jackpot data, replays bets of type BigBetType, and moves the dealer marker.
 * CompCardsCoroutine shows the comparison object, then hands the result to mGameResultControl.
 * AddChipsToPot and IChipsChange animate the pot total and chip stacks. StopRunningEffects cancels
 * any leftover coroutines and tweens. These parts share mAllGameChip, curChipsLevel, pkCoroutine,
 * chipsCoroutine and mPkGoTweener, and HandleGameStart clears them before the new round's data is
 * applied.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PointGame;
using UnityEngine.UI;
public partial class RootForPointGame : MonoBehaviour {

    /// <summary>
    /// Players in the start message whose betType equals this value have their bet replayed through
    /// OnPlayerBet during HandleGameStart.
    /// </summary>
    private const int BigBetType = 7;

    //游戏开始
    void HandleGameStart(DominoProto.SC_SUBS_GAME_START result)
    {
        // Order matters here: old logs, effects and labels are cleared first, then per-player data
        // from result is applied. mLastTurnBuyJackPotValue is hidden and mGame4BuyJackpot is
        // initialised before the player loop, because that loop may show the label again and
        // select a jackpot.
        if (mUserBar != null)
        {
            mUserBar.ClearLogData();
        }
        if (mTurnBar != null)
        {
            mTurnBar.AnimateHideBarDelayed();
        }

        ReleaseSeatIfSeated();
        AppendMoveHistory(string.Empty);
        mIsStartPlayResult = false;
        // result.button is kept as the dealer chair. The same index later picks the seat that
        // receives the marker tween.
        mZhuangJiaChair = result.button;
        Debug.Log("========================ProcessGameStart============================");
        SetButtonInteractable2(mAddChipsButton, false);
        mGameResultControl.Stop();
        ResetTableVisuals();
        m_3DController.RefreshCardPositions(true);
        m_3DController.ResetTable(false);
        SetPreSelectIndex2(0);
        // Leftover chip-text and comparison coroutines and PK tweens from the prior round are
        // stopped here, so they cannot act on the freshly reset table.
        StopRunningEffects();

        mIsGameStart = true;
        //当局ID
        mRoomUniqueId.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_ROOMID_PRE) + result.gameUniqueId;
        // The label text is written in every case. An id of zero or less only hides it.
        if (result.gameUniqueId <= 0)
        {
            mRoomUniqueId.gameObject.SetActive(false);
        }
        else
        {
            mRoomUniqueId.gameObject.SetActive(true);
        }

        if (mGame4CutdownRoot != null)
        {
            SetController3DActive(true);
        }

        if (mGame4ChipsText != null)
        {
            mGame4ChipsText.text = "0";
        }

        if(mTablePotChange != null)
        {
            mTablePotChange.Kill(true);
        }

        if (mTableJackPotText != null)
        {
            mTableJackPotText.text = "000000000";
        }

        if(mGame5AllinChipsRoot != null)
        {
            // Each active all-in stack goes back to the first chip sprite, with children "Chips
            // (1)" to "Chips (7)" hidden. mGame5AllinChipsText is indexed with the same i, so it
            // must be at least as long as mGame5AllinChipsRoot.
            for (int i = 0; i < mGame5AllinChipsRoot.Length; i++)
            {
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

                if(mGame5AllinChipsText[i] != null)
                {
                    mGame5AllinChipsText[i].text = "0";
                }
            }
        }

        // The pot total and chip level restart at zero, so AddChipsToPot and non-zero-start
        // IChipsChange runs accumulate from a fresh round.
        mAllGameChip = 0;
        curChipsLevel = 0;
        ResizeNameBackground(mGame4ChipsText);

        m_3DController.ResetChipsAndSend();
        mLastTurnBuyJackPotValue.gameObject.SetActive(false);

        AppendGameStartHistory(result.gameUniqueId);

        // The local chair is matched against each charId. That entry's allPacketJetton sets the
        // coin balance, and its jackpot fields drive the last-turn label and the current jackpot
        // selection.
        int mycharId = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
        bool isfindself = false;

        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.Init();
        }

        // charId is used directly as an index into mGamePlayerList, so every listed charId must be
        // a valid seat index.
        for (int i = 0; i < result.playerIdList.Length; i++ )
        {
                mGamePlayerList[result.playerIdList[i].charId].SetPlaying(true);
            if (mycharId == result.playerIdList[i].charId)
            {
                isfindself = true;
                LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(result.playerIdList[i].allPacketJetton);

                Debug.LogError("myJackPot:" +result.playerIdList[i].lastTurnBuyJackpot +":"+  result.playerIdList[i].thisTurnBuyJackpot);
                if (result.playerIdList[i].lastTurnBuyJackpot > 0)
                {
                    mLastTurnBuyJackPotValue.gameObject.SetActive(true);
                    mLastTurnBuyJackPotValue.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_BOUGHT_JACKPOT) + result.playerIdList[i].lastTurnBuyJackpot;
                }
                else
                {
                    mLastTurnBuyJackPotValue.gameObject.SetActive(false);
                }
                if (result.playerIdList[i].thisTurnBuyJackpot > 0)
                {
                    mGame4BuyJackpot.SetSelectedJackpot(result.playerIdList[i].thisTurnBuyJackpot);
                }
            }
        }

        #region 继续游戏
   
        // One message object is reused for every matching player, and its five fields are
        // overwritten before each OnPlayerBet(…, false) call. Example: if seats 2 and 5 both have
        // betType 7, OnPlayerBet runs for seat 2, then seat 5. AppendBetHistory runs only for seat
        // 2, because HasShowBigCall becomes 1 after the first match.
        DominoProto.SC_SUBS_SEND_BET SendBetObj = new DominoProto.SC_SUBS_SEND_BET();
        int HasShowBigCall = 0;
        for (int i = 0; i < result.playerIdList.Length; i++)
        {
            m_3DController.SetSeatJetton(result.playerIdList[i].charId, result.playerIdList[i].totalJetton);
            if (result.playerIdList[i].betType == BigBetType)
            {
                SendBetObj.betType = result.playerIdList[i].betType;
                SendBetObj.betCount = result.playerIdList[i].iTurnJetton;
                SendBetObj.totalJetton = result.playerIdList[i].totalJetton;

                SendBetObj.iCharId = result.playerIdList[i].charId;     // 操作玩家ID
                SendBetObj.allPacketJetton = result.playerIdList[i].allPacketJetton;

                OnPlayerBet(SendBetObj, false);
                if (HasShowBigCall == 0)
                {
                    AppendBetHistory(string.Empty, SendBetObj.betType, SendBetObj.betCount);
                    HasShowBigCall = 1;
                }

            }
        }

        // After the replayed bets, each seat's chip view and 3D jetton are written again from
        // totalJetton.
        for (int i = 0; i < result.playerIdList.Length; i++)
        {
            mGamePlayerList[result.playerIdList[i].charId].UpdateChipView(result.playerIdList[i].totalJetton,false);
            m_3DController.SetSeatJetton(result.playerIdList[i].charId, result.playerIdList[i].totalJetton);
        }

        //状态
        for (int i = 0; i < result.playerIdList.Length; i++)
        {
            // Fold flags are cleared only for seats listed in the message.
            mGamePlayerList[result.playerIdList[i].charId].GetComponent<UIPointPlayer>().SetPlayerFold(false);
        }

        //座位切换
        print("-----------D切换位置开始-----------");
        // The lowest-index seat whose GetSeatTransform is non-null supplies zhuangJiaButton. Every
        // seat is then tweened with false, and seat result.button is tweened with true plus that
        // transform, or null if no seat had one. Example: if seat 3 holds the transform and button
        // is 6, seat 6 receives seat 3's transform.
        int zhuangJiaInOldList = -1;
        Transform zhuangJiaButton = null;
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            zhuangJiaButton = mGamePlayerList[i].GetSeatTransform();
            if (zhuangJiaButton != null)
            {
                zhuangJiaInOldList = i;
                break;
            }
        }

        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].MoveSeatTween(false, null, false);
        }
        if (zhuangJiaInOldList >= 0)
        {
            Tween ss = mGamePlayerList[result.button].MoveSeatTween(true, zhuangJiaButton, false);
            ss.OnComplete(() =>
            {
                print("=================结束了==================");
            });
        }
        else
        {
            Tween ss =  mGamePlayerList[result.button].MoveSeatTween(true, null, false);
            ss.OnComplete(() => {
                print("=================结束了==================");
            });
        }
        // The 3D view's dealer marker follows the same chair.
        m_3DController.MoveDToSeat(result.button, true);
        #endregion
        
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound( LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_GAME_START) );
    }

    /// <summary>
    /// Read-only access to mMaxTableCapatily.
    /// </summary>
    public int MaxTableCapacity
    {
        get
        {
            return mMaxTableCapatily;
        }
    }

    /// <summary>
    /// Hand-written comparison coroutine. In state 0 it shows mTablePKGo and waits 0.5 s. In state
    /// 1 it either plays the scale tween and waits mPkTweenTime + mPkWaitTime before going to state
    /// 2, or finishes at once. In state 2 it resets the PK position and finishes. owner and
    /// pkResult must be set before the first MoveNext, since state starts at 0.
    /// </summary>
    private sealed class CompCardsCoroutine : IEnumerator, IDisposable, IEnumerator<object>
    {
        internal DominoProto.SC_SUBS_COMP_CARDS_RES pkResult;
        internal RootForPointGame owner;
        internal object current;
        internal bool disposed;
        internal int state;

        [System.Diagnostics.DebuggerHiddenAttribute]
        public CompCardsCoroutine()
        {
        }

        [System.Diagnostics.DebuggerHiddenAttribute]
        public void Dispose()
        {
            // Setting state to -1 makes the next MoveNext reach default and return false. disposed
            // also stops a running step from storing its next state.
            this.disposed = true;
            this.state = -1;
        }

        public bool MoveNext()
        {
            // State is taken and then set to -1, so any path that assigns no new state ends the
            // iterator.
            int step = this.state;
            this.state = -1;
            switch (step)
            {
                case 0:
                    this.owner.mTablePKGo.SetActive(true);
                    this.current = new WaitForSeconds(0.5f);
                    if (!this.disposed)
                    {
                        this.state = 1;
                    }
                    return true;
                case 1:
                    // Example: if GameResult is empty or GameResult[0].winNoticeType is 0, the
                    // code breaks out without the tween, so results begin right after the 0.5 s
                    // wait.
                    if (this.pkResult.GameResult.Length > 0 && this.pkResult.GameResult[0].winNoticeType != 0)
                    {
                        // The tween scales toward mPkGoTf[1].localScale with an elastic ease.
                        // ClearPkGoTweener drops owner's reference to it once it completes.
                        this.owner.mPkGoTweener = this.owner.mTablePKGo.transform.DOScale(this.owner.mPkGoTf[1].localScale, this.owner.mPkTweenTime).SetEase(Ease.OutElastic).OnComplete(ClearPkGoTweener);
                        this.current = new WaitForSeconds(this.owner.mPkTweenTime + this.owner.mPkWaitTime);
                        if (!this.disposed)
                        {
                            this.state = 2;
                        }
                        return true;
                    }
                    break;
                case 2:
                    this.owner.ResetPkPosition(0);
                    break;
                default:
                    return false;
            }
            // This finish is shared by state 1 without a notice and by state 2. Chips are reset,
            // owner.pkCoroutine is cleared so StopRunningEffects no longer stops it, StartResult
            // runs, and each player's cards and card type go to the win log.
            this.owner.m_3DController.ResetChipsAndSend();
            this.owner.pkCoroutine = null;
            this.owner.mGameResultControl.StartResult(this.pkResult, this.owner);
            for (int index = 0; index < this.pkResult.AllPlayerCmpRes.Length; ++index)
                this.owner.AppendWinTypeLog(this.pkResult.AllPlayerCmpRes[index].nickName, this.pkResult.AllPlayerCmpRes[index].cardList, this.pkResult.AllPlayerCmpRes[index].cardType);
            this.state = -1;
            return false;
        }

        object IEnumerator<object>.Current
        {
            [System.Diagnostics.DebuggerHiddenAttribute]
            get
            {
                return this.current;
            }
        }

        internal void ClearPkGoTweener()
        {
            this.owner.mPkGoTweener = null;
        }

        [System.Diagnostics.DebuggerHiddenAttribute]
        public void Reset()
        {
            // A finished or disposed instance cannot be restarted; a new one is required.
            throw new NotSupportedException();
        }

        object IEnumerator.Current
        {
            [System.Diagnostics.DebuggerHiddenAttribute]
            get
            {
                return this.current;
            }
        }
    }

    /// <summary>
    /// chipCount is added to the running pot total, and the seat's chip root is shown (animator
    /// enabled, Y scale tweened to 1 over 0.4 s). The seat text then animates by chipCount and
    /// resizes its background when done, and the pot text animates with the new total. Example: a
    /// total of 300 plus 200 gives 500.
    /// </summary>
    public void AddChipsToPot(long chipCount, Text nowChipCount)
    {
        mAllGameChip += chipCount;

        nowChipCount.transform.parent.GetComponent<Animator>().enabled = true;
        RectTransform rect = nowChipCount.transform.parent.GetComponent<RectTransform>();

        rect.DOScaleY(1, 0.4f);

        AnimateChipsTo(chipCount, nowChipCount.transform.parent.gameObject, true, 0.1f, false);

        AnimatePotChange(chipCount, nowChipCount, false, true, () =>
        {
            ResizeNameBackground(nowChipCount);
        }, 0.5f);
        AnimatePotChange(mAllGameChip, mTableJackPotText, true, false, null, 0.5f);
    }

    /// <summary>
    /// Fills or empties the chip images in children 1 to 8 of chipsRoot, one image per stepDelay;
    /// child 0 is never touched. When readCountFromText is false, the stack grows from level 0 or
    /// curChipsLevel up to targetLevel. When it is true, the stack shrinks from the level read from
    /// the ChipsCount text down through targetLevel.
    /// </summary>
    IEnumerator IChipsChange(GameObject chipsRoot, bool readCountFromText, bool startFromZero, int targetLevel, float stepDelay, long currentGold)
    {
        chipsRoot.transform.localScale = new Vector3(1f, 1f, 1f);

        // These are the quarter thresholds of mMaxGold: with 1000 they are 250, 500, 750 and 1000.
        // They are indexed by curLevel, so curLevel must stay within 0 to 3.
        float[] ChipsCounts = new float[] { mMaxGold / 4, mMaxGold / 2, mMaxGold / 4 * 3, mMaxGold };

        if (!readCountFromText)
        {
            int curLevel = startFromZero ? 0 : this.curChipsLevel;

            while (curLevel < targetLevel)
            {
                for (int i = 1; i <= 8; i++)
                {
                    chipsRoot.transform.GetChild(i).gameObject.SetActive(false);
                }
                // Every level before the last shows all eight children with the next level's
                // sprite. Only the final level is partial, shown in pairs as currentGold reaches a
                // quarter, half and three quarters of ChipsCounts[curLevel]. Example: mMaxGold
                // 1000, final curLevel 1, currentGold 300 gives thresholds 125, 250 and 375, so
                // children 1 to 6 are shown.
                if (targetLevel - curLevel > 1)
                {
                    for (int i = 1; i <= 8; i++)
                    {
                        chipsRoot.transform.GetChild(i).GetComponent<Image>().sprite = GetChipSprite2(curLevel + 1);
                        chipsRoot.transform.GetChild(i).gameObject.SetActive(true);
             
                        yield return new WaitForSeconds(stepDelay);
                    }
                }
                else
                {
                    for (int i = 1; i <= 2; i++)
                    {
                        chipsRoot.transform.GetChild(i).GetComponent<Image>().sprite = GetChipSprite2(curLevel + 1);
                        chipsRoot.transform.GetChild(i).gameObject.SetActive(true);
                      
                        yield return new WaitForSeconds(stepDelay);
                    }
                    if (currentGold >= ChipsCounts[curLevel] / 4)
                    {
                        for (int i = 3; i <= 4; i++)
                        {
                            chipsRoot.transform.GetChild(i).GetComponent<Image>().sprite = GetChipSprite2(curLevel + 1);
                            chipsRoot.transform.GetChild(i).gameObject.SetActive(true);
                         
                            yield return new WaitForSeconds(stepDelay);
                        }
                    }
                    if (currentGold >= ChipsCounts[curLevel] / 2)
                    {
                        for (int i = 5; i <= 6; i++)
                        {
                            chipsRoot.transform.GetChild(i).GetComponent<Image>().sprite = GetChipSprite2(curLevel + 1);
                            chipsRoot.transform.GetChild(i).gameObject.SetActive(true);
                          
                            yield return new WaitForSeconds(stepDelay);
                        }
                    }
                    if (currentGold >= ChipsCounts[curLevel] / 4 * 3)
                    {
                        for (int i = 7; i <= 8; i++)
                        {
                            chipsRoot.transform.GetChild(i).GetComponent<Image>().sprite = GetChipSprite2(curLevel + 1);
                            chipsRoot.transform.GetChild(i).gameObject.SetActive(true);

                            yield return new WaitForSeconds(stepDelay);
                        }
                    }

                }
                curLevel++;
            }

            // A run with startFromZero leaves curChipsLevel unchanged, so later incremental growth
            // still starts from the stored level.
            if(!startFromZero)
                this.curChipsLevel = curLevel;
        }
        else
        {
            // The text must be an integer with optional comma separators, or int.Parse throws.
            // GetBetRangeLevel turns that amount into a level.
            int curLevel = int.Parse(chipsRoot.transform.Find("ChipsCount").GetComponent<Text>().text.Replace(",", string.Empty));
            curLevel = GetBetRangeLevel(curLevel);

            // The loop also processes targetLevel itself and stops once curLevel drops below it.
            while (curLevel >= targetLevel)
            {

                if (targetLevel - curLevel > 1)
                {
                    for (int i = 8; i >= 1; i--)
                    {
                        chipsRoot.transform.GetChild(i).GetComponent<Image>().sprite = GetChipSprite2(curLevel);
                        chipsRoot.transform.GetChild(i).gameObject.SetActive(false);
                      
                        yield return new WaitForSeconds(stepDelay);
                    }
                }
                else
                {
                    // At each level all eight children are shown with that level's sprite, then
                    // hidden from the top. Children 8 and 7 always go; 6–5, 4–3 and 2 go as
                    // currentGold is at most three quarters, half and a quarter of
                    // ChipsCounts[curLevel]. Child 1 stays. Example: level 2 (750) with gold 300
                    // hides children 8 down to 3.
                    for (int i = 1; i <= 8; i++)
                    {
                        chipsRoot.transform.GetChild(i).GetComponent<Image>().sprite = GetChipSprite2(curLevel);
                        chipsRoot.transform.GetChild(i).gameObject.SetActive(true);
                    }
                    for (int i = 8; i >= 7; i--)
                    {
                        chipsRoot.transform.GetChild(i).GetComponent<Image>().sprite = GetChipSprite2(curLevel);
                        chipsRoot.transform.GetChild(i).gameObject.SetActive(false);
                       
                        yield return new WaitForSeconds(stepDelay);
                    }
                    if (currentGold <= (ChipsCounts[curLevel] * 3 / 4))
                    {
                        for (int i = 6; i >= 5; i--)
                        {
                            chipsRoot.transform.GetChild(i).GetComponent<Image>().sprite = GetChipSprite2(curLevel);
                            chipsRoot.transform.GetChild(i).gameObject.SetActive(false);
                          
                            yield return new WaitForSeconds(stepDelay);
                        }
                    }
                    if (currentGold <= (ChipsCounts[curLevel] / 2))
                    {
                        for (int i = 4; i >= 3; i--)
                        {
                            chipsRoot.transform.GetChild(i).GetComponent<Image>().sprite = GetChipSprite2(curLevel);
                            chipsRoot.transform.GetChild(i).gameObject.SetActive(false);
                          
                            yield return new WaitForSeconds(stepDelay);
                        }
                    }
                    if (currentGold <= (ChipsCounts[curLevel] / 4))
                    {
                        for (int i = 2; i > 1; i--)
                        {
                            chipsRoot.transform.GetChild(i).GetComponent<Image>().sprite = GetChipSprite2(curLevel);
                            chipsRoot.transform.GetChild(i).gameObject.SetActive(false);
                            yield return new WaitForSeconds(stepDelay);
                        }
                    }
                }
                curLevel--;
            }
        }
        // A run that reaches its end clears its own handle.
        chipsCoroutine = null;
    }

    /// <summary>
    /// Each coroutine found running is stopped, and its stop is followed by ResetPkPosition(0).
    /// mGameResultControl.Stop runs on every call.
    /// </summary>
    void StopRunningEffects()
    {
        if (mChipTextChangeCor != null)
        {
            StopCoroutine(mChipTextChangeCor);
            mChipTextChangeCor = null;
            ResetPkPosition(0);
        }
        // DOTween's Kill(true) jumps a tween to its end before killing it. mPkTxtTweener is killed
        // only when mPkGoTweener is non-null.
        if(mPkGoTweener != null)
        {
            mPkGoTweener.Kill(true);
            mPkTxtTweener.Kill(true);
        }

        if (pkCoroutine != null)
        {
            StopCoroutine(pkCoroutine);
            pkCoroutine = null;
            ResetPkPosition(0);
        }
   
        mGameResultControl.Stop();
    }
}
