/*
 * Runs the bet panel of the point game: RefreshBetNotice reads a server bet notice, works out the
 * allowed range from mLessRaiseValue up to mMaxRaiseValue, picks call or check mode and slides the
 * panel in. The player then picks an amount by dragging the slider, tapping all-in or tapping a
 * pot-multiple button. Every one of these routes goes through ChangeTotalByValue or SetSliderFill,
 * which clamp the amount and update mConfirmValue, the total label, the slider bars and the all-in
 * effect. Fold, check, call and confirm send an action code to LobbyManager and then call RaiseBar
 * to slide the panel away. RefreshBetNotice must run before any pot or confirm click, because
 * those handlers read mNoticeBet.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using DG.Tweening;


namespace PointGame
{
    public class UIPointConfirmPage : MonoBehaviour
    {

        /// <summary>
        /// mRootImage is the panel that slides horizontally on and off screen, and mBarObj is
        /// tweened vertically between local y 318 (shown) and 208 (raised).
        /// </summary>
        [SerializeField]
        UnityEngine.UI.Image mRootImage;
        [SerializeField]
        GameObject mBarObj;
        [SerializeField]
        Button mFoldButton;
        [SerializeField]
        Button mCheckButton;
        [SerializeField]
        Button mCallButton;
        [SerializeField]
        Button mConfirmButton;
        [SerializeField]
        Text mCallText;
        [SerializeField]
        Text mTotalText;
        [SerializeField]
        Button mAllInButton;
	[SerializeField]
	Button mFivePotButton;
	[SerializeField]
	Button mThreePotButton;
	[SerializeField]
	Button mOnePotButton;
        [SerializeField]
        UGUIGame5LocText mSliderTitle;

        /// <summary>
        /// The slider's step images; ShowFillStep turns on the first N of them and turns off the
        /// rest.
        /// </summary>
        [SerializeField]
        Image[] mSliderShowImage;

        [SerializeField]
        GameObject mAllInEffect;
        [SerializeField]
        GameObject mAllInText;

        [SerializeField]
        ButtonPointerDown mSlideButton;

        /// <summary>
        /// These labels show 90%, 70% and 40% of mMaxRaiseValue and are filled in RefreshBetNotice.
        /// </summary>
        [SerializeField]
        Text mNumPercent9;
        [SerializeField]
        Text mNumPercent7;
        [SerializeField]
        Text mNumPercent4;

        /// <summary>
        /// The local y coordinate of a pointer inside this rect is what GetPosFromScreen turns into
        /// the slider fraction.
        /// </summary>
        [SerializeField]
        Transform mDianDianFather;

        /// <summary>
        /// The chosen amount. In call mode it is a total for the turn, and OnConfirmClick subtracts
        /// mTurnBet before sending it.
        /// </summary>
        private long mConfirmValue;
        /// <summary>
        /// The amount that OnCallClick sends with action code 4.
        /// </summary>
        private long mCallValue;

        //自己的赌注
        private DominoProto.SC_SUBS_NOTICE_BET mNoticeBet = null;

        /// <summary>
        /// The lower bound for the chosen amount; ChangeTotalByValue and SetSliderFill never go
        /// below it unless the cap is lower.
        /// </summary>
        private long mLessRaiseValue;

        /// <summary>
        /// CalcCanSelfMaxConfirmValue snaps slider amounts down to multiples of twice this value.
        /// </summary>
        private int mSmallBlind;

        /// <summary>
        /// The cap on the chosen amount, which is the smaller of the player's stack and iAllInMost.
        /// </summary>
        private long mMaxRaiseValue;

        //自身总的筹码
        private long mMyJetton;
        /// <summary>
        /// The player's bet already placed this turn, taken from iTurnJetton.
        /// </summary>
        private long mTurnBet;

        //是否是下注
        private bool mIsBet = false;
	// Use this for initialization
	void Start ()
        {
           
        }

	/// <summary>
	/// Enables or disables a pot button and recolours it and its first child. The disabled look
	/// dims the image through alpha rather than a tint. The button must have at least one child,
	/// because GetChild(0) is called without a check.
	/// </summary>
	private void SwitchState(bool state, Button button)
	{
		button.enabled = state;
		Transform transform = button.transform.GetChild(0);
		if(state)
		{
			button.GetComponent<Image>().color =mColorImageYellow;
			if(transform!=null)
			{
				if(transform.GetComponent<Text>()!=null)
				{
					transform.GetComponent<Text>().color = mColorTextYellow;
				}

				if(transform.GetComponent<Image>()!=null)
				{
					transform.GetComponent<Image>().color = mColorImageYellow;
				}
			}
		}else
		{
			button.GetComponent<Image>().color =mColorImageGray;
			if(transform!=null)
			{
				if(transform.GetComponent<Text>()!=null)
				{
					transform.GetComponent<Text>().color = mColorTextGray;
				}

				if(transform.GetComponent<Image>()!=null)
				{
					transform.GetComponent<Image>().color = mColorImageGray;
				}
			}
		}
	}
    
        /// <summary>
        /// The image colours differ only in alpha (full vs about 40%), so a disabled button keeps
        /// its sprite colours but fades; the text colours switch between gray and yellow.
        /// </summary>
        private Color mColorTextGray = new Color(0.627451f, 0.627451f, 0.627451f, 1f);
        private Color mColorTextYellow = new Color(0.98039216f, 0.7647059f, 0.1882353f, 1f);
        private Color mColorImageGray = new Color(1f, 1f, 1f, 0.39215687f);
        private Color mColorImageYellow = new Color(1f, 1f, 1f, 1f);

        /// <summary>
        /// 通知下注 appKey => RaiseButton 加注 or CheckButton 过牌
        /// </summary>
        /// <param name="appKey"></param>
        /// <param name="betData"></param>
        public void RefreshBetNotice(string appKey, DominoProto.SC_SUBS_NOTICE_BET betData)
        {
		EnablePotButtons();
            //下注通知
            mNoticeBet = betData;

            //注码
            mMyJetton = betData.iMyJetton;
            mTurnBet = betData.iTurnJetton;

            //盲注
            mSmallBlind = RootForPointGame.Instance().GetSmallBlind();

            // mMaxRaiseValue becomes min(stack, iAllInMost), and the labels say plain all-in only
            // when the whole stack may be bet. For example, with stack 500 and iAllInMost 300, the
            // cap is 300 and the max-bet labels are shown.
            if (betData.iAllInMost >= betData.iMyJetton)
            {
                mAllInButton.transform.Find("Text").GetComponent<UGUIGame5LocText>().SetLoc(LocKeys2.KEY_GAME5_SLIDER_ALLIN_BTN);
                mSliderTitle.SetLoc(LocKeys2.KEY_GAME5_SLIDER_ALLIN_TITLE);
                mMaxRaiseValue = betData.iMyJetton;
            }
            else
            {
                mAllInButton.transform.Find("Text").GetComponent<UGUIGame5LocText>().SetLoc(LocKeys2.KEY_GAME5_SLIDER_ALLIN_MAX_BTN);
                mSliderTitle.SetLoc(LocKeys2.KEY_GAME5_SLIDER_ALLIN_MAX);
                mMaxRaiseValue = betData.iAllInMost;
            }


            // The appKey "RaiseButton" selects call mode (a call button with mCallValue); any
            // other key selects bet mode with a check button.
            if (appKey.Equals("RaiseButton"))
            {
                mIsBet = false;
                mCheckButton.gameObject.SetActive(false);
                mCallButton.gameObject.SetActive(true);

                mCallText.text = CoinFormatter.MoneyMinus(betData.callValue);
                mCallValue = betData.callValue;
                //加注 每次加注大小=本轮加注最大值+本轮加注要求值(最小加注额)
                //当前最小的加注期望=当前本轮筹码 + 当前期望增加额
                mLessRaiseValue = betData.iCurTurnMaxJetton + betData.iRaiseLeast;
                // For example, with iCurTurnMaxJetton 200 and iRaiseLeast 100, both the minimum
                // and the starting amount are 300, counted as a total for the turn.
                mConfirmValue = betData.iCurTurnMaxJetton + betData.iRaiseLeast;
            }
            else
            {
                //下注状态
                mIsBet = true;
                mCheckButton.gameObject.SetActive(true);
                mCallButton.gameObject.SetActive(false);
                // In bet mode nothing is on the table yet, so the minimum is iRaiseLeast alone.
                mLessRaiseValue = betData.iRaiseLeast;

                //当前期望下注额度为
                mConfirmValue = betData.iRaiseLeast;
            }

            //显示百分比
            mNumPercent9.text = CoinFormatter.MoneyMinus((int)(mMaxRaiseValue * 0.9f));
            // The int cast truncates, so a cap of 1005 shows 904 at 90%.
            mNumPercent7.text = CoinFormatter.MoneyMinus((int)(mMaxRaiseValue * 0.7f));
            mNumPercent4.text = CoinFormatter.MoneyMinus((int)(mMaxRaiseValue * 0.4f));

		// Each pot button's look and enabled state follow the server's flag for that multiple.
		SwitchState(betData.bCanPot5, mFivePotButton);
		SwitchState(betData.bCanPot3, mThreePotButton);
		SwitchState(betData.bCanPot1, mOnePotButton);
            //最大不能大于自己手中的筹码
            long selfMaxRaise = mMaxRaiseValue;
            // This keeps the starting amount from exceeding the cap before it is displayed.
            if (mConfirmValue > selfMaxRaise)
            {
                mConfirmValue = selfMaxRaise;
            }

            // ChangeTotalByValue clamps the amount again against both bounds and draws it. After
            // that the panel slides to x 0, and ShowBarAnim raises the bar when the slide
            // completes.
            ChangeTotalByValue(mConfirmValue);

            //进场动画
            ((RectTransform)mRootImage.rectTransform).DOAnchorPosX(0, 0.2f).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(ShowBarAnim);

            
        }

        private void EnablePotButtons()
        {
            mFivePotButton.enabled = true;
            mThreePotButton.enabled = true;
            mOnePotButton.enabled = true;
        }

        /// <summary>
        /// Click listeners are added here and removed in OnDisable, so re-enabling does not stack
        /// duplicates. The slider callbacks are assigned with =, so each assignment replaces the
        /// one before it.
        /// </summary>
        private void OnEnable()
        {
            mFoldButton.onClick.AddListener(OnFoldClick);
            mCheckButton.onClick.AddListener(OnCheckClick);
            mCallButton.onClick.AddListener(OnCallClick);
            mConfirmButton.onClick.AddListener(OnConfirmClick);
            mAllInButton.onClick.AddListener(OnAllInClick);
		mThreePotButton.onClick.AddListener(OnThreePotClick);
		mFivePotButton.onClick.AddListener(OnFivePotClick);
		mOnePotButton.onClick.AddListener(OnOnePotClick);
            mSlideButton.onPointDown = OnPointDown;
            mSlideButton.onDrag = OnDrag;
        }

        private void OnDisable()
        {
            mFoldButton.onClick.RemoveListener(OnFoldClick);
            mCheckButton.onClick.RemoveListener(OnCheckClick);
            mCallButton.onClick.RemoveListener(OnCallClick);
            mConfirmButton.onClick.RemoveListener(OnConfirmClick);
            mAllInButton.onClick.RemoveListener(OnAllInClick);
		mFivePotButton.onClick.RemoveListener(OnFivePotClick);
		mThreePotButton.onClick.RemoveListener(OnThreePotClick);
		mOnePotButton.onClick.RemoveListener(OnOnePotClick);
        }

        /// <summary>
        /// Both a press and a drag go to GetPosFromScreen, so tapping anywhere on the slider jumps
        /// straight to that amount.
        /// </summary>
        public void OnPointDown(PointerEventData eventData)
        {
            GetPosFromScreen(eventData.position);
        }
 
        public void OnDrag(PointerEventData e)
        {
            GetPosFromScreen(e.position);
        }
        //点击all in 金额
        private void OnAllInClick()
        {
            // Asking for the cap directly shows the all-in effect, because ShowAllInEffectAndText
            // fires once value reaches mMaxRaiseValue.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            ChangeTotalByValue(mMaxRaiseValue);
        }

        //点击过牌
        private void OnCheckClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            // Check sends action code 2 with amount 0; call sends 4 and fold sends 1.
            LMMonoSingleton<LobbyManager>.GetInstance().SendDominoBet(2, 0);
            RaiseBar();
        }

        //点击跟注按钮
        private void OnCallClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            LMMonoSingleton<LobbyManager>.GetInstance().SendDominoBet(4, mCallValue);
            RaiseBar();
        }

        //点击弃牌
        private void OnFoldClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            LMMonoSingleton<LobbyManager>.GetInstance().SendDominoBet(1, 0);
            RaiseBar();
        }
        private void OnOnePotClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            // The chip sound plays when mConfirmValue differs from the unclamped pot value, even
            // if clamping later yields the same amount.
            if (mConfirmValue != mNoticeBet.iPot)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_DRAGE_CHIPS));
            }
            // The pot size is clamped to the allowed range, so it may end up at the minimum or the
            // cap.
            ChangeTotalByValue(mNoticeBet.iPot);
        }
        //点击下注按钮
        private void OnConfirmClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            // The action code is 5 when the notice's bShowBet is set, otherwise 8.
            int actionCode = 0;//加注： 5 下注：8
            if (mNoticeBet.bShowBet)
                actionCode = 5;
            else actionCode = 8;
            // In call mode mConfirmValue is a turn total, so the bet already placed is removed.
            // For example, a total of 300 with mTurnBet 50 sends 250. In bet mode the amount is
            // sent as it is.
            LMMonoSingleton<LobbyManager>.GetInstance().SendDominoBet(actionCode, mIsBet ? mConfirmValue : (mConfirmValue - mTurnBet));
            RaiseBar();
        }

        /// <summary>
        /// The minimum is applied first and the cap second. If the minimum exceeds the cap, the
        /// cap wins, so a short stack never picks more than it may bet.
        /// </summary>
        private void ChangeTotalByValue(long value)
        {
            // For example, with min 100, max 1000 and a value of 40, the amount becomes 100; if
            // instead max were 80, the amount would become 80.
            if (value < mLessRaiseValue)
            {
                value = mLessRaiseValue;
            }

            if (value > mMaxRaiseValue)
            {
                value = mMaxRaiseValue;
            }
            // The fill fraction drives the bar count; for example, 250 of 1000 gives 0.25, and
            // ShowFillStep lights ceil(8.25) = 9 steps.
            float fillValue = (float)((double)value / mMaxRaiseValue);
            ShowFillStep(fillValue);

            if (mTotalText != null)
            {
                mTotalText.text = CoinFormatter.MoneyMinus(value);
            }
            // The width is recomputed only after the text has been set, because it depends on the
            // text's preferredWidth.
            ResetTotalWitdh();
            mConfirmValue = value;
            ShowAllInEffectAndText(value);
        }

        private void OnThreePotClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            // The sound test uses the unclamped triple pot, just as OnOnePotClick does.
            if (mConfirmValue != mNoticeBet.iPot*3)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_DRAGE_CHIPS));
            }
            ChangeTotalByValue(mNoticeBet.iPot * 3);
		
        }

		private void OnFivePotClick()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
			if(mConfirmValue != mNoticeBet.iPot*5)
			{
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_DRAGE_CHIPS));
			}
			ChangeTotalByValue(mNoticeBet.iPot * 5);

		}

        /// <summary>
        /// The label's width is set to its preferred text width plus one, and its height is kept.
        /// </summary>
        private void ResetTotalWitdh()
        {
            mTotalText.GetComponent<RectTransform>().sizeDelta = new Vector2(
	            mTotalText.preferredWidth + 1, // Add some padding
                mTotalText.GetComponent<RectTransform>().sizeDelta.y);
        }
        /// <summary>
        /// The effect appears once the amount reaches the cap. The all-in text appears only when
        /// the cap is the whole stack, not the iAllInMost limit. Both are sorted one above this
        /// GameObject's Canvas, which must be present.
        /// </summary>
        private void ShowAllInEffectAndText(long value)
        {
            long selfMaxRaise = mMaxRaiseValue;
            if (selfMaxRaise <= value)
            {
                if (mNoticeBet.iAllInMost >= mNoticeBet.iMyJetton)
                {
                    if (mAllInText != null)
                        mAllInText.SetActive(true);
                }
                else
                {
                    if (mAllInText != null)
                        mAllInText.SetActive(false);
                }

                if (mAllInEffect != null)
                    mAllInEffect.SetActive(true);

                int sortOrder = this.gameObject.GetComponent<Canvas>().sortingOrder + 1;

                //为特效和文字进行设置 层级
                if (mAllInEffect != null)
                    SetParticleOrder(mAllInEffect, sortOrder);

                if (mAllInText != null)
                    SetParticleOrder(mAllInText, sortOrder);
            }
            else
            {
                if (mAllInEffect != null)
                    mAllInEffect.SetActive(false);
                if(mAllInText != null)
                    mAllInText.SetActive(false);
            }
        }


        /** 根据坐标判断等级的显示 **/
        private void ShowFillStep(float value)
        {
            // The slider has 33 steps, and at least one is always lit. For example, 0 gives 1 step
            // and 0.5 gives ceil(16.5) = 17.
            int step = (int)UnityEngine.Mathf.Ceil(value * 33);
            if (step < 1)
            {
                step = 1;
            }

            for (int i = 0; i < mSliderShowImage.Length; i++)
            {

                if (i < step)
                {
                    mSliderShowImage[i].gameObject.SetActive(true);
                }
                else
                {
                    mSliderShowImage[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Set the specified Object(s) to the specified rendering order.
        /// </summary>
        private void SetParticleOrder(GameObject obj, int order)
        {
            
            // GetComponentsInChildren also returns obj's own Renderer, so the root gets the order
            // from both calls.
            Renderer renderer0 = obj.GetComponent<Renderer>();

            if (renderer0 != null)
            {
                renderer0.sortingOrder = order;
            }
            Renderer[] rs = obj.GetComponentsInChildren<Renderer>();


            if (rs != null)
            {
                for (int i = 0; i < rs.Length; i++)
                {
                    rs[i].sortingOrder = order;
                }
            }
        }

        /// <summary>
        /// Amounts at or above the cap pass through unchanged, so all-in is never rounded away.
        /// Anything lower is rounded down to a multiple of twice mSmallBlind and then clamped. For
        /// example, with small blind 10, 347 becomes 340.
        /// </summary>
        private long CalcCanSelfMaxConfirmValue( long value)
        {
            long selfMaxRaise = mMaxRaiseValue;
            if (value >= selfMaxRaise)
            {
                return value;
            }
            long smallValue = value / (mSmallBlind * 2);
            smallValue *= (mSmallBlind * 2);

            if (smallValue < mLessRaiseValue)
            {
                smallValue = mLessRaiseValue;
            }

            if (smallValue > mMaxRaiseValue)
            {
                smallValue = mMaxRaiseValue;
            }
            return smallValue;
        }

        /// <summary>
        /// 相似形 计算转化为点
        /// </summary>
        private void GetPosFromScreen(Vector3 screenPos)
        {
            //窗口点转UGUI点
            Vector2 vecWord;
            // The conversion uses this Canvas's world camera. If it fails, the amount stays as it
            // was and only an error is logged.
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(mDianDianFather.GetComponent<RectTransform>(), new Vector2(screenPos.x,screenPos.y), this.gameObject.GetComponent<Canvas>().worldCamera, out vecWord))
            {
                Debug.LogError("Can not Get Screen point to Ugui point!!!vecword="+vecWord);
                return;
            }

            //y=-125 对应 0，高度差 329 对应 1
            //这边转化关系
            // (<当前点>-<左边界点>)/（y的高度范围上相差高度）=<百分比系数>
            float value = (vecWord.y - (float)(-125)) / 329.0f;
            // Pointer positions above or below the bar clamp to 1 or 0. For example, y 39.5 gives
            // (39.5 + 125) / 329 = 0.5.
            if (value < 0)
            {
                value = 0;
            }
            if (value > 1)
            {
                value = 1;
            }
            SetSliderFill(value);
        }

        /// <summary>
        /// 设置滑竿按照当前百分比
        /// </summary>
        private void SetSliderFill(float value)
        {
            // This is a truncated step count and is used only if snapping leaves the amount
            // unchanged.
            int showValue = (int)(value * 33);

            long confirmValue = (long)((double)value * mMaxRaiseValue);

            //基本金额
            long base_value = confirmValue;
            // When snapping changes the amount, the bars are redrawn from the snapped amount. For
            // example, with max 1000 and small blind 10, 0.347 gives 347, which snaps to 340, so
            // 12 steps are lit (ceil 11.22) and value becomes 12/33.
            confirmValue = CalcCanSelfMaxConfirmValue(confirmValue);

            if (base_value != confirmValue)
            {
                showValue = (int)Mathf.Ceil(((float)confirmValue / (float)mMaxRaiseValue) * 33);
                value = showValue / 33.0f;
                //修改返回自身在火柴条上的区间回来。
            }
            
            // This raises the amount to the minimum unless the slider is already at full scale.
            if (confirmValue < mLessRaiseValue && showValue < 33)
            {
                confirmValue = mLessRaiseValue;

                showValue = (int)Mathf.Ceil(((float)confirmValue / (float)mMaxRaiseValue) * 33);
                value = showValue / 33.0f;
            }
            ShowFillStep(value);

            if (confirmValue > mMaxRaiseValue)
            {
                confirmValue = mMaxRaiseValue;
            }
            if (mTotalText != null)
            {
                mTotalText.text = CoinFormatter.MoneyMinus(confirmValue);
            }
            ResetTotalWitdh();

            // The chip sound plays only when the amount actually changes, so dragging within one
            // snapped value is silent.
            if (mConfirmValue != confirmValue)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_DRAGE_CHIPS));
            }

            mConfirmValue = confirmValue;

            ShowAllInEffectAndText(confirmValue);

        }

        /// <summary>
        /// 滑动Bar到屏幕之外
        /// </summary>
        public void RaiseBar()
        {
            // The bar tweens up to local y 208 first. Then the panel slides right by its scaled
            // width plus 33 so that it is fully off screen, and only after that is
            // UGUIHelper.ShowObjectName called with the confirm page prefab.
            if (mBarObj != null)
            {
                var tween = mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(208, 0.2f).SetEase(DG.Tweening.Ease.OutQuad);
                float offset_x = ((RectTransform)mRootImage.rectTransform).sizeDelta.x * mRootImage.rectTransform.localScale.x + 33;
                tween.OnComplete(() => {
                    ((RectTransform)mRootImage.rectTransform).DOAnchorPosX(offset_x, 0.2f).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(() =>
                    {
                        UGUIHelper.ShowObjectName(LMMonoSingleton<UGUIHelper>.GetInstance().GetConfirmPagePrefab());
                    });
                });
            }
        }

        /// <summary>
        /// 滑动Bar到全部显示
        /// </summary>
        private void ShowBarAnim()
        {
            if (mBarObj != null)
            {
                // This is the second half of the entry animation: it moves the bar to local y 318
                // after the panel has slid in.
                var tween = mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(318, 0.2f).SetEase(DG.Tweening.Ease.OutQuad);
                tween.OnComplete(CompleteShow);
            }
        }

        private void CompleteShow()
        {

        }
        /// <summary>
        /// The serialized references are dropped when the component is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            mRootImage = null;
            mFoldButton = null;
            mCheckButton = null;
            mCallButton = null;
            mConfirmButton = null;
            mCallText = null;
            mTotalText = null;
            mAllInButton = null;
		mFivePotButton = null;
		mThreePotButton = null;
		mOnePotButton = null;
            mSliderShowImage = null;
        }
    }
}
