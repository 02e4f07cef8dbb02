using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>
    /// The Sicbo rules panel, toggled by UIGame13Root.CanOpenPanel(MenuTab.Rule); the listeners
    /// added on open are removed on close. Twin of Game12.UIGame12DataRule.
    /// </summary>
    public class UIGame13DataRule : MonoBehaviour
    {
        [SerializeField] private Button m_BkgButton;
        [SerializeField] private Button m_CloseButtonH;
        [SerializeField] private Button m_CloseButtonV;
        [SerializeField] private UIGame13CustomizeSlide m_CustomizeSlideH;
        [SerializeField] private UIGame13CustomizeSlide m_CustomizeSlideV;

        /// <summary>
        /// Opens the panel (true) or, when it is open, closes it (false). The layout flag is not
        /// read: one panel serves both layouts.
        /// </summary>
        internal bool ToggleRulePanel(bool isVertical)
        {
            if (gameObject.activeSelf)
            {
                ClearListenersAndHide();
                return false;
            }
            gameObject.SetActive(true);
            // Each close control goes back through the root, which toggles this panel closed.
            m_BkgButton.onClick.AddListener(OnCloseClicked);
            m_CloseButtonH.onClick.AddListener(OnCloseClicked);
            m_CloseButtonV.onClick.AddListener(OnCloseClicked);
            // The rules start from the top on every open.
            if (m_CustomizeSlideH != null)
            {
                m_CustomizeSlideH.Show(1);
            }
            if (m_CustomizeSlideV != null)
            {
                m_CustomizeSlideV.Show(1);
            }
            return true;
        }

        internal void ClearListenersAndHide()
        {
            m_BkgButton.onClick.RemoveAllListeners();
            m_CloseButtonH.onClick.RemoveAllListeners();
            m_CloseButtonV.onClick.RemoveAllListeners();
            gameObject.SetActive(false);
        }

        private static void OnCloseClicked()
        {
            UIGame13Root.Instance().CanOpenPanel(MenuTab.Rule);
        }
    }
}
