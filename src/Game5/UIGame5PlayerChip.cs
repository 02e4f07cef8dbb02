using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game5
{
    /// <summary>
    /// The chips a seat without a poker panel puts in front of it (a blind, or the chips left on
    /// the table by a player who stood up), and their move into the pot.
    /// </summary>
    public class UIGame5PlayerChip : MonoBehaviour
    {
        /// <summary>Hears whether chips moved into the pot.</summary>
        public delegate void ChipAction(bool moved);

        [SerializeField] private Text mJetonText;
        [SerializeField] private Text mActionText;
        /// <summary>Where the chips sit for a table of five and of seven seats.</summary>
        [SerializeField] private Transform mFivePosition;
        [SerializeField] private Transform mSevenPosition;

        private long mJeton;

        /// <summary>Back to no chips; shown (scale 1) or hidden (scale 0).</summary>
        public void Init(bool show)
        {
            mJeton = 0;
            SetText(mJetonText, "0");
            SetText(mActionText, string.Empty);
            transform.DOKill();
            transform.localScale = show ? Vector3.one : new Vector3(1f, 0f, 1f);
        }

        /// <summary>Chips put in with an action; hidden when the amount is zero or less.</summary>
        public void SetState(BlindAction action, long value, bool animate)
        {
            mJeton = value;
            SetText(mJetonText, CoinFormatter.MoneyMinus(value));
            SetText(mActionText, action == BlindAction.NONE || action == BlindAction.FOLD ? string.Empty : action.ToString());
            transform.DOKill();
            Vector3 scale = value > 0 ? Vector3.one : new Vector3(1f, 0f, 1f);
            if (animate)
            {
                transform.DOScale(scale, 0.2f);
            }
            else
            {
                transform.localScale = scale;
            }
        }

        /// <summary>
        /// The chips go into the pot (show false) or come back (show true, with count chips);
        /// onMoved hears whether any chips moved.
        /// </summary>
        public void ShowStartupBet(bool show, int count, ChipAction onMoved, bool isWatch)
        {
            bool moved = mJeton > 0;
            if (!show)
            {
                mJeton = 0;
                transform.DOKill();
                transform.DOScaleY(0f, 0.3f).OnComplete(() =>
                {
                    if (onMoved != null)
                    {
                        onMoved(moved);
                    }
                });
                return;
            }
            mJeton = count;
            SetText(mJetonText, CoinFormatter.MoneyMinus(count));
            transform.localScale = Vector3.one;
            if (onMoved != null)
            {
                onMoved(moved);
            }
        }

        /// <summary>The chips move to their place for a table of count seats.</summary>
        public void ChangePositionPipe(int count)
        {
            Transform target = count == 5 ? mFivePosition : mSevenPosition;
            if (target != null)
            {
                transform.position = target.position;
            }
        }

        public void HideJetonNum()
        {
            SetText(mJetonText, string.Empty);
        }

        private static void SetText(Text label, string value)
        {
            if (label != null)
            {
                label.text = value;
            }
        }
    }
}
