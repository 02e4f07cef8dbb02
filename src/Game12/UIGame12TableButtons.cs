/*
 * Runs the betting bar of a table screen: a row of chip-value buttons, paired H and V copies of
 * the confirm, clear, undo, same and 2x buttons, three menu tab buttons and a slide-in/out
 * animation for the bar. SetUpChipInputAndVideo registers the listeners once, and clicks go to
 * UIGame12Root, which receives the chosen chip amount and the bet commands. Init labels the chip
 * buttons from a value array, grays out those below the root's last-round mark and raises the
 * lowest enabled one. Later chip clicks go through Bet, which tracks the raised button, and the
 * last chip button takes a custom value from mInputChips. Every tween created here is kept in
 * BtnTweenerLst so a new show, hide or Init can kill unfinished ones first.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game12
{
    public class UIGame12TableButtons : MonoBehaviour
    {
        /// <summary>
        /// Chip button labels, matched to mBetChipsButtonsK by index; the label at the last index
        /// belongs to the custom-value button.
        /// </summary>
        [SerializeField]
        UnityEngine.UI.Text[] mBetChipsButtonsTextK;
        [SerializeField]
        UnityEngine.UI.Text mUndoButtonTextH;
        [SerializeField]
        UnityEngine.UI.Text mUndoButtonTextV;
        [SerializeField]
        UnityEngine.UI.Text mClearButtonTextH;
        [SerializeField]
        UnityEngine.UI.Text mClearButtonTextV;
        [SerializeField]
        UnityEngine.UI.Text mSameButtonTextH;
        [SerializeField]
        UnityEngine.UI.Text mSameButtonTextV;
        [SerializeField]
        UnityEngine.UI.Text mBet2xButtonTextH;
        [SerializeField]
        UnityEngine.UI.Text mBet2xButtonTextV;
        [SerializeField]
        UnityEngine.UI.Text mConfirmButtonTextH;
        [SerializeField]
        UnityEngine.UI.Text mConfirmButtonTextV;
        /// <summary>
        /// Chip buttons in display order. The last one opens mInputChips instead of using a preset
        /// value.
        /// </summary>
        [SerializeField]
        UnityEngine.UI.Button[] mBetChipsButtonsK;
        [SerializeField]
        UnityEngine.UI.Button mUndoButtonH;
        [SerializeField]
        UnityEngine.UI.Button mUndoButtonV;
        [SerializeField]
        UnityEngine.UI.Button mClearButtonH;
        [SerializeField]
        UnityEngine.UI.Button mClearButtonV;
        [SerializeField]
        UnityEngine.UI.Button mSameButtonH;
        [SerializeField]
        UnityEngine.UI.Button mSameButtonV;
        [SerializeField]
        UnityEngine.UI.Button mBet2xButtonH;
        [SerializeField]
        UnityEngine.UI.Button mBet2xButtonV;
        [SerializeField]
        UnityEngine.UI.Button mConfirmButtonH;
        [SerializeField]
        UnityEngine.UI.Button mConfirmButtonV;
        [SerializeField]
        UnityEngine.UI.Button m_HistoryButton;
        [SerializeField]
        UnityEngine.UI.Button m_RuleButton;
        [SerializeField]
        UnityEngine.UI.Button m_PaymentButton;
        [SerializeField]
        UnityEngine.UI.Button mLeaveButton;
        [SerializeField]
        UnityEngine.UI.Button mVedioPlayButton;
        [SerializeField]
        UnityEngine.UI.Button mVedioStopButton;
        [SerializeField]
        UnityEngine.UI.Button mLiveStreamButtom;
        /// <summary>
        /// Panel for entering a custom chip value. Its ok and close callbacks are wired to
        /// OnInputOk and OnInputClose in SetUpChipInputAndVideo.
        /// </summary>
        [SerializeField]
        UIGame12TableInputChips mInputChips;
        /// <summary>
        /// Tab sprites for the horizontal layout; UpdateTabSprites swaps in the V pair when the
        /// root reports a vertical screen.
        /// </summary>
        [SerializeField]
        Sprite mOnClickSprite;
        [SerializeField]
        Sprite mNoClickSprite;
        [SerializeField]
        Sprite m_OnClickSpriteV;
        [SerializeField]
        Sprite m_NoClickSpriteV;
        /// <summary>
        /// Parts of the bar that slide together. ShowBootomEffectButton snaps them to their hidden
        /// or zero positions, MoveBtnPos tweens them, and ShowBetButton toggles whether they are
        /// active.
        /// </summary>
        [SerializeField]
        RectTransform mMoveTfBgH;
        [SerializeField]
        RectTransform mMoveTfBgV;
        [SerializeField]
        RectTransform mMoveTfBtnBetH;
        [SerializeField]
        RectTransform mMoveTfBtnBetV;
        [SerializeField]
        RectTransform mMoveTfBtnTextH;
        [SerializeField]
        RectTransform mMoveTfBtnTextV;
        [SerializeField]
        RectTransform mMoveTfBtnChip;
        [SerializeField]
        RectTransform mMoveTfBtnChipText;

        private Color m_GrayButtonColor = new Color(0.36078432f, 0.36078432f, 0.36078432f, 1);
        /// <summary>
        /// Preset chip values by button index, replaced by Init when it gets a non-null array. Init
        /// labels only the entries before the last one, so with this default button 6 shows "?" and
        /// the -1 is never displayed.
        /// </summary>
        private long[] OneChips = new long[7] { 1000, 5000, 10000, 50000, 100000, 500000, -1 };

        /// <summary>
        /// Local Y offset of a raised (selected) chip button and its label. The move tween lasts
        /// BetJumpTime seconds.
        /// </summary>
        private float BetJumpY = 15;
        private float BetJumpTime = 0.01f;
        /// <summary>
        /// Index of the currently raised chip button, or -1 when none is raised;
        /// PreJumpedChipsBtnIndex holds the one raised before it so OnInputClose can return to it.
        /// </summary>
        private int CurJumpedChipsBtnIndex = -1;
        private int PreJumpedChipsBtnIndex = -1;

        /// <summary>
        /// Live tweens started by SetTargetJumpY and MoveBtnPos. Each one removes itself on
        /// completion, and CancelBtnTween kills and clears whatever is left.
        /// </summary>
        List<Tweener> BtnTweenerLst = new List<Tweener>();


        private bool IsHideButton = false;
        private float CurButtonShowTime = 0;
        private bool IsVedioButtonShow = false;
        private Tweener VideoButtonTweener;
        private bool ShowLiveOffText = false;
        private readonly float VedioButtonShowTime = 10;
        /// <summary>
        /// Local Y given to the video play button's parent in SetUpChipInputAndVideo.
        /// </summary>
        private readonly float VideoButtonHideY = -50;
        private float ShowTweenTime = 0.30f;

        private void Update()
        {
        }

        /// <summary>
        /// One-time setup. The input panel is initialised before its callbacks are attached and is
        /// then hidden. Calling this twice would register every click listener twice, because
        /// UnityEvent.AddListener does not drop duplicates.
        /// </summary>
        public void SetUpChipInputAndVideo()
        {
            mInputChips.Init();
            mInputChips.onInputOk = OnInputOk;
            mInputChips.onInputClose = OnInputClose;
            mInputChips.gameObject.SetActive(false);
            InitBtnListen();
            mVedioPlayButton.transform.parent.localPosition = new Vector2(0, VideoButtonHideY);
        }

        /// <summary>
        /// Listeners are removed before the references are nulled, because RemoveBtnListen
        /// dereferences those same fields.
        /// </summary>
        void OnDestroy()
        {
            RemoveBtnListen();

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
            m_PaymentButton = null;
            m_RuleButton = null;

            mInputChips = null;
            mOnClickSprite = null;
            mNoClickSprite = null;

            mMoveTfBgH = null;
            mMoveTfBgV = null;
            mMoveTfBtnBetH = null;
            mMoveTfBtnBetV = null;
            mMoveTfBtnTextH = null;
            mMoveTfBtnTextV = null;
            mMoveTfBtnChip = null;
            mMoveTfBtnChipText = null;

            BtnTweenerLst = null;

            mVedioPlayButton = null;
            mVedioStopButton = null;
            mLiveStreamButtom = null;
        }
        #region Button

        /// <summary>
        /// Looks up the click sound name through LocManager and plays it through SoundManager. Both
        /// are singletons here.
        /// </summary>
        private void PlayClickSound()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CLICK));
        }

        /// <summary>
        /// The three tab handlers ask the root for the matching panel's data, passing true, then
        /// play the click sound.
        /// </summary>
        private void OnClickHistory()
        {
            UIGame12Root.GetInstance().RequestPanelData(MenuTab.History, true);
            PlayClickSound();
        }

        private void OnClickPayment()
        {
            UIGame12Root.GetInstance().RequestPanelData(MenuTab.Payment, true);
            PlayClickSound();
        }

        private void OnClickRule()
        {
            UIGame12Root.GetInstance().RequestPanelData(MenuTab.Rule, true);
            PlayClickSound();
        }

        /// <summary>
        /// The action handlers only forward the command to UIGame12Root. Whether a command is
        /// allowed is decided by which buttons SetButtonEnable and ObscureItemHorV have left
        /// enabled.
        /// </summary>
        private void OnClickConfirm()
        {
            UIGame12Root.GetInstance().ConfirmBetsNow();
            PlayClickSound();
        }

        private void OnClickClear()
        {
            UIGame12Root.GetInstance().SendClearBetNow();
            PlayClickSound();
        }

        private void OnClickUndo()
        {
            UIGame12Root.GetInstance().SendBetUndoRequest();
            PlayClickSound();
        }

        private void OnClickSame()
        {
            UIGame12Root.GetInstance().SendSameGameRequest();
            PlayClickSound();
        }

        private void OnClick2x()
        {
            UIGame12Root.GetInstance().SendDoubleBetOrder();
            PlayClickSound();
        }

        private void OnClickLeave()
        {
            UIGame12Root.GetInstance().ShowLeaveBox();
            PlayClickSound();
        }

        private void InitBtnListen()
        {
            m_HistoryButton.onClick.AddListener(OnClickHistory);
            m_PaymentButton.onClick.AddListener(OnClickPayment);
            m_RuleButton.onClick.AddListener(OnClickRule);
            // Copying the loop index into betcopy gives each lambda its own index, because a
            // for-loop variable is shared across iterations. OneChips is read when the button is
            // clicked, so the array Init installs later is the one used. Buttons past the end of
            // the array get -1.
            for (int bet = 0; bet < mBetChipsButtonsK.Length; bet++)
            {
                int betcopy = bet;
                mBetChipsButtonsK[betcopy].onClick.AddListener(() => {
                    Bet(true, mBetChipsButtonsK[betcopy], betcopy < OneChips.Length ? OneChips[betcopy] : -1, betcopy);
                });
            }

            // Each action has an H and a V button, and both are wired to the same handler.
            mConfirmButtonH.onClick.AddListener(OnClickConfirm);
            mConfirmButtonV.onClick.AddListener(OnClickConfirm);
            mClearButtonH.onClick.AddListener(OnClickClear);
            mClearButtonV.onClick.AddListener(OnClickClear);
            mSameButtonH.onClick.AddListener(OnClickSame);
            mSameButtonV.onClick.AddListener(OnClickSame);
            mUndoButtonH.onClick.AddListener(OnClickUndo);
            mUndoButtonV.onClick.AddListener(OnClickUndo);
            mBet2xButtonH.onClick.AddListener(OnClick2x);
            mBet2xButtonV.onClick.AddListener(OnClick2x);
            mLeaveButton.onClick.AddListener(OnClickLeave);
        }

        /// <summary>
        /// Method-group listeners can be removed one by one because the delegates compare equal.
        /// The chip lambdas cannot be matched that way, so their buttons drop all listeners.
        /// </summary>
        private void RemoveBtnListen()
        {
            m_HistoryButton.onClick.RemoveListener(OnClickHistory);
            m_PaymentButton.onClick.RemoveListener(OnClickPayment);
            m_RuleButton.onClick.RemoveListener(OnClickRule);
            for (int bet = 0; bet < mBetChipsButtonsK.Length; bet++)
            {
                int betcopy = bet;
                mBetChipsButtonsK[betcopy].onClick.RemoveAllListeners();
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

            mVedioPlayButton.onClick.RemoveAllListeners();
            mVedioStopButton.onClick.RemoveAllListeners();
            mLiveStreamButtom.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Disables the action buttons and shows their overlays. Same is disabled too.
        /// </summary>
        public void LockBetActionButtons()
        {
            SetButtonEnable(false);
            ObscureItemHorV(false);
        }

        /// <summary>
        /// Disables every action button except Same, which ObscureItemHorV(true) enables.
        /// </summary>
        public void ShowSameButtonOnly()
        {
            SetButtonEnable(false);
            ObscureItemHorV(true);
        }

        /// <summary>
        /// Enables confirm, clear, undo and 2x. Same stays disabled in this state; only
        /// ShowSameButtonOnly enables it.
        /// </summary>
        public void UnlockBetActionButtons()
        {
            SetButtonEnable(true);
            ObscureItemHorV(false);
        }

        internal void UpdateTabSprites(MenuTab panel)
        {
            // In horizontal mode a Rule request leaves all tab sprites as they are.
            if (UIGame12Root.GetInstance().GetScreenMode() == DisplayOrientation.HorizontalScreen && panel == MenuTab.Rule)
            {
                return;
            }
            Sprite onSprite = mOnClickSprite;
            Sprite noSprite = mNoClickSprite;
            if (UIGame12Root.GetInstance().GetScreenMode() == DisplayOrientation.VerticalScreen)
            {
                onSprite = m_OnClickSpriteV;
                noSprite = m_NoClickSpriteV;
            }
            // All three tabs are reset to the off sprite before the selected one is switched on,
            // so at most one shows as selected. A tab value outside the three cases leaves all of
            // them off.
            m_HistoryButton.GetComponent<Image>().sprite = noSprite;
            m_PaymentButton.GetComponent<Image>().sprite = noSprite;
            m_RuleButton.GetComponent<Image>().sprite = noSprite;
            switch (panel)
            {
                case MenuTab.History:
                    m_HistoryButton.GetComponent<Image>().sprite = onSprite;
                    break;
                case MenuTab.Rule:
                    m_RuleButton.GetComponent<Image>().sprite = onSprite;
                    break;
                case MenuTab.Payment:
                    m_PaymentButton.GetComponent<Image>().sprite = onSprite;
                    break;
            }
        }


        /// <summary>
        /// 显示桌台按钮
        /// </summary>
        public void ShowTableButtons(bool ignoreTable = true)
        {
            // Killing pending tweens first keeps an unfinished hide animation from pulling the bar
            // back out mid-show.
            IsHideButton = false;
            CancelBtnTween();

            // Animated path: snap the parts to their hidden offsets and activate them, then tween
            // each part to zero. When the H background tween ends, all parts are snapped to zero
            // so any that are still moving end aligned.
            if (ignoreTable == true)
            {
                ShowBootomEffectButton(false);
                ShowBetButton(false);

                MoveBtnPos(mMoveTfBgH, Vector2.zero).OnComplete(() => { ShowBootomEffectButton(true); ShowBetButton(false); });
                MoveBtnPos(mMoveTfBgV, Vector2.zero);
                MoveBtnPos(mMoveTfBtnBetH, Vector2.zero);
                MoveBtnPos(mMoveTfBtnTextH, Vector2.zero);
                MoveBtnPos(mMoveTfBtnBetV, Vector2.zero);
                MoveBtnPos(mMoveTfBtnTextV, Vector2.zero);
                MoveBtnPos(mMoveTfBtnChip, Vector2.zero);
                MoveBtnPos(mMoveTfBtnChipText, Vector2.zero);
            }
            else
            {
                // Non-animated path: place everything at zero and keep it active.
                ShowBootomEffectButton(true);
                ShowBetButton(false);
            }

        }

        /// <summary>
        /// The custom chip input is closed first so it cannot stay open over a hidden bar.
        /// </summary>
        public void HideTableButtons(bool ignoreTable = true)
        {
            mInputChips.gameObject.SetActive(false);
            IsHideButton = true;
            CancelBtnTween();

            // Animated path: start from zero with everything active, then tween to the hidden
            // offsets. When the H background finishes, the parts are snapped to
            // ShowBootomEffectButton's hidden positions and deactivated.
            if (ignoreTable == true)
            {
                ShowBootomEffectButton(true);
                ShowBetButton(false);

                MoveBtnPos(mMoveTfBgH, new Vector2(0, GameTables.HiddenPosY)).OnComplete(() => { ShowBootomEffectButton(false); ShowBetButton(true); });
                MoveBtnPos(mMoveTfBgV, new Vector2(0, GameTables.HiddenPosX));
                MoveBtnPos(mMoveTfBtnBetV, new Vector2(GameTables.ShownOffsetY, 0));
                MoveBtnPos(mMoveTfBtnTextV, new Vector2(GameTables.ShownOffsetY, 0));
                MoveBtnPos(mMoveTfBtnBetH, new Vector2(0, GameTables.HiddenPosY));
                MoveBtnPos(mMoveTfBtnTextH, new Vector2(0, GameTables.HiddenPosY));
                MoveBtnPos(mMoveTfBtnChip, new Vector2(0, GameTables.HiddenOffsetB));
                MoveBtnPos(mMoveTfBtnChipText, new Vector2(0, GameTables.HiddenOffsetB));
            }
            else
            {
                ShowBootomEffectButton(false);
                ShowBetButton(true);
            }
        }

        /// <summary>
        /// The parameter is inverted: true deactivates every sliding part and false activates them.
        /// </summary>
        void ShowBetButton(bool state)
        {
            mMoveTfBgH.gameObject.SetActive(!state);
            mMoveTfBgV.gameObject.SetActive(!state);
            mMoveTfBtnBetH.gameObject.SetActive(!state);
            mMoveTfBtnTextH.gameObject.SetActive(!state);
            mMoveTfBtnBetV.gameObject.SetActive(!state);
            mMoveTfBtnTextV.gameObject.SetActive(!state);
            mMoveTfBtnChip.gameObject.SetActive(!state);
            mMoveTfBtnChipText.gameObject.SetActive(!state);
        }

        /// <summary>
        /// False places each part at its hidden offset from GameTables and true places it at zero.
        /// The V bet and text parts move along X, the others along Y.
        /// </summary>
        void ShowBootomEffectButton(bool setpos)
        {
            if (setpos == false)
            {
                mMoveTfBgH.localPosition = new Vector2(0, GameTables.HiddenPosY);
                mMoveTfBgV.localPosition = new Vector2(0, GameTables.HiddenPosX);

                mMoveTfBtnBetH.localPosition = new Vector2(0, GameTables.HiddenOffsetA);
                mMoveTfBtnTextH.localPosition = new Vector2(0, GameTables.HiddenOffsetA);
                mMoveTfBtnBetV.localPosition = new Vector2(GameTables.ShownOffsetY, 0);
                mMoveTfBtnTextV.localPosition = new Vector2(GameTables.ShownOffsetY, 0);
                mMoveTfBtnChip.localPosition = new Vector2(0, GameTables.HiddenOffsetB);
                mMoveTfBtnChipText.localPosition = new Vector2(0, GameTables.HiddenOffsetB);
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
        /// Disabling the Button component stops it from firing onClick while the object stays
        /// visible. The overlays are toggled to match.
        /// </summary>
        void SetButtonEnable(bool clickable)
        {
            if (clickable == false)
            {
                mConfirmButtonH.enabled = false;
                mConfirmButtonV.enabled = false;
                mClearButtonH.enabled = false;
                mClearButtonV.enabled = false;
                mUndoButtonH.enabled = false;
                mUndoButtonV.enabled = false;

                mBet2xButtonH.enabled = false;
                mBet2xButtonV.enabled = false;

                ObscureLabelHorV(true);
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
                ObscureLabelHorV(false);
            }

        }

        /// <summary>
        /// The second child of each label's parent is turned on while the buttons are locked and
        /// off when they are enabled. Same is handled separately by ObscureItemHorV.
        /// </summary>
        void ObscureLabelHorV(bool ignoreTable)
        {
            Color color = ignoreTable == true ? m_GrayButtonColor : new Color(1, 1, 1, 1);
            mUndoButtonTextH.transform.parent.GetChild(1).gameObject.SetActive(ignoreTable);
            mUndoButtonTextV.transform.parent.GetChild(1).gameObject.SetActive(ignoreTable);

            mClearButtonTextH.transform.parent.GetChild(1).gameObject.SetActive(ignoreTable);
            mClearButtonTextV.transform.parent.GetChild(1).gameObject.SetActive(ignoreTable);

            mBet2xButtonTextH.transform.parent.GetChild(1).gameObject.SetActive(ignoreTable);
            mBet2xButtonTextV.transform.parent.GetChild(1).gameObject.SetActive(ignoreTable);

            mConfirmButtonTextH.transform.parent.GetChild(1).gameObject.SetActive(ignoreTable);
            mConfirmButtonTextV.transform.parent.GetChild(1).gameObject.SetActive(ignoreTable);
        }

        /// <summary>
        /// 设置筹码面值
        /// </summary>
        public void Init(long[] chips)
        {
            // A null array keeps the previous values, which is the default OneChips on the first
            // call.
            if (chips != null)
            {
                OneChips = chips;
            }

            // Pending jump tweens are killed before buttons are repositioned so none can move them
            // afterwards.
            CancelBtnTween();

            CurJumpedChipsBtnIndex = -1;
            // Buttons from index 1 on, with their labels, are lowered to Y 0. Button 0 is handled
            // by the Bet(false, ...) call at the end, which clamps the -1 index to 0 and lowers
            // it.
            for (int i = 1; i < mBetChipsButtonsK.Length; i++)
            {
                Vector3 m_pos = (mBetChipsButtonsK[i].GetComponent<RectTransform>()).localPosition;
                (mBetChipsButtonsK[i].GetComponent<RectTransform>()).localPosition = new Vector3(m_pos.x, 0);
                (mBetChipsButtonsTextK[i].transform.parent.GetComponent<RectTransform>()).localPosition = new Vector3(m_pos.x, 0);
            }

            // The custom button starts unset, shown as "?". OnInputClose relies on this text to
            // tell whether a value was entered.
            mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = "?";
            GameTables.FitFontSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);

            
            SetButtonEnable(false);
            ObscureItemHorV(false);

            // Counts chips below the last-round mark. When the values are ascending this is the
            // index of the lowest usable chip. Example: with the default values and a mark of
            // 5000, only 1000 is grayed, so the count is 1 and 5000 is preselected.
            int MinChipsIndex = 0;//最小筹码索引
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                // Only entries before the last array element become preset labels. Values of 1000
                // and up use the compact formatter, smaller ones are shown as plain numbers, and
                // all other buttons become "?" and stay enabled.
                if (i < OneChips.Length - 1)
                {
                    if (OneChips[i] >= 1000)
                    {
                        mBetChipsButtonsTextK[i].text = GameTables.FormatCompactCount(OneChips[i]);
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = Color.white;
                        mBetChipsButtonsK[i].enabled = true;
                        GameTables.FitFontSize(mBetChipsButtonsTextK[i], 18);
                    }
                    else
                    {
                        mBetChipsButtonsTextK[i].text = OneChips[i] + string.Empty;
                        GameTables.FitFontSize(mBetChipsButtonsTextK[i], 18);
                    }

                    if (OneChips[i] < UIGame12Root.GetInstance().GetLastRoundMark())
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = new Color(0.45490196f, 0.45490196f, 0.45490196f);
                        mBetChipsButtonsK[i].enabled = false;
                        MinChipsIndex++;
                    }
                }
                else
                {
                    mBetChipsButtonsTextK[i].text = "?";
                    mBetChipsButtonsK[i].enabled = true;
                    GameTables.FitFontSize(mBetChipsButtonsTextK[i], 18);
                }

            }

            // Selects the chosen chip without animation. This also sends its value to the root and
            // plays the chip sound.
            Bet(false, mBetChipsButtonsK[MinChipsIndex], OneChips[MinChipsIndex], MinChipsIndex);
        }

        /// <summary>
        /// The parameter enables the Same buttons directly and shows their overlay only while they
        /// are disabled, the reverse of ObscureLabelHorV's flag.
        /// </summary>
        void ObscureItemHorV(bool ignoreTable)
        {
            mSameButtonH.enabled = ignoreTable;
            mSameButtonV.enabled = ignoreTable;
            Color color = ignoreTable == true ? Color.white : m_GrayButtonColor;
            mSameButtonTextH.transform.parent.GetChild(1).gameObject.SetActive(!ignoreTable);
            mSameButtonTextV.transform.parent.GetChild(1).gameObject.SetActive(!ignoreTable);
        }

        /// <summary>
        /// Tweens the object's local Y over BetJumpTime, then snaps Y exactly and drops the tween
        /// from the list. The tween is returned so callers can attach their own completion.
        /// </summary>
        Tweener SetTargetJumpY(GameObject target, float targetY)
        {
            Tweener SetTargetConfigTween = null;
            SetTargetConfigTween = target.transform.DOLocalMoveY(targetY, BetJumpTime).OnComplete(() =>
            {
                target.transform.localPosition = new Vector3(target.transform.localPosition.x, targetY);
                BtnTweenerLst.Remove(SetTargetConfigTween);
            });
            BtnTweenerLst.Add(SetTargetConfigTween);
            return SetTargetConfigTween;
        }


        /// <summary>
        /// 点击投币界面ok按钮
        /// </summary>
        private void OnInputOk(long value)
        {
            // The root gets the custom amount first, then the last button's label shows it. For
            // example 500 is shown as "500", while 1000 and up go through FormatCompactCount.
            UIGame12Root.GetInstance().SetOneChipAmountNow(value);

            if (value >= 1000)
            {
                mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = GameTables.FormatCompactCount(value);
                GameTables.FitFontSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
            }
            else
            {
                mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = value + string.Empty;
                GameTables.FitFontSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
            }
        }
        /// <summary>
        /// 点击投币界面close按钮
        /// </summary>
        private void OnInputClose(long value)
        {
            // Only matters when the custom button is raised and no value was entered, which the
            // label still reading "?" shows. The custom button is then lowered and the previously
            // raised button is raised again, restoring the earlier selection.
            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length-1)
            {
                Text m_mCurBetValueText = mBetChipsButtonsTextK[CurJumpedChipsBtnIndex];
                if (m_mCurBetValueText.text.CompareTo("?") == 0)
                {
                    SetTargetJumpY(mBetChipsButtonsK[CurJumpedChipsBtnIndex].gameObject, 0);
                    SetTargetJumpY(mBetChipsButtonsTextK[CurJumpedChipsBtnIndex].transform.parent.gameObject, 0);
                    SetTargetJumpY(mBetChipsButtonsK[PreJumpedChipsBtnIndex].gameObject, BetJumpY);
                    SetTargetJumpY(mBetChipsButtonsTextK[PreJumpedChipsBtnIndex].transform.parent.gameObject, BetJumpY);
                    CurJumpedChipsBtnIndex = PreJumpedChipsBtnIndex;
                }
            }
        }

        
        /// <summary>
        /// 点击投币按钮
        /// </summary>
        void Bet(bool anim, Button btn, long value, int index)
        {

            // Animated path for user clicks. Clicking the button that is already raised does
            // nothing except reopen the input panel when it is the custom button.
            if (anim)
            {
                if (CurJumpedChipsBtnIndex == index)
                {
                    if (index == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.ResetInput();
                        mInputChips.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // The new button and its label rise right away. The old one is lowered in
                    // parallel, and the index fields change only when the old button's lowering
                    // tween completes.
                    SetTargetJumpY(btn.gameObject, BetJumpY);
                    SetTargetJumpY(mBetChipsButtonsTextK[index].transform.parent.gameObject, BetJumpY);
                    if (CurJumpedChipsBtnIndex == -1)
                    {
                        PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                        CurJumpedChipsBtnIndex = index;
                    }
                    else
                    {
                        SetTargetJumpY(mBetChipsButtonsTextK[CurJumpedChipsBtnIndex].transform.parent.gameObject, 0);
                        var p=SetTargetJumpY(mBetChipsButtonsK[CurJumpedChipsBtnIndex].gameObject, 0);
                        // When the lowered button was the custom one, its label goes back to "?",
                        // so a custom value is cleared once another chip is chosen. Example:
                        // moving from index 6 to 2 resets button 6's label and sets Cur to 2 and
                        // Pre to 6.
                        p.OnComplete(() => { 
                            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
                            {
                                 mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1].text = "?";
                            }
                            GameTables.FitFontSize(mBetChipsButtonsTextK[mBetChipsButtonsK.Length - 1], 18);
                            PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                            CurJumpedChipsBtnIndex = index;
                        });
                    }

                    // The custom button opens a cleared input panel, and the amount is set later
                    // in OnInputOk. A preset button sends its value right away, for example 10000
                    // for index 2 with the default array.
                    if (index == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.ResetInput();
                        mInputChips.gameObject.SetActive(true);
                    }
                    else if (index < OneChips.Length)
                    {
                        UIGame12Root.GetInstance().SetOneChipAmountNow(OneChips[index]);
                    }
                }
            }
            else
            {
                // Instant path used by Init. The clamp turns the initial -1 into 0 so a real
                // button can be reset. Positions are set directly with no tweens, and the custom
                // button sends no amount.
                if (CurJumpedChipsBtnIndex != index)
                {
                    CurJumpedChipsBtnIndex = Mathf.Clamp(CurJumpedChipsBtnIndex, 0, mBetChipsButtonsK.Length - 1);

                    Vector3 m_pos = (mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>()).localPosition;
                    (mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>()).localPosition = new Vector3(m_pos.x, 0);
                    (mBetChipsButtonsTextK[CurJumpedChipsBtnIndex].transform.parent.GetComponent<RectTransform>()).localPosition = new Vector3(m_pos.x, 0);

                    m_pos = (btn.GetComponent<RectTransform>()).localPosition;
                    (btn.GetComponent<RectTransform>()).localPosition = new Vector3(m_pos.x, BetJumpY);
                    (mBetChipsButtonsTextK[index].transform.parent.GetComponent<RectTransform>()).localPosition = new Vector3(m_pos.x, BetJumpY);

                    PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                    CurJumpedChipsBtnIndex = index;

                    if (index != mBetChipsButtonsK.Length - 1)
                    {
                        UIGame12Root.GetInstance().SetOneChipAmountNow(OneChips[index]);
                    }
                }
            }
            // The chip sound plays on every call, including Init's non-animated selection and
            // repeated clicks on the same button.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CHIPS));
        }




        #endregion

        #region Tween

        /// <summary>
        /// DOTween's Kill does not run OnComplete by default, so killed tweens never remove
        /// themselves and the list must be cleared here. It also means the list is not changed
        /// while it is being iterated.
        /// </summary>
        void CancelBtnTween()
        {
            foreach (var tween in BtnTweenerLst)
            {
                tween.Kill();
            }
            BtnTweenerLst.Clear();
        }

        /// <summary>
        /// Tweens the transform's local position to the target over GameTables.FadeInDuration and
        /// removes the tween from the list when it finishes. Callers that attach their own
        /// OnComplete rely on the returned tween.
        /// </summary>
        Tweener MoveBtnPos(RectTransform BackBg, Vector2 targetPos)
        {
            Tweener BackgroundTween = null;
            BackgroundTween = BackBg.DOLocalMove(targetPos, GameTables.FadeInDuration).OnComplete(() =>
            {
                BtnTweenerLst.Remove(BackgroundTween);
            });
            BtnTweenerLst.Add(BackgroundTween);
            return BackgroundTween;
        }


        #endregion
    }


}
