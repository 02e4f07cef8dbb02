using DominoProto;
using UnityEngine;

namespace Game5
{
    /// <summary>
    /// Plays a showdown result on the domino table step by step, 4 seconds a step: the hands
    /// (OnShowPlayerCard), then one pot after another (OnShowPot, the last one flagged), then the
    /// end (OnEnd), the local player's jackpot win (OnShowJackPotWin) and the final chips
    /// (OnSetFinalJetton).
    /// </summary>
    public class UIGame5ResultControl : MonoBehaviour
    {
        public delegate void EndHandler();
        public delegate void PlayerCardHandler(SC_SUBS_COMP_CARDS_RES result);
        public delegate void PotHandler(PotCmpRes pot, bool isLast);
        public delegate void JackpotHandler(JackpotRes jackpot);
        public delegate void FinalJettonHandler(CmpPlayer[] players);

        public PlayerCardHandler OnShowPlayerCard;
        public PotHandler OnShowPot;
        public EndHandler OnEnd;
        public JackpotHandler OnShowJackPotWin;
        public FinalJettonHandler OnSetFinalJetton;

        private const float STEP_TIME = 4f;
        /// <summary>Jackpot wins at or above this play the big-win sound.</summary>
        private const long BIG_WIN = 100000;

        private SC_SUBS_COMP_CARDS_RES mResult;
        private UIGame5Root mRoot;
        private float mTriggerTime = -1f;
        private bool mIsShowing;
        private int mCurNoticeIndex;

        public void StartResult(SC_SUBS_COMP_CARDS_RES result, UIGame5Root root)
        {
            mResult = result;
            mRoot = root;
            mCurNoticeIndex = 0;
            // A first pot with no special win (winNoticeType 0) does not show the hands first.
            bool plain = result.GameResult != null && result.GameResult.Length > 0 && result.GameResult[0].winNoticeType == 0;
            if (!plain && OnShowPlayerCard != null)
            {
                OnShowPlayerCard(result);
            }
            mTriggerTime = Time.time + STEP_TIME;
            mIsShowing = true;
        }

        private void Update()
        {
            if (!mIsShowing || mTriggerTime >= Time.time)
            {
                return;
            }
            mCurNoticeIndex++;
            mTriggerTime = Time.time + STEP_TIME;
            int pots = mResult.GameResult != null ? mResult.GameResult.Length : 0;
            if (mCurNoticeIndex - 1 < pots)
            {
                if (mCurNoticeIndex == 1)
                {
                    PlayWinSound();
                }
                if (OnShowPot != null)
                {
                    OnShowPot(mResult.GameResult[mCurNoticeIndex - 1], mCurNoticeIndex == pots);
                }
                return;
            }
            mIsShowing = false;
            if (OnEnd != null)
            {
                OnEnd();
            }
            ShowJackpotWin();
            if (OnSetFinalJetton != null)
            {
                OnSetFinalJetton(mResult.AllPlayerCmpRes);
            }
        }

        private void ShowJackpotWin()
        {
            if (mResult.AllJackpotWinRes == null || OnShowJackPotWin == null)
            {
                return;
            }
            int myChair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
            foreach (JackpotRes win in mResult.AllJackpotWinRes)
            {
                if (win.CharId == myChair)
                {
                    OnShowJackPotWin(win);
                    break;
                }
            }
        }

        private void PlayWinSound()
        {
            bool bigWin = false;
            int myChair = LMMonoSingleton<LobbyManager>.GetInstance().FindMySeatChair();
            if (mResult.AllJackpotWinRes != null)
            {
                foreach (JackpotRes win in mResult.AllJackpotWinRes)
                {
                    bigWin |= win.CharId == myChair && win.winJetton >= BIG_WIN;
                }
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(bigWin ? SoundIds2.DOMINO_BIG_WIN : SoundIds2.DOMINO_WIN));
        }

        /// <summary>Ends the sequence at once; the final chips are set if it had not reached its end.</summary>
        public void Stop()
        {
            if (mIsShowing && OnSetFinalJetton != null)
            {
                OnSetFinalJetton(mResult.AllPlayerCmpRes);
            }
            mIsShowing = false;
        }
    }
}
