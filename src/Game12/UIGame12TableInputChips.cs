/*
 * A numeric keypad panel builds a positive whole number one digit at a time and shows it through
 * CoinFormatter.MoneyMinus. OK hands the number to onInputOk, and close signals onInputClose. Taps
 * do nothing until Init or BindListeners attaches the digit, delete, OK and close handlers, and
 * OnDestroy detaches them. The value lives only in mNowNum, and every change goes through
 * RefreshNumText so the label matches it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Game12
{
    public class UIGame12TableInputChips : MonoBehaviour
    {
        /// <summary>
        /// Receives the entered value when OK is pressed with a value above zero.
        /// </summary>
        public InputValueHandler onInputOk;
        /// <summary>
        /// Invoked with 0 when the close button dismisses the panel.
        /// </summary>
        public InputValueHandler onInputClose;

        [SerializeField]
        private Button mCloseBtn;
        [SerializeField]
        private Button mOkBtn;
        [SerializeField]
        private Button mDeleteBtn;
        /// <summary>
        /// The GameObject name of each button must be a single digit, because OnButtonTouch parses
        /// it with int.Parse to get the digit to append.
        /// </summary>
        [SerializeField]
        private Button[] mNumberButton;
        [SerializeField]
        private Text mNumText;

        /// <summary>
        /// The value being typed; 0 means nothing has been entered and shows as an empty label.
        /// </summary>
        private long mNowNum;

        private void Start()
        {

        }

        /// <summary>
        /// Each call adds another subscription, so calling both Init and BindListeners, or either
        /// one twice, makes each tap run its handler more than once.
        /// </summary>
        public void Init()
        {
            for (int i = 0; i < this.mNumberButton.Length; i++)
            {
                EventTriggerListener.Get(this.mNumberButton[i].gameObject).onClick += this.OnButtonTouch;
            }
            this.mCloseBtn.onClick.AddListener(this.OnCloseBtnClick);
            this.mOkBtn.onClick.AddListener(this.OnOkBtnClick);
            this.mDeleteBtn.onClick.AddListener(this.OnDeleteBtnClick);
            this.mNumText.text = string.Empty;
        }

        private void RefreshNumText() {
            // Zero shows as an empty label rather than a formatted 0, which also keeps the text
            // length at 0 for the digit limit in OnButtonTouch.
            if (this.mNowNum == 0L)
            {
                this.mNumText.text = string.Empty;
                return;
            }
            this.mNumText.text = CoinFormatter.MoneyMinus(this.mNowNum);
            return;
        }

        public void ResetInput()
        {
            this.mNowNum = 0L;
            this.RefreshNumText();
        }

        private void OnDestroy()
        {
            this.mCloseBtn.onClick.RemoveAllListeners();
            this.mOkBtn.onClick.RemoveAllListeners();
            this.mDeleteBtn.onClick.RemoveAllListeners();
            for (int i = 0; i < this.mNumberButton.Length; i++)
            {
                // Assigning null clears every handler on the listener, not just the one this panel
                // added.
                EventTriggerListener.Get(this.mNumberButton[i].gameObject).onClick = null;
            }
            this.onInputOk = null;
            this.onInputClose = null;
            this.mCloseBtn = null;
            this.mOkBtn = null;
            this.mDeleteBtn = null;
            this.mNumberButton = null;
            this.mNumText = null;
        }

        private void OnOkBtnClick()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CLICK));
            if (this.mNowNum > 0L)
            {
                // The panel is hidden before the callback runs, so a handler may show it again.
                base.gameObject.SetActive(false);
                if (this.onInputOk != null)
                {
                    this.onInputOk(this.mNowNum);
                }
            }
            else
            {
                // A zero value, including one reduced to zero by Delete, shows an error tip and
                // leaves the panel open.
                UIGame12Root.GetInstance().ShowTip(LocManager.GetInstance().GetText(Game12TextKey.KEY_GAME12_PROMPT_INPUT_ERROR), 2f);
            }
        }

        private void Update()
        {

        }

        /// <summary>
        /// Does the same as ResetInput.
        /// </summary>
        public void ClearInput()
        {
            this.mNowNum = 0L;
            this.RefreshNumText();
        }

        private void OnDeleteBtnClick()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CLICK));
            // Integer division drops the last digit: 123 becomes 12, and 5 becomes 0, which
            // empties the label.
            this.mNowNum /= 10L;
            this.RefreshNumText();
        }

        private void OnCloseBtnClick()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CLICK));
            base.gameObject.SetActive(false);
            if (this.onInputClose != null)
            {
                this.onInputClose(0L);
            }
        }

        private void OnButtonTouch(GameObject button, PointerEventData eventData)
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CLICK));
            // The cap counts characters of the formatted label, not digits, so any separators the
            // formatter adds reduce how many digits fit.
            if (this.mNumText.text.Length < 18)
            {
                int num = int.Parse(button.name);
                // Appends the digit: 12 with button 3 gives 123, while a leading 0 leaves the
                // value at 0.
                this.mNowNum = this.mNowNum * 10L + num;
                this.RefreshNumText();
            }
        }

        public void BindListeners()
        {
            for (int i = 0; i < this.mNumberButton.Length; i++)
            {
                EventTriggerListener.Get(this.mNumberButton[i].gameObject).onClick += this.OnButtonTouch;
            }
            this.mCloseBtn.onClick.AddListener(this.OnCloseBtnClick);
            this.mOkBtn.onClick.AddListener(this.OnOkBtnClick);
            this.mDeleteBtn.onClick.AddListener(this.OnDeleteBtnClick);
            this.mNumText.text = string.Empty;
        }

        public delegate void InputValueHandler(long value);
    }

}
