/*
 * Runs a spin button that tells a short tap from a hold. A press starts a timer that Update checks
 * each frame. Once the hold reaches UiTweenHelpers.ShakeDuration, the click state flips between
 * SortStatus and LongStatus, the root is told, and the release that follows is swallowed. A
 * release before that point counts as a tap and asks the root to handle the spin button. The
 * button state picks the image pair, captions and colours, the click state picks the bottom
 * caption, and both are redrawn through ApplyButtonState.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game19
{
    internal sealed class UIGame19SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [Header("Image in Button")]
        [SerializeField]
        private Image m_ButtonSpinUpImg;
        [SerializeField]
        private Image m_ButtonSpinDownImg;
        [SerializeField]
        private Image m_ButtonStopUpImg;
        [SerializeField]
        private Image m_ButtonStopDownImg;
        [Header("Text in Button")]
        [SerializeField]
        private Text m_TopDesText;
        [SerializeField]
        private Text m_BotDesText;
        /// <summary>
        /// Receives tap and hold results. Each call to it is skipped while it is null, so the
        /// button can react to presses before Init.
        /// </summary>
        private UIGame19Root _game17Root;
        /// <summary>
        /// Starts as None, the enum default, so the first ApplyButtonState(Defalut) in Init does
        /// not hit the same-state early return.
        /// </summary>
        private ButtonState _enButtonStatus;
        private ClickState _enClickStatus;
        /// <summary>
        /// English fallbacks, shown only until Init replaces them with localized text from
        /// LocManager.
        /// </summary>
        private string _spinTopDes = "SPIN";
        private string _stopTopDes = "STOP";
        private string _spinBotSortDes = "HOLD TO START AUTO SPIN";
        private string _spinBotLongDes = "HOLD TO CANCEL AUTO SPIN";
        private string _stopBotSortDes = "HOLD TO START AUTO SPIN";
        private string _stopBotLongDes = "HOLD TO CANCEL AUTO SPIN";
        [Header("Color")]
        [SerializeField]
        private Color m_BtnTextSpinCol = new Color(0.44313726f, 0.15294118f, 0.05490196f, 1f);
        [SerializeField]
        private Color m_BtnTextStopCol = new Color(0.12941177f, 0.29803923f, 0.047058824f, 1f);
        [SerializeField]
        private Color m_BtnTextLimitCol = new Color(0.44313726f, 0.15294118f, 0.05490196f, 0.61960787f);
        /// <summary>
        /// -1 means no press is being timed. Any other value is the Time.time at which the current
        /// press began.
        /// </summary>
        private float _clickStartTime = -1f;
        /// <summary>
        /// Length of the current hold, updated by Update. After a hold fires it is clamped to
        /// ShakeDuration, which the release reads as the sign to skip the tap; the release then
        /// sets it back to -1.
        /// </summary>
        private float _clickDuringTime = -1f;

        internal enum ButtonState
        {
            None = 0,
            Defalut = 1,
            StopScroll = 2,
            StopSettlement = 3,
            CanNotClick = 4,
        }

        internal enum ClickState
        {
            SortStatus = 0,
            LongStatus = 1,
        }

        internal ButtonState GetButtonState()
        {
            return _enButtonStatus;
        }

        internal ClickState GetClickState()
        {
            return _enClickStatus;
        }

        /// <summary>
        /// Returns the same field as GetButtonState.
        /// </summary>
        internal ButtonState ReadButtonState()
        {
            return _enButtonStatus;
        }

        internal ClickState ReadClickState()
        {
            return _enClickStatus;
        }

        /// <summary>
        /// The parameter has the field's name, so this. is needed to store it. If the button is
        /// already Defalut, ApplyButtonState returns early and the freshly loaded captions show
        /// only after the next state change.
        /// </summary>
        internal void Init(UIGame19Root _game17Root)
        {
            this._game17Root = _game17Root;
            _spinTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN);
            _spinBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN_SORT);
            _spinBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN_LONG);
            _stopTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP);
            _stopBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP_SORT);
            _stopBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP_LONG);
            _enClickStatus = ClickState.SortStatus;
            ApplyButtonState(ButtonState.Defalut);
            SetButtonImageStatus(false);
        }

        /// <summary>
        /// Same steps as Init.
        /// </summary>
        internal void InitFromRoot(UIGame19Root _game17Root)
        {
            this._game17Root = _game17Root;
            _spinTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN);
            _spinBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN_SORT);
            _spinBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN_LONG);
            _stopTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP);
            _stopBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP_SORT);
            _stopBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP_LONG);
            _enClickStatus = ClickState.SortStatus;
            ApplyButtonState(ButtonState.Defalut);
            SetButtonImageStatus(false);
        }
        /// <summary>
        /// Example with ShakeDuration 0.5: a press at Time.time 10.0 reaches a duration of 0.5 on
        /// the frame at 10.5, so OnClick runs once. Resetting _clickStartTime to -1 stops it firing
        /// again on later frames while the pointer stays down.
        /// </summary>
        private void Update()
        {
            if (_clickStartTime != -1f)
            {
                _clickDuringTime = Time.time - _clickStartTime;
                if (_clickDuringTime >= UiTweenHelpers.ShakeDuration)
                {
                    _clickStartTime = -1f;
                    _clickDuringTime = UiTweenHelpers.ShakeDuration;
                    OnClick();
                }
            }
        }
        /// <summary>
        /// Sets Image.enabled, not the GameObject. It chooses the down (true) or up (false) face
        /// inside whichever pair the SetXxxUI methods left active.
        /// </summary>
        private void SetButtonImageStatus(bool bIsClickJustNow)
        {
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.enabled = !bIsClickJustNow;
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.enabled = bIsClickJustNow;
            }
            if (m_ButtonStopUpImg != null)
            {
                m_ButtonStopUpImg.enabled = !bIsClickJustNow;
            }
            if (m_ButtonStopDownImg != null)
            {
                m_ButtonStopDownImg.enabled = bIsClickJustNow;
            }
        }
        /// <summary>
        /// Runs on a hold, not a tap. Flipping through SetClickState redraws the bottom caption
        /// before the root learns the new click state.
        /// </summary>
        private void OnClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_SPINCLICK));
            SetClickState(_enClickStatus == ClickState.SortStatus ? ClickState.LongStatus : ClickState.SortStatus);
            if (_game17Root != null)
            {
                _game17Root.SetSpinButtonStatus(_enClickStatus);
            }
        }

        private void OnClickGame()
        {
            // A locked button ignores a tap. A short tap also does nothing while auto-spin is on
            // and the button shows the spin state. In the stop states it still reaches the root.
            if (_enButtonStatus == ButtonState.CanNotClick || _enClickStatus == ClickState.LongStatus && _enButtonStatus == ButtonState.Defalut)
            {
                return;
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SuperDragonEvent.SUPERDRAGON_SPINCLICK));
            if (_game17Root != null)
            {
                _game17Root.HandleSpinButtonState();
            }
        }

        /// <summary>
        /// Leaves only the locked state and touches no other state. The body is the same as
        /// RecoverFromLimit.
        /// </summary>
        internal void ClearLimitState()
        {
            if (_enButtonStatus == ButtonState.CanNotClick)
            {
                ApplyButtonState(ButtonState.Defalut);
                SetButtonImageStatus(false);
            }
        }
        //外部接口
        internal void ApplyButtonState(ButtonState aEnStatus)
        {
            // A same-state call does nothing. A caller that changed only the click state must
            // force a redraw by clearing the field first, as ApplyClickState does.
            if (_enButtonStatus == aEnStatus)
            {
                return;
            }
            _enButtonStatus = aEnStatus;
            // Clears both captions and hides all four image objects, so each branch below only has
            // to show its own pair.
            InitStatusText();
            switch (_enButtonStatus)
            {
                case ButtonState.StopScroll:
                case ButtonState.StopSettlement:
                    SetStopUI();
                    break;
                case ButtonState.CanNotClick:
                    SetLimitUI();
                    break;
                // Covers Defalut and None.
                default:
                    SetSpinUI();
                    break;
            }
        }
        /// <summary>
        /// Same steps as ApplyButtonState.
        /// </summary>
        internal void SetButtonState(ButtonState aEnStatus)
        {
            if (_enButtonStatus == aEnStatus)
            {
                return;
            }
            _enButtonStatus = aEnStatus;
            InitStatusText();
            switch (_enButtonStatus)
            {
                case ButtonState.StopScroll:
                case ButtonState.StopSettlement:
                    SetStopUI();
                    break;
                case ButtonState.CanNotClick:
                    SetLimitUI();
                    break;
                default:
                    SetSpinUI();
                    break;
            }
        }
        private void InitStatusText()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = string.Empty;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = string.Empty;
            }
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(false);
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(false);
            }
            if (m_ButtonStopUpImg != null)
            {
                m_ButtonStopUpImg.gameObject.SetActive(false);
            }
            if (m_ButtonStopDownImg != null)
            {
                m_ButtonStopDownImg.gameObject.SetActive(false);
            }
        }
        //私有
        private void SetSpinUI()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _spinTopDes;
                m_TopDesText.color = m_BtnTextSpinCol;
            }
            if (m_BotDesText != null)
            {
                // Example: Defalut with LongStatus shows _spinBotLongDes, and with SortStatus it
                // shows _spinBotSortDes.
                m_BotDesText.text = ((_enClickStatus == ClickState.SortStatus) ? _spinBotSortDes : _spinBotLongDes);
                m_BotDesText.color = m_BtnTextSpinCol;
            }
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(true);
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Used for both StopScroll and StopSettlement. It shows the stop image pair and stop
        /// captions in the stop colour.
        /// </summary>
        private void SetStopUI()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _stopTopDes;
                m_TopDesText.color = m_BtnTextStopCol;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = ((_enClickStatus == ClickState.SortStatus) ? _stopBotSortDes : _stopBotLongDes);
                m_BotDesText.color = m_BtnTextStopCol;
            }
            if (m_ButtonStopUpImg != null)
            {
                m_ButtonStopUpImg.gameObject.SetActive(true);
            }
            if (m_ButtonStopDownImg != null)
            {
                m_ButtonStopDownImg.gameObject.SetActive(true);
            }
        }
        internal void ApplyClickState(ClickState aEnStatus)
        {
            if (_enClickStatus == aEnStatus)
            {
                return;
            }
            // Saving the state and setting None makes ApplyButtonState see a change, so the whole
            // face is redrawn with the new bottom caption. For example, Defalut moving from
            // SortStatus to LongStatus swaps _spinBotSortDes for _spinBotLongDes.
            _enClickStatus = aEnStatus;
            ButtonState currentStatus = _enButtonStatus;
            _enButtonStatus = ButtonState.None;
            ApplyButtonState(currentStatus);
        }

        /// <summary>
        /// Same steps as ApplyClickState. OnClick uses this one.
        /// </summary>
        internal void SetClickState(ClickState aEnStatus)
        {
            if (_enClickStatus == aEnStatus)
            {
                return;
            }
            _enClickStatus = aEnStatus;
            ButtonState currentStatus = _enButtonStatus;
            _enButtonStatus = ButtonState.None;
            ApplyButtonState(currentStatus);
        }
        /// <summary>
        /// Locked face: the spin images and spin captions, drawn in the limit colour instead of the
        /// spin colour.
        /// </summary>
        private void SetLimitUI()
        {
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _spinTopDes;
                m_TopDesText.color = m_BtnTextLimitCol;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = ((_enClickStatus == ClickState.SortStatus) ? _spinBotSortDes : _spinBotLongDes);
                m_BotDesText.color = m_BtnTextLimitCol;
            }
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(true);
            }
            if (m_ButtonSpinDownImg != null)
            {
                m_ButtonSpinDownImg.gameObject.SetActive(true);
            }
        }
        internal void RecoverFromLimit()
        {
            if (_enButtonStatus == ButtonState.CanNotClick)
            {
                ApplyButtonState(ButtonState.Defalut);
                SetButtonImageStatus(false);
            }
        }

        //当用户在Button上操作(按下按钮)
        public void BeginPress(PointerEventData eventData)
        {
            // Same as OnPointerDown: a locked button neither starts the hold timer nor shows the
            // pressed images.
            if (_enButtonStatus != ButtonState.CanNotClick)
            {
                _clickStartTime = Time.time;
                SetButtonImageStatus(true);
            }
            else
            {
                Debug.Log("on point down  but can't do");
            }
        }
        //当用户在Button上操作(松开按钮)
        public void EndPress(PointerEventData eventData)
        {
            // Clearing the start time first stops Update from firing a hold after the release.
            // Unlike OnPointerUp there is no locked-state branch here; a locked tap is stopped
            // inside OnClickGame instead.
            _clickStartTime = -1f;
            // A duration at ShakeDuration means the hold already fired on this press, so the
            // release only restores the up images.
            if (_clickDuringTime >= UiTweenHelpers.ShakeDuration)
            {
                _clickDuringTime = -1f;
                SetButtonImageStatus(false);
                return;
            }
            // A tap, reached only when the hold did not fire.
            OnClickGame();
            SetButtonImageStatus(false);
        }

        /// <summary>
        /// Implements IPointerDownHandler, so Unity's event system calls it when the pointer goes
        /// down on this object.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            if (_enButtonStatus != ButtonState.CanNotClick)
            {
                _clickStartTime = Time.time;
                SetButtonImageStatus(true);
            }
            else
            {
                Debug.Log("on point down  but can't do");
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // Clearing the start time first stops Update from firing a hold after the release.
            _clickStartTime = -1f;
            // When locked, the release only resets the duration and shows the released images; no
            // tap is sent.
            if (_enButtonStatus == ButtonState.CanNotClick)
            {
                _clickDuringTime = -1f;
                SetButtonImageStatus(false);
                return;
            }
            // The hold already fired and the root was told through OnClick, so this release must
            // not also count as a tap.
            if (_clickDuringTime >= UiTweenHelpers.ShakeDuration)
            {
                _clickDuringTime = -1f;
                SetButtonImageStatus(false);
                return;
            }
            // Short tap. OnClickGame still applies its own locked and auto-spin checks before the
            // root is called.
            OnClickGame();
            SetButtonImageStatus(false);
        }
    }
}
