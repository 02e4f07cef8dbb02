/*
 * Rule page with horizontal and vertical layouts of the same content. Enabling it hooks both close
 * buttons to one handler, which plays the click sound and asks UIGame19Root to close the page, and
 * also registers a direction listener on m_whirlScp. Disabling clears the close buttons'
 * listeners. ShowOdds fills both layouts' odds labels, using each unit's type as the slot index.
 */
using UnityEngine;
using UnityEngine.UI;
using Lorvivio;

namespace Game19
{
    internal sealed class UIGame19RulePage : MonoBehaviour
    {
        [Header("Horizontal")]
        [SerializeField]
        private Button m_RuleCloseButton;
        [Tooltip("It's index must be same with enWinSuperDragonDeluxeType")]
        [SerializeField]
        private UIGame18ImageNumberText[] m_OddsText;

        [Header("Vertical")]
        [SerializeField]
        private Button m_RuleCloseButtonV;
        [Tooltip("It's index must be same with enWinSuperDragonDeluxeType")]
        [SerializeField]
        private UIGame18ImageNumberText[] m_OddsTextV;

        [Header("Special")]
		[SerializeField]
		private UIWhirlScp m_whirlScp;

        #region View flow

        /// <summary>
        /// Listeners are added on every enable, so the RemoveAllListeners calls in OnDisable keep
        /// the close buttons from collecting duplicate handlers across enable cycles.
        /// </summary>
        private void OnEnable()
        {
            if (m_RuleCloseButton != null)
            {
                m_RuleCloseButton.onClick.AddListener(OnClose_UIGame19RulePage);
            }
            if (m_RuleCloseButtonV != null)
            {
                m_RuleCloseButtonV.onClick.AddListener(OnClose_UIGame19RulePage);
            }
			if(m_whirlScp!=null)
			{
				m_whirlScp.AddDirectionListener (ConnectPack);
			}
        }

        private void OnDisable()
        {
            if (m_RuleCloseButton != null)
            {
                m_RuleCloseButton.onClick.RemoveAllListeners();
            }
            if (m_RuleCloseButtonV != null)
            {
                m_RuleCloseButtonV.onClick.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Both layouts' close buttons share this handler, so they play the same sound and close
        /// the page in the same way.
        /// </summary>
        private void OnClose_UIGame19RulePage()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.CloseRulePage();
        }

        #endregion

		private void ConnectPack(UIWhirlScp.WhirlDirection type)
		{
		}

        /// <summary>
        /// Each unit's type selects the slot in both arrays. For example, type 2 with odds 50 sets
        /// m_OddsText[2] to "50", and m_OddsTextV[2] copies that text.
        /// </summary>
        internal void ShowOdds(SuperDragonProto.GameOddsUnit[] gameOddsUnitArray)
        {
            try
            {
                for (int i = 0; i < gameOddsUnitArray.Length; i++)
                {
                    if (m_OddsText[gameOddsUnitArray[i].type] != null)
                        m_OddsText[gameOddsUnitArray[i].type].text = gameOddsUnitArray[i].odds.ToString();
                    // The vertical label copies the horizontal label's text, so this only works
                    // when the horizontal slot for that type is set.
                    if (m_OddsTextV[gameOddsUnitArray[i].type] != null)
                        m_OddsTextV[gameOddsUnitArray[i].type].text = m_OddsText[gameOddsUnitArray[i].type].text;
                }
            }
            catch
            {
                // Any exception aborts the loop, for example from a null array, a type outside the
                // array bounds or a missing horizontal slot. Every non-null label in both layouts
                // then shows "0", including labels already set in this call.
                if (m_OddsText != null)
                {
                    for (int i = 0; i < m_OddsText.Length; i++)
                    {
                        if (m_OddsText[i] != null)
                            m_OddsText[i].text = "0";
                    }
                }
                if (m_OddsTextV != null)
                {
                    for (int i = 0; i < m_OddsTextV.Length; i++)
                    {
                        if (m_OddsTextV[i] != null)
                            m_OddsTextV[i].text = "0";
                    }
                }
            }
        }
    }
}
