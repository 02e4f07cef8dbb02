using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// The FUL editor (Prefabs/Game6/Game6EditFULPage): steps the table's FUL value between
    /// MIN_FUL and mMaxFul and sends it with the confirm button. The page stays open until the
    /// table gets the server's FUL update, which closes it; the close button closes it at once.
    /// </summary>
    public class UIGame6EditFULPage : UIGame6DialogBase
    {
        public const int MIN_FUL = 1;

        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mValueText;
        [SerializeField]
        private Button mAddButton;
        [SerializeField]
        private Button mSubButton;
        [SerializeField]
        private Button mConfirmButton;
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private int mMaxFul = 9;

        private int mValue = MIN_FUL;

        void Awake()
        {
            mAddButton.onClick.AddListener(OnAddButton);
            mSubButton.onClick.AddListener(OnSubButton);
            mConfirmButton.onClick.AddListener(OnConfirmButton);
            mCloseButton.onClick.AddListener(OnCloseButton);
        }

        /// <summary>Opens on the table's current value, brought into the allowed range.</summary>
        public void OpenEidtFULPage(int current)
        {
            if (mTitleText != null)
            {
                mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_EDIT_FULL_TITLE);
            }
            SetValue(current);
        }

        private void SetValue(int value)
        {
            mValue = Mathf.Clamp(value, MIN_FUL, mMaxFul);
            mValueText.text = mValue.ToString();
        }

        private void OnAddButton()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CLICK));
            SetValue(mValue + 1);
        }

        private void OnSubButton()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CLICK));
            SetValue(mValue - 1);
        }

        private void OnConfirmButton()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CLICK));
            if (UIGame6Root.GetInstance() != null)
            {
                PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
                UIGame6Root.GetInstance().SendFulSet(mValue);
            }
        }

        private void OnCloseButton()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CLOSE));
            PageManager.ClosePopupByKey(UIGame6Config.S_GAME6_EDITFULPAGE);
        }
    }
}
