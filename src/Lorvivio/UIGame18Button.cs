/*
 * Connects the game screen's serialized buttons to handlers that play a click sound and pass each
 * action to the UIGame18Root singleton. It also exposes methods the root calls to enable, grey
 * out, show or hide those controls. RegisterAllListeners attaches the handlers and sets the
 * starting state of the mute icon, bank button and bet panel, and OnDestroy detaches them. The bet
 * menu is rebuilt from an integer array by cloning one prefab per value under m_BetMenuRoot; each
 * clone reports its array index when clicked. Most references are null-checked first, so an
 * unassigned button just skips its part.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lorvivio
{
    internal sealed class UIGame18Button : MonoBehaviour
    {
        #region Retain (页面退出时销毁)
        /// <summary>
        /// Runs when Unity destroys the component. Leave, music and bank remove only their named
        /// handler, while the other buttons drop every listener on their onClick event.
        /// </summary>
        private void OnDestroy()
        {

            if (m_LeaveButton != null)
            {
                m_LeaveButton.onClick.RemoveListener(OnLeaveButtonClick);
            }

            // 静音按钮点击
            if (m_MusicButton != null)
            {
                m_MusicButton.onClick.RemoveListener(OnMusicButtonClick);
            }

            // 银行按钮
            if (m_BankButton != null)
            {
                m_BankButton.onClick.RemoveListener(OnBankButtonClick);
            }

            // 下注+
            if (m_BetAddButton != null)
            {
                m_BetAddButton.onClick.RemoveAllListeners();
            }

            // 下注-
            if (m_BetCutButton != null)
            {
                m_BetCutButton.onClick.RemoveAllListeners();
            }

            // 下注菜单按钮
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.onClick.RemoveAllListeners();
            }

            // 旋转按钮点击
            if (m_SpinButton != null)
            {
                m_SpinButton.onClick.RemoveAllListeners();
            }

            // 免费游戏点击
            if (m_FreeGameButton != null)
            {
                m_FreeGameButton.onClick.RemoveAllListeners();
            }

            // 规则按钮
            if (m_RuleOpenButton != null)
            {
                m_RuleOpenButton.onClick.RemoveAllListeners();
            }

            // 跳过动画
            if (m_SpecialForSkipAniButton != null)
            {
                m_SpecialForSkipAniButton.onClick.RemoveAllListeners();
            }
        }
        #endregion

        // 设置可点击按钮状态
        private void SetInteractableButtonState(bool b)
        {
            // 下注菜单
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.interactable = b;
            }

            // 下注-
            if (m_BetCutButton != null)
            {
                m_BetCutButton.interactable = b;
            }

            // 下注+ 
            if (m_BetAddButton != null)
            {
                m_BetAddButton.interactable = b;
            }
        }

        // 银行 刷新按钮显示状态
        internal void SetBankAndRefreshActive(bool b)
        {
            // 银行按钮
            if (m_BankButton != null)
            {
                m_BankButton.gameObject.SetActive(b);
            }

            // 刷新
            if (m_RefreshButton != null)
            {
                m_RefreshButton.gameObject.SetActive(b);
            }
        }

        // 改变音乐播放按钮的开关状态图片
        internal void SetMusicIcon(bool b)
        {
            try
            {
                m_MusicButton.transform.GetChild(0).GetComponent<Image>().enabled = !b;
                m_MusicButton.transform.GetChild(1).GetComponent<Image>().enabled = b;
            }
            catch(System.Exception e)
            {
                UnityEngine.Debug.LogError("change mute button image error ." + e.Message);
            }
        }

        // 改变SPIN按钮为灰度
        internal void GrayOutSpinButton()
        {
            if(m_SpinButton != null)
            {
                try
                {
                    m_SpinButton.transform.Find("image_mask").gameObject.SetActive(true);
                    m_SpinButton.interactable = false;
                }
                catch(System.Exception e)
                {
                    UnityEngine.Debug.Log("spin button gray error !!!" + e.Message);
                }
            }
           
        }

        // 改变SPIN按钮亮色
        internal void RestoreSpinButton()
        {
            if (m_SpinButton != null)
            {
                try
                {
                    m_SpinButton.transform.Find("image_mask").gameObject.SetActive(false);
                    m_SpinButton.interactable = true;
                }
                catch (System.Exception e)
                {
                    UnityEngine.Debug.Log("spin button gray error !!!" + e.Message);
                }
            }
        }

        #region Retain Method
        [SerializeField]
        private UnityEngine.UI.Button m_LeaveButton;
        [SerializeField]
        private UnityEngine.UI.Button m_MusicButton;
        [SerializeField]
        private UnityEngine.UI.Button m_BankButton;
        [SerializeField]
        private UnityEngine.UI.Button m_RefreshButton;
        [Header("Main Game")]
        [SerializeField]
        private UnityEngine.UI.Button m_BetAddButton;
        [SerializeField]
        private UnityEngine.UI.Button m_BetCutButton;
        [SerializeField]
        private UnityEngine.UI.Button m_BetMenuButton;
        [SerializeField]
        private UnityEngine.UI.Button m_SpinButton;
        [SerializeField]
        private UnityEngine.UI.Button m_FreeGameButton;
        [SerializeField]
        private GameObject m_BetMenuRoot;
        [SerializeField]
        private GameObject m_BetMenuButtonPrefab;
        [Header("Auto")]
        [SerializeField]
        private GameObject m_AutoRootGo;
        [Header("Bet")]
        [SerializeField]
        private GameObject m_BetRootGo;
        [Header("Rule")]
        [SerializeField]
        private Button m_RuleOpenButton;
        [Header("Special")]
        [SerializeField]
        private Button m_SpecialForSkipAniButton;
        /// <summary>
        /// Holds the Button of each bet-menu clone, indexed by its position in the array given to
        /// BuildBetMenu. It is null after ClearBetMenuButtons and while no menu is built.
        /// </summary>
        private UnityEngine.UI.Button[] _BetMenuButtons;
        #endregion

        // 注册按钮监听
        internal void RegisterAllListeners()
        {
            if (m_BetRootGo != null)
            {
                m_BetRootGo.SetActive(false);
            }

            // 静音按钮
            if (m_MusicButton != null)
            {
                // IsSoundOn is negated because SetMusicIcon expects true for muted.
                SetMusicIcon(!LMMonoSingleton<SoundManager>.GetInstance().IsSoundOn());
                m_MusicButton.onClick.AddListener(OnMusicButtonClick);
            }

            // 银行按钮
            if (m_BankButton != null)
            {
                // The two SetActive calls combine into one rule: the bank button is shown only
                // when the cashier is allowed and the extended skin is not in use. The second line
                // reads activeSelf from the first.
                m_BankButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().CanShowCashier());
                m_BankButton.gameObject.SetActive(m_BankButton.gameObject.activeSelf && !LMMonoSingleton<LoginManager>.GetInstance().IsExtendedSkin());
                m_BankButton.onClick.AddListener(OnBankButtonClick);
            }

            // 刷新
            if (m_RefreshButton != null)
            {
                m_RefreshButton.onClick.AddListener(OnRefreshButtonClick);
            }

            if (m_LeaveButton != null)
            {
                m_LeaveButton.onClick.AddListener(OnLeaveButtonClick);
            }

            // 下注+
            if (m_BetAddButton != null)
            {
                m_BetAddButton.onClick.AddListener(OnBetAddButtonClick);
            }

            // 下注-
            if (m_BetCutButton != null)
            {
                m_BetCutButton.onClick.AddListener(OnBetCutButtonClick);
            }

            // 下注菜单按钮
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.onClick.AddListener(OnBetMenuButtonClick);
            }

            // 旋转按钮
            if (m_SpinButton != null)
            {
                m_SpinButton.onClick.AddListener(OnSpinButtonClick);
            }

            // 免费游戏
            if (m_FreeGameButton != null)
            {
                m_FreeGameButton.onClick.AddListener(OnFreeGameButtonClick);
            }

            // 规则按钮
            if (m_RuleOpenButton != null)
            {
                m_RuleOpenButton.onClick.AddListener(OnRuleButtonClick);
            }

            // 跳过动画
            if (m_SpecialForSkipAniButton != null)
            {
                m_SpecialForSkipAniButton.onClick.AddListener(OnSkipAniButtonClick);
            }
        }

        // 离开按钮点击
        private void OnLeaveButtonClick()
        {
            // 音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_CLICK));
            // Exiting the game is left entirely to the root.
            UIGame18Root.GetInstance().OutGame();
        }

        // 静音按钮点击
        private void OnMusicButtonClick()
        {
            // Reads the current sound state, flips it, and updates the icon to match, so the icon
            // follows the SoundManager rather than tracking its own flag.
            if (LMMonoSingleton<SoundManager>.GetInstance().IsSoundOn())
            {
                LMMonoSingleton<SoundManager>.GetInstance().MuteSound();
                SetMusicIcon(true);
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().UnmuteSound();
                SetMusicIcon(false);
            }
        }

        // 银行按钮点击
        private void OnBankButtonClick()
        {
            // 音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_CLICK));
            GameUtils.OpenBankPage(true);
        }

        // 刷新按钮点击
        private void OnRefreshButtonClick()
        {
            // 音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_CLICK));

            // The root refreshes the user's gold; this handler only adds the click sound.
            UIGame18Root.GetInstance().RefreshUserGold();
        }

        internal void UnlockBetButtons()
        {
            SetInteractableButtonState(true);
        }

        internal void DisableBetButtons()
        {
            SetInteractableButtonState(false);
        }

        internal void SetBetMenuActive(bool a)
        {
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.gameObject.SetActive(a);
            }
        }

        internal void UpdateSpinState(bool isSpinning, int autoCount, bool playRotate)
        {
        }

        private void OnBetAddButtonClick()
        {
            // Bet plus and minus share OnBetStepClick and differ only in the +1 or -1 step passed
            // to the root.
            OnBetStepClick(1);
        }

        private void OnBetCutButtonClick()
        {
            OnBetStepClick(-1);
        }

        // 规则按钮点击
        private void OnRuleButtonClick()
        {
            // 音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_CLICK));
            UIGame18Root.GetInstance().ShowRuleUI();
        }

        // 旋转按钮点击
        private void OnSpinButtonClick()
        {
            // Only plays the spin sound, and only when the root reports a spin is currently
            // allowed.
            if (UIGame18Root.GetInstance().IsSpecialForCanSpin())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_CLICK_SPIN));
            }
        }

        // 免费游戏按钮点击
        private void OnFreeGameButtonClick()
        {
            // Gated by the root's skip check; when it passes, the root starts the free game.
            if (UIGame18Root.GetInstance().IsSpecialForCanSkip())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_CLICK));
                UIGame18Root.GetInstance().StartFreeGame();
            }
        }

        // 跳过动画按钮
        private void OnSkipAniButtonClick()
        {
            if (UIGame18Root.GetInstance().IsSpecialForCanSkip())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_CLICK));
                UIGame18Root.GetInstance().RequestSkipAni();
            }
        }

        // 清除下注菜单按钮
        private void ClearBetMenuButtons()
        {  
            _BetMenuButtons = m_BetMenuRoot.GetComponentsInChildren<Button>();
            if (_BetMenuButtons != null)
            {
                for (int i = 0; i < _BetMenuButtons.Length; i++)
                {
                    Destroy(_BetMenuButtons[i].gameObject);
                }
            }

            _BetMenuButtons = null;
        }

        /// <summary>
        /// The index is a step direction (+1 or -1), not a menu position; the root applies it to
        /// the current bet.
        /// </summary>
        private void OnBetStepClick(int index)
        {
            // 音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_CLICK));
            UIGame18Root.GetInstance().OnButtonClicked(index);
        }

        // 下注菜单项点击
        private void OnMenuButtonClick(int index)
        {
            UIGame18Root.GetInstance().OnBetMenuSelected(index);
        }

        // 下注菜单按钮点击
        private void OnBetMenuButtonClick()
        {

            // When the root refuses the menu, the panel is force-closed with no sound. Otherwise
            // each click opens or closes it.
            if (m_BetRootGo != null)
            {
                if (!UIGame18Root.GetInstance().CanShowBetMenu())
                {
                    m_BetRootGo.SetActive(false);
                    return;
                }

                // 音效
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_CLICK));
                
                if (m_BetRootGo.activeSelf) { 
                    m_BetRootGo.SetActive(false);
                }
                else
                {
                    m_BetRootGo.SetActive(true);
                }
            }
        }

        internal void CloseBetRoot()
        {
            if (m_BetRootGo != null)
            {
                m_BetRootGo.SetActive(false);
            }
        }

        /// <summary>
        /// Replaces the menu with one button per value. A null or empty array, or a missing prefab,
        /// leaves the menu empty after clearing.
        /// </summary>
        internal void BuildBetMenu(int[] integers)
        {
            ClearBetMenuButtons();

            if (integers != null && integers.Length > 0 && m_BetMenuButtonPrefab != null)
            {
                _BetMenuButtons = new Button[integers.Length];

                // Loops from the last value to the first. Each clone requests sibling index Length
                // minus index, so with 3 values index 2 asks for 1, index 1 for 2 and index 0 for
                // 3, placing higher indices earlier under the root.
                for(int i = integers.Length - 1; i >= 0; i--)
                {
                    // The loop variable is copied because the lambda below captures a variable,
                    // not a value. Capturing i directly would make every button report the value i
                    // has after the loop ends (-1).
                    int index = i;
                    GameObject go = GameObject.Instantiate<GameObject>(m_BetMenuButtonPrefab, m_BetMenuRoot.transform);
                    go.name = index.ToString();
                    go.SetActive(true);
                    go.transform.localScale = Vector3.one;
                    go.transform.SetSiblingIndex(integers.Length - index);
                    Button butn = go.GetComponent<Button>();
                    // A prefab copy without a Button is destroyed and its array slot stays null.
                    if (butn == null)
                    {
                        Destroy(go);
                        continue;
                    }
                    butn.onClick.AddListener(() =>
                    {
                        OnMenuButtonClick(index);
                    });

                    // Values are stored in tenths for display, so 25 is shown as "2.5" and 100 as
                    // "10".
                    butn.GetComponentInChildren<Text>().text = (integers[index] / 10f).ToString();

                    _BetMenuButtons[index] = butn;
                }
            }
        }

        /// <summary>
        /// With s false this toggles the auto panel. With s true it always hides it, e.g. open plus
        /// s=false closes it, closed plus s=false opens it, and any state plus s=true ends closed.
        /// </summary>
        internal void ToggleAutoRoot(bool s = false)
        {
            if (m_AutoRootGo != null)
            {
                if (m_AutoRootGo.activeSelf || s)
                {
                    m_AutoRootGo.SetActive(false);
                }
                else
                {
                    m_AutoRootGo.SetActive(true);
                }
            }
        }
    }
}
