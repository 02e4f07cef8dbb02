/*
 * Draws a radial countdown on a head mask material, timed in real time. StartCountdown backdates a
 * start time and shows the object. Update then raises the fill fraction each frame until the total
 * time has passed, and hides the object at that point. RefreshVisuals turns the fraction into a
 * sweep angle and a colour. A warning sound plays once when three seconds or less remain, and
 * StopCountdown ends a run early.
 */
using UnityEngine;

namespace PointGame {
    public class Point3DPlayerHeadMask : MonoBehaviour {
        private float _curFillAmount = 1f;
        [SerializeField]
        private Material m_HeadMaskMaterial;
        private float mStartChangeTime;

        private float mTotalTime;

        private bool mIsStartFillAmount;

        private bool mIsPlayrLastThreeSound;

        private Coroutine mNoticCor;

        private static Color redColor = new Color(0.8980392f, 0.3019608f, 0.3019608f, 1);

        private static Color yellowColor = new Color(0.91764706f, 0.87058824f, 0.24313726f, 1);

        private static Color blueColor = new Color(0.38039216f, 0.9254902f, 0.43137255f, 1);

        public void StartCountdown(int a, int b) {
            // Here a is the remaining time and b the total time, both in milliseconds. With a =
            // 6000 and b = 10000, the start is set 4 s in the past, the total is 10 s and the fill
            // begins at 0.4.
            this.mStartChangeTime = Time.realtimeSinceStartup - (float) (b - a) / 1000f;
            this.mTotalTime = (float) b / 1000f;
            base.gameObject.SetActive(true);
            base.gameObject.SetActive(true);
            this._curFillAmount = 1f - (float) a / (float) b * 1f;
            this.RefreshVisuals();
            this.mIsStartFillAmount = true;
            this.mIsPlayrLastThreeSound = false;
        }

        private void Update() {
            if ( this.mIsStartFillAmount ) {
                // realtimeSinceStartup is not scaled by Time.timeScale, so the countdown keeps
                // wall-clock pace. Once the elapsed time exceeds the total, the run stops and the
                // object hides.
                if ( Time.realtimeSinceStartup - this.mStartChangeTime > this.mTotalTime ) {
                    this.mIsStartFillAmount = false;
                    base.gameObject.SetActive(false);
                    base.gameObject.SetActive(false);
                } else {
                    this._curFillAmount = (Time.realtimeSinceStartup - this.mStartChangeTime) / this.mTotalTime;
                    this.RefreshVisuals();
                    // This fires once per run, and StopCountdown sets the flag to true so a
                    // stopped run never plays it.
                    if ( !this.mIsPlayrLastThreeSound && this.mTotalTime - (Time.realtimeSinceStartup - this.mStartChangeTime) <= 3f ) {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                            LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_TIME_OUT));
                        this.mIsPlayrLastThreeSound = true;
                    }
                }
            }
        }

        public void RefreshVisuals() {
            if ( this.m_HeadMaskMaterial != null ) {
                this.m_HeadMaskMaterial.SetFloat("_Angle", this._curFillAmount * 360f);
            }

            // A fill of 0.75 or more is solid red. From 0.5 to 0.75 the colour stays yellow until
            // 0.625, then blends to reach red at 0.75. Below 0.5 it holds the third colour until
            // 0.25, then blends to reach yellow at 0.5.
            if ( this._curFillAmount >= 0.75f ) {
                this.m_HeadMaskMaterial.color = Point3DPlayerHeadMask.redColor;
            } else if ( this._curFillAmount >= 0.5f ) {
                this.m_HeadMaskMaterial.color = Point3DPlayerHeadMask.yellowColor;
                // For example, a fill of 0.6875 gives (0.6875 - 0.625) * 8 = 0.5, halfway from
                // yellow to red.
                this.m_HeadMaskMaterial.color = Color.Lerp(Point3DPlayerHeadMask.yellowColor,
                    Point3DPlayerHeadMask.redColor,
                    this._curFillAmount < 0.625f ? 0f : (this._curFillAmount - 0.625f) * 8f);
            } else {
                this.m_HeadMaskMaterial.color = Point3DPlayerHeadMask.blueColor;
                this.m_HeadMaskMaterial.color = Color.Lerp(Point3DPlayerHeadMask.blueColor,
                    Point3DPlayerHeadMask.yellowColor,
                    this._curFillAmount < 0.25f ? 0f : (this._curFillAmount - 0.25f) * 4f);
            }
        }

        public void StopCountdown() {
            this.mIsStartFillAmount = false;
            this.mIsPlayrLastThreeSound = true;
            base.gameObject.SetActive(false);
            this.mStartChangeTime = -1f;
        }
    }
}
