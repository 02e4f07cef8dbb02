/*
 * Drives a game's spin button by telling a short press from a long hold and drawing one of three
 * looks for the current button status. Pointer down records a start time, and Update measures the
 * hold each frame. Once the hold reaches GameTiming.FadeOutTime it fires the long action, and
 * pointer up treats anything shorter as a click. A click goes to the root's HandleScrollState,
 * while a long hold flips the click status between SortStatus and LongStatus and reports it to the
 * root. Init must run first so the root reference and localized labels are set, and the root then
 * drives SetButtonStatus.
 */
namespace Evrolia
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    /// <summary>
    /// Definition of UIGame17SpinButton
    /// </summary>
    internal sealed class UIGame17SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        //Button Status
        internal enum ButtonStatus
        {
            /// <summary>
            /// None has no look of its own: SetButtonStatus draws the spin look for it, and
            /// SetClickStatus uses it only to force a redraw.
            /// </summary>
            None,
            Defalut,//Spin Button
            /// <summary>
            /// StopScroll and StopSettlement draw the same stop look and differ only in what
            /// ButtonStatusSnapshot returns.
            /// </summary>
            StopScroll,//Stop
            StopSettlement,//Stop
            CanNotClick,//Can Not Click Button
        }

        internal enum ClickStatus
        {
            /// <summary>
            /// The click status picks which bottom label every look shows, and only a long hold
            /// switches it.
            /// </summary>
            SortStatus,
            LongStatus,
        }

        // SpinButtonParent
        [SerializeField] private Image m_ButtonClickImage;
        [SerializeField] private Image m_ButtonMaskImage;
        //Text
        [SerializeField] private Text m_TopDesText;
        [SerializeField] private Text m_BotDesText;

        /// <summary>
        /// These fallback labels stay in use until Init replaces each one with localized text.
        /// </summary>
        private string _spinTopDes = "SPIN";
        private string _stopTopDes = "STOP";
        private string _spinBotSortDes = "HOLD TO START AUTO SPIN";
        private string _spinBotLongDes = "HOLD TO CANCEL AUTO SPIN";
        private string _stopBotSortDes = "HOLD TO START AUTO SPIN";
        private string _stopBotLongDes = "HOLD TO CANCEL AUTO SPIN";


        private UIGame17Root _game17Root;
        /// <summary>
        /// It starts at None, the enum's zero value, so the first SetButtonStatus call with any
        /// other status gets past its guard and draws.
        /// </summary>
        private ButtonStatus _enButtonStatus;
        private ClickStatus _enClickStatus = ClickStatus.SortStatus;
        /// <summary>
        /// A value of -1 means no press is being timed. It is set on pointer down and cleared on
        /// release or once a long hold fires.
        /// </summary>
        private float _clickStartTime = -1;
        /// <summary>
        /// This is the held time of the current press, or -1 before any Update has measured it. A
        /// press released before the next frame keeps -1 and so counts as a click.
        /// </summary>
        private float _clickDuringTime = -1;


        private void OnClickButton()
        {
            // A locked button ignores a press. While auto spin is on and the button shows Spin, a
            // short press is ignored too, so only a long hold can end auto spin.
            if (_enButtonStatus == ButtonStatus.CanNotClick || _enClickStatus == ClickStatus.LongStatus && _enButtonStatus == ButtonStatus.Defalut)
            {
                return;
            }
            // The sound plays before the root is told, and a null root means the press only makes
            // the sound.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_CLICK_SPIN));
            //Game17Root.Spin
            if (_game17Root != null)
            {
                // Every accepted click reaches HandleScrollState whatever look is shown, so the
                // root decides what the press means for the current status.
                _game17Root.HandleScrollState();
            }
        }

        private void OnClickButtonLong()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_CLICK_SPIN));

            // The click mode toggles, so each long hold flips it, and the new mode redraws the
            // bottom label.
            SetClickStatus(_enClickStatus == ClickStatus.SortStatus ? ClickStatus.LongStatus : ClickStatus.SortStatus);

            if (_game17Root != null)
            {
                // The root learns the new click mode only after the labels are redrawn.
                _game17Root.SetSpinButtonStatus(_enClickStatus);
            }
        }

        /// <summary>
        /// Set Button Status
        /// </summary>
        internal void SetButtonStatus(ButtonStatus status)
        {
            // Repeating the current status does nothing and leaves the labels and images as they
            // are.
            if (_enButtonStatus == status)
            {
                return;
            }
            _enButtonStatus = status;
            switch (_enButtonStatus)
            {
                case ButtonStatus.StopScroll:
                case ButtonStatus.StopSettlement:
                    SetButtonToStop();
                    break;
                case ButtonStatus.CanNotClick:
                    SetButtonToTouchCanNotDo();
                    break;
                case ButtonStatus.Defalut:
                // None and any unlisted value fall through to the spin look.
                default:
                    SetButtonToSpin();
                    break;
            }
        }

        internal ButtonStatus ButtonStatusSnapshot()
        {
            return _enButtonStatus;
        }

        internal void ResetCannotClickState()
        {
            // This only leaves the locked state. It writes Defalut and the spin look directly, so
            // a Stop status is left untouched.
            if (_enButtonStatus == ButtonStatus.CanNotClick)
            {
                SetButtonToSpin();
                _enButtonStatus = ButtonStatus.Defalut;
            }
        }

        internal ClickStatus CurrentClickStatus()
        {
            return _enClickStatus;
        }

        /// <summary>
        /// Set Click Status
        /// </summary>
        internal void SetClickStatus(ClickStatus status)
        {
            if (_enClickStatus == status)
            {
                return;
            }
            _enClickStatus = status;
            // Setting None first gets past the equality guard in SetButtonStatus, so the bottom
            // label is drawn again for the new click status.
            ButtonStatus current = _enButtonStatus;
            _enButtonStatus = ButtonStatus.None;
            SetButtonStatus(current);
        }

        internal void Init(UIGame17Root root)
        {
            _game17Root = root;
            _spinTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN);
            _spinBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN_SORT);
            _spinBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_SPIN_LONG);
            _stopTopDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP);
            _stopBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP_SORT);
            _stopBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_BUTTON_STOP_LONG);

            // Init resets the click mode without a redraw, and the SetButtonStatus call that
            // follows draws the new labels.
            _enClickStatus = ClickStatus.SortStatus;
            SetButtonStatus(ButtonStatus.Defalut);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // A press on a locked button is never timed, so it can't become a long hold.
            if (_enButtonStatus != ButtonStatus.CanNotClick)
            {
                _clickStartTime = Time.time;
            }
            else
            {
                Debug.Log("on point down  but can't do");
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _clickStartTime = -1;
            // click
            if (_clickDuringTime < GameTiming.FadeOutTime)
            {
                _clickDuringTime = -1;
                OnClickButton();
            }
            else
            {
                // long press exlusive
                _clickDuringTime = -1;
            }
        }
        private void TiggerButtonTime()
        {
            if (_clickStartTime != -1)
            {
                _clickDuringTime = Time.time - _clickStartTime;
                if (_clickDuringTime >= GameTiming.FadeOutTime)
                {
                    _clickStartTime = -1;
                    // Clearing the start time makes the long action fire once per press. Clamping
                    // the duration keeps the release from counting as a click.
                    _clickDuringTime = GameTiming.FadeOutTime;
                    OnClickButtonLong();
                }
            }
        }

        /// <summary>
        /// The spin look hides both the selection image and the grey mask.
        /// </summary>
        private void SetButtonToSpin()
        {
            // Set Text
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _spinTopDes;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = _enClickStatus == ClickStatus.SortStatus ? _spinBotSortDes : _spinBotLongDes;
            }
            // Set Select Img
            if (m_ButtonClickImage != null)
            {
                m_ButtonClickImage.enabled = false;
            }
            // Gray Mask Image
            if (m_ButtonMaskImage != null)
            {
                m_ButtonMaskImage.enabled = false;
            }
        }

        /// <summary>
        /// The locked look keeps the spin labels and shows the grey mask over the button.
        /// </summary>
        private void SetButtonToTouchCanNotDo()
        {
            // Set Text
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _spinTopDes;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = _enClickStatus == ClickStatus.SortStatus ? _spinBotSortDes : _spinBotLongDes;
            }
            // Set Select Img
            if (m_ButtonClickImage != null)
            {
                m_ButtonClickImage.enabled = false;
            }

            // Gray Mask Image
            if (m_ButtonMaskImage != null)
            {
                m_ButtonMaskImage.enabled = true;
            }
        }

        /// <summary>
        /// The stop look shows the selection image, hides the mask and switches both labels to
        /// their stop texts.
        /// </summary>
        private void SetButtonToStop()
        {
            // Set Text
            if (m_TopDesText != null)
            {
                m_TopDesText.text = _stopTopDes;
            }
            if (m_BotDesText != null)
            {
                m_BotDesText.text = _enClickStatus == ClickStatus.SortStatus ? _stopBotSortDes : _stopBotLongDes;
            }
            // Set Select Img
            if (m_ButtonClickImage != null)
            {
                m_ButtonClickImage.enabled = true;
            }

            // Gray Mask Image
            if (m_ButtonMaskImage != null)
            {
                m_ButtonMaskImage.enabled = false;
            }
        }

        private void Update()
        {
            // Measuring the hold here lets a long press fire while the pointer is still down, not
            // only when it is released.
            TiggerButtonTime();
        }

    }
}
