using UnityEngine;
using UnityEngine.UI;
using System;
namespace Game12
{
    [Serializable]
    public class TFData
    {
        [SerializeField, Tooltip("将被控制选择的对象")]
        public RectTransform TargetTf;
        [SerializeField, Tooltip("数组存值顺序为：【0】横屏 【1】竖屏")]
        public RectTransform[] hengShuTf=new RectTransform[2];
        [SerializeField, Tooltip("旋转对象显示的图片")]
        public Sprite[] hengShuImg=new Sprite[2];        
    }
    /// <summary>
    /// Ui game12 box.
    /// 游戏12的公共弹框
    /// </summary>
    class UIGame12Box:MonoBehaviour
    {
        /// <summary>
        /// The m title text.
        /// 标题
        /// </summary>
        [SerializeField]
        Text mTitleText;
        /// <summary>
        /// The m conten text.
        /// 内容
        /// </summary>
        [SerializeField]
        Text mContenText;
        /// <summary>
        /// The m button ok.
        /// 确定
        /// </summary>
        [SerializeField]
        Button mButtonOk;
        /// <summary>
        /// The m buutton cancle.
        /// 取消
        /// </summary>
        [SerializeField]
        Button mBuutonCancle;
        /// <summary>
        /// The m black click.
        /// 背景点击，收回弹框
        /// </summary>
        [SerializeField]
        Button mBkgClick;
        /// <summary>
        /// The m button close.
        /// 关闭
        /// </summary>
        [SerializeField]
        Button mButtonClose;
        /// <summary>
        /// The m button single.
        /// 单按钮确定
        /// </summary>
        [SerializeField]
        Button m_ButtonSingle;

        /// <summary>
        /// Whether the box is visible.
        /// 弹框是否显示
        /// </summary>
        public bool IsVisible
        {
            // activeSelf ignores parents, so this stays true while an inactive parent hides the
            // box.
            get { return base.gameObject.activeSelf; }
        }
        /// <summary>
        /// Whether the box is showing.
        /// 弹框是否显示
        /// </summary>
        public bool IsShowing
        {
            // Same value as IsVisible; both read only this object's own active flag.
            get { return base.gameObject.activeSelf; }
        }

        /// <summary>
        /// Shows the box.
        /// 显示一个弹框
        /// </summary>
        /// <param name="titleStr">Title.</param>
        /// <param name="contenStr">Conten.</param>
        /// <param name="value">Value.</param>
        /// <param name="typeValue">Type value.</param>
        public void  Show(string titleStr,string contenStr,ConfirmCallback value,ButtonMode typeValue)
		{
			base.gameObject.SetActive (true);
            mTitleText.text =titleStr;
			mContenText.text = contenStr;
            // Buttons are reused across Show calls, so old handlers are cleared first; otherwise a
            // previous confirm action would run again and the click sound would play once per
            // earlier Show.
            mButtonOk.onClick.RemoveAllListeners();
            mBuutonCancle.onClick.RemoveAllListeners();
            mBkgClick.onClick.RemoveAllListeners();
            mButtonClose.onClick.RemoveAllListeners();
            m_ButtonSingle.onClick.RemoveAllListeners();
            // A background click only hides the box and never runs the confirm action, in either
            // button mode.
            mBkgClick.onClick.AddListener(delegate ()
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CLICK));
                gameObject.SetActive(false);
            });
            switch (typeValue)
            {
                // Two-button layout: the single button is hidden and the confirm action is wired
                // to mButtonOk.
                case ButtonMode.Button_Ok_Close:
                    m_ButtonSingle.gameObject.SetActive(false);
                    mButtonOk.gameObject.SetActive(true);
                    mButtonClose.gameObject.SetActive(true);                   
                    mButtonOk.onClick.AddListener(delegate ()
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CLICK));
                        // The box is hidden before the action runs, so an action that calls Show
                        // again leaves the box visible.
                        gameObject.SetActive(false);
                        // A null action is allowed; confirm then only plays the sound and hides
                        // the box.
                        if (value != null)
                        {
                            value();
                        }
                    });
                    // The cancel and close handlers also only hide the box and never run the
                    // confirm action.
                    mBuutonCancle.onClick.AddListener(delegate ()
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CLICK));
                        gameObject.SetActive(false);
                    });
                    mButtonClose.onClick.AddListener(delegate ()
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CLICK));
                        gameObject.SetActive(false);
                    });
                    break;
                case ButtonMode.Button_Ok_Single:
                // Any mode other than Button_Ok_Close, including an out-of-range value, falls back
                // to the single-button layout.
                default:
                    m_ButtonSingle.gameObject.SetActive(true);
                    mButtonOk.gameObject.SetActive(false);
                    mButtonClose.gameObject.SetActive(false);                    
                    m_ButtonSingle.onClick.AddListener(delegate ()
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CLICK));
                        // Hidden first for the same reason as the two-button confirm, so the
                        // action may reopen the box.
                        gameObject.SetActive(false);
                        if (value != null)
                        {
                            value();
                        }
                    });
                    break;                
            }
        }
        /// <summary>
        /// Shows the box.
        /// 显示一个弹框
        /// </summary>
        public void ShowDialog(string titleStr, string contenStr, ConfirmCallback value, ButtonMode typeValue)
        {
            // Passes its arguments unchanged to Show.
            Show(titleStr, contenStr, value, typeValue);
        }
        /// <summary>
        /// Closes the box.
        /// </summary>
        public void CloseDialog()
        {
            // Hides without running the confirm action; listeners are cleared so a later click on
            // a reused button runs nothing from this Show.
            base.gameObject.SetActive(false);
            mButtonOk.onClick.RemoveAllListeners();
            mBuutonCancle.onClick.RemoveAllListeners();
            mBkgClick.onClick.RemoveAllListeners();
            mButtonClose.onClick.RemoveAllListeners();
        }
        /// <summary>
        /// Closes the box.
        /// </summary>
        public void Close()
        {
            CloseDialog();
        }


        /// <summary>
        /// 
        /// 按钮点击回调
        /// </summary>
        public delegate void ConfirmCallback();
        /// <summary>
        /// 
        /// The Definition of 弹框样式.
        /// </summary>
        internal enum ButtonMode
        {
            /// <summary>
            /// The button ok close.
            /// 两个按钮
            /// </summary>
            Button_Ok_Close,
            /// <summary>
            /// The button ok single.
            /// 单按钮
            /// </summary>
            Button_Ok_Single
        }
        /// <summary>
        /// Raises the destroy event.
        /// </summary>
        void OnDestroy()
        {
            // Drops the serialized references when the object is destroyed.
            mTitleText = null;
            mContenText = null;
            mButtonOk = null;
            mBuutonCancle = null;
            mBkgClick = null;
            mButtonClose = null;
        }
    }
}
