/*
 * Each turn-bar button uses this view to show a formatted amount and replay a highlight animation
 * on tap; either step is skipped when its reference isn't assigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    public class UIPointTurnBarItem : MonoBehaviour
    {
        [SerializeField] private Text mValueText;
        [SerializeField] private Animator mAnimator;

        void OnDisable()
        {
            
        }

        public void PlayHighlight()
        {
            if(mAnimator != null)
            {
                // Starting from normalized time 0 on layer 0 makes a repeated tap restart the
                // highlight instead of continuing it.
                mAnimator.Play("ui_quan", 0, 0.0f);
            }
        }

        // Use this for initialization
        void Start()
        {

        }

        void OnEnable()
        { 
        }

        void OnDestroy()
        {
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
        
    }
}
