/*
 * Shows a short tip message whose background is sized to the text and scaled in with a tween. It
 * then closes itself through PageManager once about two seconds have passed since Start, checked
 * by polling in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game6 {
    public class UIGame6TipsPage : UIGame6DialogBase {

        [SerializeField]
        private Text mContentText;


        [SerializeField]
        private Image mContentImage;

        private float mStartPlayTime;
        //显示时间
        private float mCloseCD = 2f;

        //宽度
        private int mInitialLength = 140;

        public void OpenTipsPage(string msg) {
            mContentText.text = msg;
            // The width is the text's preferred width plus 140. For example, text 200 wide gives
            // 340, and the height keeps its current value.
            mContentImage.rectTransform.sizeDelta = new Vector2(mContentText.preferredWidth + mInitialLength, mContentImage.rectTransform.sizeDelta.y);

            // Tweens the Y scale toward 1 over 0.25 seconds, so it only appears to grow if the
            // starting Y scale is below 1.
            mContentImage.rectTransform.DOScaleY(1, 0.25f).SetEase(Ease.OutQuad);
        }

        void Start() {
            base.Start();
            // The display timer starts at Start, not when OpenTipsPage sets the text.
            mStartPlayTime = Time.time;
        }

        void Update() {
            // The comparison is strict, so closing starts on the first frame where more than 2
            // seconds have elapsed.
            if (Time.time - mStartPlayTime > mCloseCD) {
                PageManager.ClosePopupByKey(UIGame6Config.S_GAME6_TIPSPAGE);
            }
        }

        private void OnDestroy() {
            base.OnDestroy();
            mContentText = null;
            mContentImage = null;
        }
    }
}
