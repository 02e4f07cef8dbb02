/*
 * Shows a jackpot amount that counts up from zero while the popup plays, and closes the popup
 * after a set time. PlayWinAnimation stores the target and the timing, Update redraws the number
 * every frame, and a coroutine asks PageManager to close the popup. A tap on the mask during the
 * count, or up to 0.2 s after it ends, jumps straight to the final number and hides the animator
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
   /// <summary>
   /// 牌局中胜利合成JACKPOT界面
   /// </summary>
   public class UIPointWinJackpotPage : MonoBehaviour
   {
      [SerializeField]
      Text mContentText;

      [SerializeField]
      GameObject mAnimatorGameObject;

      [SerializeField]
      Button mCloseMask;

      [SerializeField]
      ParticleSystem mPiaodaiPS;

      /// <summary>
      /// Both times are in Time.realtimeSinceStartup seconds, so the count-up ignores timeScale.
      /// </summary>
      float mShowNumberEndTime;//显示数字变化的最终时间
      float mShowNumberStartTime;
      int mShowMoney;
      int mClosetTouchTime = 0;//当界面出现时，自动增长的数值完毕前最多点击一次

      #region MonoBehaviour回调
      void Start()
      {
         mCloseMask.onClick.AddListener(CloseSelf);
      }
      #endregion


      /// <summary>
      /// 胜利合成JACKPOT界面入口
      /// </summary>
      public void PlayWinAnimation(int a, float b)
      {
         // The count finishes 2 s before the popup closes: with b = 5 the digits reach the amount
         // after 3 s and the popup closes at 5 s.
         mShowNumberEndTime = b - 2 + Time.realtimeSinceStartup;
         mShowNumberStartTime = Time.realtimeSinceStartup;
         mShowMoney = a;
         setContentShow();

         if (mPiaodaiPS != null)
         {
            mPiaodaiPS.Play();
         }

         StartCoroutine(DelayPlaySound(b));
      }

      /// <summary>
      /// 关闭动画
      /// </summary>
      void CloseSelf()
      {
         // mClosetTouchTime must be 0 for the skip to happen.
         if (mClosetTouchTime == 0 && Time.realtimeSinceStartup < mShowNumberEndTime + 0.2f)
         {
            // Setting the end time into the past makes setContentShow show the full amount
            // immediately.
            mShowNumberEndTime = Time.realtimeSinceStartup - 1;
            setContentShow();
            mAnimatorGameObject.SetActive(false);
         }
      }

      /// <summary>
      /// 刷数字
      /// </summary>
      private void setContentShow()
      {
         // Mathf.Lerp clamps t to 0..1; with mShowMoney = 1500 at the halfway point, a = 750.
         int a = (int)Mathf.Lerp(0, mShowMoney, (Time.realtimeSinceStartup - mShowNumberStartTime) / (mShowNumberEndTime - mShowNumberStartTime));
         // This forces the exact amount at the end and also covers an end time that is not after
         // the start time.
         if (Time.realtimeSinceStartup >= mShowNumberEndTime)
         {
            a = mShowMoney;
         }
         // The text is padded to the width of the final amount, so 750 of 1500 shows as "0750".
         int len = mShowMoney.ToString().Length;
         mContentText.text = a.ToString().PadLeft(len, '0');
      }

      void OnDestroy()
      {
         mContentText = null;
         mAnimatorGameObject = null;
         mPiaodaiPS = null;
      }

      IEnumerator DelayPlaySound(float a)
      {
         yield return new WaitForSeconds(a);
         PageManager.ClosePopupByKey(PageManager.WinJackpotPagePrefab);
      }

      void Update()
      {
         setContentShow();
      }

      void OnEnable()
      {
      }

      void OnDisable()
      {

      }
   }
}
