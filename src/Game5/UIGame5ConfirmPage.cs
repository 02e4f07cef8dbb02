/*
 * A Unity popup for choosing a betting action: fold, check, call, or a raise amount picked with a
 * vertical slider or the pot and all-in buttons. ApplyBetNotice or ApplyBetNoticeData stores a bet
 * notice, works out the lowest and highest raise, shows either Check or Call, slides the panel in
 * and then raises the bar through ShowBar. Slider input runs through UpdateSliderFromScreenPoint,
 * ApplySliderRatio and AlignToBlindStep. Value buttons run through SetConfirmValue. Both paths
 * update mConfirmValue, the lit segments, the total text and the all-in effect. Action buttons
 * send a bet through LobbyManager and call AnimateBarIn, which lowers the bar, slides the panel
 * away and closes the popup. A notice must be applied before the slider or value buttons are used,
 * because they read mNoticeBet and the limits it sets.
 */
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DominoProto;

namespace Game5
{
    public class UIGame5ConfirmPage : MonoBehaviour
    {
        [SerializeField]
        private Image mRootImage;
        [SerializeField]
        private GameObject mBarObj;
        [SerializeField]
        private Button mFoldButton;
        [SerializeField]
        private Button mCheckButton;
        [SerializeField]
        private Button mCallButton;
        [SerializeField]
        private Button mConfirmButton;

        [SerializeField]
        private Text mCallText;
        [SerializeField]
        private Text mTotalText;

        [SerializeField]
        private Button mAllInButton;
        [SerializeField]
        private Button mFivePotButton;
        [SerializeField]
        private Button mThreePotButton;
        [SerializeField]
        private Button mOnePotButton;

        [SerializeField]
        private UGUIGame5LocText mSliderTitle;

        /// <summary>
        /// Segment images for the slider. The first ceil(ratio * 33) of them are shown and the rest
        /// are hidden.
        /// </summary>
        [SerializeField]
        private Image[] mSliderShowImage;

        [SerializeField]
        private GameObject mAllInEffect;
        [SerializeField]
        private GameObject mAllInText;

        /// <summary>
        /// Its onPointDown and onDrag delegates are assigned in OnEnable, so a press or a drag on
        /// it moves the slider.
        /// </summary>
        [SerializeField]
        private ButtonPointerDown mSlideButton;

        /// <summary>
        /// These three labels show 90%, 70% and 40% of mMaxRaiseValue, truncated to int in
        /// ApplyBetNotice.
        /// </summary>
        [SerializeField]
        private Text mNumPercent9;
        [SerializeField]
        private Text mNumPercent7;
        [SerializeField]
        private Text mNumPercent4;

        /// <summary>
        /// Pointer positions are converted into this RectTransform's local space, where the slider
        /// runs from y = -125 to y = 204.
        /// </summary>
        [SerializeField]
        private Transform mDianDianFather;

        /// <summary>
        /// The currently chosen total amount. It is kept between mLessRaiseValue and
        /// mMaxRaiseValue, except that the cap wins when the minimum is above it.
        /// </summary>
        private long mConfirmValue;
        /// <summary>
        /// The amount sent as is when Call is pressed.
        /// </summary>
        private long mCallValue;

        private SC_SUBS_NOTICE_BET mNoticeBet;
        /// <summary>
        /// The lowest amount the slider and buttons will settle on. It is set from the notice in
        /// ApplyBetNotice.
        /// </summary>
        private long mLessRaiseValue;
        private int mSmallBlind;
        /// <summary>
        /// The upper bound: either the player's own chips or the notice's all-in limit, whichever
        /// ApplyBetNotice picks.
        /// </summary>
        private long mMaxRaiseValue;
        private long mMyJetton;
        /// <summary>
        /// Chips already put in this turn. OnConfirmClick subtracts it from mConfirmValue when not
        /// in bet mode.
        /// </summary>
        private long mTurnBet;

        //是否是下注状态
        private bool mIsBet = false;


        //不能点击时候的颜色值
        private Color mColorTextGray = new Color(160 / 255.0f, 160 / 255.0f, 160 / 255.0f, 1);
        //能点击时候的颜色值
        private Color mColorTextYellow = new Color(250 / 255.0f, 195 / 255.0f, 48 / 255.0f, 1);

        //不能点击时候的颜色值
        private Color mColorImageGray = new Color(1, 1, 1, 100 / 255.0f);
        //能点击时候的颜色值
        private Color mColorImageYellow = new Color(1, 1, 1, 1);

