/*
 * Shows the odds for each play mode in a horizontal and a vertical layout and wires the close
 * buttons of both. OnEnable adds the click listeners and OnDisable removes every listener from
 * both buttons, so repeated enable/disable cycles leave at most one handler per button.
 * RefreshOddsTexts fills the odds texts from a localized format string. A close click plays a
 * sound and then hands closing to UIGame20Root.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
  /// <summary>
  /// 遊戲20規則頁面
  /// </summary>
  internal sealed class UIGame20RulePage : MonoBehaviour
  {
    #region --- SerializeField ---

    [HeaderAttribute("Horizontal")]
    [SerializeField]
    private Button m_RuleCloseButton; // 關閉按紐

    /// <summary>
    /// Each entry's array index is the type value of an odds unit, so order and length must cover
    /// every type the server sends.
    /// </summary>
    [Tooltip("It's index must be same with enWinSuperDragonDeluxeType")]
    [SerializeField]
    private Text[] m_OddsText; // 對應滾輪遊戲XYZ三種模式獎率

    [HeaderAttribute("Vertical")]
    [SerializeField]
    private Button m_RuleCloseButtonV; // 關閉按紐

    [Tooltip("It's index must be same with enWinSuperDragonDeluxeType")]
    [SerializeField]
    private Text[] m_OddsTextV; // 對應滾輪遊戲XYZ三種模式獎率

    [HeaderAttribute("Special")]
    [SerializeField]
    private UIWhirlScp m_whirlScp;

    #endregion

    #region --- override ---

    #region -- MonoBehaviour --

    /// <summary>
    /// Pairs with OnEnable; RemoveAllListeners also drops any listener added elsewhere on these
    /// buttons.
    /// </summary>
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
    #endregion

    #endregion

    #region --- public  method ---

    /// <summary>
    /// 初始化規則，顯示各模式獎率
    /// </summary>
    internal void RefreshOddsTexts(SuperDragonDeluxeProto.GameOddsUnit[] _tOddsRate)
    {
      // A null input array, a type outside either array, or a null horizontal entry throws here,
      // and the catch then overwrites every text with "-1".
      try
      {
        string _sOddsText = LMMonoSingleton<LocManager>.GetInstance().GetText(Game20TextKey.KEY_GAME20_RULE_ODDS);

        for (int i = 0; i < _tOddsRate.Length; i++)
        {
          if (m_OddsText[_tOddsRate[i].type] != null)
          {
            // The format string gets 3 as its first argument and the unit's odds as its second.
            m_OddsText[_tOddsRate[i].type].text = string.Format(_sOddsText, 3, _tOddsRate[i].odds);
          }
          if (m_OddsTextV[_tOddsRate[i].type] != null)
          {
            // Copies the horizontal string, so both layouts always show identical text for a type.
            m_OddsTextV[_tOddsRate[i].type].text = m_OddsText[_tOddsRate[i].type].text;
          }
        }
      }
      catch
      {
        if (m_OddsText != null)
        {
          for (int i = 0; i < m_OddsText.Length; i++)
          {
            if (m_OddsText[i] != null)
            {
              m_OddsText[i].text = "-1";
            }
          }
        }
        if (m_OddsTextV != null)
        {
          for (int i = 0; i < m_OddsTextV.Length; i++)
          {
            if (m_OddsTextV[i] != null)
            {
              m_OddsTextV[i].text = "-1";
            }
          }
        }
      }
    }

    #endregion

    #region --- private method ---

    /// 按鈕操作
    private void RuleEvent_OnClick_CloseButton()
    {
      // The sound plays before the root closes the page.
      LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
        LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));

      UIGame20Root.GetInstance().DoCloseRulePage();
    }

    private void RuleEvent_OnJackPotOnOpen(UIWhirlScp.WhirlDirection _direction)
    {
    }

    #endregion

    #region --- UIEvent ---

    private void OnEnable()
    {
      if (m_RuleCloseButton != null)
      {
        m_RuleCloseButton.onClick.AddListener(RuleEvent_OnClick_CloseButton);
      }
      if (m_RuleCloseButtonV != null)
      {
        m_RuleCloseButtonV.onClick.AddListener(RuleEvent_OnClick_CloseButton);
      }
      if (m_whirlScp != null)
      {
        m_whirlScp.AddDirectionListener(new UIWhirlScp.WhirlCallback(RuleEvent_OnJackPotOnOpen));
      }
    }

    #endregion
  }
}
