/*
 * Turns pointer presses on a spin button into taps or holds. A press shorter than
 * GameHelpers.FinalTweenTime is a tap passed to UIGame20Root; holding that long flips the click
 * status between SortStatus and LongStatus and tells the root. The ButtonStatus set from outside
 * picks which image pair is active and which bottom label shows. ShowPressed separately enables
 * the up or down image of each pair. OnPointerDown, Update and OnPointerUp share timing through
 * _clickStartTime and _clickDuringTime, where -1 means no press is being timed. Init must run
 * first so the root and localized labels are set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game20
{
    internal sealed class UIGame20SpinButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
    {
        /// <summary>
        /// Chooses the visuals in SetButtonStatus. StopScroll and StopSettlement both show the stop
        /// images. CanNotClick shows the tinted spin image and blocks presses. None and Defalut
        /// fall to the spin images.
        /// </summary>
        internal enum ButtonStatus
        {
            None = 0,
            Defalut = 1,
            StopScroll = 2,
            StopSettlement = 3,
            CanNotClick = 4
        }

        /// <summary>
        /// Picks which bottom label each Show method uses. LongStatus combined with Defalut also
        /// makes taps do nothing.
        /// </summary>
        internal enum ClickStatus
        {
            SortStatus,
            LongStatus
        }

        [Header("Image in Button")] [SerializeField]
        private Image m_ButtonSpinUpImg;

        [SerializeField] private Image m_ButtonSpinDownImg;

        [SerializeField] private Image m_ButtonStopUpImg;

        [SerializeField] private Image m_ButtonStopDownImg;

        [Header("Text in Button")] [SerializeField]
        private Text m_TopDesText;

        [SerializeField] private Text m_BotDesText;

        /// <summary>
        /// These defaults are replaced by localized text in Init.
        /// </summary>
        private string _spinTopDes = "SPIN";

        private string _stopTopDes = "STOP";

        private string _spinBotSortDes = "HOLD TO START AUTO SPIN";

        private string _spinBotLongDes = "HOLD TO CANCEL AUTO SPIN";

        private string _stopBotSortDes = "HOLD TO START AUTO SPIN";

        private string _stopBotLongDes = "HOLD TO CANCEL AUTO SPIN";

        /// <summary>
        /// HideAll restores this colour on the spin up image, undoing the m_BtnLimitCol tint that
        /// ShowSpinLimited applies for CanNotClick.
        /// </summary>
        [Header("Color")] [SerializeField] private Color m_BtnUnLimitCol = Color.white;

        [SerializeField] private Color m_BtnLimitCol = new Color(1, 1, 1, 0.43137255f);

        private UIGame20Root _game17Root;

        /// <summary>
        /// Time.time of the current press, or -1 when no press is being timed. Update only measures
        /// while this is not -1.
        /// </summary>
        private float _clickStartTime = -1;
        /// <summary>
        /// Length of the current or last press. Update clamps it to exactly FinalTweenTime on a
        /// hold so that OnPointerUp's &gt;= test recognises the hold.
        /// </summary>
        private float _clickDuringTime = -1;


        /// <summary>
        /// Starts as None (0), so the first SetButtonStatus(Defalut) from Init gets past the
        /// equality check and draws the spin state.
        /// </summary>
        private ButtonStatus _enButtonStatus;
        private ClickStatus _enClickStatus = ClickStatus.SortStatus;

        internal ButtonStatus ReadButtonStatus()
        {
            return _enButtonStatus;
        }

        internal ClickStatus ReadClickStatus()
        {
            return _enClickStatus;
        }

        /// <summary>
        /// Resets the click status to SortStatus and shows the released images. The status is set
        /// before SetButtonStatus so the first drawn label is the SortStatus text.
        /// </summary>
        internal void Init(UIGame20Root root)
        {
            _game17Root = root;
            _spinTopDes = LMMonoSingleton<LocManager>.GetInstance()
                .GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN);
            _spinBotSortDes = LMMonoSingleton<LocManager>.GetInstance()
                .GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN_SORT);
            _spinBotLongDes = LMMonoSingleton<LocManager>.GetInstance()
                .GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN_LONG);
            _stopTopDes = LMMonoSingleton<LocManager>.GetInstance()
                .GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP);
            _stopBotSortDes = LMMonoSingleton<LocManager>.GetInstance()
                .GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP_SORT);
            _stopBotLongDes = LMMonoSingleton<LocManager>.GetInstance()
                .GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP_LONG);
            _enClickStatus = ClickStatus.SortStatus;
            SetButtonStatus(ButtonStatus.Defalut);
            ShowPressed(false);
        }

        /// <summary>
        /// Only activates the spin images. Which of the up and down images is visible stays under
        /// ShowPressed, which toggles enabled rather than active.
        /// </summary>
        private void ShowSpin()
        {
            if (m_TopDesText != null)
                m_TopDesText.text = string.Empty;
            if (m_BotDesText != null)
                m_BotDesText.text = _enClickStatus == ClickStatus.SortStatus ? _spinBotSortDes : _spinBotLongDes;
            if (m_ButtonSpinUpImg != null) m_ButtonSpinUpImg.gameObject.SetActive(true);

            if (m_ButtonSpinDownImg != null) m_ButtonSpinDownImg.gameObject.SetActive(true);
        }

        private void ShowStop()
        {
            if (m_TopDesText != null)
                m_TopDesText.text = string.Empty;
            if (m_BotDesText != null)
                m_BotDesText.text = _enClickStatus == ClickStatus.SortStatus ? _stopBotSortDes : _stopBotLongDes;
            if (m_ButtonStopUpImg != null) m_ButtonStopUpImg.gameObject.SetActive(true);

            if (m_ButtonStopDownImg != null) m_ButtonStopDownImg.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same as ShowSpin, except the spin up image gets the m_BtnLimitCol tint.
        /// </summary>
        private void ShowSpinLimited()
        {
            if (m_TopDesText != null)
                m_TopDesText.text = string.Empty;
            if (m_BotDesText != null)
                m_BotDesText.text = _enClickStatus == ClickStatus.SortStatus ? _spinBotSortDes : _spinBotLongDes;

            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(true);
                m_ButtonSpinUpImg.color = m_BtnLimitCol;
            }

            if (m_ButtonSpinDownImg != null) m_ButtonSpinDownImg.gameObject.SetActive(true);
        }

        /// <summary>
        /// Every state change passes through here. This guarantees only one image pair stays active
        /// and the tint is cleared before the next Show method runs.
        /// </summary>
        private void HideAll()
        {
            if (m_TopDesText != null)
                m_TopDesText.text = string.Empty;
            if (m_BotDesText != null)
                m_BotDesText.text = string.Empty;
            if (m_ButtonSpinUpImg != null)
            {
                m_ButtonSpinUpImg.gameObject.SetActive(false);
                m_ButtonSpinUpImg.color = m_BtnUnLimitCol;
            }

            if (m_ButtonSpinDownImg != null) m_ButtonSpinDownImg.gameObject.SetActive(false);

            if (m_ButtonStopUpImg != null) m_ButtonStopUpImg.gameObject.SetActive(false);

            if (m_ButtonStopDownImg != null) m_ButtonStopDownImg.gameObject.SetActive(false);
        }

        /// <summary>
        /// In LongStatus with Defalut, a tap is ignored entirely, with no sound and no root call.
        /// In stop states, or in SortStatus, it plays the click sound and forwards to the root.
        /// OnPointerUp already filters out CanNotClick.
        /// </summary>
        private void HandleClick()
        {
            if (_enClickStatus == ClickStatus.LongStatus && _enButtonStatus == ButtonStatus.Defalut)
                return;
            LMMonoSingleton<SoundManager>.GetInstance()
                .PlaySound(LMMonoSingleton<LocManager>.GetInstance()
                    .GetSoundName(SE.SDDELUXE_CLICK_SPIN));
            if (_game17Root != null) _game17Root.OnSpinButtonClick();
        }

        /// <summary>
        /// Runs once per hold, from Update. It redraws so the bottom label matches the new mode,
        /// then notifies the root with the new value.
        /// </summary>
        private void ToggleClickStatus()
        {
            LMMonoSingleton<SoundManager>.GetInstance()
                .PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK_SPIN));
            if (_enClickStatus == ClickStatus.SortStatus)
                _enClickStatus = ClickStatus.LongStatus;
            else
                _enClickStatus = ClickStatus.SortStatus;
            RefreshButtonStatus();
            if (_game17Root != null) _game17Root.OnClickStatusChanged(_enClickStatus);
        }

        /// <summary>
        /// Works on enabled, not active. An inactive pair stays hidden whatever is passed here, and
        /// status changes do not reset the pressed look.
        /// </summary>
        private void ShowPressed(bool isPointDown)
        {
            if (m_ButtonSpinUpImg != null) m_ButtonSpinUpImg.enabled = !isPointDown;

            if (m_ButtonSpinDownImg != null) m_ButtonSpinDownImg.enabled = isPointDown;

            if (m_ButtonStopUpImg != null) m_ButtonStopUpImg.enabled = !isPointDown;

            if (m_ButtonStopDownImg != null) m_ButtonStopDownImg.enabled = isPointDown;
        }

        /// <summary>
        /// Does nothing unless the button is in CanNotClick. From that state it returns to Defalut
        /// and shows the released images.
        /// </summary>
        internal void ResetCannotClickState()
        {
            if (_enButtonStatus == ButtonStatus.CanNotClick)
            {
                SetButtonStatus(ButtonStatus.Defalut);
                ShowPressed(false);
            }
        }

        /// <summary>
        /// Asking for the current state again changes nothing.
        /// </summary>
        internal void SetButtonStatus(ButtonStatus buttonState)
        {
            if (_enButtonStatus == buttonState)
                return;
            _enButtonStatus = buttonState;
            HideAll();
            switch (_enButtonStatus)
            {
                case ButtonStatus.StopScroll:
                    ShowStop();
                    break;
                case ButtonStatus.StopSettlement:
                    ShowStop();
                    break;
                case ButtonStatus.CanNotClick:
                    ShowSpinLimited();
                    break;
                default:
                    ShowSpin();
                    break;
            }
        }

        /// <summary>
        /// Unlike ToggleClickStatus, this plays no sound and does not call back into the root.
        /// </summary>
        internal void SetClickStatus(ClickStatus clickStatus)
        {
            if (_enClickStatus == clickStatus)
                return;
            _enClickStatus = clickStatus;
            RefreshButtonStatus();
        }

        /// <summary>
        /// Sets the state to None before reapplying it so that SetButtonStatus's equality check
        /// does not skip the redraw. The redraw is needed to pick up a new bottom label.
        /// </summary>
        private void RefreshButtonStatus()
        {
            var status = _enButtonStatus;
            _enButtonStatus = ButtonStatus.None;
            SetButtonStatus(status);
        }

        /// <summary>
        /// A release with no timed press, such as after a CanNotClick press-down, still reaches the
        /// tap branch. It only clicks if the status has since become clickable.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            _clickStartTime = -1;
            // A press that already reached the hold limit was handled as a toggle in Update, so
            // the release is swallowed and the duration reset to -1. Any shorter press on a
            // clickable button counts as a tap.
            if (_clickDuringTime >= GameHelpers.FinalTweenTime)
                _clickDuringTime = -1f;
            else if (_enButtonStatus != ButtonStatus.CanNotClick)
                HandleClick();
            ShowPressed(false);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // In CanNotClick no timing starts, so holding cannot toggle the mode.
            if (_enButtonStatus != ButtonStatus.CanNotClick)
            {
                _clickStartTime = Time.time;
                ShowPressed(true);
            }
            else
            {
                Debug.Log(PlayerPrefKeys.ColorizeText(4, "on point down  but can't do"));
            }
        }

        /// <summary>
        /// For example, with a limit of 1.5 and a press at time 10, the frame at 11.6 gives 1.6.
        /// That value is clamped to 1.5, timing stops, and the mode toggles once. Resetting the
        /// start time to -1 keeps further frames of the same hold from toggling again.
        /// </summary>
        private void Update()
        {
            if (_clickStartTime != -1)
            {
                _clickDuringTime = Time.time - _clickStartTime;
                if (_clickDuringTime >= GameHelpers.FinalTweenTime)
                {
                    _clickStartTime = -1f;
                    _clickDuringTime = GameHelpers.FinalTweenTime;
                    ToggleClickStatus();
                }
            }
        }
    }
}