        /// <summary>
        /// Switches the pot buttons' components back on before SetPotButtonState applies the new
        /// notice's permissions. The colours are left to SetPotButtonState.
        /// </summary>
        private void EnablePotButtons()
        {
            mFivePotButton.enabled = true;
            mThreePotButton.enabled = true;
            mOnePotButton.enabled = true;
        }

        
        /// <summary>
        /// Click listeners are added here and removed in OnDisable, so enabling and disabling again
        /// does not stack them. The slide button's delegates are assigned rather than added, which
        /// replaces any earlier handler.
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
            mSlideButton.onPointDown = OnSliderPointDown;
            mSlideButton.onDrag = this.OnDrag;
        }

        /// <summary>
        /// Lowers the bar to local y 208 over 0.2s, then slides the panel along x until it is
        /// off-screen, then closes the popup. If mBarObj is null, nothing moves and the popup stays
        /// open.
        /// </summary>
        public void AnimateBarIn()
        {
            if (mBarObj != null)
            {
                // The target x is the panel's scaled width plus 33. For example, a width of 400 at
                // scale 1 gives 433.
                float end = mRootImage.rectTransform.sizeDelta.x * mRootImage.rectTransform.localScale.x + 33;
                mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(280 - 72, 0.2f, false).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(
                    () =>
                    {
                        mRootImage.rectTransform.DOAnchorPosX(end, 0.2f, false).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(() =>
                        {
                            PageManager.ClosePopupByKey(PageManager.Game5ConfirmPagePrefab);
                        });
                    }
                );
            }
        }

        //计算出拖拽bar位置（屏幕坐标）
        private void UpdateSliderFromScreenPoint(Vector3 screenPos)
        {
            UnityEngine.Vector2 localPoint;
            // Uses the camera of the Canvas on this object. If the conversion fails, the error is
            // logged and the chosen value stays as it was.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(mDianDianFather.GetComponent<RectTransform>(), new Vector2(screenPos.x, screenPos.y), gameObject.GetComponent<Canvas>().worldCamera, out localPoint) == false)
            {
                Debug.LogError("Can not Get Screen point to Ugui point!!!vecword=" + localPoint);
                return;
            }
            //计算出比例出来：
            float ratio = (localPoint.y - -125) / 329.0f;
            if (ratio < 0)
            {
                ratio = 0;
            }
            if (ratio > 1)
            {
                ratio = 1;
            }

            ApplySliderRatio(ratio);
        }

        public void OnDrag(PointerEventData eventData)
        {
            // Hooked to the slide button's onDrag in OnEnable, so the value follows the pointer
            // while it is dragged.
            UpdateSliderFromScreenPoint(eventData.position);
        }



        /// <summary>
        /// Same body as OnDrag and OnSliderPointerMoved. It converts the press position into a
        /// slider value.
        /// </summary>
        public void HandleSliderPress(PointerEventData eventData)
        {
            UpdateSliderFromScreenPoint(eventData.position);
        }

        /// <summary>
        /// count = ceil(ratio * 33), with at least one segment lit even at ratio 0. For example,
        /// ratio 0.5 gives ceil(16.5) = 17 segments. If the array is shorter than count, every
        /// image is shown.
        /// </summary>
        private void ShowSliderSegments(float ratio)
        {
            int count = (int)Mathf.Ceil(ratio * 33);
            if (count < 1)
            {
                count = 1;
            }
            for (int i = 0; i < mSliderShowImage.Length; i++)
            {
                if (i < count)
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
        /// Drops the serialized references when the object is destroyed. Only the fields listed
        /// here are cleared.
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

        //计算出拖拽bar位置（屏幕坐标）
        public void OnSliderPointDown(PointerEventData eventData)
        {
            // Hooked to the slide button's onPointDown, so a tap jumps the slider straight to the
            // tapped height.
            UpdateSliderFromScreenPoint(eventData.position);
        }




        /// <summary>
        /// GetComponentsInChildren also returns the object's own renderer, so the root's order is
        /// set twice with the same value. Only active children are included.
        /// </summary>
        private void SetRendererSortingOrder(GameObject target, int order)
        {
            var renderer = target.GetComponent<Renderer>();
            if (renderer != null)
            {
                renderer.sortingOrder = order;
            }
            var renderers = target.GetComponentsInChildren<Renderer>();
            if (renderers != null)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    renderers[i].sortingOrder = order;
                }
            }
        }

