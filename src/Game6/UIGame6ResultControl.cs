using System.Collections;
using UnityEngine;

namespace Game6
{
    /// <summary>
    /// Plays a round's result on the seven-poker table, step by step through the delegates the
    /// table sets: first the cards (OnShowCard), then each part of the win in a fixed order —
    /// jackpot (mJpWin), FUL (mFullWin), pure win (mMurniWin), shadow (mShadowWin) and the plain
    /// win (mOnlyWin) — and, when something was won, the save button for the seated player.
    /// A jackpot already includes the plain win, so the plain-win step is then left out.
    /// </summary>
    public class UIGame6ResultControl : MonoBehaviour
    {
        public delegate void MurniDelegate(long murniWin, int cardType, long winJetton);
        public delegate void JappyDelegate(int cardType, int jpCardType, long value);
        public delegate void WinDelegate(long value);
        public delegate void OnlyWDelegate(long value, int cardType);
        public delegate void ShowDelegate(int[] cards, int[] keyCards);

        public MurniDelegate mMurniWin;
        public JappyDelegate mJpWin;
        public WinDelegate mFullWin;
        public WinDelegate mShadowWin;
        public OnlyWDelegate mOnlyWin;
        public ShowDelegate OnShowCard;

        private Coroutine mResultCor;

        /// <summary>
        /// Starts the result, stopping one still playing. With restore (a table entered at the
        /// showdown) the steps follow one another without the pauses.
        /// </summary>
        public void SetResultData(Poker7Proto.SC_SUBS_COMP_CARDS_RES res, UIGame6Root root, bool restore)
        {
            Stop();
            if (res == null || res.nowPlayer == null)
            {
                return;
            }
            mResultCor = StartCoroutine(PlayResult(res, root, restore));
        }

        public void Stop()
        {
            if (mResultCor != null)
            {
                StopCoroutine(mResultCor);
                mResultCor = null;
            }
        }

        private IEnumerator PlayResult(Poker7Proto.SC_SUBS_COMP_CARDS_RES res, UIGame6Root root, bool restore)
        {
            Poker7Proto.CmpPlayer me = res.nowPlayer;
            float pause = restore ? 0f : UIGame6Config.TWEEN_PLAY_TIME;
            if (OnShowCard != null)
            {
                OnShowCard(res.cardList, res.ShowKeyCard);
            }
            if (!restore)
            {
                int keys = res.ShowKeyCard != null ? res.ShowKeyCard.Length : 0;
                yield return new WaitForSeconds(UIGame6Config.TWEEN_SELECT_WITE_TIME * keys + pause);
            }
            if (me.jpWin > 0 && mJpWin != null)
            {
                mJpWin(res.cardType, res.jPCardType, me.jpWin + me.winJetton);
                if (!restore)
                {
                    yield return new WaitForSeconds(UIGame6Config.TWEEN_JAPPY_TIME_ALL);
                }
            }
            if (me.fullWin > 0 && mFullWin != null)
            {
                mFullWin(me.fullWin);
                yield return Pause(pause);
            }
            if (me.murniWin > 0 && mMurniWin != null)
            {
                mMurniWin(me.murniWin, res.cardType, me.winJetton);
                yield return Pause(pause);
            }
            if (me.shadowWin > 0 && mShadowWin != null)
            {
                mShadowWin(me.shadowWin);
                yield return Pause(pause);
            }
            if (me.winJetton > 0 && me.jpWin <= 0 && mOnlyWin != null)
            {
                mOnlyWin(me.winJetton, res.cardType);
                yield return Pause(pause);
            }
            long won = me.jpWin + me.fullWin + me.murniWin + me.shadowWin + me.winJetton;
            if (won > 0 && root != null && root.mCurGameState == UIGame6Root.CommonLocKeys.Player)
            {
                root.ShowSaveButton();
            }
            mResultCor = null;
        }

        private static object Pause(float seconds)
        {
            return seconds > 0f ? new WaitForSeconds(seconds) : null;
        }

        private void OnDestroy()
        {
            Stop();
        }
    }
}
