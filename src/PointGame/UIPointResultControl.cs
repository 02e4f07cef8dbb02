/*
 * Runs the timed settlement sequence for one round's comparison result. StartResult stores the
 * result and may raise OnShowPlayerCard, and then Update raises OnShowPot for one GameResult pot
 * every 4 seconds. After the last pot, the next step raises OnEnd, passes the local seat's jackpot
 * entry to OnShowJackPotWin, and raises OnSetFinalJetton with AllPlayerCmpRes. The handlers are
 * public delegate fields the owner assigns before StartResult, and each call is skipped while its
 * field is null. Stop cuts the sequence short and applies the final chips at once.
 */
using DominoProto;
using UnityEngine;

namespace PointGame
{
    /// <summary>
    /// 结算总控制 (比牌,jacPot 等)
    /// </summary>
    public class UIPointResultControl:MonoBehaviour
    {
        public delegate void EndHandler();

        public delegate void PlayerCardHandler(SC_SUBS_COMP_CARDS_RES a);

        public delegate void PotHandler(PotCmpRes a, bool b);

        public delegate void JackpotHandler(JackpotRes a );

        public delegate void FinalJettonHandler(CmpPlayer[] a );

        /// <summary>
        /// 到比牌界面需要调用
        /// </summary>
        public PlayerCardHandler OnShowPlayerCard;

        /// <summary>
        /// 展示奖池界面需要做的事
        /// </summary>
        public PotHandler OnShowPot;

        /// <summary>
        /// 结算
        /// </summary>
        public EndHandler OnEnd;

        /// <summary>
        /// 展示 jackpotwin 界面需要做的事
        /// </summary>
        public JackpotHandler OnShowJackPotWin;

        /// <summary>
        /// 设置最终的筹码
        /// </summary>
        public FinalJettonHandler OnSetFinalJetton;
        

        /// <summary>
        /// Comparison result from the latest StartResult; Update, ProcessSound, ProcessJactPotWin
        /// and Stop all read it, so StartResult must run before any of them.
        /// </summary>
        private SC_SUBS_COMP_CARDS_RES mSCSubsCompCardsRes;

        private RootForPointGame mRootForDomino;

        // 结算产生的时间
        private float mTriggerTime = -1f;

        /// <summary>
        /// True from StartResult until the end step or Stop; while it is false, Update does
        /// nothing.
        /// </summary>
        private bool mIsShowing = false;

        /// <summary>
        /// Steps taken so far; Update increments it first, so this value minus 1 is the pot being
        /// shown, and a value past GameResult.Length means the end step.
        /// </summary>
        private int mCurNoticeIndex = 0;

        /// <summary>
        /// Jackpot win amount at or above which the first pot plays the big-win sound instead of
        /// the normal win sound.
        /// </summary>
        private long mPlayBigWinSoundWinSeed = 100000;

        /// <summary>
        /// 设置结算相关管理器
        /// </summary>
        public void StartResult(SC_SUBS_COMP_CARDS_RES a, RootForPointGame b)
        {
            mSCSubsCompCardsRes = a;
            mRootForDomino = b;
            bool isReturn = false;
            // A first result whose winNoticeType is 0 skips the card-comparison screen, while an
            // empty GameResult still shows it.
            if (a.GameResult.Length > 0 && a.GameResult[0].winNoticeType == 0)
            {
                isReturn = true;
            }

            mCurNoticeIndex = 0;
            if (isReturn)
            {
                mCurNoticeIndex = 0;
                mTriggerTime = Time.time + 1.5f;
            }
            else
            {
                // 展示排序界面
                if (OnShowPlayerCard != null)
                {
                    OnShowPlayerCard(mSCSubsCompCardsRes);
                }
            }
            // Whichever branch ran, the first pot appears 4 seconds after this call.
            mTriggerTime = Time.time + 4;
            mIsShowing = true;
        }

        private void Update()
        {
            if (mIsShowing && mTriggerTime < Time.time)
            {
                // Example with two pots started at time t: pot 0 shows at t+4 with the win sound,
                // pot 1 shows at t+8 flagged as last, and the end step runs at t+12.
                mCurNoticeIndex++;
                mTriggerTime = Time.time + 4;

                if (mCurNoticeIndex - 1 < mSCSubsCompCardsRes.GameResult.Length)
                {
                    if (this.OnShowPot != null)
                    {
                        if (mCurNoticeIndex - 1 == 0)
                        {
                            ProcessSound();
                        }
                        // The second argument is true only for the last pot in GameResult.
                        this.OnShowPot(mSCSubsCompCardsRes.GameResult[mCurNoticeIndex - 1],
                            mCurNoticeIndex - 1 == mSCSubsCompCardsRes.GameResult.Length - 1);
                    }
                }
                else
                {
                    // The jackpot display and final chips are reached here only when OnEnd is set,
                    // and mIsShowing is cleared either way, so the end step runs once.
                    if (this.OnEnd != null)
                    {
                        this.OnEnd();
                        ProcessJactPotWin();
                        if (this.OnSetFinalJetton != null)
                        {
                            this.OnSetFinalJetton(mSCSubsCompCardsRes.AllPlayerCmpRes);
                        }
                    }

                    mIsShowing = false;
                }
            }
        }

        /// <summary>
        /// 处理结算 JaP Pot 相关
        /// </summary>
        private void ProcessJactPotWin()
        {
            Debug.LogError("processJactPotWin" + mSCSubsCompCardsRes.AllJackpotWinRes);
            if (mSCSubsCompCardsRes.AllJackpotWinRes != null)
            {
                // Only the first entry whose CharId matches the local seat is shown; jackpot wins
                // of other seats are not passed on.
                int charId = LobbyManager.GetInstance().FindMySeatChair();
                for (int i = 0; i < mSCSubsCompCardsRes.AllJackpotWinRes.Length; i++)
                {
                    if (charId == mSCSubsCompCardsRes.AllJackpotWinRes[i].CharId)
                    {
                        if (this.OnShowJackPotWin != null)
                        {
                            this.OnShowJackPotWin(mSCSubsCompCardsRes.AllJackpotWinRes[i]);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Called once, on the first pot; plays DOMINO_BIG_WIN if any matching jackpot entry
        /// reaches mPlayBigWinSoundWinSeed (winJetton 100000 qualifies, 99999 does not), and
        /// DOMINO_WIN otherwise.
        /// </summary>
        private void ProcessSound()
        {
            bool isBigWin = false;
            if (mSCSubsCompCardsRes.AllJackpotWinRes != null)
            {
                foreach (var jackpotWin in mSCSubsCompCardsRes.AllJackpotWinRes)
                {
                    // This compares against FallbackChair, while ProcessJactPotWin compares against
                    // FindMySeatChair.
                    if (jackpotWin.CharId == LobbyManager.GetInstance().FallbackChair
                        && jackpotWin.winJetton >= mPlayBigWinSoundWinSeed)
                    {
                        isBigWin = true;
                    }
                }
            }

            if (isBigWin)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_BIG_WIN));
            }
            else
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_WIN));
            }
        }

        /// <summary>
        /// 立刻结算
        /// </summary>
        public void Stop()
        {
            // Final chips are applied only if the sequence was still running, so calling Stop
            // after the end step does not apply them twice; OnEnd and the jackpot display are not
            // raised here.
            if (mIsShowing && this.OnSetFinalJetton != null)
            {
                this.OnSetFinalJetton(mSCSubsCompCardsRes.AllPlayerCmpRes);
            }

            mIsShowing = false;
        }
    }
}
