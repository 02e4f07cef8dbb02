/*
 * Drives a betting table's bottom button bar: chip selection, the Undo/Clear/Repeat/2x/Confirm
 * action buttons in horizontal (H) and vertical (V) layouts, the menu tabs, and the slide in/out
 * of the bar. InitInputChips must run first, since it wires the input panel and every button
 * listener, and Init then fills the chip labels and picks a starting chip. Clicks are forwarded to
 * UIGame13Root, which also tells this class which actions to enable. The animations share one
 * tween list, BtnTweenerLst, so any show, hide or Init can stop tweens still running before it
 * starts new ones.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

namespace Game13
{
    public class UIGame13TableButtons : MonoBehaviour
    {
        [SerializeField]
        Text[] mBetChipsButtonsTextK;
        [SerializeField]
        Text mUndoButtonTextH;
        [SerializeField]
        Text mUndoButtonTextV;
        [SerializeField]
        Text mClearButtonTextH;
        [SerializeField]
        Text mClearButtonTextV;
        [SerializeField]
        Text mSameButtonTextH;
        [SerializeField]
        Text mSameButtonTextV;
        [SerializeField]
        Text mBet2xButtonTextH;
        [SerializeField]
        Text mBet2xButtonTextV;
        [SerializeField]
        Text mConfirmButtonTextH;
        [SerializeField]
        Text mConfirmButtonTextV;
        [SerializeField]
        Button[] mBetChipsButtonsK;
        [SerializeField]
        Button mUndoButtonH;
        [SerializeField]
        Button mUndoButtonV;
        [SerializeField]
        Button mClearButtonH;
        [SerializeField]
        Button mClearButtonV;
        [SerializeField]
        Button mSameButtonH;
        [SerializeField]
        Button mSameButtonV;
        [SerializeField]
        Button mBet2xButtonH;
        [SerializeField]
        Button mBet2xButtonV;
        [SerializeField]
        Button mConfirmButtonH;
        [SerializeField]
        Button mConfirmButtonV;
        [SerializeField]
        Button m_PaymentButton;
        [SerializeField]
        Button m_HistoryButton;
        [SerializeField]
        Button m_RuleButton;
        [SerializeField]
        Button mLeaveButton;
        [SerializeField]
        Button m_RecordButton;
        [SerializeField]
        UIGame13TableInputChips mInputChips;
        [SerializeField]
        Sprite mOnClickSprite;
        [SerializeField]
        Sprite mNoClickSprite;
        [SerializeField]
        RectTransform mMoveTfBgH= null;
        [SerializeField]
        RectTransform mMoveTfBgV = null;
        [SerializeField]
        RectTransform mMoveTfBtnBetH = null;
        [SerializeField]
        RectTransform mMoveTfBtnBetV = null;
        [SerializeField]
        RectTransform mMoveTfBtnTextH = null;
        [SerializeField]
        RectTransform mMoveTfBtnTextV = null;
        [SerializeField]
        RectTransform mMoveTfBtnChip = null;
        [SerializeField]
        RectTransform mMoveTfBtnChipText = null;
        /// <summary>
        /// Root of the video button; PlayVideoButtonShowAndHide moves only this one, apart from the
        /// bottom bar.
        /// </summary>
        [SerializeField]
        RectTransform mMoveVideoRoot = null;
        /// <summary>
        /// 当前是否为隐藏按钮状态
        /// </summary>
        bool IsHideButton = false;
        /// <summary>
        /// 视频按钮显示的时间
        /// </summary>
        float CurButtonShowTime = 0;
        /// <summary>
        ///视频是否显示
        /// </summary>
        bool IsVedioButtonShow = false;

        /// <summary>
        /// Holds the video button tween so that a new move can kill the old one first, and two
        /// tweens never drive the same transform.
        /// </summary>
        DG.Tweening.Tweener VideoButtonTweener = null;
        bool ShowLiveOffText = false;

        /// <summary>
        /// Grey at about 36% brightness (92/255) with about 54% alpha (138/255); it tints both the
        /// button image and its label.
        /// </summary>
        Color m_GrayButtonColor = new Color(92f / 255f, 92f / 255f, 92f / 255f, 138f / 255f);
        /// <summary>
        /// Chip amounts by button index; Init replaces them when given a non-null array. Init's
        /// label loop skips the final entry, so with these seven defaults only buttons 0 to 5 get
        /// amounts and the rest show "?".
        /// </summary>
        int[] OneChips = new int[] { 1000, 5000, 10000, 50000, 100000, 500000, -1 };
        /// <summary>
        /// Local Y that a selected chip button and its label are raised to; unselected chips sit at
        /// Y 0.
        /// </summary>
        float BetJumpY = 15f;
        float BetJumpTime = 0.01f;
        /// <summary>
        /// Index of the chip button now raised, or -1 when none is, as right after Init resets it.
        /// </summary>
        int CurJumpedChipsBtnIndex = -1;
        /// <summary>
        /// The chip raised before the current one; OnInputClose raises it again when the
        /// custom-amount input is closed without a value.
        /// </summary>
        int PreJumpedChipsBtnIndex = -1;
        /// <summary>
        /// Every live tween from JumpBtn and JumpBgUiPos; each one removes itself when it
        /// completes, and KillAllTweener stops whatever is left.
        /// </summary>
        List<DG.Tweening.Tweener> BtnTweenerLst = new List<DG.Tweening.Tweener>();
        readonly float VedioButtonShowTime = 10f;
        readonly float VideoButtonHideY = -50f;
        /// <summary>
        /// Seconds the video button takes to move in PlayVideoButtonShowAndHide.
        /// </summary>
        float ShowTweenTime = 0.3f;

        /// <summary>
        /// 设置底部按钮的隐藏状态
        /// </summary>
        void SetShowUIH(bool show)
        {

            // The flag is inverted: passing true deactivates all eight bar parts, and false
            // activates them.
            mMoveTfBgH.gameObject.SetActive(!show);
            mMoveTfBgV.gameObject.SetActive(!show);
            mMoveTfBtnBetH.gameObject.SetActive(!show);
            mMoveTfBtnTextH.gameObject.SetActive(!show);
            mMoveTfBtnBetV.gameObject.SetActive(!show);
            mMoveTfBtnTextV.gameObject.SetActive(!show);
            mMoveTfBtnChip.gameObject.SetActive(!show);
            mMoveTfBtnChipText.gameObject.SetActive(!show);
        }
        /// <summary>
        /// 点击下注
        /// </summary>
        /// <param name="OnlyJump">是否仅仅只是弹起按钮</param>
        /// <param name="betButton">下注按钮</param>
        /// <param name="betMoney">下注按钮数额</param>
        /// <param name="betBtnInde">下注按钮索引</param>
        void ClickCallBetChips(bool OnlyJump, Button betButton, long betMoney, int betBtnInde)
        {
            // OnlyJump is true for a real click. False comes only from Init, which snaps the
            // positions at once with no tween.
            if (OnlyJump == true)
            {
                // Clicking the chip that is already raised does nothing, unless it is the last
                // (custom-amount) button, which reopens the input panel with its number reset.
                if (CurJumpedChipsBtnIndex == betBtnInde)
                {
                    if (betBtnInde == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.ResetNumber();
                        mInputChips.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Raise the clicked chip and its label holder (the Text's parent) together,
                    // because they are separate objects that move in step.
                    JumpBtn(betButton.gameObject, BetJumpY);
                    JumpBtn(mBetChipsButtonsTextK[betBtnInde].transform.parent.gameObject, BetJumpY);


                    // With nothing raised yet, record the new index at once; Pre becomes -1.
                    if (CurJumpedChipsBtnIndex == -1)
                    {
                        PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                        CurJumpedChipsBtnIndex = betBtnInde;
                    }
                    else
                    {
                        // Lower the old chip. The indices change only in the OnComplete of the
                        // 0.01 s lowering tween, so for that short time CurJumpedChipsBtnIndex
                        // still names the old chip.
                        JumpBtn(mBetChipsButtonsTextK[CurJumpedChipsBtnIndex].transform.parent.gameObject, 0);
                        JumpBtn(mBetChipsButtonsK[CurJumpedChipsBtnIndex].gameObject, 0).OnComplete(delegate
                       {
                           // Runs before Cur is overwritten, so it checks the chip being lowered:
                           // if that was the custom button, its label goes back to "?" and a later
                           // OnInputClose cannot take it for a confirmed amount.
                           if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
                           {
                               mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = "?";
                           }
                           BetUiHelper.FitFontSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
                           PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                           CurJumpedChipsBtnIndex = betBtnInde;
                       });
                    }
                    // Choosing the custom button opens the input panel; OverBet or OnInputClose
                    // finishes that choice. Any other button whose index is inside OneChips sets
                    // its fixed amount as the current chip.
                    if (betBtnInde == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.ResetNumber();
                        mInputChips.gameObject.SetActive(true);
                    }
                    else if (betBtnInde < OneChips.Length)
                    {
                        UIGame13Root.Instance().TrySetOneChip(OneChips[betBtnInde]);
                    }
                }

            }
            else if (CurJumpedChipsBtnIndex != betBtnInde)
            {
                // Only Init reaches this branch, just after it set Cur to -1, so the clamp turns
                // -1 into 0. The old chip and the new one are then placed at their final Y at
                // once.
                CurJumpedChipsBtnIndex = Mathf.Clamp(CurJumpedChipsBtnIndex, 0, mBetChipsButtonsK.Length - 1);
                var ChipControEndPos = mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition;
                mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition = new Vector3(ChipControEndPos.x, 0);
                // The label holder is placed at its button's x, not at its own, so each label is
                // lined up under its chip.
                mBetChipsButtonsTextK[CurJumpedChipsBtnIndex].transform.parent.GetComponent<RectTransform>().localPosition = new Vector3(ChipControEndPos.x, 0);
                ChipControEndPos = betButton.GetComponent<RectTransform>().localPosition;
                betButton.GetComponent<RectTransform>().localPosition = new Vector3(ChipControEndPos.x, BetJumpY);
                mBetChipsButtonsTextK[betBtnInde].transform.parent.GetComponent<RectTransform>().localPosition = new Vector3(ChipControEndPos.x, BetJumpY);
                PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                CurJumpedChipsBtnIndex = betBtnInde;
                // The custom button sets no amount here; that waits for input through OverBet.
                if (betBtnInde != mBetChipsButtonsK.Length - 1)
                {
                    UIGame13Root.Instance().TrySetOneChip(OneChips[betBtnInde]);
                }
            }
            //音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CHIPS));
        }
        /// <summary>
        /// 置灰所有按钮
        /// </summary>
        public void DisableAllButtons()
        {
            // Action buttons disabled and grey, Repeat (Same) disabled as well.
            SetButtonUndoAndLeftClearConfirm(false);
            SetSameState(false);
        }

        /// <summary>
        /// 启用下注操作按钮
        /// </summary>
        public void EnableActionButtons()
        {
            // Action buttons usable, Repeat disabled; ArmSameButtonNow is the reverse.
            SetButtonUndoAndLeftClearConfirm(true);
            SetSameState(false);
        }

        /// <summary>
        /// 显示底部按钮
        /// </summary>
        public void ShowButtonsChecked(bool Show = true)
        {
            // Any running slide is killed first, so an unfinished hide cannot complete and
            // deactivate the bar after this show.
            IsHideButton = false;
            KillAllTweener();
            if (Show == true)
            {
                // Animated show: place the parts at their hidden offsets, activate them, then
                // tween each one to zero. Only the mMoveTfBgH tween calls DelayMothodForSelect,
                // which snaps all eight parts to zero in case a shorter tween ended off target.
                SetStates(false);
                SetShowUIH(false);
                JumpBgUiPos(mMoveTfBgH, Vector2.zero).OnComplete(DelayMothodForSelect);
                JumpBgUiPos(mMoveTfBgV, Vector2.zero);
                JumpBgUiPos(mMoveTfBtnBetH, Vector2.zero);
                JumpBgUiPos(mMoveTfBtnTextH, Vector2.zero);
                JumpBgUiPos(mMoveTfBtnBetV, Vector2.zero);
                JumpBgUiPos(mMoveTfBtnTextV, Vector2.zero);
                JumpBgUiPos(mMoveTfBtnChip, Vector2.zero);
                JumpBgUiPos(mMoveTfBtnChipText, Vector2.zero);
            }
            else
            {
                // Instant show: everything goes straight to zero and is activated.
                SetStates(true);
                SetShowUIH(false);
            }
        }

        /// <summary>
        /// Must run only once, through InitInputChips; a second call would add every listener again
        /// and each click would fire twice.
        /// </summary>
        void InitBtnButtonEvent()
        {
            m_HistoryButton.onClick.AddListener(OnHistoryButtonClick);
            m_RuleButton.onClick.AddListener(OnRuleButtonClick);
            m_RecordButton.onClick.AddListener(OnRecordButtonClick);
            m_PaymentButton.onClick.AddListener(OnPaymentButtonClick);

            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                // The copy is needed because a C# for-loop variable is shared by all iterations;
                // capturing i would make every lambda see the final value. Buttons past the end of
                // OneChips pass -1 as their amount.
                int index = i;
                mBetChipsButtonsK[index].onClick.AddListener(() => { ClickCallBetChips(true, mBetChipsButtonsK[index], index < OneChips.Length ? OneChips[index] : -1, index); });
            }

            mConfirmButtonH.onClick.AddListener(OnConfirmButtonClick);
            mConfirmButtonV.onClick.AddListener(OnConfirmButtonClick);
            mClearButtonH.onClick.AddListener(OnClearButtonClick);
            mClearButtonV.onClick.AddListener(OnClearButtonClick);
            mSameButtonH.onClick.AddListener(OnSameButtonClick);
            mSameButtonV.onClick.AddListener(OnSameButtonClick);
            mUndoButtonH.onClick.AddListener(OnUndoButtonClick);
            mUndoButtonV.onClick.AddListener(OnUndoButtonClick);
            mBet2xButtonH.onClick.AddListener(OnBet2xButtonClick);
            mBet2xButtonV.onClick.AddListener(OnBet2xButtonClick);
            mLeaveButton.onClick.AddListener(OnLeaveButtonClick);
        }



        private void OnRecordButtonClick()
        {
            UIGame13Root.Instance().OpenPanelRequest(MenuTab.Record, true);
            //音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
        }

        /// <summary>
        /// 仅启用续投按钮
        /// </summary>
        public void ArmSameButtonNow()
        {
            // Only Repeat is usable; the other actions are disabled and grey.
            SetButtonUndoAndLeftClearConfirm(false);
            SetSameState(true);
        }
        /// <summary>
        /// 移动视频按钮
        /// </summary>
        void PlayVideoButtonShowAndHide(float time)
        {
            // Kill(false) stops the old tween without completing it, so its OnComplete does not
            // snap the root to the old target.
            if (VideoButtonTweener != null)
            {
                VideoButtonTweener.Kill(false);
                VideoButtonTweener = null;
            }
            // The parameter is a target local Y, not a time; the completion also sets X to 0 and
            // lands exactly on that Y.
            VideoButtonTweener = mMoveVideoRoot.DOLocalMoveY(time, ShowTweenTime).OnComplete(() =>
            {
                mMoveVideoRoot.localPosition = new Vector2(0, time);
            });
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void InitInputChips()
        {
            // Callbacks are hooked up before the listeners, so the first click on the custom chip
            // already has OverBet and OnInputClose in place; the panel starts hidden.
            mInputChips.Init();
            mInputChips.onInputOk = OverBet;
            mInputChips.onInputClose = OnInputClose;
            mInputChips.gameObject.SetActive(false);
            InitBtnButtonEvent();
        }

        /// <summary>
        /// 关闭下注输入面板
        /// </summary>
        void OnInputClose(long input)
        {
            // Acts only if the custom chip is the raised one and its label is still "?", meaning
            // no amount was confirmed. The selection then returns to the previous chip, and that
            // chip's amount stays the current one.
            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
            {
                Text chipText = mBetChipsButtonsTextK[CurJumpedChipsBtnIndex];
                if (chipText.text.CompareTo("?") == 0)
                {
                    JumpBtn(mBetChipsButtonsK[CurJumpedChipsBtnIndex].gameObject, 0);
                    JumpBtn(mBetChipsButtonsTextK[CurJumpedChipsBtnIndex].transform.parent.gameObject, 0);

                    // Raise the chip that was selected before, so one chip is still raised after
                    // the panel closes.
                    JumpBtn(mBetChipsButtonsK[PreJumpedChipsBtnIndex].gameObject, BetJumpY);
                    JumpBtn(mBetChipsButtonsTextK[PreJumpedChipsBtnIndex].transform.parent.gameObject, BetJumpY);

                    CurJumpedChipsBtnIndex = PreJumpedChipsBtnIndex;
                }
            }
        }
        private void OnClearButtonClick()
        {
            UIGame13Root.Instance().SendBetClear();
            //音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
        }
        private void OnHistoryButtonClick()
        {
            UIGame13Root.Instance().OpenPanelRequest(MenuTab.History, true);
            //音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
        }
        /// <summary>
        /// The parameter acts as "enabled": false turns off the Button components of Confirm,
        /// Clear, Undo and 2x in both layouts and greys them; true turns them back on in white. A
        /// Button component that is turned off does not react to clicks.
        /// </summary>
        private void SetButtonUndoAndLeftClearConfirm(bool isGray)
        {
            if (isGray == false)
            {
                mConfirmButtonH.enabled = false;
                mConfirmButtonV.enabled = false;
                mClearButtonH.enabled = false;
                mClearButtonV.enabled = false;
                mUndoButtonH.enabled = false;
                mUndoButtonV.enabled = false;
                mBet2xButtonH.enabled = false;
                mBet2xButtonV.enabled = false;
                SetButtonsGray(true);
            }
            else
            {
                mConfirmButtonH.enabled = true;
                mConfirmButtonV.enabled = true;
                mClearButtonH.enabled = true;
                mClearButtonV.enabled = true;
                mUndoButtonH.enabled = true;
                mUndoButtonV.enabled = true;
                mBet2xButtonH.enabled = true;
                mBet2xButtonV.enabled = true;
                SetButtonsGray(false);
            }
        }
        /// <summary>
        /// 设置操作按钮颜色
        /// </summary>
        void SetButtonsGray(bool isGray)
        {
            // The same color goes on both image and label, so the label fades together with the
            // button.
            Color color = isGray ? m_GrayButtonColor : new Color(1f, 1f, 1f, 1f);
            mUndoButtonH.GetComponent<Image>().color = color;
            mUndoButtonTextH.color = color;
            mUndoButtonV.GetComponent<Image>().color = color;
            mUndoButtonTextV.color = color;
            mClearButtonH.GetComponent<Image>().color = color;
            mClearButtonTextH.color = color;
            mClearButtonV.GetComponent<Image>().color = color;
            mClearButtonTextV.color = color;
            mBet2xButtonH.GetComponent<Image>().color = color;
            mBet2xButtonTextH.color = color;
            mBet2xButtonV.GetComponent<Image>().color = color;
            mBet2xButtonTextV.color = color;
            mConfirmButtonH.GetComponent<Image>().color = color;
            mConfirmButtonTextH.color = color;
            mConfirmButtonV.GetComponent<Image>().color = color;
            mConfirmButtonTextV.color = color;
        }
        /// <summary>
        /// False places the eight parts at the hidden offsets from BetUiHelper, which the V button
        /// rows shift along X and the others along Y; true places them at their shown position,
        /// zero.
        /// </summary>
        public void SetStates(bool isGray)
        {
            if (isGray == false)
            {
                mMoveTfBgH.localPosition = new Vector2(0, BetUiHelper.MinBoundX);
                mMoveTfBgV.localPosition = new Vector2(0, BetUiHelper.MinBoundY);
                mMoveTfBtnBetH.localPosition = new Vector2(0, BetUiHelper.MinBoundZ);
                mMoveTfBtnTextH.localPosition = new Vector2(0, BetUiHelper.MinBoundZ);
                mMoveTfBtnBetV.localPosition = new Vector2(BetUiHelper.MaxBound, 0);
                mMoveTfBtnTextV.localPosition = new Vector2(BetUiHelper.MaxBound, 0);
                mMoveTfBtnChip.localPosition = new Vector2(0, BetUiHelper.MinBoundW);
                mMoveTfBtnChipText.localPosition = new Vector2(0, BetUiHelper.MinBoundW);

            }
            else
            {
                mMoveTfBgH.localPosition = Vector2.zero;
                mMoveTfBgV.localPosition = Vector2.zero;
                mMoveTfBtnBetH.localPosition = Vector2.zero;
                mMoveTfBtnTextH.localPosition = Vector2.zero;
                mMoveTfBtnBetV.localPosition = Vector2.zero;
                mMoveTfBtnTextV.localPosition = Vector2.zero;
                mMoveTfBtnChip.localPosition = Vector2.zero;
                mMoveTfBtnChipText.localPosition = Vector2.zero;
            }
        }

        /// <summary>
        /// Completion of the hide animation: set the final hidden positions, then deactivate the
        /// parts.
        /// </summary>
        void DelayMothodForNoSelect()
        {
            SetStates(false);
            SetShowUIH(true);
        }
        /// <summary>
        /// Completion of the show animation: set the final zero positions and keep the parts
        /// active.
        /// </summary>
        void DelayMothodForSelect()
        {
            SetStates(true);
            SetShowUIH(false);
        }
        private void OnLeaveButtonClick()
        {
            UIGame13Root.Instance().ShowLeaveBox();
            //音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
        }

        private void OnBet2xButtonClick()
        {
            UIGame13Root.Instance().SendDoubleBet();
            //音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
        }


        private void OnRuleButtonClick()
        {
            UIGame13Root.Instance().OpenPanelRequest(MenuTab.Rule, true);
            //音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
        }
        /// <summary>
        /// Auto-hide of the video button: once the real-time deadline passes, the flag is cleared
        /// first so the hide tween starts only once, not every frame.
        /// </summary>
        void Update()
        {
            //没操作时隐藏
            if (IsVedioButtonShow == true)
            {
                // realtimeSinceStartup keeps counting when Time.timeScale is 0 or slowed, so the
                // hide delay is in wall-clock seconds.
                if (CurButtonShowTime < Time.realtimeSinceStartup)
                {
                    IsVedioButtonShow = false;
                    PlayVideoButtonShowAndHide(VideoButtonHideY);
                }
            }
        }

        void OnDestroy()
        {
            // Listeners have to be removed before the fields are nulled, because UnInitBtnEvent
            // reads these references.
            UnInitBtnEvent();
            mUndoButtonTextH = null;
            mUndoButtonTextV = null;
            mClearButtonTextH = null;
            mClearButtonTextV = null;
            mSameButtonTextH = null;
            mSameButtonTextV = null;
            mBet2xButtonTextH = null;
            mBet2xButtonTextV = null;
            mConfirmButtonTextH = null;
            mConfirmButtonTextV = null;
            mBetChipsButtonsK = null;
            mBetChipsButtonsTextK = null;
            mUndoButtonH = null;
            mUndoButtonV = null;
            mClearButtonH = null;
            mClearButtonV = null;
            mSameButtonH = null;
            mSameButtonV = null;
            mBet2xButtonH = null;
            mBet2xButtonV = null;
            mConfirmButtonH = null;
            mConfirmButtonV = null;
            m_HistoryButton = null;
            m_RecordButton = null;
            m_RuleButton = null;
            mInputChips = null;
            mOnClickSprite = null;
            mNoClickSprite = null;
            m_PaymentButton = null;
            mMoveTfBgH = null;
            mMoveTfBgV = null;
            mMoveTfBtnBetH = null;
            mMoveTfBtnBetV = null;
            mMoveTfBtnTextH = null;
            mMoveTfBtnTextV = null;
            mMoveTfBtnChip = null;
            mMoveTfBtnChipText = null;
            BtnTweenerLst = null;
        }


        /// <summary>
        /// 隐藏底部按钮和下注输入面板
        /// </summary>
        public void HideButtonsNow(bool isHide = true)
        {
            // The custom-amount panel closes first, so it cannot be left open over a hidden bar.
            mInputChips.gameObject.SetActive(false);
            IsHideButton = true;
            KillAllTweener();
            if (isHide == true)
            {
                SetStates(true);
                SetShowUIH(false);
                // Reverse of ShowButtonsChecked: start from zero, tween to the hidden offsets, and
                // at the end of the mMoveTfBgH tween snap everything and deactivate it.
                JumpBgUiPos(mMoveTfBgH, new Vector2(0, BetUiHelper.MinBoundX)).OnComplete(DelayMothodForNoSelect);
                JumpBgUiPos(mMoveTfBgV, new Vector2(0, BetUiHelper.MinBoundY));
                JumpBgUiPos(mMoveTfBtnBetV, new Vector2(BetUiHelper.MaxBound, 0));
                JumpBgUiPos(mMoveTfBtnTextV, new Vector2(BetUiHelper.MaxBound, 0));
                JumpBgUiPos(mMoveTfBtnBetH, new Vector2(0, BetUiHelper.MinBoundZ));
                JumpBgUiPos(mMoveTfBtnTextH, new Vector2(0, BetUiHelper.MinBoundZ));
                JumpBgUiPos(mMoveTfBtnChip, new Vector2(0, BetUiHelper.MinBoundW));
                JumpBgUiPos(mMoveTfBtnChipText, new Vector2(0, BetUiHelper.MinBoundW));
            }
            else
            {
                // Instant hide: snap to the offsets and deactivate, with no tween.
                SetStates(false);
                SetShowUIH(true);
            }
        }

        void UnInitBtnEvent()
        {
            // Listeners added as method groups can be removed one by one. The chip buttons got
            // lambdas that cannot be matched again, so their lists are cleared completely.
            m_RecordButton.onClick.RemoveListener(OnRecordButtonClick);
            m_HistoryButton.onClick.RemoveListener(OnHistoryButtonClick);
            m_RuleButton.onClick.RemoveListener(OnRuleButtonClick);
            m_PaymentButton.onClick.RemoveListener(OnPaymentButtonClick);

            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                mBetChipsButtonsK[i].onClick.RemoveAllListeners();
            }
            mConfirmButtonH.onClick.RemoveAllListeners();
            mConfirmButtonV.onClick.RemoveAllListeners();
            mClearButtonH.onClick.RemoveAllListeners();
            mClearButtonV.onClick.RemoveAllListeners();
            mBet2xButtonH.onClick.RemoveAllListeners();
            mBet2xButtonV.onClick.RemoveAllListeners();
            mSameButtonH.onClick.RemoveAllListeners();
            mSameButtonV.onClick.RemoveAllListeners();
            mUndoButtonH.onClick.RemoveAllListeners();
            mUndoButtonV.onClick.RemoveAllListeners();
            mLeaveButton.onClick.RemoveAllListeners();
        }



        private void OnSameButtonClick()
        {
            UIGame13Root.Instance().SendSameGame();
            //音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
        }

        private void OnConfirmButtonClick()
        {
            UIGame13Root.Instance().ConfirmBetAlt();
            //音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
        }

        private void OnUndoButtonClick()
        {
            UIGame13Root.Instance().SendBetUndo();
            //音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
        }

        private void OnPaymentButtonClick()
        {
            UIGame13Root.Instance().OpenPanelRequest(MenuTab.Payment, true);
            //音效
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
        }

        /// <summary>
        /// 初始化下注面板按钮
        /// </summary>
        ///<param name="_OneChips">筹码面额</param> 
        public void Init(int[] _OneChips)
        {
            // A null array keeps the current amounts, the defaults on the first call.
            if (_OneChips != null)
            {
                OneChips = _OneChips;
            }


            // Stop leftover jump tweens and clear the selection before the positions are reset, so
            // no late OnComplete moves a chip or changes the indices afterwards.
            KillAllTweener();
            CurJumpedChipsBtnIndex = -1;
            // Drop chip buttons and their labels from index 1 onward back to Y 0; the selected
            // chip is raised again at the end.
            for(int i = 1; i < mBetChipsButtonsK.Length; i++)
            {
                var data = mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition;
                mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition = new Vector3(data.x, 0);
                mBetChipsButtonsTextK[i].transform.parent.GetComponent<RectTransform>().localPosition = new Vector3(data.x, 0);
            }
            mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = "?";
            BetUiHelper.FitFontSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
            SetButtonUndoAndLeftClearConfirm(false);
            SetSameState(false);
            int index = 0;
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                // Index i gets an amount only while i < OneChips.Length - 1; any other button
                // becomes a custom "?" button that is always enabled.
                if (i < OneChips.Length - 1)
                {
                    // Amounts of 1000 or more go through BetUiHelper.FormatAmount and are reset to
                    // white and enabled. Smaller amounts show plain digits and keep their current
                    // color and enabled state.
                    if (OneChips[i] >= 1000)
                    {
                        mBetChipsButtonsTextK[i].text = BetUiHelper.FormatAmount(OneChips[i]);
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = Color.white;
                        mBetChipsButtonsK[i].enabled = true;
                        BetUiHelper.FitFontSize(mBetChipsButtonsTextK[i], 18);
                    }
                    else
                    {
                        mBetChipsButtonsTextK[i].text = OneChips[i] + string.Empty;
                        BetUiHelper.FitFontSize(mBetChipsButtonsTextK[i], 18);
                    }


                    // A chip below the value from GetPendingResultAlt is dimmed and disabled, and
                    // index counts these chips. With ascending amounts index then points at the
                    // first chip still enabled: with the defaults and a value of 5000, only 1000
                    // is disabled, index is 1, and the 5000 chip is selected.
                    if (OneChips[i] < UIGame13Root.Instance().GetPendingResultAlt())
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = new Color(116f / 255f, 116f / 255f, 116f / 255f);
                        mBetChipsButtonsK[i].enabled = false;
                        index++;
                    }
                }
                else
                {
                    mBetChipsButtonsTextK[i].text = "?";
                    mBetChipsButtonsK[i].enabled = true;
                    BetUiHelper.FitFontSize(mBetChipsButtonsTextK[i], 18);
                }
            }
            // Select the starting chip with no animation; this also sets its amount as the current
            // chip through TrySetOneChip.
            ClickCallBetChips(false, mBetChipsButtonsK[index], OneChips[index], index);
        }



        /// <summary>
        /// 设置置灰按钮
        /// </summary>
        void SetSameState(bool isGray)
        {
            // True makes Repeat clickable and white, false disables it and greys it, the reverse
            // of SetButtonUndoAndLeftClearConfirm's flag.
            mSameButtonH.enabled = isGray;
            mSameButtonV.enabled = isGray;
            Color color = isGray ? Color.white : m_GrayButtonColor;
            mSameButtonH.GetComponent<Image>().color = color;
            mSameButtonTextH.color = color;
            mSameButtonV.GetComponent<Image>().color = color;
            mSameButtonTextV.color = color;

        }
        internal void HighlightPanelButtonNow(MenuTab openType)
        {
            // All four tabs first show the unselected sprite, so any MenuTab value not listed
            // below leaves every tab unselected.
            m_RecordButton.GetComponent<Image>().sprite = mNoClickSprite;
            m_HistoryButton.GetComponent<Image>().sprite = mNoClickSprite;
            m_RuleButton.GetComponent<Image>().sprite = mNoClickSprite;
            m_PaymentButton.GetComponent<Image>().sprite = mNoClickSprite;
            switch (openType)
            {
                case MenuTab.History:
                    m_HistoryButton.GetComponent<Image>().sprite = mOnClickSprite;
                    m_RecordButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_RuleButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_PaymentButton.GetComponent<Image>().sprite = mNoClickSprite;
                    break;
                case MenuTab.Rule:
                    m_RuleButton.GetComponent<Image>().sprite = mOnClickSprite;
                    m_RecordButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_HistoryButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_PaymentButton.GetComponent<Image>().sprite = mNoClickSprite;
                    break;
                case MenuTab.Record:
                    m_RecordButton.GetComponent<Image>().sprite = mOnClickSprite;
                    m_HistoryButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_RuleButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_PaymentButton.GetComponent<Image>().sprite = mNoClickSprite;
                    break;
                case MenuTab.Payment:
                    m_RecordButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_HistoryButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_RuleButton.GetComponent<Image>().sprite = mNoClickSprite;
                    m_PaymentButton.GetComponent<Image>().sprite = mOnClickSprite;
                    break;
            }
        }

        /// <summary>
        /// Kill(false) does not fire OnComplete, so the self-removal callbacks in JumpBtn and
        /// JumpBgUiPos do not change the list while it is being iterated. Clear then drops the
        /// killed tweens.
        /// </summary>
        void KillAllTweener()
        {
            foreach (var tweener in BtnTweenerLst)
            {
                tweener.Kill(false);

            }
            BtnTweenerLst.Clear();
        }



        /// <summary>
        /// 弹起按钮
        /// </summary>
        DG.Tweening.Tweener JumpBtn(GameObject target, float localPosY)
        {
            // The variable is declared before the tween so the OnComplete closure can remove this
            // very tween from the list; it is set before the callback can run.
            DG.Tweening.Tweener tweener = null;
            tweener = target.transform.DOLocalMoveY(localPosY, BetJumpTime).OnComplete(delegate
            {
                // Snap to the exact target Y and keep the current X, so the chip ends precisely at
                // 0 or BetJumpY.
                target.transform.localPosition = new Vector3(target.transform.localPosition.x, localPosY);
                BtnTweenerLst.Remove(tweener);
            });
            BtnTweenerLst.Add(tweener);
            return tweener;
        }

        /// <summary>
        /// 移动底部界面
        /// </summary>
        DG.Tweening.Tweener JumpBgUiPos(RectTransform target, Vector2 localPos)
        {
            DG.Tweening.Tweener tweener = null;
            // BetUiHelper.PivotX is used here as the tween duration in seconds. The list entry is
            // removed on completion but the position is not snapped; the Delay methods do the
            // snapping.
            tweener = target.DOLocalMove(localPos, BetUiHelper.PivotX).OnComplete(delegate
            {
                BtnTweenerLst.Remove(tweener);
            });
            BtnTweenerLst.Add(tweener);
            return tweener;
        }

        /// <summary>
        /// 输入下注金额确认
        /// </summary>
        void OverBet(long _MaxBet)
        {
            // The typed amount becomes the current chip first; the label then changes from "?" to
            // the value, so OnInputClose no longer treats the input as cancelled.
            UIGame13Root.Instance().TrySetOneChip(_MaxBet);
            // Same label rule as Init: 1000 or more is formatted through FormatAmount, smaller
            // values are shown as plain digits, e.g. 500 shows "500".
            if (_MaxBet >= 1000)
            {
                mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = BetUiHelper.FormatAmount(_MaxBet);
                BetUiHelper.FitFontSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
            }
            else
            {
                mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = _MaxBet + string.Empty;
                BetUiHelper.FitFontSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
            }
        }
    }
}
