/*
 * Drives a radial countdown on one Image from the real-time clock. The countdown begins with
 * StartCountdown or BeginCountdown, and each frame Update recomputes the fill as the fraction of
 * time used. The fill colour follows from that fraction, and a timeout voice line plays once when
 * three seconds or fewer remain. The countdown ends when time runs out, which hides the image and
 * this object, or when StopCountdown or CancelCountdown is called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    public class UIPointPlayerTimeCutdown : MonoBehaviour
    {
        /// <summary>
        /// The fillAmount of this image is the elapsed fraction, 0 at the start and 1 at timeout,
        /// and UpdateFillColor reads it back to choose the colour.
        /// </summary>
        [SerializeField] private Image mCutTimeImage2;
        
        /// <summary>
        /// 开始函数
        /// </summary>
        private void Start()
        {
        
        }
        
        /// <summary>
        /// 开始变化的时间
        /// </summary>
        private float mStartChangeTime;
        
        /// <summary>
        /// 倒计时的总时间
        /// </summary>
        private float mTotalTime;
        
        /// <summary>
        /// 是否开始填充变化
        /// </summary>
        private bool mIsStartFillAmount = false;
        
        /// <summary>
        /// 播放了最后三秒语音?
        /// </summary>
        private bool mIsPlayrLastThreeSound = false;

        private Coroutine mNoticCor;
        
        /// <summary>
        /// 开启倒计时
        /// </summary>
        public void StartCountdown(int leftMillSeconds,int timeLimitSeconds)
        {
            // Both arguments are treated as milliseconds. The start time is moved back by the time
            // already used, so Update measures from the true start. For example, 12000 left of
            // 15000 gives a start 3 s ago and a total of 15 s.
            mStartChangeTime = Time.realtimeSinceStartup - (timeLimitSeconds - leftMillSeconds) / 1000f;
            mTotalTime = timeLimitSeconds / 1000f;
            //打开父类的组件
            gameObject.SetActive(true);
            mCutTimeImage2.gameObject.SetActive(true);
            
            // The first fill is the used fraction: with 12000 of 15000 left, 1 - 0.8 = 0.2.
            mCutTimeImage2.fillAmount = 1f - (float)leftMillSeconds / (float)timeLimitSeconds * 1f;
            UpdateFillColor();
            mIsStartFillAmount = true;

            // Resetting the flag allows the timeout sound to play once for this new countdown.
            mIsPlayrLastThreeSound = false;
        }
        
        private static Color redColor = new Color(0xe5/255f,0x4d/255f,0x4d/255f,1);
        private static Color yellowColor = new Color(0xea/255f,0xde/255f,0x3e/255f,1);
        private static Color blueColor = new Color(0x61/255f,0xec/255f,0x6e/255f,1);
        
        /// <summary>
        /// 计算颜色
        /// </summary>
        public void UpdateFillColor()
        {
            // From 0.75 up the colour is solid redColor. Below that, it blends within bands whose
            // ends match the next band, so the colour has no jump at 0.5 or 0.75.
            if (mCutTimeImage2.fillAmount >= 0.75f)
            {
                mCutTimeImage2.color = redColor;
            } else if (mCutTimeImage2.fillAmount >= 0.5f)
            {
                mCutTimeImage2.color = yellowColor;
                // The blend factor stays 0 until 0.625, then rises by 8 per unit and reaches 1 at
                // 0.75. For example, a fill of 0.7 gives 0.6, and Color.Lerp clamps the factor to
                // 0..1.
                mCutTimeImage2.color = Color.Lerp(yellowColor, redColor, mCutTimeImage2.fillAmount < 0.625 ? 0 : (mCutTimeImage2.fillAmount - 0.625f) * 8);
            }
            else
            {
                mCutTimeImage2.color = blueColor;
                // The blend factor stays 0 until 0.25, then rises by 4 per unit and reaches 1 at
                // 0.5. For example, a fill of 0.4 gives 0.6.
                mCutTimeImage2.color = Color.Lerp(blueColor, yellowColor,  mCutTimeImage2.fillAmount < 0.25 ? 0 : (mCutTimeImage2.fillAmount - 0.25f) * 4);
            }
        }

        private void OnDestroy()
        {
            mCutTimeImage2 = null;
        }
        
        /// <summary>停止倒计时？
        /// 
        /// </summary>
        public void StopCountdown()
        {
            mIsStartFillAmount = false;
            // DOKill stops any DOTween tweens that target the image.
            mCutTimeImage2.DOKill();
            // Setting the flag keeps the timeout sound from playing until the next countdown
            // starts.
            mIsPlayrLastThreeSound = true;
            gameObject.SetActive(false);
            mStartChangeTime = -1;
        }

        /// <summary>
        /// 每帧更新
        /// </summary>
        private void Update()
        {
            if (mIsStartFillAmount)
            {
                // Once the elapsed time passes the total, both objects are hidden. An inactive
                // object gets no Update calls, so only a new countdown restarts it.
                if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
                {
                    mIsStartFillAmount = false;
                    mCutTimeImage2.gameObject.SetActive(false);
                    gameObject.SetActive(false);
                }
                else
                {
                    // The fill rises linearly from the back-dated start, and the colour is
                    // recomputed on every frame.
                    mCutTimeImage2.fillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;
                    UpdateFillColor();

                    if (!mIsPlayrLastThreeSound)
                    {
                        // This checks the remaining time. When a countdown starts with 3 s or less
                        // left, the sound plays on the first frame, and it plays only once per
                        // countdown.
                        if (mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime) <= 3)
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_TIME_OUT));
                            mIsPlayrLastThreeSound = true;
                        }
                    }
                }
            }
        }
        
        //---------------------------------------------------------------------------------------一下是review后公布的api------------------------------------------------------
        
        /// <summary>
        /// 计算颜色
        /// </summary>
        public void RefreshFillColor()
        {
            // Same colour bands and blend factors as UpdateFillColor.
            if (mCutTimeImage2.fillAmount >= 0.75f)
            {
                mCutTimeImage2.color = redColor;
            } else if (mCutTimeImage2.fillAmount >= 0.5f)
            {
                mCutTimeImage2.color = yellowColor;
                mCutTimeImage2.color = Color.Lerp(yellowColor, redColor, mCutTimeImage2.fillAmount < 0.625 ? 0 : (mCutTimeImage2.fillAmount - 0.625f) * 8);
            }
            else
            {
                mCutTimeImage2.color = blueColor;
                mCutTimeImage2.color = Color.Lerp(blueColor, yellowColor,  mCutTimeImage2.fillAmount < 0.25 ? 0 : (mCutTimeImage2.fillAmount - 0.25f) * 4);
            }
        }
        
        /// <summary>
        /// 停止倒计时？
        /// </summary>
        public void CancelCountdown()
        {
            // Same steps as StopCountdown.
            mIsStartFillAmount = false;
            mCutTimeImage2.DOKill();
            mIsPlayrLastThreeSound = true;
            gameObject.SetActive(false);
            mStartChangeTime = -1;
        }
        
        /// <summary>
        /// 开启倒计时
        /// </summary>
        public void BeginCountdown(int leftMillSeconds,int timeLimitSeconds)
        {
            // Same calculation as StartCountdown, with both values in milliseconds.
            mStartChangeTime = Time.realtimeSinceStartup - (timeLimitSeconds - leftMillSeconds) / 1000f;
            mTotalTime = timeLimitSeconds / 1000f;
            //打开父类的组件
            gameObject.SetActive(true);
            mCutTimeImage2.gameObject.SetActive(true);
            
            mCutTimeImage2.fillAmount = 1f - (float)leftMillSeconds / (float)timeLimitSeconds * 1f;
            UpdateFillColor();
            mIsStartFillAmount = true;

            mIsPlayrLastThreeSound = false;
        }
    }
}
