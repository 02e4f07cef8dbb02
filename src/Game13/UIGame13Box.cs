/*
 * Drives a modal message box with a title, a body text and one of two button layouts. ShowDialog
 * turns the box on, fills in its texts, clears every listener and then wires handlers for the
 * chosen layout. Each handler plays the click sound through the SoundManager and LocManager
 * singletons and then hides the box. Only the OK and single buttons run the caller's callback, and
 * they run it after hiding. HideDialog closes the box from outside, and OnDestroy drops the
 * serialized references.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>
    /// 盒子說明
    /// </summary>
    internal class UIGame13Box : MonoBehaviour
    {
        /// <summary>
        /// 帶ok紐
        /// </summary>
        internal enum ButtonLayout
        {
            /// <summary>
            /// Shows the OK and close buttons and hides the single button.
            /// </summary>
            Button_Ok_Close = 0,
            /// <summary>
            /// Shows only the single button, which acts as OK.
            /// </summary>
            Button_Ok_Single = 1
        }

        /// <summary>
        /// Runs after the box is already hidden, so it never sees the dialog still active.
        /// </summary>
        public delegate void ConfirmCallback();

        /// <summary>
        /// 標題
        /// </summary>
        [SerializeField] private Text mTitleText;

        /// <summary>
        /// 內容
        /// </summary>
        [SerializeField] private Text mContenText;

        /// <summary>
        /// 確定鈕
        /// </summary>
        [SerializeField] private Button mButtonOk;

        /// <summary>
        /// 取消鈕
        /// </summary>
        [SerializeField] private Button mBuutonCancle;

        /// <summary>
        /// 點外面就關閉
        /// </summary>
        [SerializeField] private Button mBkgClick;

        /// <summary>
        /// Active only in the Button_Ok_Close layout.
        /// </summary>
        [SerializeField] private Button mButtonClose;

        /// <summary>
        /// Active only in the Button_Ok_Single layout. HideDialog does not clear its listener, so
        /// the listener stays in place until the next ShowDialog.
        /// </summary>
        [SerializeField] private Button m_ButtonSingle;

        /// <summary>
        /// Reads activeSelf, so this stays true while an inactive parent keeps the box off screen.
        /// </summary>
        public bool IsVisible()
        {
            return this.gameObject.activeSelf;
        }

        /// <summary>
        /// 顯示訊息框
        /// </summary>
        /// <param name="titleText">標題</param>
        /// <param name="contenText">內容</param>
        /// <param name="OKbuuton">按確定鈕要做什麼</param>
        public void ShowDialog(string titleText, string contenText, ConfirmCallback OKbuuton, ButtonLayout type)
        {
            this.gameObject.SetActive(true);
            this.mTitleText.text = titleText;
            this.mContenText.text = contenText;
            // Every button is cleared before new handlers are added. This keeps repeated calls
            // from stacking listeners and firing a callback left over from an earlier dialog.
            this.mButtonOk.onClick.RemoveAllListeners();
            this.mBuutonCancle.onClick.RemoveAllListeners();
            this.mBkgClick.onClick.RemoveAllListeners();
            this.mButtonClose.onClick.RemoveAllListeners();
            this.m_ButtonSingle.onClick.RemoveAllListeners();

            // Clicking the background closes the box in both layouts without calling OKbuuton.
            this.mBkgClick.onClick.AddListener(() =>
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>
                    .GetInstance()
                    .GetSoundName(RouletteSoundKey.ROULETTE_CLICK2));
                this.gameObject.SetActive(false);
            });
            // Any value other than Button_Ok_Close falls through to the single-button branch.
            switch (type)
            {
                case ButtonLayout.Button_Ok_Close:
                    this.m_ButtonSingle.gameObject.SetActive(false);
                    this.mButtonOk.gameObject.SetActive(true);
                    this.mButtonClose.gameObject.SetActive(true);
                    this.mButtonOk.onClick.AddListener(() =>
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>
                            .GetInstance()
                            .GetSoundName(RouletteSoundKey.ROULETTE_CLICK2));
                        // The box is hidden before the callback runs. A callback that calls
                        // ShowDialog again therefore leaves the new dialog visible.
                        this.gameObject.SetActive(false);

                        if (OKbuuton != null)
                        {
                            OKbuuton();
                        }
                    });

                    // This method never changes the cancel button's active state, only its
                    // listener, so it stays as the scene left it.
                    this.mBuutonCancle.onClick.AddListener(() =>
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>
                            .GetInstance()
                            .GetSoundName(RouletteSoundKey.ROULETTE_CLICK2));
                        this.gameObject.SetActive(false);
                    });

                    this.mButtonClose.onClick.AddListener(() =>
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>
                            .GetInstance()
                            .GetSoundName(RouletteSoundKey.ROULETTE_CLICK2));
                        this.gameObject.SetActive(false);
                    });
                    break;
                case ButtonLayout.Button_Ok_Single:
                default:
                    this.m_ButtonSingle.gameObject.SetActive(true);
                    this.mButtonOk.gameObject.SetActive(false);
                    this.mButtonClose.gameObject.SetActive(false);
                    this.m_ButtonSingle.onClick.AddListener(() =>
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>
                            .GetInstance()
                            .GetSoundName(RouletteSoundKey.ROULETTE_CLICK2));
                        this.gameObject.SetActive(false);
                        if (OKbuuton != null)
                        {
                            OKbuuton();
                        }
                    });
                    break;
            }
        }

        /// <summary>
        /// Clears listeners on four buttons; the single button is not among them.
        /// </summary>
        public void HideDialog()
        {
            this.gameObject.SetActive(false);
            this.mButtonOk.onClick.RemoveAllListeners();
            this.mBuutonCancle.onClick.RemoveAllListeners();
            this.mBkgClick.onClick.RemoveAllListeners();
            this.mButtonClose.onClick.RemoveAllListeners();
        }

        private void OnDestroy()
        {
            this.mTitleText = null;
            this.mContenText = null;
            this.mButtonOk = null;
            this.mBuutonCancle = null;
            this.mBkgClick = null;
            this.mButtonClose = null;
        }
    }
}
