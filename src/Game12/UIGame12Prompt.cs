/*
 * Shows a short toast on screen, holding either text or a sprite, and hides it once a real-time
 * deadline passes. ShowText and ShowImage set the deadline and the IsShow and IsSprite flags.
 * Update polls those flags each frame and reruns RefreshLayout every half second until the
 * deadline, then deactivates the object. Hide ends the toast early.
 */
namespace Game12
{
    public class UIGame12Prompt : UnityEngine.MonoBehaviour
    {
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text mInfoText;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Image mInfoImg;
        private float ShowTime;
        private float UpdateTime;
        private bool IsShow;
        private bool IsSprite;


        /// <summary>
        /// Shows text as a toast for the given seconds of real time, so pausing Time.timeScale does not
        /// stall the countdown.
        /// </summary>
        public void ShowText(string text, float seconds = 2)
        {
            gameObject.SetActive(true);
            UnityEngine.Debug.Log(mInfoText.transform.parent.gameObject);
            var parentRects = mInfoText.GetComponentsInParent<UnityEngine.RectTransform>();
            UnityEngine.Debug.Log("rtfs : " + parentRects.Length);
            for (var i = 0; i < parentRects.Length; i++)
            {
                UnityEngine.Debug.Log(parentRects[i] + " '''''  ");
            };
            // Index 0 is the Text's own RectTransform, so index 1 is its nearest parent. That
            // parent's size is reset here and then regrown by RefreshLayout.
            mInfoText.GetComponentsInParent<UnityEngine.RectTransform>()[1].sizeDelta = new UnityEngine.Vector2(0, 0);

            mInfoText.text = text;
            mInfoImg.gameObject.SetActive(false);

            // A zero refresh time makes the very first Update run RefreshLayout at once.
            UpdateTime = 0;
            ShowTime = UnityEngine.Time.realtimeSinceStartup + seconds;
            IsShow = true;
            IsSprite = false;
        }

        private void Update()
        {
            if (IsShow)
            {
                // Because the time checks use realtimeSinceStartup, the toast still expires while
                // Time.timeScale is 0.
                if (ShowTime > UnityEngine.Time.realtimeSinceStartup)
                {
                    if (UpdateTime <= UnityEngine.Time.realtimeSinceStartup)
                    {
                        RefreshLayout();
                        UpdateTime = UnityEngine.Time.realtimeSinceStartup + 0.5f;
                    }
                }
                else
                {
                    gameObject.SetActive(false);
                    IsShow = false;
                }
            }
        }

        public void ShowImage(UnityEngine.Sprite a, float b = 2)
        {
            gameObject.SetActive(true);
            mInfoText.GetComponentsInParent<UnityEngine.RectTransform>()[1].sizeDelta = new UnityEngine.Vector2(0, 0);

            mInfoText.text = string.Empty;
            mInfoImg.sprite = a;

            mInfoImg.SetNativeSize();
            mInfoImg.gameObject.SetActive(true);

            UpdateTime = 0;
            ShowTime = UnityEngine.Time.realtimeSinceStartup + b;
            IsShow = true;
            IsSprite = true;

            // The first child is scaled down until it fits the prompt's width. Each pass
            // multiplies the current size by a falling factor, so the shrink compounds: 1000 wide
            // in a 600 wide prompt gives 900 (×0.9), then 720 (×0.8), then 504 (×0.7), and the
            // loop stops there.
            var ImgRtf = transform.GetChild(0).GetComponent<UnityEngine.RectTransform>();
            ImgRtf.sizeDelta = new UnityEngine.Vector2(mInfoImg.rectTransform.sizeDelta.x, mInfoImg.rectTransform.sizeDelta.y);
            var temp = 1.0f;
            while (ImgRtf.sizeDelta.x > transform.GetComponent<UnityEngine.RectTransform>().sizeDelta.x)
            {
                temp -= 0.1f;
                ImgRtf.sizeDelta = new UnityEngine.Vector2(ImgRtf.sizeDelta.x * temp, ImgRtf.sizeDelta.y * temp);
                mInfoImg.rectTransform.sizeDelta = new UnityEngine.Vector2(mInfoImg.rectTransform.sizeDelta.x * temp, mInfoImg.rectTransform.sizeDelta.y * temp);
            }
        }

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

        /// <summary>
        /// Sizes the text's parent box for text toasts only. The width is preferredWidth plus 100,
        /// capped at the prompt width minus 10. The height is 40 per line. Example with a cap of
        /// 500: a preferred width of 1150 gives 1250, temp is 2 with a remainder, so the box is 500
        /// by 160. A preferred width of 900 gives 1000, an exact multiple, so the box is 500 by
        /// 120. A text that fits stays one line at 40 high.
        /// </summary>
        private void RefreshLayout()
        {
            if (!IsSprite)
            {
                float nInfoTextWidth = mInfoText.preferredWidth + 100;
                float mInfoTextWidth = 40;

                float mGirdWidth = GetComponent<UnityEngine.RectTransform>().sizeDelta.x - 10;
                if (mGirdWidth < nInfoTextWidth)
                {
                    int temp = (int)(nInfoTextWidth / mGirdWidth);
                    if (nInfoTextWidth % mGirdWidth == 0)
                    {
                        nInfoTextWidth = mGirdWidth;
                        mInfoTextWidth *= (temp + 1);
                    }
                    else
                    {
                        nInfoTextWidth = mGirdWidth;
                        mInfoTextWidth *= temp + 2;
                    }
                }

                mInfoText.GetComponentsInParent<UnityEngine.RectTransform>()[1].sizeDelta = new UnityEngine.Vector2(nInfoTextWidth, mInfoTextWidth);
            }
        }
    }
}
