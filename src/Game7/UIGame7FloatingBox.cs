using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// The box shown while a bet area is held down (roulette, and the dice tables 12 and 13): the
    /// area's lowest and highest stake and its odds, placed at the touch.
    /// </summary>
    public class UIGame7FloatingBox : MonoBehaviour
    {
        [SerializeField]
        private RectTransform m_BoxRect;
        [SerializeField]
        private Text m_MinText;
        [SerializeField]
        private Text m_MaxText;
        [SerializeField]
        private Text m_OddsText;

        /// <summary>
        /// Shows the box at the world position: above the touch when onTop is set (the vertical
        /// layout), below it otherwise. Odds below zero (not known) hide the odds text.
        /// </summary>
        public void Show(Vector3 position, long min, long max, float odds, bool onTop)
        {
            gameObject.SetActive(true);
            transform.position = position;
            if (m_BoxRect != null)
            {
                m_BoxRect.pivot = new Vector2(0.5f, onTop ? 0f : 1f);
            }
            if (m_MinText != null)
            {
                m_MinText.text = UIGame7Config.GetKg(min);
            }
            if (m_MaxText != null)
            {
                m_MaxText.text = UIGame7Config.GetKg(max);
            }
            if (m_OddsText != null)
            {
                m_OddsText.gameObject.SetActive(odds >= 0f);
                m_OddsText.text = odds >= 0f ? "1:" + odds.ToString("0.##") : string.Empty;
            }
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
