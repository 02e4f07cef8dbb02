using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// One symbol cell on a Super Dragon reel strip (the reel's ScrollRect content holds one per
    /// row). UIGame19ScrollWhirlScp sets its symbol sprite, clones cells when a strip needs more,
    /// and hides a cell's special animation once the reel has stopped.
    /// </summary>
    internal sealed class UIGame19ScrollWhirlItem : MonoBehaviour
    {
        [SerializeField]
        private Image m_SymbolImg;
        /// <summary>
        /// The animation shown over a special symbol; hidden by HideAni.
        /// </summary>
        [SerializeField]
        private GameObject m_SpecialAniRoot;

        /// <summary>
        /// The symbol on the cell's image; null leaves the cell blank.
        /// </summary>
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

        internal void HideAni()
        {
            if (m_SpecialAniRoot != null)
            {
                m_SpecialAniRoot.SetActive(false);
            }
        }
    }
}
