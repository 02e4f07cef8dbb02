/*
 * Drives the Five Dragons button bar. It wires each serialized button once, shows or hides the bet
 * menu, auto-play panel and gamble button, and enables or disables the betting buttons as the
 * table changes. Most taps play a click sound and are passed through ClickRoot to the current
 * UIGame17Root, and nothing further happens when no root exists. ResetInit must run before the
 * serialized buttons respond, because only it adds their listeners, and OnDestroy removes them.
 * BuildBetMenu makes one button per bet value, and each of those buttons reports its index to
 * ChangeBetByIndex.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>The button bar of Five Dragons (one per layout); each button goes to UIGame17Root.</summary>
    internal sealed class UIGame17Button : MonoBehaviour
    {
        [SerializeField] private Button m_LeaveButton;
        [SerializeField] private Button m_MusicButton;
        [SerializeField] private Button m_BankButton;
        [SerializeField] private Button m_RefreshButton;
        [SerializeField] private Button m_RuleButton;
        [Header("Main Game")]
        [SerializeField] private GameObject m_MainButtonsRoot;
        [SerializeField] private Button m_BetAddButton;
        [SerializeField] private Button m_BetCutButton;
        [SerializeField] private Button m_BetMenuButton;
        [SerializeField] private GameObject m_BetMenuRoot;
        [SerializeField] private GameObject m_BetMenuButtonPrefab;
        [SerializeField] private GameObject m_BetRootGo;
        [SerializeField] private Button m_GambleButton;
        [Header("Auto")]
        [SerializeField] private Button m_AutoButton;
        [SerializeField] private GameObject m_AutoRootGo;
        // In the order of m_AutoTimes.
        [SerializeField] private Button[] m_AutoTimesButtons;
        /// <summary>
        /// These are the auto-play round counts. OnAutoTimesClick sends the entry at the tapped
        /// button's index, so with these defaults the third button sends 50, and a button past the
        /// array's end sends nothing.
        /// </summary>
        [SerializeField] private int[] m_AutoTimes = new int[] { 10, 20, 50, 100 };
        [SerializeField] private Button m_AutoCloseButton;
        [SerializeField] private Text m_AutoCountText;
        [SerializeField] private RectTransform m_AutoIcon;

        /// <summary>
        /// Holds the buttons made by BuildBetMenu, one slot per bet value; a slot stays null when
        /// that prefab copy had no Button.
        /// </summary>
        private Button[] _betMenuButtons;
        /// <summary>
        /// The running auto-icon spin, if any, kept so SetAutoTotalView and OnDestroy can end it.
        /// </summary>
        private Tweener _autoIconTween;
        /// <summary>
        /// Set by the first ResetInit. Without it, each later ResetInit would add every listener
        /// again, and one tap would run its handler several times.
        /// </summary>
        private bool _listening;

        /// <summary>
        /// Resets the bar to its idle look on every call, hiding the bet menu, the auto panel and
        /// the gamble button, even when the listeners are already in place.
        /// </summary>
        internal void ResetInit()
        {
            HideBetRoot();
            SetAutoPanelActive(false);
            SetCheck(false);
            if (_listening)
            {
                return;
            }
            _listening = true;
            AddListener(m_LeaveButton, OnLeaveClick);
            AddListener(m_MusicButton, OnMusicClick);
            AddListener(m_BankButton, OnBankClick);
            AddListener(m_RefreshButton, OnRefreshClick);
            AddListener(m_RuleButton, OnRuleClick);
            AddListener(m_BetAddButton, () => OnBetStepClick(1));
            AddListener(m_BetCutButton, () => OnBetStepClick(-1));
            AddListener(m_BetMenuButton, OnBetMenuClick);
            AddListener(m_GambleButton, OnGambleClick);
            AddListener(m_AutoButton, OnAutoClick);
            AddListener(m_AutoCloseButton, OnAutoCloseClick);
            if (m_AutoTimesButtons != null)
            {
                for (int i = 0; i < m_AutoTimesButtons.Length; i++)
                {
                    // Copies i so each lambda keeps its own index, because all iterations share
                    // the loop variable and a lambda would otherwise read its final value.
                    int index = i;
                    AddListener(m_AutoTimesButtons[i], () => OnAutoTimesClick(index));
                }
            }
            if (m_BankButton != null)
            {
                // The bank button shows only when LoginManager allows the cashier and the extended
                // skin is off.
                m_BankButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().CanShowCashier() && !LMMonoSingleton<LoginManager>.GetInstance().IsExtendedSkin());
            }
            SetMusicState(LMMonoSingleton<SoundManager>.GetInstance().IsSoundOn());
        }

        internal void SetAllButtonCanNotBeClick()
        {
            Any(false);
        }

        /// <summary>
        /// Sets the bet, auto, auto-close and gamble buttons together, while leave, music, bank,
        /// refresh and rule stay as they are.
        /// </summary>
        internal void Any(bool clickable)
        {
            SetInteractable(m_BetAddButton, clickable);
            SetInteractable(m_BetCutButton, clickable);
            SetInteractable(m_BetMenuButton, clickable);
            SetInteractable(m_AutoButton, clickable);
            SetInteractable(m_GambleButton, clickable);
            SetInteractable(m_AutoCloseButton, clickable);
        }

        internal void SetAutoTotalView(bool isAutoRunning, int autoCount, bool rotateIcon)
        {
            // No rounds left counts as not running, whatever the caller passes. For example,
            // SetAutoTotalView(true, 0, false) re-enables the bet and auto buttons and hides the
            // count.
            if (autoCount <= 0)
            {
                isAutoRunning = false;
            }
            if (m_AutoCountText != null)
            {
                m_AutoCountText.gameObject.SetActive(autoCount > 0);
                m_AutoCountText.text = autoCount.ToString();
            }
            if (m_AutoCloseButton != null)
            {
                m_AutoCloseButton.gameObject.SetActive(autoCount > 0);
                // Re-enabled on every call, so the close button can be tapped during auto-play
                // even after Any(false) or SetCloseBtn(false) disabled it.
                m_AutoCloseButton.interactable = true;
            }
            SetInteractable(m_BetAddButton, !isAutoRunning);
            SetInteractable(m_BetCutButton, !isAutoRunning);
            SetInteractable(m_BetMenuButton, !isAutoRunning);
            SetInteractable(m_AutoButton, !isAutoRunning);
            // Ends any earlier spin first, jumping it to its end state, so the icon never has two
            // spins at once.
            if (_autoIconTween != null)
            {
                _autoIconTween.Kill(true);
                _autoIconTween = null;
            }
            if (rotateIcon && m_AutoIcon != null)
            {
                _autoIconTween = GameTiming.SpinRectWithCallback(m_AutoIcon, null);
            }
        }

        /// <summary>
        /// Works like Any, but leaves the gamble button untouched.
        /// </summary>
        internal void SetCloseBtn(bool enable)
        {
            SetInteractable(m_BetAddButton, enable);
            SetInteractable(m_BetCutButton, enable);
            SetInteractable(m_BetMenuButton, enable);
            SetInteractable(m_AutoButton, enable);
            SetInteractable(m_AutoCloseButton, enable);
        }

        /// <summary>
        /// The gamble button is both visible and clickable only when hasWin is true.
        /// </summary>
        internal void SetCheck(bool hasWin)
        {
            if (m_GambleButton != null)
            {
                m_GambleButton.gameObject.SetActive(hasWin);
                m_GambleButton.interactable = hasWin;
            }
        }

        internal void vSetButtonsActive(bool active)
        {
            if (m_MainButtonsRoot != null)
            {
                m_MainButtonsRoot.SetActive(active);
            }
            // Hiding the bar also closes the bet menu and the auto panel, so they do not come back
            // already open.
            if (!active)
            {
                HideBetRoot();
                SetAutoPanelActive(false);
            }
        }

        // In the free game the bet is fixed: a bet button opens the auto-play menu.
        internal void ChangeGameAuto()
        {
            // Toggles the panel, opening it when closed and closing it when open; with no panel,
            // nothing happens.
            SetAutoPanelActive(m_AutoRootGo != null && !m_AutoRootGo.activeSelf);
        }

        internal void ClickPlusOrReduce()
        {
            HideBetRoot();
        }

        // Child 0 is sound on, child 1 sound off.
        internal void SetMusicState(bool isOn)
        {
            // Both icon children are needed; with fewer, the icon is left as it is.
            if (m_MusicButton == null || m_MusicButton.transform.childCount < 2)
            {
                return;
            }
            Image on = m_MusicButton.transform.GetChild(0).GetComponent<Image>();
            Image off = m_MusicButton.transform.GetChild(1).GetComponent<Image>();
            if (on != null)
            {
                on.enabled = isOn;
            }
            if (off != null)
            {
                off.enabled = !isOn;
            }
        }

        internal void SetAutoPanelActive(bool active)
        {
            if (m_AutoRootGo != null)
            {
                m_AutoRootGo.SetActive(active);
            }
        }

        internal void HideBetRoot()
        {
            if (m_BetRootGo != null)
            {
                m_BetRootGo.SetActive(false);
            }
        }

        // Bets are held in tenths (25 shows as 2.5).
        internal void BuildBetMenu(int[] bets)
        {
            // Destroys the previous menu first, so a repeat call replaces it rather than adding a
            // second set.
            if (_betMenuButtons != null)
            {
                foreach (Button old in _betMenuButtons)
                {
                    if (old != null)
                    {
                        Destroy(old.gameObject);
                    }
                }
                _betMenuButtons = null;
            }
            // An empty or missing list, prefab or parent leaves no menu at all, since the old one
            // is already gone.
            if (bets == null || bets.Length == 0 || m_BetMenuButtonPrefab == null || m_BetMenuRoot == null)
            {
                return;
            }
            _betMenuButtons = new Button[bets.Length];
            for (int i = 0; i < bets.Length; i++)
            {
                // As in ResetInit, each button keeps its own index, and its object name is that
                // index too.
                int index = i;
                GameObject go = Instantiate(m_BetMenuButtonPrefab, m_BetMenuRoot.transform);
                go.name = index.ToString();
                go.SetActive(true);
                Button button = go.GetComponent<Button>();
                if (button == null)
                {
                    // A prefab copy with no Button is dropped, its slot stays null, and that bet
                    // value gets no menu entry.
                    Destroy(go);
                    continue;
                }
                button.onClick.AddListener(() => OnBetMenuItemClick(index));
                Text label = go.GetComponentInChildren<Text>();
                if (label != null)
                {
                    // Dividing by 10f keeps the fraction, whereas integer division would show 25
                    // as 2.
                    label.text = (bets[index] / 10f).ToString();
                }
                _betMenuButtons[index] = button;
            }
        }

        private void OnLeaveClick()
        {
            ClickRoot(root => root.HandleExitRequest());
        }

        private void OnMusicClick()
        {
            // Plays no click sound. The state is read again after the toggle so the icon matches
            // what SoundManager reports.
            SoundManager sound = LMMonoSingleton<SoundManager>.GetInstance();
            if (sound.IsSoundOn())
            {
                sound.MuteSound();
            }
            else
            {
                sound.UnmuteSound();
            }
            SetMusicState(sound.IsSoundOn());
        }

        private void OnBankClick()
        {
            PlayClick();
            GameTiming.OpenBankPage(true);
        }

        private void OnRefreshClick()
        {
            ClickRoot(root => root.SendRefreshBalance());
        }

        private void OnRuleClick()
        {
            ClickRoot(root => root.ShowRule());
        }

        private void OnBetStepClick(int step)
        {
            ClickRoot(root => root.ChangeBet(step));
        }

        private void OnBetMenuClick()
        {
            // With no bet menu root, the tap is ignored and no sound plays.
            if (m_BetRootGo == null)
            {
                return;
            }
            PlayClick();
            m_BetRootGo.SetActive(!m_BetRootGo.activeSelf);
        }

        private void OnBetMenuItemClick(int index)
        {
            // Closes the menu before the root changes the bet; index is the position in the list
            // given to BuildBetMenu.
            HideBetRoot();
            ClickRoot(root => root.ChangeBetByIndex(index));
        }

        private void OnGambleClick()
        {
            UIGame17Root root = UIGame17Root.Instance();
            // Taps count only while the root reports the gamble as open.
            if (root == null || !root.IsGambleOpen)
            {
                return;
            }
            PlayClick();
            // Hiding the button first means it cannot be tapped again until SetCheck(true) runs.
            SetCheck(false);
            root.SendAutoPlayStopRequest();
        }

        private void OnAutoClick()
        {
            PlayClick();
            SetAutoPanelActive(m_AutoRootGo != null && !m_AutoRootGo.activeSelf);
        }

        private void OnAutoTimesClick(int index)
        {
            PlayClick();
            SetAutoPanelActive(false);
            UIGame17Root root = UIGame17Root.Instance();
            // Guards index against an m_AutoTimes shorter than the button list, as may be set in
            // the Inspector.
            if (root != null && m_AutoTimes != null && index < m_AutoTimes.Length)
            {
                root.SendAutoTimes(m_AutoTimes[index]);
            }
        }

        private void OnAutoCloseClick()
        {
            ClickRoot(root => root.ResetGameButtons());
        }

        private static void PlayClick()
        {
            // The sound name comes from LocManager for one key, so every tap on the bar plays the
            // same sound.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_CLICK_SPIN));
        }

        private static void ClickRoot(System.Action<UIGame17Root> action)
        {
            // The sound plays even when no root exists and the action is skipped.
            PlayClick();
            UIGame17Root root = UIGame17Root.Instance();
            if (root != null)
            {
                action(root);
            }
        }

        private static void AddListener(Button button, UnityEngine.Events.UnityAction action)
        {
            if (button != null)
            {
                button.onClick.AddListener(action);
            }
        }

        private static void SetInteractable(Button button, bool interactable)
        {
            if (button != null)
            {
                button.interactable = interactable;
            }
        }

        private void OnDestroy()
        {
            // Drops the listeners ResetInit added to the serialized buttons.
            Button[] buttons = { m_LeaveButton, m_MusicButton, m_BankButton, m_RefreshButton, m_RuleButton, m_BetAddButton, m_BetCutButton, m_BetMenuButton, m_GambleButton, m_AutoButton, m_AutoCloseButton };
            foreach (Button button in buttons)
            {
                if (button != null)
                {
                    button.onClick.RemoveAllListeners();
                }
            }
            if (m_AutoTimesButtons != null)
            {
                foreach (Button button in m_AutoTimesButtons)
                {
                    if (button != null)
                    {
                        button.onClick.RemoveAllListeners();
                    }
                }
            }
            if (_autoIconTween != null)
            {
                // Kill(false) stops the spin where it is instead of completing it.
                _autoIconTween.Kill(false);
            }
        }
    }
}
