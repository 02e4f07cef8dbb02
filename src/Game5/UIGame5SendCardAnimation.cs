using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game5
{
    /// <summary>
    /// The deal of one seat: the backs of its four tiles fly from the middle of the table to the
    /// seat, 0.25 s apart in the table's deal order. Its object sits two levels under the seat's
    /// UIGame5Player.
    /// </summary>
    public class UIGame5SendCardAnimation : MonoBehaviour
    {
        /// <summary>Seconds between two tiles of the table's deal.</summary>
        private const float CARD_INTERVAL = 0.25f;
        private const float FLY_TIME = 0.3f;

        [SerializeField] private Image[] mCardBacks;
        /// <summary>Where the tiles start, in the middle of the table.</summary>
        [SerializeField] private Transform mFlyStart;

        private Vector3[] mHomes;
        private Tween[] mTweens;

        private void Awake()
        {
            mHomes = new Vector3[mCardBacks.Length];
            mTweens = new Tween[mCardBacks.Length];
            for (int i = 0; i < mCardBacks.Length; i++)
            {
                mHomes[i] = mCardBacks[i].transform.position;
            }
        }

        /// <summary>
        /// Deals tile step (0 to 3) as the delayIndex-th tile of the deal; a negative index is a
        /// tile already dealt before this screen saw the deal, so it is in place at once.
        /// </summary>
        public void Play(int step, int delayIndex)
        {
            if (step < 0 || step >= mCardBacks.Length)
            {
                return;
            }
            Image card = mCardBacks[step];
            Stop(step);
            card.gameObject.SetActive(true);
            if (delayIndex < 0 || mFlyStart == null)
            {
                card.transform.position = mHomes[step];
                return;
            }
            card.transform.position = mFlyStart.position;
            mTweens[step] = card.transform.DOMove(mHomes[step], FLY_TIME).SetDelay(delayIndex * CARD_INTERVAL).SetEase(Ease.OutQuad);
            int index = step;
            mTweens[step].OnComplete(() => mTweens[index] = null);
        }

        /// <summary>The first count tiles are shown in place (show) or all are hidden.</summary>
        public void SetCardState(int count, bool show)
        {
            for (int i = 0; i < mCardBacks.Length; i++)
            {
                Stop(i);
                mCardBacks[i].transform.position = mHomes[i];
                mCardBacks[i].gameObject.SetActive(show && i < count);
            }
        }

        /// <summary>All tiles go away (the seat folded).</summary>
        public void CleanFlyNode()
        {
            SetCardState(0, false);
        }

        /// <summary>Tiles still flying land at once.</summary>
        public void FinishFlyNode()
        {
            for (int i = 0; i < mCardBacks.Length; i++)
            {
                if (mTweens[i] != null)
                {
                    mTweens[i].Complete();
                    mTweens[i] = null;
                }
            }
        }

        private void Stop(int i)
        {
            if (mTweens[i] != null)
            {
                mTweens[i].Kill();
                mTweens[i] = null;
            }
        }

        private void OnDestroy()
        {
            for (int i = 0; mTweens != null && i < mTweens.Length; i++)
            {
                Stop(i);
            }
        }
    }
}
