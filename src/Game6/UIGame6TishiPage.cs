using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// Seven poker's message box (Prefabs/Game6/Game6TishiPage), turned with the table like its
    /// other dialogs: a title, a message, OK and, for enMessageBoxType_OK_CACNEL only, a cancel
    /// button. A press hands the button to the callback, which closes the page; without a
    /// callback the page closes itself, except a box of type enMessageBoxType_OK_NO_CLOSE.
    /// </summary>
    public class UIGame6TishiPage : UIGame6DialogBase
    {
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mContentText;
        [SerializeField]
        private Button mOkButton;
        [SerializeField]
        private Button mCancelButton;
        [SerializeField]
        private Text mOkText;
        [SerializeField]
        private Text mCancelText;

        private MessageBoxType mBoxType = MessageBoxType.enMessageBoxType_OK_CACNEL;
        private MessageBoxCallback mCallback;

        void Awake()
        {
            mOkButton.onClick.AddListener(() => Answer(MessageBoxResult.enButton_OK));
            mCancelButton.onClick.AddListener(() => Answer(MessageBoxResult.enButton_Cancel));
        }

        public void OpenMessageBox(MessageBoxType boxType, string title, string content, MessageBoxCallback callback)
        {
            mBoxType = boxType;
            mCallback = callback;
            mTitleText.text = title;
            mContentText.text = content;
            if (mOkText != null)
            {
                mOkText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_TISHIPAGE_OK);
            }
            if (mCancelText != null)
            {
                mCancelText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_TISHIPAGE_NO);
            }
            mCancelButton.gameObject.SetActive(boxType == MessageBoxType.enMessageBoxType_OK_CACNEL);
        }

        private void Answer(MessageBoxResult result)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CLICK));
            if (mCallback != null)
            {
                mCallback(result);
            }
            else if (mBoxType != MessageBoxType.enMessageBoxType_OK_NO_CLOSE)
            {
                PageManager.ClosePopupByKey(UIGame6Config.S_GAME6_TISHIPAGE);
            }
        }
    }
}
