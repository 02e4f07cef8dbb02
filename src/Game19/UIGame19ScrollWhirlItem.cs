/*
 * Holds one reel cell's symbol image and its special-animation root. Either reference may be
 * unassigned: reading the sprite then gives null, and setting it or hiding does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>One symbol cell on a Super Dragon reel strip.</summary>
    internal sealed class UIGame19ScrollWhirlItem : MonoBehaviour
    {
        [SerializeField]
        private Image m_SymbolImg;
        [SerializeField]
        private GameObject m_SpecialAniRoot;

        // Null leaves the cell blank.
        internal Sprite sprite
        {
            get { return m_SymbolImg != null ? m_SymbolImg.sprite : null; }
            set
            {
                if (m_SymbolImg != null)
                {
                    m_SymbolImg.sprite = value;
                }
            }
        }

        /// <summary>
        /// Nothing in this class shows the root again.
        /// </summary>
        internal void HideAni()
        {
            if (m_SpecialAniRoot != null)
            {
                m_SpecialAniRoot.SetActive(false);
            }
        }
    }
}
