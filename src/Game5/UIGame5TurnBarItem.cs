/*
 * Shows one turn-bar entry: a coin amount formatted by CoinFormatter.MoneyMinus, plus a
 * restartable "ui_quan" animation; every call null-checks its serialized reference.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5TurnBarItem : MonoBehaviour
    {
        [SerializeField]
        Text mValueText;
        [SerializeField]
        Animator mAnimator;

        public UIGame5TurnBarItem()
        {
        }

        void Start()
        {
        }
        public void PlayQuanAnimation()
        {
            if (mAnimator != null)
            {
                // Layer 0 and normalized time 0 restart the state from its start, even mid-play.
                mAnimator.Play("ui_quan", 0, 0);
            }
        }
        void OnDestroy()
        {
            // After destruction, later calls become no-ops through the null checks.
            mValueText = null;
            mAnimator = null;
        }
        public void SetValueText(long value)
        {
            if (mValueText != null)
            {
                mValueText.text = CoinFormatter.MoneyMinus(value);
            }
        }
        public void RestartQuanAnimation()
        {
            if (mAnimator != null)
            {
                mAnimator.Play("ui_quan", 0, 0);
            }
        }
        void OnEnable()
        {
        }
        /// <summary>
        /// Writes exactly what SetValueText writes.
        /// </summary>
        public void UpdateValueText(long value)
        {
            if (mValueText != null)
            {
                mValueText.text = CoinFormatter.MoneyMinus(value);
            }
        }
        void OnDisable()
        {
        }
    }
}
