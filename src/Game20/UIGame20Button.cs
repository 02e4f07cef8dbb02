/*
 * Connects the game's on-screen buttons to handlers and lets the UIGame20Root singleton drive
 * their look and state. Most handlers play a click sound and forward the action to the root;
 * several play the sound only when the root's call returns true, so the root decides whether a
 * click counts. RegisterButtonListeners must run before any click reaches a handler, and OnDestroy
 * detaches listeners again. In the other direction, the root calls the internal methods to set the
 * spin button's auto counter and greyed state, lock hold buttons by index and rebuild the bet rate
 * menu from a list. The spin icon tween and the built rate buttons are kept in the two private
 * fields between calls.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
    /// <summary>
    /// Most members null-check the serialized references, so a reference left empty in the
    /// inspector is skipped rather than throwing.
    /// </summary>
    internal sealed class UIGame20Button : MonoBehaviour
    {
        #region Serializable
        [SerializeField] private Button m_LeaveButton;        // 离开
        [SerializeField] private Button m_MusicButton;        // (静音  声音打开)按键 音效启用的按钮
        [SerializeField] private Button m_BankButton;         // 存钱罐按钮
        [SerializeField] private Button m_RefreshButton;        // 刷新按钮

        [Header("Main Game")]
        [SerializeField] private Button m_BetAddButton;       // "下注加"按键
        [SerializeField] private Button m_BetCutButton;       // "下注减"按键
        [SerializeField] private Button m_BetMenuButton;    // 选择倍率按钮
        [SerializeField] private Button m_SpinButton;         // SPIN按钮
        /// <summary>
        /// Index i of this array and index i of m_HoldReelButton are treated as a pair:
        /// LockHeldIndices disables both with the same index.
        /// </summary>
        [SerializeField] private Button[] m_HoldButton;       // 锁按钮组
        /// <summary>
        /// Each click passes the array index to UIGame20Root.clickHoldIcon.
        /// </summary>
        [SerializeField] private Button[] m_HoldReelButton;   //整列锁按钮组
        [SerializeField] private GameObject m_BetMenuRoot;    // 菜单根节点
        [SerializeField] private GameObject m_BetMenuButtonPrefab;    // 菜单按钮预制体


        [Header("Auto")]
        [SerializeField] private GameObject m_AutoRootGo;     // 自动菜单根节点
        [SerializeField] private Button m_AutoCancelButton;   // ends auto play

        [Header("Bet")]
        [SerializeField] private GameObject m_BetRootGo;      // 下注菜单根节点

        [Header("Rule")]
        [SerializeField] private Button m_RuleOpenButton;     // 打开游戏规则按钮

        [Header("Special")]
        [SerializeField] private Button m_SpecialForSkipAniButton; // 用于跳过一些当前无法赢钱的场景
        #endregion

        #region Variables
        /// <summary>
        /// Tween that rotates the spin button's auto icon; setAutoButtonState kills it before it
        /// starts a new one, so at most one tween is held here.
        /// </summary>
        private Tweener _spinTurnTW;
        /// <summary>
        /// Rate buttons created by BuildBetMenu, indexed by position in the rate list; null after
        /// clearBetMenuButton, and stays null when the list or the prefab is missing.
        /// </summary>
        private Button[] _BetMenuButtons;
        #endregion

        #region Built-In

        /// <summary>
        /// 下注菜单按钮
        /// </summary>
        private void onClickBetMenuButon()
        {
            // When no game is running, the bet panel is closed and the click gets no sound;
            // otherwise each click flips the panel's visibility.
            if (m_BetRootGo != null)
            {
                if (!UIGame20Root.GetInstance().IsGaming())
                {
                    m_BetRootGo.SetActive(false);
                    return;
                }

                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));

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


        // 注册所有按钮的点击事件
        internal void RegisterButtonListeners()
        {
            if (m_BetRootGo != null)
            {
                // The bet panel always starts hidden, whatever state it had in the scene.
                m_BetRootGo.SetActive(false);
            }

            if (m_MusicButton != null)
            {
                // The icon child is shown when sound is off at registration time; OnBtnEventMute
                // updates it after that.
                SetMusicIconState(!GameHelpers.IsSoundEnabled());
                m_MusicButton.onClick.AddListener(OnBtnEventMute);
            }
            if(m_BankButton != null)
            {
                // The bank button stays visible only if the cashier can be shown and the extended
                // skin is not active; the second SetActive ANDs with the result of the first.
                m_BankButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().CanShowCashier());
                m_BankButton.gameObject.SetActive(m_BankButton.gameObject.activeSelf && !LMMonoSingleton<LoginManager>.GetInstance().IsExtendedSkin());

                m_BankButton.onClick.AddListener(onBankButtonClick);
            }

            if(m_RefreshButton != null)
            {
                m_RefreshButton.onClick.AddListener(onRefreshGameUIClick);
            }
            if (m_LeaveButton != null)
            {

                m_LeaveButton.onClick.AddListener(onMenuButtonClick);
            }

            if (m_BetAddButton != null)
            {
                m_BetAddButton.onClick.AddListener(onAddBetButton);
            }

            if (m_BetCutButton != null)
            {
                m_BetCutButton.onClick.AddListener(onCutBetButton);
            }

            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.onClick.AddListener(onClickBetMenuButon);
            }
            if (m_SpinButton != null)
            {
                m_SpinButton.onClick.AddListener(onClikcSpinButton);
            }
            if (m_RuleOpenButton != null)
            {
                m_RuleOpenButton.onClick.AddListener(onTurnOnRuleClick);
            }
            if (m_SpecialForSkipAniButton != null)
            {
                m_SpecialForSkipAniButton.onClick.AddListener(onSkipAniClick);
            }

            if (m_HoldButton != null)
            {
                for (int i = 0; i < m_HoldButton.Length; i++)
                {
                    // A for loop shares one variable across iterations, so without this copy every
                    // delegate would see the final value, i == Length, and index out of range.
                    int localI = i;

                    m_HoldButton[localI].onClick.AddListener(delegate
                    {
                        onClickHoldButton(localI);
                    });
                }
            }

            if (m_HoldReelButton != null)
            {
                for (int i = 0; i < m_HoldReelButton.Length; i++)
                {
                    int localI = i;

                    m_HoldReelButton[localI].onClick.AddListener(delegate
                    {
                        onHoldReelClick(localI);
                    });
                }
            }

            if (m_AutoCancelButton != null)
            {
                m_AutoCancelButton.onClick.AddListener(onRestoreNormalButtonClick);
            }
        }
        #endregion



        private void onMenuButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            UIGame20Root.GetInstance().turnOnMenu();
        }

        private void onHoldReelClick(int p)
        {
            // The click sound plays only when the root accepts the reel lock.
            if (UIGame20Root.GetInstance().clickHoldIcon(p))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            }
        }




        /// <summary>
        /// Makes every hold and reel hold button clickable again; LockHeldIndices calls this first,
        /// so each call replaces the previous lock set instead of adding to it.
        /// </summary>
        private void resetButtonLockState()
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
        /// UI刷新按钮
        /// </summary>
        private void onRefreshGameUIClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            // The click sound plays first; the root then handles the refresh.
            UIGame20Root.GetInstance().onTurnOnRefresh();
        }

        private void OnDestroy()
        {
            // Listeners attached as named methods are removed one by one; the other buttons use
            // RemoveAllListeners, which also clears the index-capturing delegates that could not
            // be removed by reference.
            if (m_LeaveButton != null)
            {
                m_LeaveButton.onClick.RemoveListener(onMenuButtonClick);
            }
            // 音效按键
            if (m_MusicButton != null)
            {
                m_MusicButton.onClick.RemoveListener(OnBtnEventMute);
            }

            if (m_BankButton != null)
            {
                m_BankButton.onClick.RemoveListener(onBankButtonClick);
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
                    int localI = i;

                    m_HoldButton[localI].onClick.RemoveAllListeners();
                }
            }

            if (m_HoldReelButton != null)
            {
                for (int i = 0; i < m_HoldReelButton.Length; i++)
                {
                    int localI = i;

                    m_HoldReelButton[localI].onClick.RemoveAllListeners();
                }
            }
        }

        /// <summary>
        /// With autoNum 0, canClick is forced to false. Example: canClick true, autoNum 0 shows
        /// text_des, hides the counter and icon, then greys the spin button only if the root is in
        /// its special state. Example: canClick true, autoNum 5 shows "5" and the auto icon and
        /// greys the button. A negative autoNum shows text_des but does not force canClick.
        /// </summary>
        private void setAutoButtonState(bool canClick, int autoNum, bool isplaytween)
        {
            try
            {
                if (m_SpinButton == null)
                {
                    return;
                }
                if (_spinTurnTW != null)
                {
                    // Kill(true) completes the tween before killing it, so the icon ends its
                    // rotation at the final pose instead of stopping mid-turn.
                    _spinTurnTW.Kill(true);
                    _spinTurnTW = null;
                }


                if (autoNum == 0)
                {
                    canClick = false;
                }

                // Children are found by name; a missing child makes Find return null, and the
                // exception lands in the catch below, where it is only logged.
                m_SpinButton.transform.Find("text_des").gameObject.SetActive(autoNum <= 0);
                m_SpinButton.transform.Find("text_auto").gameObject.SetActive(autoNum > 0);
                m_SpinButton.transform.Find("icon_auto").gameObject.SetActive(autoNum > 0);
                m_SpinButton.transform.Find("text_auto").GetComponent<Text>().text =
                    autoNum.ToString();

                if (!canClick)
                {
                    if (UIGame20Root.GetInstance().IsSpecial)
                    {
                        DisableSpinButton();
                    }
                    else
                    {
                        EnableSpinButton();
                    }
                }
                else
                {
                    DisableSpinButton();
                }

                // This toggles the Button component itself, apart from the interactable flag set
                // by Enable/DisableSpinButton; with canClick true the component is disabled and
                // ignores clicks.
                m_SpinButton.enabled = !canClick;
                if (isplaytween)
                {
                    // The returned tween is kept so the next call can kill it.
                    _spinTurnTW = GameHelpers.SpinRectTransform(m_SpinButton.transform.Find("icon_auto").GetComponent<RectTransform>(), null);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("set spain button error! " + e.Message);
            }

        }
        /// <summary>
        /// Old rate buttons are cleared first, so a null or empty list, or a missing prefab, leaves
        /// the menu empty. Each clone is named and ordered by its index, and clicking it passes
        /// that index to onClickBetOption.
        /// </summary>
        internal void BuildBetMenu(int[] rateList)
        {
            clearBetMenuButton();

            if (rateList == null || rateList.Length == 0) return;
            if (m_BetMenuButtonPrefab == null) return;
            _BetMenuButtons = new Button[rateList.Length];

            for (int i = 0; i < rateList.Length; i++)
            {
                // Copied so each lambda captures its own index rather than the shared loop
                // variable.
                int localI = i;

                var bb = UnityEngine.Object.Instantiate(m_BetMenuButtonPrefab, m_BetMenuRoot.transform);
                bb.name = i.ToString();
                bb.SetActive(true);
                bb.transform.localScale = Vector3.one;
                bb.transform.SetSiblingIndex(i);
                var button = bb.GetComponent<Button>();
                // A clone without a Button gets no listener and leaves its slot in _BetMenuButtons
                // null.
                if (button == null)
                {
                    UnityEngine.Object.Destroy(button);
                    continue;
                }

                button.onClick.AddListener(() => onClickBetOption(localI));

                // The label shows the rate divided by 10: 25 reads "2.5" and 100 reads "10". The
                // prefab needs a Text child, or this line throws.
                button.GetComponentInChildren<Text>().text =
                    (rateList[localI] / 10f).ToString();

                _BetMenuButtons[localI] = button;
            }
        }

        /// <summary>
        /// 清空按钮根节点的下的所有按钮
        /// </summary>
        private void clearBetMenuButton()
        {
            // Only active Button components under the root are found, the root's own Button
            // included if it has one. Destroy is deferred to the end of the frame, so the old
            // objects sit next to the new clones until then.
            _BetMenuButtons = m_BetMenuRoot.GetComponentsInChildren<Button>();
            if (_BetMenuButtons != null)
            {
                for (int i = 0; i < _BetMenuButtons.Length; i++)
                {
                    UnityEngine.Object.Destroy(_BetMenuButtons[i].gameObject);
                }
            }
            _BetMenuButtons = null;
        }


        #region UI Method
        /// <summary>
        /// 禁用下注相关按钮
        /// </summary>
        internal void DisableBetControls()
        {
            // The bet menu, bet add and bet cut buttons are greyed together, so the bet cannot
            // change in any of these ways.
            setBetMenuButtonEnable(false);
        }

        /// <summary>
        /// 启用下注相关按钮
        /// </summary>
        internal void OnBetEnabled()
        {
            setBetMenuButtonEnable(true);
        }

        /// <summary>
        /// p is a step: the cut button passes -1 and the add button passes +1. The sound plays only
        /// when changeBetMenu accepts the change.
        /// </summary>
        private void onClickMenuButton(int p)
        {

            if (UIGame20Root.GetInstance().changeBetMenu(p))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            }
        }

        /// <summary>
        /// 开启spain按钮点击
        /// </summary>
        internal void EnableSpinButton()
        {
            if (m_SpinButton != null)
            {

                try
                {

                    // Hiding the image_mask overlay removes the grey look; DisableSpinButton shows
                    // it again. Both also set interactable, so the look and the clickability stay
                    // in step.
                    m_SpinButton.transform.Find("image_mask").gameObject.SetActive(false);
                    m_SpinButton.interactable = true;
                }
                catch (Exception e)
                {
                    Debug.Log("spin button gray error !!!" + e.Message);
                }
            }
        }

        private void onQuitGameButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            UIGame20Root.GetInstance().turnOnMenu();
        }

        /// <summary>
        /// SPAIN按键 点击处理
        /// </summary>
        private void onClikcSpinButton()
        {
            // The spin sound plays only if the root actually starts the reels.
            if (UIGame20Root.GetInstance().rotateReel())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK_SPIN));
            }
        }

        /// <summary>
        /// lock按键 点击处理
        /// </summary>
        /// <param name="p">lock的按钮</param>
        private void onClickHoldButton(int p)
        {
            // Passes the button index with false; the sound plays only when the root reports a
            // change.
            if (UIGame20Root.GetInstance().refreshholdState(p, false))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            }
        }


        //设置下注菜单的状态
        private void setBetMenuButtonEnable(bool canuseable)
        {
            // Each of the three bet controls is set to the same flag; a missing one is skipped.
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.interactable = canuseable;
            }

            if (m_BetCutButton != null)
            {
                m_BetCutButton.interactable = canuseable;
            }

            if (m_BetAddButton != null)
            {
                m_BetAddButton.interactable = canuseable;
            }
        }

        /// <summary>
        /// 关闭比例菜单
        /// </summary>
        internal void HideBetPanel()
        {
            // Closes only; a later click on the bet menu button toggles the panel open again.
            if (m_BetRootGo != null)
            {
                m_BetRootGo.SetActive(false);
            }
        }

        private void onRestoreNormalButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            // Plays the click sound, then asks the root to leave auto play.
            UIGame20Root.GetInstance().onRestoreNormal();
        }


        /// <summary>
        /// 设置spain按钮无法点击
        /// </summary>
        internal void DisableSpinButton()
        {
            if (m_SpinButton != null)
            {
                try
                {
                    // Missing image_mask makes Find return null; the exception is caught and
                    // logged, so interactable is not changed in that case.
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
        /// 设置音效按钮图标
        /// </summary>
        /// <param name="isUse"></param>
        internal void SetMusicIconState(bool isUse)
        {
            try
            {
                // Assumes the music button has at least two children and an Image on the one at
                // index 1; otherwise the error is logged and the icon stays as it was.
                m_MusicButton.transform.GetChild(1).GetComponent<Image>().enabled = isUse;
            }
            catch (Exception e)
            {
                Debug.LogError("change mute button image error ." + e.Message);
            }
        }

        private void onTurnOnRuleClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            UIGame20Root.GetInstance().onTurnOnRule();
        }

        #region ui interface
        /// <summary>
        /// Entry point the root uses to update the spin button and the auto menu area in one call,
        /// with the same canClick and autoNum for both.
        /// </summary>
        internal void ApplySpinAndAutoState(bool canClick, int autoNum, bool isplaytween)
        {
            setAutoButtonState(canClick, autoNum, isplaytween);
            openAutoSelectRootNode(canClick, autoNum);
        }

        /// <summary>
        /// 显示或隐藏选择倍率按钮
        /// </summary>
        internal void ShowBetMenuButton(bool isShow)
        {
            if (m_BetMenuButton != null)
            {
                m_BetMenuButton.gameObject.SetActive(isShow);
            }
        }

        /// <summary>
        /// 显示或隐藏存钱罐和刷新按钮
        /// </summary>
        internal void SetBankRefreshVisible(bool isShow)
        {
            if (m_BankButton != null)
            {
                m_BankButton.gameObject.SetActive(isShow);
            }
            if (m_RefreshButton != null)
            {
                m_RefreshButton.gameObject.SetActive(isShow);
            }
        }

        /// <summary>
        /// 锁定指定索引的锁按钮 其余恢复可点击
        /// </summary>
        internal void LockHeldIndices(params int[] holdBtnIndex)
        {
            // Example with five hold buttons and indices (1, 7, -1): all are re-enabled, button 1
            // is greyed, 7 and -1 are ignored, and reel hold button 1 is greyed as well if it
            // exists. Calling with no arguments gives an empty array and only re-enables. If
            // m_HoldButton is null, the method returns before the reel buttons are reset.
            if (m_HoldButton == null)
            {
                return;
            }
            resetButtonLockState();
            if (holdBtnIndex != null)
            {
                for (int i = 0; i < holdBtnIndex.Length; i++)
                {
                    if (0 <= holdBtnIndex[i] && holdBtnIndex[i] < m_HoldButton.Length)
                    {
                        m_HoldButton[holdBtnIndex[i]].interactable = false;
                    }
                    if (m_HoldReelButton != null && 0 <= holdBtnIndex[i] && holdBtnIndex[i] < m_HoldReelButton.Length)
                    {
                        m_HoldReelButton[holdBtnIndex[i]].interactable = false;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 开启自动选择播放的的头部节点
        /// </summary>
        /// <param name="isActive">是否开启</param>
        /// <param name="autoNum">自动次数</param>
        private void openAutoSelectRootNode(bool isActive, int autoNum = 0)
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
        /// 打开和关闭自动下注菜单节点
        /// </summary>
        /// <param name="forceClose"></param>
        internal void ToggleAutoRoot(bool forceClose = false)
        {
            // forceClose always closes the auto menu; without it each call flips the menu's
            // visibility.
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

        private void onBankButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            // The true argument is passed straight to the bank page helper.
            GameHelpers.OpenBankPage(true);
        }
        /// <summary>
        /// 选择倍率的按钮 点击处理
        /// </summary>
        /// <param name="p">倍率点击的</param>
        private void onClickMenuIndexButton(int p)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            UIGame20Root.GetInstance().onAddBetByMenu(p);
        }

        private void OnBtnEventMenu()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            UIGame20Root.GetInstance().turnOnMenu();
        }

        private void onCutBetButton()
        {
            // A step of -1 lowers the bet through onClickMenuButton.
            onClickMenuButton(-1);
        }

        private void OnBtnEventMute()
        {
            // The current setting selects both the value saved and the icon state: with sound
            // enabled it saves true and shows the icon child, otherwise it saves false and hides
            // it.
            if (GameHelpers.IsSoundEnabled())
            {
                GameHelpers.SaveSoundSetting(true);
                SetMusicIconState(true);
            }
            else
            {
                GameHelpers.SaveSoundSetting(false);
                SetMusicIconState(false);
            }
        }

        private void onSkipAniClick()
        {
            // The click sound and the skip happen only when the root reports that the current
            // animation can be skipped.
            if (UIGame20Root.GetInstance().canSkipAni())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
                UIGame20Root.GetInstance().onSkipAni();
            }
        }

        private void onSkipFreeAniClick()
        {
            // Does the same check and call as onSkipAniClick.
            if (UIGame20Root.GetInstance().canSkipAni())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
                UIGame20Root.GetInstance().onSkipAni();
            }
        }

        #endregion State Set

        private void onAddBetButton()
        {
            // A step of +1 raises the bet through onClickMenuButton.
            onClickMenuButton(1);
        }

        /// <summary>
        /// 倍率菜单中的按钮 点击处理
        /// </summary>
        /// <param name="p">倍率索引</param>
        private void onClickBetOption(int p)
        {
            // The index is the button's position in the rate list given to BuildBetMenu. Unlike
            // the other handlers, this one plays no click sound.
            UIGame20Root.GetInstance().onAddBetByMenu(p);
        }
    }
}