        /// <summary>
        /// Reads the notice, sets the limits and the visible buttons, clamps the starting value and
        /// slides the panel in. ApplyBetNoticeData performs the same steps.
        /// </summary>
        public void ApplyBetNotice(string buttonName, SC_SUBS_NOTICE_BET noticeBet)
        {
            EnablePotButtons();
            mNoticeBet = noticeBet;
            mMyJetton = noticeBet.iMyJetton;
            
            mTurnBet = noticeBet.iTurnJetton;
            mSmallBlind = UIGame5Root.GetInstance().GetSmallBlind();
            // When the all-in limit covers the player's chips, the cap is all of those chips and
            // the all-in labels are used. Otherwise the cap is the limit, shown with the max
            // labels.
            if (noticeBet.iAllInMost >= noticeBet.iMyJetton)
            {
                mAllInButton.transform.Find("Text").GetComponent<UGUIGame5LocText>().SetLoc(LocKeys2.KEY_GAME5_SLIDER_ALLIN_BTN);
                mSliderTitle.SetLoc(LocKeys2.KEY_GAME5_SLIDER_ALLIN_TITLE);
                mMaxRaiseValue = noticeBet.iMyJetton;
            }
            else
            {
                mAllInButton.transform.Find("Text").GetComponent<UGUIGame5LocText>().SetLoc(LocKeys2.KEY_GAME5_SLIDER_ALLIN_MAX_BTN);
                mSliderTitle.SetLoc(LocKeys2.KEY_GAME5_SLIDER_ALLIN_MAX);
                mMaxRaiseValue = noticeBet.iAllInMost;
            }

            // For the "RaiseButton" caller, Call replaces Check and the minimum becomes the turn's
            // highest bet plus the least raise. For example, 200 + 100 gives 300. Any other name
            // enables bet mode with the least raise as the minimum.
            if (buttonName.Equals("RaiseButton"))
            {
                mIsBet = false;
                mCheckButton.gameObject.SetActive(false);
                mCallButton.gameObject.SetActive(true);
                mCallText.text = CoinFormatter.MoneyMinus(noticeBet.callValue);
                mCallValue = noticeBet.callValue;

                

                mLessRaiseValue = noticeBet.iCurTurnMaxJetton + noticeBet.iRaiseLeast;
                mConfirmValue = noticeBet.iCurTurnMaxJetton + noticeBet.iRaiseLeast;
            }
            else
            {
                
                mIsBet = true;
                mCheckButton.gameObject.SetActive(true);
                mCallButton.gameObject.SetActive(false);

                mLessRaiseValue = noticeBet.iRaiseLeast;
                mConfirmValue = noticeBet.iRaiseLeast;
            }
            // The int cast truncates each label. For example, a cap of 1000 shows 900, 700 and
            // 400.
            mNumPercent9.text = CoinFormatter.MoneyMinus((int)(mMaxRaiseValue * 0.9f));
            mNumPercent7.text = CoinFormatter.MoneyMinus((int)(mMaxRaiseValue * 0.7f));
            mNumPercent4.text = CoinFormatter.MoneyMinus((int)(mMaxRaiseValue * 0.4f));
            SetPotButtonState(noticeBet.bCanPot5, mFivePotButton);
            SetPotButtonState(noticeBet.bCanPot3, mThreePotButton);
            SetPotButtonState(noticeBet.bCanPot1, mOnePotButton);
            long maxValue = mMaxRaiseValue;

            // A minimum above the cap starts at the cap. SetConfirmValue then clamps to the
            // minimum first and back to the cap.
            if (mConfirmValue > maxValue)
            {
                mConfirmValue = maxValue;
            }

            SetConfirmValue(mConfirmValue);

            // Slides the panel to x = 0, and only then raises the bar through ShowBar.
            mRootImage.rectTransform.DOAnchorPosX(0.0f, 0.2f, false).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(ShowBar);
        }
        //来拿是否播放陪的效果
        private void UpdateAllInEffect(long value)
        {
            // At or above the cap, the effect is shown. The all-in text appears only when the cap
            // is the player's full stack. Both get a sorting order one above this Canvas so their
            // renderers draw over the UI.
            long maxValue = mMaxRaiseValue;
            if (maxValue <= value)
            {
                if (mNoticeBet.iAllInMost >= mNoticeBet.iMyJetton)
                {
                    mAllInText.SetActive(true);
                }
                else
                {
                    mAllInText.SetActive(false);
                }

                mAllInEffect.SetActive(true);
                int sortingOrder = gameObject.GetComponent<Canvas>().sortingOrder + 1;
                SetRendererSortingOrder(mAllInEffect, sortingOrder);
                SetRendererSortingOrder(mAllInText, sortingOrder);
            }
            else
            {
                mAllInEffect.SetActive(false);
                mAllInText.SetActive(false);
            }
        }

