/*
 * A numeric keypad panel for entering a chip amount. Digit presses build a whole number in
 * mNowNum, delete drops its last digit, and SetNumShow redraws the label after every change. Init
 * or BindButtonListeners wires the buttons, and OpenPage or ResetNumber clears the value. OK
 * passes a positive amount to onInputOk and close passes 0 to onInputClose, and each of them hides
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Game7
{
    public class UIGame7TableInputChips : MonoBehaviour
    {
        [SerializeField]
        private Button mCloseBtn;
        [SerializeField]
        private Button mOkBtn;
        [SerializeField]
        private Button mDeleteBtn;
        [SerializeField]
        private Button[] mNumberButton;

        [SerializeField]
        private Text mNumText;

        /// <summary>
        /// The amount being typed; 0 means nothing entered yet.
        /// </summary>
        private long mNowNum;

        public delegate void InputOk_Delegate(long num);

        public InputOk_Delegate onInputOk;
        public InputOk_Delegate onInputClose;

        void HandDeleteEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_CLICK2));
            // Integer division drops the last digit, so 1234 becomes 123, and 0 stays 0.
            mNowNum = mNowNum / 10;
            SetNumShow();
        }

        void Start()
        {

        }

        void HandNumberEvent(GameObject go, PointerEventData pd)
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_CLICK2));
            // Once the formatted label reaches 18 characters, further digits are ignored.
            if (mNumText.text.Length < 18)
            {
                // The digit comes from the pressed button's GameObject name, so each number button
                // must be named with a single digit.
                int tmp = int.Parse(go.name);
                // This appends the digit in base ten, so 12 followed by 7 becomes 127.
                mNowNum = mNowNum * 10 + tmp;
                SetNumShow();
            }
        }
        void HandOKEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_CLICK2));
            // A zero amount is rejected with a two-second tip, and the panel stays open.
            if (mNowNum > 0)
            {
                this.gameObject.SetActive(false);

                if (onInputOk != null)
                {
                    onInputOk(mNowNum);
                }
            }
            else
            {
                UIGame7Root.Instance.ShowTips(LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_INPUT_ERROR), 2.0f);
            }
        }
        public void ResetNumber()
        {
            mNowNum = 0;
            SetNumShow();
        }
        void OnDestroy()
        {
            mCloseBtn.onClick.RemoveAllListeners();
            mOkBtn.onClick.RemoveAllListeners();
            mDeleteBtn.onClick.RemoveAllListeners();
            for (int i = 0; i < mNumberButton.Length; i++)
            {
                EventTriggerListener.Get(mNumberButton[i].gameObject).onClick = null;
            }

            onInputOk = null;
            onInputClose = null;
            mCloseBtn = null;
            mOkBtn = null;
            mDeleteBtn = null;
            mNumberButton = null;
            mNumText = null;
        }
        void HandCloseEvent()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_CLICK2));
            this.gameObject.SetActive(false);
            if (onInputClose != null)
            {
                // Closing always reports 0, whatever was typed.
                onInputClose(0);
            }
        }
        public void OpenPage()
        {
            mNowNum = 0;
            SetNumShow();
        }
        public void Init()
        {
            // Each call adds another set of handlers, so this should run only once per panel.
            for (int i = 0; i < mNumberButton.Length; i++)
            {
                EventTriggerListener.Get(mNumberButton[i].gameObject).onClick += HandNumberEvent;
            }
            mCloseBtn.onClick.AddListener(HandCloseEvent);
            mOkBtn.onClick.AddListener(HandOKEvent);
            mDeleteBtn.onClick.AddListener(HandDeleteEvent);
            mNumText.text = string.Empty;
        }
        void Update()
        {

        }

        public void BindButtonListeners()
        {
            for (int i = 0; i < mNumberButton.Length; i++)
            {
                EventTriggerListener.Get(mNumberButton[i].gameObject).onClick += HandNumberEvent;
            }
            mCloseBtn.onClick.AddListener(HandCloseEvent);
            mOkBtn.onClick.AddListener(HandOKEvent);
            mDeleteBtn.onClick.AddListener(HandDeleteEvent);
            mNumText.text = string.Empty;
        }
        
        void SetNumShow()
        {
            // Zero shows an empty label rather than "0".
            if (mNowNum == 0)
            {
                mNumText.text = string.Empty;
            }
            else
            {
                mNumText.text = CoinFormatter.MoneyMinus(mNowNum);
            }
        }
    }
}
