/*
 * Shows and hides a rule panel that has a horizontal and a vertical layout. ToggleRulePanel flips
 * visibility. On opening, it wires the background button and both close buttons to call
 * UIGame12Root.OpenPanel(MenuTab.Rule) and sets both slides' scroll value to 1. On closing, it
 * strips those listeners before deactivating. ClearListenersAndHide does the same teardown
 * whatever the current state.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game12
{
    public class UIGame12DataRule : MonoBehaviour
    {
        [SerializeField] private Button m_BkgButton;
        [SerializeField] private Button m_CloseButtonH;
        [SerializeField] private Button m_CloseButtonV;
        [SerializeField] private UIGame12CustomizeSlide m_CustomizeSlideH;
        [SerializeField] private UIGame12CustomizeSlide m_CustomizeSlideV;

        /// <summary>
        /// The result depends only on gameObject.activeSelf. It returns true when this call opened
        /// the panel and false when it closed it.
        /// </summary>
        internal bool ToggleRulePanel(bool isFirstShow)
        {
            if (gameObject.activeSelf)
            {
                // Each open adds fresh handlers with AddListener. Clearing them here keeps the
                // next open from stacking a second copy of every handler on each button.
                m_BkgButton.onClick.RemoveAllListeners();
                m_CloseButtonH.onClick.RemoveAllListeners();
                m_CloseButtonV.onClick.RemoveAllListeners();
                gameObject.SetActive(false);
               
                return false;
            }
            
            gameObject.SetActive(true);
            // All three buttons route back through OpenPanel(MenuTab.Rule), which toggles this
            // panel closed again.
            m_BkgButton.onClick.AddListener(() =>
            {
                UIGame12Root.GetInstance().OpenPanel(MenuTab.Rule);
            });
            m_CloseButtonH.onClick.AddListener(() =>
            {
                UIGame12Root.GetInstance().OpenPanel(MenuTab.Rule);
            });
            m_CloseButtonV.onClick.AddListener(() =>
            {
                UIGame12Root.GetInstance().OpenPanel(MenuTab.Rule);
            });
            
            // Both layouts get the same scroll value of 1 on every open, whichever layout is on
            // screen.
            m_CustomizeSlideH.SetScrollValue(1);
            m_CustomizeSlideV.SetScrollValue(1);
            
            return true;
        }
        
        private void OnEnable()
        {
        }

        void Start()
        {

        }
        
        /// <summary>
        /// Unlike ToggleRulePanel, this does not check activeSelf, so it hides the panel even when
        /// it is already hidden. RemoveAllListeners on an empty event has no effect.
        /// </summary>
        internal void ClearListenersAndHide()
        {
            m_BkgButton.onClick.RemoveAllListeners();
            m_CloseButtonH.onClick.RemoveAllListeners();
            m_CloseButtonV.onClick.RemoveAllListeners();
            gameObject.SetActive(false);
        }
        /// <summary>
        /// Only the three button references are cleared; the two slide references are left as they
        /// are.
        /// </summary>
        private void OnDestroy()
        {
            m_BkgButton = null;
            m_CloseButtonH = null;
            m_CloseButtonV = null;
        }
    }
}
