/*
 * Shows a timed popup holding either a text message or a sprite, and hides it by itself once a
 * real-time deadline passes. Either Show overload clears the background size, fills in the content
 * and sets the deadline. Update then polls while IsShow is set, resizing the text background every
 * half second until the deadline, and then deactivates the object. IsSprite decides whether that
 * resizing runs, and Hide ends the popup early.
 */
using Game7;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// UIGame7Prompt
    /// UI消息弹窗
    /// </summary>
    public class UIGame7Prompt : MonoBehaviour
    {
        [SerializeField]
        private Text mInfoText;         //UI消息文本
        [SerializeField]
        private Image mInfoImg;         //UI图文
        private float ShowTime;         //消息弹窗显示剩余时间
        private float UpdateTime;       //更新文本背景大小时间
        private bool IsShow;            //是否显示UI消息
        private bool IsSprite;          //是否显示UI图文
        /// <summary>
        /// 消息弹出显示
        /// </summary>
        /// <param name="msg">显示的消息文本</param>
        /// <param name="showTime">消息弹窗显示时长</param>
        public void Show(string msg, float showTime = 2)
        {
            // Index 1 skips the text's own RectTransform, because GetComponentsInParent starts
            // with the component's own object. This zeroes the nearest ancestor rect, which serves
            // as the text background until the next resize.
            mInfoText.GetComponentsInParent<RectTransform>(true)[1].sizeDelta = new Vector2(0, 0);
            gameObject.SetActive(true);
            mInfoText.text = msg;
            mInfoImg.gameObject.SetActive(false);
            // Zero lets the very next Update resize the background at once instead of waiting half
            // a second.
            UpdateTime = 0;
            // The deadline uses realtimeSinceStartup, so it still runs out when Time.timeScale is
            // zero or slowed.
            ShowTime = Time.realtimeSinceStartup + showTime;
            IsShow = true;
            IsSprite = false;
        }
        /// <summary>
        /// UI图文弹窗
        /// </summary>
        /// <param name="sp">展示的图文</param>
        /// <param name="showTime">展示时长</param>
        public void Show(Sprite sp, float showTime = 2)
        {
            mInfoText.GetComponentsInParent<RectTransform>(true)[1].sizeDelta = new Vector2(0, 0);
            gameObject.SetActive(true);
            mInfoText.text = string.Empty;
            mInfoImg.sprite = sp;
            mInfoImg.SetNativeSize();
            mInfoImg.gameObject.SetActive(true);
            UpdateTime = 0;
            ShowTime = Time.realtimeSinceStartup + showTime;
            IsShow = true;
            IsSprite = true;
            // The first child is sized to match the image, then both are scaled down together
            // until the child fits this object's width.
            RectTransform rect = transform.GetChild(0).GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(mInfoImg.rectTransform.sizeDelta.x, mInfoImg.rectTransform.sizeDelta.y);
            float rate = 1;
            while (rect.sizeDelta.x > transform.GetComponent<RectTransform>().sizeDelta.x)
            {
                // The factor drops by 0.1 each pass and is applied to the already-shrunk size, so
                // shrinking compounds: a 1000-wide image in a 600-wide panel goes to 900, then
                // 720, then 504, and stops.
                rate -= 0.1f;
                rect.sizeDelta = new Vector2(rect.sizeDelta.x * rate, rect.sizeDelta.y * rate);
                mInfoImg.rectTransform.sizeDelta = new Vector2(mInfoImg.rectTransform.sizeDelta.x * rate, mInfoImg.rectTransform.sizeDelta.y * rate);
            }
        }
        /// <summary>
        /// 更新文本大小
        /// </summary>
        private void UpdateTextTransform()
        {
            // Sprite mode keeps the size that Show set.
            if (!IsSprite)
            {
                // The width is the text's preferred width plus 100 of padding, with one 40-high
                // row; the usable width is the panel width minus 10.
                float sizeX = mInfoText.preferredWidth + 100;
                float sizeY = 40;
                float posX = GetComponent<RectTransform>().sizeDelta.x - 10;
                if (posX < sizeX)
                {
                    // When the text is too wide, the width is clamped and the height multiplied.
                    // With sizeX 1000 and posX 500, i is 2 with no remainder, so the height is
                    // 120. With sizeX 1250, i is 2 with remainder 250, so the height is 160.
                    int i = (int)(sizeX / posX);
                    if (sizeX % posX == 0)
                    {
                        sizeX = posX;
                        sizeY *= i + 1;
                    }
                    else
                    {
                        sizeX = posX;
                        sizeY *= i + 2;
                    }
                }
                mInfoText.GetComponentsInParent<RectTransform>()[1].sizeDelta = new Vector2(sizeX, sizeY);
            }
        }
        /// <summary>
        /// Unity runs Update only while the object is active, so deactivating at the deadline also
        /// stops the polling.
        /// </summary>
        private void Update()
        {
            if (IsShow)
            {
                //如果显示剩余时间大于当前时间
                if (ShowTime > Time.realtimeSinceStartup)
                {
                    //如果更新时间小于当前时间
                    if (UpdateTime <= Time.realtimeSinceStartup)
                    {
                        //更新文本高宽
                        UpdateTextTransform();
                        //累加更新时间
                        UpdateTime = Time.realtimeSinceStartup + 0.5f;
                    }
                }
                else
                {
                    gameObject.SetActive(false);
                    IsShow = false;
                }
            }
        }
        /// <summary>
        /// 隐藏弹窗
        /// </summary>
        public void Hide()
        {
            IsShow = false;
            gameObject.SetActive(false);
        }
        private void OnDestroy()
        {
            mInfoText = null;
            mInfoImg = null;
        }
    }
}