        //校验下注值是否低于最低下注值
        private long AlignToBlindStep(long value)
        {
            // Values at or above the cap skip rounding, so a full slider gives exactly the cap.
            // Smaller values are floored to a multiple of twice the small blind and then clamped
            // between the minimum and the cap. For example, with a small blind of 50, 437 becomes
            // 400.
            if (value >= mMaxRaiseValue)
            {
                return value;
            }

            long aligned = (value / (mSmallBlind * 2));
            aligned = aligned * (mSmallBlind * 2);
            if (aligned < mLessRaiseValue)
            {
                aligned = mLessRaiseValue;
            }
            if (aligned > mMaxRaiseValue)
            {
                aligned = mMaxRaiseValue;
            }
            return aligned;
        }

        private void OnCallClick()
        {
            // Sends the Call action with mCallValue and then runs the closing animation.
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            LMMonoSingleton<LobbyManager>.GetInstance().SendDominoBet((int)UIGame5Root.BUTTON_OPERATE_TYPE.Call, mCallValue); // 跟注
            AnimateBarIn();
        }

        private void OnThreePotClick()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            // The chip sound is checked against the unclamped 3x pot amount. SetConfirmValue
            // clamps that amount afterwards, so the stored value may differ from it.
            if (mConfirmValue != mNoticeBet.iPot*3)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_DRAGE_CHIPS));
            }
            SetConfirmValue(mNoticeBet.iPot*3);
        }

        public void OnSliderPointerMoved(PointerEventData eventData)
        {
            // Same conversion as OnDrag. It updates the value from the pointer's current position.
            UpdateSliderFromScreenPoint(eventData.position);
        }

        private void OnFoldClick()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            // Fold sends an amount of 0, then the popup animates out.
            LMMonoSingleton<LobbyManager>.GetInstance().SendDominoBet((int)UIGame5Root.BUTTON_OPERATE_TYPE.Fold, 0); // 弃牌
            AnimateBarIn();
        }

        private void OnCheckClick()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            // Check also sends 0 and closes the popup.
            LMMonoSingleton<LobbyManager>.GetInstance().SendDominoBet((int)UIGame5Root.BUTTON_OPERATE_TYPE.Check, 0); // 过牌
            AnimateBarIn();
        }

        /// <summary>
        /// Same steps as ApplyBetNotice: sets the limits from the notice, chooses Check or Call
        /// mode, fills the percentage labels and pot buttons, clamps the start value and slides the
        /// panel in.
        /// </summary>
        public void ApplyBetNoticeData(string buttonName, SC_SUBS_NOTICE_BET noticeBet)
        {
            EnablePotButtons();
            mNoticeBet = noticeBet;
            mMyJetton = noticeBet.iMyJetton;

            mTurnBet = noticeBet.iTurnJetton;
            mSmallBlind = UIGame5Root.GetInstance().GetSmallBlind();
            if (noticeBet.iAllInMost >= noticeBet.iMyJetton)
            {
                mAllInButton.transform.Find("Text").GetComponent<UGUIGame5LocText>().SetLoc(LocKeys2.KEY_GAME5_SLIDER_ALLIN_BTN);
                mSliderTitle.SetLoc(LocKeys2.KEY_GAME5_SLIDER_ALLIN_TITLE);
                mMaxRaiseValue = noticeBet.iMyJetton;
            }
            else
            {
                mAllInButton.transform.Find("Text").GetComponent<UGUIGame5LocText>().SetLoc(LocKeys2.KEY_GAME5_SLIDER_ALLIN_MAX_BTN);
                mSliderTitle.SetLoc(LocKeys2.KEY_GAME5_SLIDER_ALLIN_MAX);
                mMaxRaiseValue = noticeBet.iAllInMost;
            }

            if (buttonName.Equals("RaiseButton"))
            {
                mIsBet = false;
                mCheckButton.gameObject.SetActive(false);
                mCallButton.gameObject.SetActive(true);
                mCallText.text = CoinFormatter.MoneyMinus(noticeBet.callValue);
                mCallValue = noticeBet.callValue;
                
                mLessRaiseValue = noticeBet.iCurTurnMaxJetton + noticeBet.iRaiseLeast;
                mConfirmValue = noticeBet.iCurTurnMaxJetton + noticeBet.iRaiseLeast;
            }
            else
            {
                mIsBet = true;
                mCheckButton.gameObject.SetActive(true);
                mCallButton.gameObject.SetActive(false);

                mLessRaiseValue = noticeBet.iRaiseLeast;
                mConfirmValue = noticeBet.iRaiseLeast;
            }
            mNumPercent9.text = CoinFormatter.MoneyMinus((int)(mMaxRaiseValue * 0.9f));
            mNumPercent7.text = CoinFormatter.MoneyMinus((int)(mMaxRaiseValue * 0.7f));
            mNumPercent4.text = CoinFormatter.MoneyMinus((int)(mMaxRaiseValue * 0.4f));
            SetPotButtonState(noticeBet.bCanPot5, mFivePotButton);
            SetPotButtonState(noticeBet.bCanPot3, mThreePotButton);
            SetPotButtonState(noticeBet.bCanPot1, mOnePotButton);

            long maxValue = mMaxRaiseValue;

            if (mConfirmValue > maxValue)
            {
                mConfirmValue = maxValue;
            }
            SetConfirmValue(mConfirmValue);
            mRootImage.rectTransform.DOAnchorPosX(0.0f, 0.2f, false).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(ShowBar);
        }

        
        /// <summary>
        /// Removes exactly the listeners that OnEnable added. The slide button's delegates are not
        /// touched.
        /// </summary>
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

       

        //5
        private void OnFivePotClick()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            // Uses five times the notice's pot. SetConfirmValue clamps it to the minimum and the
            // cap, without blind rounding.
            if (mConfirmValue != mNoticeBet.iPot * 5)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_DRAGE_CHIPS));
            }
            SetConfirmValue(mNoticeBet.iPot*5);
        }

        

        /// <summary>
        /// Same sequence as AnimateBarIn. The action buttons call AnimateBarIn, not this method.
        /// </summary>
        public void PlayBarInTween()
        {
            

            if (mBarObj != null)
            {
                float end = mRootImage.rectTransform.sizeDelta.x * mRootImage.rectTransform.localScale.x + 33;
                mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(280 - 72, 0.2f, false).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(
                    () =>
                    {
                        mRootImage.rectTransform.DOAnchorPosX(end, 0.2f, false).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(() =>
                        {
                            PageManager.ClosePopupByKey(PageManager.Game5ConfirmPagePrefab);
                        });
                    }
                );

                
            }
            
        }

        /// <summary>
        /// Only moves the choice to the cap. Nothing is sent until Confirm is pressed.
        /// </summary>
        private void OnAllInClick()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            SetConfirmValue(mMaxRaiseValue);
        }

        private void Start()
        {
        }

       

        /// <summary>
        /// Must run after the text changes. The width becomes preferredWidth + 1 and the height is
        /// kept, so the box grows to the right.
        /// </summary>
        private void ResizeTotalText()
        {
            //文本长度变化，往右扩展
            mTotalText.GetComponent<RectTransform>().sizeDelta = new Vector2(mTotalText.preferredWidth + 1, mTotalText.GetComponent<RectTransform>().sizeDelta.y);
        }

        //1
        private void OnOnePotClick()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            // The chip sound plays only when one pot differs from the current choice. The value is
            // still clamped by SetConfirmValue.
            if (mConfirmValue != mNoticeBet.iPot)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_DRAGE_CHIPS));
            }
            SetConfirmValue(mNoticeBet.iPot);
        }

        private void OnConfirmClick()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            int buttonType = 0;
            // bShowBet from the notice decides whether the action is sent as Bet or as Raise.
            if (mNoticeBet.bShowBet)
            {
                buttonType = (int)UIGame5Root.BUTTON_OPERATE_TYPE.Bet;
            }
            else
            {
                buttonType = (int)UIGame5Root.BUTTON_OPERATE_TYPE.Raise;
            }
            // In bet mode the full total is sent. Otherwise only the extra over this turn's chips
            // is sent. For example, a total of 600 with 200 already in sends 400.
            LMMonoSingleton<LobbyManager>.GetInstance().SendDominoBet(buttonType, mIsBet ? mConfirmValue : mConfirmValue - mTurnBet); // 加注
            AnimateBarIn();
        }

        private void ApplySliderRatio(float ratio)
        {
            // Example with a cap of 1000 and a small blind of 50, starting from ratio 0.437.
            // oldValue starts at 14 and value at 437, which AlignToBlindStep rounds to 400.
            int oldValue = (int)(ratio * 33);
            long maxValue = mMaxRaiseValue;
            long value = (long)((double)ratio * (double)maxValue);
            long rawValue = value;
            value = AlignToBlindStep(value);
            // After rounding, the segment count and ratio are rebuilt from the rounded value. For
            // 400 that is ceil(13.2) = 14 segments, ratio 14/33, so the lit bar matches the amount
            // shown.
            if (rawValue != value)
            {
                oldValue = (int)Mathf.Ceil(((float)(value)) / maxValue * 33);
                ratio = ((float)oldValue) / 33;
            }


            // Values below the minimum are raised to it. The oldValue < 33 test leaves the
            // full-slider case alone, so a cap below the minimum still gives the cap there.
            if (value < mLessRaiseValue && oldValue < 33)
            {
                value = mLessRaiseValue;
                oldValue = (int)Mathf.Ceil(((float)(value)) / maxValue * 33);
                ratio = ((float)oldValue) / 33;
            }


            //计算出格子出来
            ShowSliderSegments(ratio);

            // This clamp matters only when the minimum set above exceeds the cap.
            if (value > maxValue)
            {
                value = maxValue;
            }
            if (mTotalText != null)
            {
                mTotalText.text = CoinFormatter.MoneyMinus(value);
            }
            ResizeTotalText();

            // The chip sound plays only when the amount really changes, so small drags inside one
            // blind step stay silent.
            if (mConfirmValue != value)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_DRAGE_CHIPS));
            }

            mConfirmValue = value;
            UpdateAllInEffect(value);

            
        }

        private void SetConfirmValue(long value)
        {
            // Clamps to the minimum first and then to the cap. If the minimum is above the cap,
            // the cap wins, so no button gives a value above the cap.
            if (value < mLessRaiseValue)
            {
                value = mLessRaiseValue;
            }

            if (value > mMaxRaiseValue)
            {
                value = mMaxRaiseValue;
            }
            // Segments follow value / cap. For example, 300 / 1000 = 0.3 lights ceil(9.9) = 10
            // segments.
            double ratio = value / (double)mMaxRaiseValue;
            ShowSliderSegments((float)(ratio));
            if (mTotalText != null)
            {
                mTotalText.text = CoinFormatter.MoneyMinus(value);
            }

            ResizeTotalText();
            mConfirmValue = value;
            UpdateAllInEffect(value);
        }

        /// <summary>
        /// Disabling the Button component blocks clicks. The button image and the first child's
        /// Text or Image are tinted with the full-alpha colour when clickable, and with the grey
        /// text colour and 100/255 alpha when not.
        /// </summary>
        private void SetPotButtonState(bool canClick, Button button)
        {
            button.enabled = canClick;
            Transform t = button.transform.GetChild(0);
            if (canClick)
            {
                button.GetComponent<Image>().color = mColorImageYellow;
                if (t != null)
                {
                    if (t.GetComponent<Text>() != null)
                    {
                        t.GetComponent<Text>().color = mColorTextYellow;//能点击的时候文字颜色变黄色
                    }
                    if (t.GetComponent<Image>() != null)
                    {
                        t.GetComponent<Image>().color = mColorImageYellow;
                    }
                }

            }
            else
            {
                button.GetComponent<Image>().color = mColorImageGray;
                if (t != null)
                {
                    if (t.GetComponent<Text>() != null)
                    {
                        t.GetComponent<Text>().color = mColorTextGray;//不能点击的时候文字颜色变灰色
                    }
                    if (t.GetComponent<Image>() != null)
                    {
                        t.GetComponent<Image>().color = mColorImageGray;
                    }
                }
            }
        }

        /// <summary>
        /// Raises the bar to local y 318, above the 208 that AnimateBarIn moves it back to when
        /// closing.
        /// </summary>
        private void ShowBar()
        {
            if (mBarObj != null)
            {
                mBarObj.GetComponent<Image>().rectTransform.DOLocalMoveY(280 + 38, 0.2f, false).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(() => { 
                }
                );
            }
        }

        
    }
}
