/*
 * Drives the slot game's on-screen buttons. BindButtonListeners wires the serialized Buttons to
 * private handlers. Those handlers play a click sound and forward each request to the UIGame19Root
 * singleton, in several cases playing the sound only when the root reports success. The root and
 * other callers push state back through the internal methods, which gray out or enable the spin
 * button, lock bet and hold buttons, rebuild the bet list from an array of bet values, and swap
 * the music and sound icons. The spin icon's rotation tween is kept in a field so each state
 * update can stop the previous one, and OnDestroy detaches listeners when the object goes away.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// Button references are checked for null before binding, so an empty inspector slot leaves
    /// that control unwired instead of throwing during setup.
    /// </summary>
    internal sealed class UIGame19Button : MonoBehaviour
    {
        //---------------Button------------------
        [SerializeField] private Button m_LeaveButton;
        [SerializeField] private Button m_MusicButton;
        [SerializeField] private Button m_SoundButton;
        [SerializeField] private Button m_BankButton;
        [SerializeField] private Button m_RefreshButton;
        //--------------Main Game----------------
        [Header("Main Game")]
        [SerializeField] private Button m_BetAddButton;
        [SerializeField] private Button m_BetCutButton;
        [SerializeField] private Button m_BetMenuButton;
        [SerializeField] private Button m_SpinButton;
        /// <summary>
        /// m_HoldButton and m_HoldReelButton are matched by index: LockHoldButtons locks the same
        /// index in both, and a click passes that index to the root.
        /// </summary>
        [SerializeField] private Button[] m_HoldButton;
        [SerializeField] private Button[] m_HoldReelButton;
        /// <summary>
        /// Parent under which bet entries are cloned, and from which its Button children are
        /// destroyed on each rebuild.
        /// </summary>
        [SerializeField] private GameObject m_BetMenuRoot;
        /// <summary>
        /// Template cloned once per bet value; a clone needs a Button and a Text somewhere beneath
        /// it to become a working entry.
        /// </summary>
        [SerializeField] private GameObject m_BetMenuButtonPrefab;
        //----------------Auto 設定-------------
        [Header("Auto")]
        [SerializeField] private GameObject m_AutoRootGo;
        /// <summary>One button per auto-play count, in the order of m_AutoTimes.</summary>
        [SerializeField] private Button[] m_AutoTimesButtons;
        /// <summary>
        /// Counts offered for auto play; m_AutoTimesButtons[i] sends m_AutoTimes[i], and entries
        /// beyond the shorter of the two arrays are ignored.
        /// </summary>
        [SerializeField] private int[] m_AutoTimes = new int[] { 10, 20, 50, 100 };
        [SerializeField] private Button m_AutoCancelButton;
        [SerializeField] private Button m_AutoPauseButton;
        //--------------Bet Menu設定------------
        [Header("Bet")]
        [SerializeField] private GameObject m_BetRootGo;
        //-------------Rule----------------
        [Header("Rule")]
        [SerializeField] private Button m_RuleOpenButton;
        //--------------Special----------------
        [Header("Special")]
        [SerializeField] private Button m_SpecialForSkipAniButton;

        /// <summary>
        /// Rotation tween started by the last spin state update; kept so the next update can kill
        /// it before starting another on the same icon.
        /// </summary>
        private Tweener _spinTurnTW;
        /// <summary>
        /// Bet entries indexed by bet position; a slot stays null when its clone had no Button, and
        /// the whole field is null after a clear or when no menu was built.
        /// </summary>
        private Button[] _BetMenuButtons;

        /// <summary>
        /// Updates the spin button and then the skip-animation button with the same auto-play
        /// values; RefreshSpinState makes the same two calls.
        /// </summary>
        internal void ApplySpinState(bool isAutoRunning, int autoCount, bool rotateIcon)
        {
            SetSpinButtonState(isAutoRunning, autoCount, rotateIcon);
            SetSkipAniButtonState(isAutoRunning, autoCount);
        }

        private void SetSkipAniButtonState(bool isAutoRunning, int autoCount = 0)
        {
            try
            {
            }
            catch (Exception e)
            {
                Debug.LogError("set auto button error! " + e.Message);
            }
        }

        /// <summary>
        /// (共用)設置【Spin button】icon 轉圈圈效果
        /// </summary>
        private void SetSpinButtonState(bool isAutoRunning, int autoCount, bool rotateIcon)
        {
            // Redraws the spin button from the auto-play count. A missing child named text_des,
            // text_auto or icon_auto throws inside the try, and the exception is only logged, so
            // the remaining steps are skipped.
            try
            {
                if (m_SpinButton == null)
                {
                    return;
                }
                // Kill(true) completes the old tween before killing it, so the icon is left at the
                // tween's end state rather than mid-rotation.
                if (_spinTurnTW != null)
                {
                    _spinTurnTW.Kill(true);
                    _spinTurnTW = null;
                }

                // A count of zero means auto play has run out, so the button is treated as idle
                // even if the caller passed true. Example: (true, 0, false) shows text_des, hides
                // the counter and, unless a request is pending, enables the button. A negative
                // count also shows text_des but keeps the caller's flag.
                if (autoCount == 0)
                {
                    isAutoRunning = false;
                }
                // text_des is the idle label, while text_auto and icon_auto show the remaining
                // count: autoCount 12 hides text_des and shows "12". The counter text is written
                // even when hidden, so a count of 0 leaves "0" in the hidden label.
                m_SpinButton.transform.Find("text_des").gameObject.SetActive(autoCount <= 0);
                m_SpinButton.transform.Find("text_auto").gameObject.SetActive(autoCount > 0);
                m_SpinButton.transform.Find("icon_auto").gameObject.SetActive(autoCount > 0);
                m_SpinButton.transform.Find("text_auto").GetComponent<Text>().text = autoCount.ToString();

                // While auto play runs, or while the root still waits on a request, the button is
                // grayed and made non-interactable, so the player cannot start another spin;
                // otherwise the mask is removed and the button is enabled.
                bool isStop = isAutoRunning || UIGame19Root.Instance.IsRequestPending;
                if (isStop)
                {
                    GrayOutSpinButton();
                }
                else
                {
                    EnableSpinButton();
                }

                // Turning off the Button component itself during auto play stops it from taking
                // clicks, regardless of the interactable flag set just above.
                m_SpinButton.enabled = !isAutoRunning;

                // The new tween is stored so that the next call can stop it at the top of this
                // method.
                if (rotateIcon)
                {
                    _spinTurnTW = UiTweenHelpers.SpinRectTransform(m_SpinButton.transform.Find("icon_auto").GetComponent<RectTransform>(), null);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("set spain button error! " + e.Message);
            }
        }

        /// <summary>
        /// Same two calls as ApplySpinState.
        /// </summary>
        internal void RefreshSpinState(bool isAutoRunning, int autoCount, bool rotateIcon)
        {
            SetSpinButtonState(isAutoRunning, autoCount, rotateIcon);
            SetSkipAniButtonState(isAutoRunning, autoCount);
        }

        /// <summary>
        /// Opens the auto panel when it is closed and closes it when it is open; forceClose set to
        /// true always closes it. Nothing happens when m_AutoRootGo is unset.
        /// </summary>
        internal void ToggleAutoPanel(bool forceClose = false)
        {
            if (m_AutoRootGo != null)
            {
                if (m_AutoRootGo.activeSelf || forceClose)
                {
                    m_AutoRootGo.SetActive(false);
                }
                else
                {
                    m_AutoRootGo.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Same behavior as ToggleAutoPanel, on the same panel.
        /// </summary>
        internal void ToggleAutoRoot(bool forceClose = false)
        {
            if (m_AutoRootGo != null)
            {
                if (m_AutoRootGo.activeSelf || forceClose)
                {
                    m_AutoRootGo.SetActive(false);
                }
                else
                {
                    m_AutoRootGo.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Closes the bet list panel; HideBetRoot does the same.
        /// </summary>
        internal void HideBetRootTapped()
        {
            if (m_BetRootGo != null)
            {
                m_BetRootGo.SetActive(false);
            }
        }

        internal void HideBetRoot()
        {
            if (m_BetRootGo != null)
            {
                m_BetRootGo.SetActive(false);
            }
        }

        /// <summary>
        /// (共用)Clean Bet Menu Buttons
        /// </summary>
        private void ClearBetMenuButtons()
        {
            // Collects the Button components under the menu root and destroys their GameObjects.
            // Unity destroys objects at the end of the frame, so old entries still sit under the
            // root while a rebuild in the same frame adds new ones.
            _BetMenuButtons = m_BetMenuRoot.GetComponentsInChildren<Button>();
            if (_BetMenuButtons != null)
            {
                for (int i = 0; i < _BetMenuButtons.Length; i++)
                {
                    Destroy(_BetMenuButtons[i].gameObject);
                }
            }

            // Reset, so callers see no menu until RebuildBetMenu or BuildBetMenu fills a new
            // array.
            _BetMenuButtons = null;
        }

        internal void BindButtonListeners()
        {
            // The bet list starts closed.
            if (m_BetRootGo != null)
            {
                m_BetRootGo.SetActive(false);
            }

            if (m_MusicButton != null)
            {
                // The icon starts from the stored music setting: when IsMusicOff returns true, the
                // off icon is shown.
                SetMusicButtonIcon(!UiTweenHelpers.IsMusicOff());
                m_MusicButton.onClick.AddListener(OnMusicClicked);
            }

            if (m_SoundButton != null)
            {
                ApplySoundButtonIcon(!UiTweenHelpers.IsSoundDisabled());
                m_SoundButton.onClick.AddListener(OnSoundClicked);
            }

            if (m_BankButton != null)
            {
                // The bank button ends up visible only when the cashier may be shown and the
                // extended skin is not in use; the second line reads the first line's result
                // through activeSelf.
                m_BankButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().CanShowCashier());
                m_BankButton.gameObject.SetActive(m_BankButton.gameObject.activeSelf && !LMMonoSingleton<LoginManager>.GetInstance().IsExtendedSkin());
                m_BankButton.onClick.AddListener(OnBankClicked);
            }

            if (m_RefreshButton != null)
            {
                m_RefreshButton.onClick.AddListener(OnRefreshClicked);
            }

            if (m_LeaveButton != null)
            {
                m_LeaveButton.onClick.AddListener(OnLeaveClicked);
            }

            if (m_BetAddButton != null)
            {
                m_BetAddButton.onClick.AddListener(OnBetAddClicked);
            }

            if (m_BetCutButton != null)
            {
                m_BetCutButton.onClick.AddListener(OnBetCutClicked);
            }

            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.onClick.AddListener(OnBetMenuClicked);
            }

            if (m_SpinButton != null)
            {
                m_SpinButton.onClick.AddListener(OnSpinClicked);
            }

            if (m_RuleOpenButton != null)
            {
                m_RuleOpenButton.onClick.AddListener(OnRuleOpenClicked);
            }

            if (m_SpecialForSkipAniButton != null)
            {
                m_SpecialForSkipAniButton.onClick.AddListener(OnSkipAniClicked);
            }

            if (m_HoldButton != null)
            {
                for (int i = 0; i < m_HoldButton.Length; i++)
                {
                    // idx is copied per iteration so each lambda captures its own value; capturing
                    // i directly would give every hold button the loop's final value.
                    int idx = i;
                    m_HoldButton[idx].onClick.AddListener(() =>
                    {
                        OnHoldClicked(idx);
                    });
                }
            }

            if (m_HoldReelButton != null)
            {
                for (int i = 0; i < m_HoldReelButton.Length; i++)
                {
                    // Copied per iteration for the same reason as idx above, so each reel button
                    // reports its own index.
                    int index = i;
                    m_HoldReelButton[index].onClick.AddListener(() =>
                    {
                        OnHoldReelClicked(index);
                    });
                }
            }

            if (m_AutoTimesButtons != null)
            {
                // Binds only as many buttons as both arrays cover. With three buttons and the
                // default four counts, the buttons send 10, 20 and 50, and 100 goes unused.
                for (int i = 0; i < m_AutoTimesButtons.Length && i < m_AutoTimes.Length; i++)
                {
                    // Copied per iteration so each count button sends its own count.
                    int times = m_AutoTimes[i];
                    m_AutoTimesButtons[i].onClick.AddListener(() =>
                    {
                        OnAutoTimesClicked(times);
                    });
                }
            }

            if (m_AutoCancelButton != null)
            {
                m_AutoCancelButton.onClick.AddListener(OnAutoCancelClicked);
            }

            if (m_AutoPauseButton != null)
            {
                m_AutoPauseButton.onClick.AddListener(OnAutoPauseClicked);
            }
        }

        /// <summary>
        /// Delegates to BindButtonListeners, which also redoes the initial bet-panel, icon and
        /// bank-visibility setup.
        /// </summary>
        internal void ReattachButtonListeners()
        {
            BindButtonListeners();
        }

        /// <summary>
        /// (共用)設定【Music button】聲音開關
        /// </summary>
        internal void SetMusicButtonIcon(bool isOn)
        {
            try
            {
                // Expects at least two children: child 0 is the off icon and child 1 is the on
                // icon, so isOn true shows child 1. With fewer children GetChild throws, and the
                // error is only logged.
                m_MusicButton.transform.GetChild(0).gameObject.SetActive(!isOn);
                m_MusicButton.transform.GetChild(1).gameObject.SetActive(isOn);
            }
            catch (Exception e)
            {
                Debug.LogError("change mute button image error ." + e.Message);
            }
        }

        /// <summary>
        /// Same effect as SetMusicButtonIcon.
        /// </summary>
        internal void ApplyMusicButtonIcon(bool isOn)
        {
            SetMusicButtonIcon(isOn);
        }

        /// <summary>
        /// (共用)設定【Sound button】聲音開關
        /// </summary>
        internal void ApplySoundButtonIcon(bool isOn)
        {

            try
            {
                // Uses the same child layout as the music button: child 0 is shown when sound is
                // off and child 1 when it is on.
                m_SoundButton.transform.GetChild(0).gameObject.SetActive(!isOn);
                m_SoundButton.transform.GetChild(1).gameObject.SetActive(isOn);
            }
            catch (Exception e)
            {
                Debug.LogError("change mute button image error ." + e.Message);
            }
        }

        private void OnBetAddClicked()
        {
            // Asks for one bet position up; the root decides whether the change is allowed.
            ChangeBet(1);
        }

        private void OnBetCutClicked()
        {
            // Asks for one bet position down, with the same check by the root.
            ChangeBet(-1);
        }

        /// <summary>
        /// (共用)設定【bet列表】上下按鈕功能開闗
        /// </summary>
        private void SetBetButtonsInteractable(bool interactable)
        {
            // The menu, minus and plus buttons always receive the same flag, so the bet cannot be
            // changed through one while the others are locked.
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.interactable = interactable;
            }

            if (m_BetCutButton != null)
            {
                m_BetCutButton.interactable = interactable;
            }

            if (m_BetAddButton != null)
            {
                m_BetAddButton.interactable = interactable;
            }
        }

        /// <summary>
        /// (共用)Bet Menu Buttons Click
        /// </summary>
        /// <param name="betIndex"></param>
        private void OnBetMenuItemClicked(int betIndex)
        {
            // Passes the clicked entry's position in the list, not its bet value, to the root.
            UIGame19Root.Instance.SendBetIndex(betIndex);
        }

        /// <summary>
        /// (共用)Clean and Create Bet Menu Buttons
        /// </summary>
        /// <param name="betResult"></param>
        internal void RebuildBetMenu(int[] betResult)
        {
            // Clears first, so a null or empty array or a missing prefab leaves the menu empty
            // rather than still showing the old entries.
            ClearBetMenuButtons();
            if (betResult == null || betResult.Length == 0)
            {
                return;
            }
            if (m_BetMenuButtonPrefab == null)
            {
                return;
            }

            _BetMenuButtons = new Button[betResult.Length];

            for (int i = 0; i < betResult.Length; i++)
            {
                int index = i;
                GameObject btnGo = Instantiate(m_BetMenuButtonPrefab, m_BetMenuRoot.transform);
                btnGo.name = index.ToString();
                btnGo.SetActive(true);
                btnGo.transform.localScale = Vector3.one;
                // Puts entry i at child position i under the root, ahead of any old entries that
                // are still waiting to be destroyed.
                btnGo.transform.SetSiblingIndex(index);

                Button btn = btnGo.GetComponent<Button>();
                // A clone without a Button is destroyed, and its slot in _BetMenuButtons stays
                // null; later entries keep their own indices.
                if (btn == null)
                {
                    Destroy(btnGo);
                    continue;
                }

                btn.onClick.AddListener(() =>
                {
                    OnBetMenuItemClicked(index);
                });

                // Labels show the value divided by ten: 25 shows 2.5 and 100 shows 10. If the
                // prefab has no Text under the button, this line throws and the method stops with
                // the remaining entries unbuilt.
                btn.GetComponentInChildren<Text>().text = (betResult[index] / 10f).ToString();
                _BetMenuButtons[index] = btn;
            }

        }

        /// <summary>
        /// (共用)Clean and Create Bet Menu Buttons
        /// </summary>
        /// <param name="betResult"></param>
        internal void BuildBetMenu(int[] betResult)
        {
            // Same steps as RebuildBetMenu.
            ClearBetMenuButtons();
            if (betResult == null || betResult.Length == 0)
            {
                return;
            }
            if (m_BetMenuButtonPrefab == null)
            {
                return;
            }

            _BetMenuButtons = new Button[betResult.Length];

            for (int i = 0; i < betResult.Length; i++)
            {
                int index = i;
                GameObject btnGo = Instantiate(m_BetMenuButtonPrefab, m_BetMenuRoot.transform);
                btnGo.name = index.ToString();
                btnGo.SetActive(true);
                btnGo.transform.localScale = Vector3.one;
                btnGo.transform.SetSiblingIndex(index);

                Button btn = btnGo.GetComponent<Button>();
                if (btn == null)
                {
                    Destroy(btnGo);
                    continue;
                }

                btn.onClick.AddListener(() =>
                {
                    OnBetMenuItemClicked(index);
                });

                btn.GetComponentInChildren<Text>().text = (betResult[index] / 10f).ToString();
                _BetMenuButtons[index] = btn;
            }
        }

        /// <summary>
        /// UnlockBetControls and UnlockBetButtons both re-enable the three bet buttons;
        /// DisableBetButtons and LockBetButtons both disable them.
        /// </summary>
        internal void UnlockBetControls()
        {
            SetBetButtonsInteractable(true);
        }

        internal void DisableBetButtons()
        {
            SetBetButtonsInteractable(false);
        }

        /// <summary>
        /// Sets both buttons directly, so passing true shows the bank button even where
        /// BindButtonListeners hid it because of the cashier or skin check. SetBankRefreshShown
        /// does the same.
        /// </summary>
        internal void SetBankRefreshVisible(bool visible)
        {
            if (m_BankButton != null)
            {
                m_BankButton.gameObject.SetActive(visible);
            }

            if (m_RefreshButton != null)
            {
                m_RefreshButton.gameObject.SetActive(visible);
            }
        }

        private void OnSpinClicked()
        {
            // The click sound plays only when the root accepts the start request, so a refused
            // spin is silent.
            if (UIGame19Root.Instance.RequestGameStart())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_SPINCLICK));
            }
        }

        private void OnScrollClicked()
        {
            if (!UIGame19Root.Instance.IsMyPlayNow)
            {
                return;
            }

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.HandleScrollState();
        }

        private void OnAutoCancelClicked()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));
            // Hands the cancel to the root, which owns the auto-play state; the pause button below
            // does the same through ApplyAutoPausedState.
            UIGame19Root.Instance.ClearAutoPlay();
        }

        private void OnAutoRefreshClicked()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.RefreshButtonsAfterAutoAlt();
        }

        private void OnAutoPauseClicked()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.ApplyAutoPausedState();
        }

        private void OnBetMenuClicked()
        {
            if (m_BetRootGo != null)
            {
                // When the root reports that spinning is not allowed, the list is forced closed
                // and no sound plays; otherwise the click toggles the list open or closed.
                if (!UIGame19Root.Instance.CanSpinCheck())
                {
                    m_BetRootGo.SetActive(false);
                    return;
                }

                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));

                if (m_BetRootGo.activeSelf)
                {
                    m_BetRootGo.SetActive(false);
                }
                else
                {
                    m_BetRootGo.SetActive(true);
                }
            }
        }

        private void OnRuleOpenClicked()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.ShowRulePageAlt();
        }

        private void OnSkipAniClicked()
        {
            // Ignored unless the root reports IsMyPlayNow, so no sound plays and no state changes
            // outside the player's own play.
            if (!UIGame19Root.Instance.IsMyPlayNow)
            {
                return;
            }

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.HandleSpinButtonState();
        }

        /// <summary>
        /// (共用)設定Hold按鈕狀態
        /// </summary>
        /// <param name="holdBtnIndex"></param>
        internal void LockHoldButtons(params int[] holdBtnIndex)
        {
            // With no hold buttons assigned, nothing is changed, not even the reel buttons.
            if (m_HoldButton == null)
            {
                return;
            }

            // Every hold and reel button is unlocked first, so each call gives the complete locked
            // set. With five buttons, LockHoldButtons(0, 2) leaves 1, 3 and 4 usable, and a call
            // with no arguments unlocks them all.
            ResetHoldButtons();

            if (holdBtnIndex != null)
            {
                for (int i = 0; i < holdBtnIndex.Length; i++)
                {
                    // An index outside an array is skipped for that array, so index 7 with five
                    // buttons changes nothing.
                    if (0 <= holdBtnIndex[i] && holdBtnIndex[i] < m_HoldButton.Length)
                    {
                        m_HoldButton[holdBtnIndex[i]].interactable = false;
                    }

                    if (m_HoldReelButton != null
                        && 0 <= holdBtnIndex[i] && holdBtnIndex[i] < m_HoldReelButton.Length)
                    {
                        m_HoldReelButton[holdBtnIndex[i]].interactable = false;
                    }
                }
            }
        }

        /// <summary>
        /// (共用)設定Hold按鈕狀態
        /// </summary>
        /// <param name="holdBtnIndex"></param>
        internal void LockHeldButtons(int[] holdBtnIndex)
        {
            // Same steps as LockHoldButtons but takes an explicit array; null leaves every button
            // unlocked.
            if (m_HoldButton == null)
            {
                return;
            }

            ResetHoldButtons();

            if (holdBtnIndex != null)
            {
                for (int i = 0; i < holdBtnIndex.Length; i++)
                {
                    if (0 <= holdBtnIndex[i] && holdBtnIndex[i] < m_HoldButton.Length)
                    {
                        m_HoldButton[holdBtnIndex[i]].interactable = false;
                    }

                    if (m_HoldReelButton != null
                        && 0 <= holdBtnIndex[i] && holdBtnIndex[i] < m_HoldReelButton.Length)
                    {
                        m_HoldReelButton[holdBtnIndex[i]].interactable = false;
                    }
                }
            }
        }

        /// <summary>
        /// (共用)【Hold button】狀態初始化
        /// </summary>
        private void ResetHoldButtons()
        {
            if (m_HoldButton != null)
            {
                for (int i = 0; i < m_HoldButton.Length; i++)
                {
                    m_HoldButton[i].interactable = true;
                }
            }

            if (m_HoldReelButton != null)
            {
                for (int i = 0; i < m_HoldReelButton.Length; i++)
                {
                    m_HoldReelButton[i].interactable = true;
                }
            }
        }

        /// <summary>
        /// (共用)【Spin button】狀態初始化
        /// </summary>
        internal void GrayOutSpinButton()
        {
            if (m_SpinButton != null)
            {
                try
                {
                    // Showing the image_mask child is the visible gray-out. A missing child throws
                    // here and is logged, leaving interactable unchanged.
                    m_SpinButton.transform.Find("image_mask").gameObject.SetActive(true);
                    m_SpinButton.interactable = false;
                }
                catch (Exception e)
                {
                    Debug.Log("spin button gray error !!!" + e.Message);
                }
            }
        }

        /// <summary>
        /// (共用)【Spin button】狀態初始化
        /// </summary>
        internal void EnableSpinButton()
        {
            if (m_SpinButton != null)
            {
                try
                {
                    // Hiding the mask and re-enabling input undo GrayOutSpinButton; a missing
                    // image_mask child is logged the same way.
                    m_SpinButton.transform.Find("image_mask").gameObject.SetActive(false);
                    m_SpinButton.interactable = true;
                }
                catch (Exception e)
                {
                    Debug.Log("spin button gray error !!!" + e.Message);
                }
            }
        }

        /// <summary>
        /// Shows or hides only the menu button itself, not the open list under m_BetRootGo.
        /// SetBetMenuVisible does the same.
        /// </summary>
        internal void SetBetMenuActive(bool active)
        {
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.gameObject.SetActive(active);
            }
        }

        internal void SetBetMenuVisible(bool visible)
        {
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.gameObject.SetActive(visible);
            }
        }

        /// <summary>
        /// Same effect as ApplySoundButtonIcon.
        /// </summary>
        internal void SetSoundButtonIcon(bool isOn)
        {

            try
            {
                m_SoundButton.transform.GetChild(0).gameObject.SetActive(!isOn);
                m_SoundButton.transform.GetChild(1).gameObject.SetActive(isOn);
            }
            catch (Exception e)
            {
                Debug.LogError("change mute button image error ." + e.Message);
            }
        }

        /// <summary>
        /// Same effect as EnableSpinButton.
        /// </summary>
        internal void RestoreSpinButton()
        {
            if (m_SpinButton != null)
            {
                try
                {
                    m_SpinButton.transform.Find("image_mask").gameObject.SetActive(false);
                    m_SpinButton.interactable = true;
                }
                catch (Exception e)
                {
                    Debug.Log("spin button gray error !!!" + e.Message);
                }
            }
        }

        /// <summary>
        /// Same effect as GrayOutSpinButton.
        /// </summary>
        internal void DisableSpinButton()
        {
            if (m_SpinButton != null)
            {
                try
                {
                    m_SpinButton.transform.Find("image_mask").gameObject.SetActive(true);
                    m_SpinButton.interactable = false;
                }
                catch (Exception e)
                {
                    Debug.Log("spin button gray error !!!" + e.Message);
                }
            }
        }

        internal void UnlockBetButtons()
        {
            SetBetButtonsInteractable(true);
        }

        internal void LockBetButtons()
        {
            SetBetButtonsInteractable(false);
        }

        internal void SetBankRefreshShown(bool visible)
        {
            if (m_BankButton != null)
            {
                m_BankButton.gameObject.SetActive(visible);
            }

            if (m_RefreshButton != null)
            {
                m_RefreshButton.gameObject.SetActive(visible);
            }
        }

        private void OnLeaveClicked()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.ToggleQuitBoxAlt();
        }

        private void OnMusicClicked()
        {
            // Flips the stored setting and the icon together, so after each click the icon matches
            // the setting.
            if (UiTweenHelpers.IsMusicOff())
            {
                UiTweenHelpers.ApplyMusicSetting(true);
                SetMusicButtonIcon(true);
            }
            else
            {
                UiTweenHelpers.ApplyMusicSetting(false);
                SetMusicButtonIcon(false);
            }
        }

        private void OnSoundClicked()
        {
            // Flips the sound setting and its icon together, in the same way as the music toggle.
            if (UiTweenHelpers.IsSoundDisabled())
            {
                UiTweenHelpers.ApplySoundSetting(true);
                ApplySoundButtonIcon(true);
            }
            else
            {
                UiTweenHelpers.ApplySoundSetting(false);
                ApplySoundButtonIcon(false);
            }
        }

        private void OnBankClicked()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));
            UiTweenHelpers.OpenBankPage(true);
        }

        private void OnRefreshClicked()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));
            UIGame19Root.Instance.RequestBalanceRefresh();
        }

        /// <summary>
        /// step is +1 or -1 from the plus and minus buttons; the sound plays only if the root
        /// applies the change.
        /// </summary>
        private void ChangeBet(int step)
        {
            if (UIGame19Root.Instance.ChangeBetByStep(step))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));
            }
        }

        private void OnHoldClicked(int holdIndex)
        {
            // Hold clicks call SendHoldReel with false, while reel clicks below call TryHoldReel.
            // Both pass the button's index, and the two play different click sounds.
            if (UIGame19Root.Instance.SendHoldReel(holdIndex, false))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));
            }
        }

        private void OnHoldReelClicked(int holdIndex)
        {
            if (UIGame19Root.Instance.TryHoldReel(holdIndex))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            }
        }

        private void OnAutoTimesClicked(int autoTimes)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_CLICK));
            // Sends the count bound at setup, such as 50 for the third button with the default
            // counts.
            UIGame19Root.Instance.SendAutoTimes2(autoTimes);
        }

        private void OnDestroy()
        {
            // Handlers bound as method groups are removed one by one; the others are cleared with
            // RemoveAllListeners, which in Unity removes only listeners added from code, not ones
            // set in the inspector.
            if (m_LeaveButton != null)
            {
                m_LeaveButton.onClick.RemoveListener(OnLeaveClicked);
            }

            if (m_MusicButton != null)
            {
                m_MusicButton.onClick.RemoveListener(OnMusicClicked);
            }

            if (m_SoundButton != null)
            {
                m_SoundButton.onClick.RemoveListener(OnSoundClicked);
            }

            if (m_BankButton != null)
            {
                m_BankButton.onClick.RemoveListener(OnBankClicked);
            }

            if (m_BetAddButton != null)
            {
                m_BetAddButton.onClick.RemoveAllListeners();
            }

            if (m_BetCutButton != null)
            {
                m_BetCutButton.onClick.RemoveAllListeners();
            }

            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.onClick.RemoveAllListeners();
            }

            if (m_SpinButton != null)
            {
                m_SpinButton.onClick.RemoveAllListeners();
            }

            if (m_RuleOpenButton != null)
            {
                m_RuleOpenButton.onClick.RemoveAllListeners();
            }

            if (m_SpecialForSkipAniButton != null)
            {
                m_SpecialForSkipAniButton.onClick.RemoveAllListeners();
            }

            if (m_HoldButton != null)
            {
                for (int i = 0; i < m_HoldButton.Length; i++)
                {
                    int idx = i;
                    m_HoldButton[idx].onClick.RemoveAllListeners();
                }
            }

            if (m_HoldReelButton != null)
            {
                for (int i = 0; i < m_HoldReelButton.Length; i++)
                {
                    int index = i;
                    m_HoldReelButton[index].onClick.RemoveAllListeners();
                }
            }
        }
    }
}
