using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    /// <summary>
    /// The jackpot win popup: the amount counts up from zero, and the popup closes itself after
    /// the time it is given.
    /// </summary>
    public class UIGame5WinJackpotPage : MonoBehaviour
    {
        [SerializeField] private Text mContentText;
        [SerializeField] private Button mCloseMask;

        private long mWinMoney;
        private float mCountStartTime;
        private float mCountEndTime;

        private void OnEnable()
        {
            if (mCloseMask != null)
            {
                mCloseMask.onClick.AddListener(OnCloseMask);
            }
        }

        private void OnDisable()
        {
            if (mCloseMask != null)
            {
                mCloseMask.onClick.RemoveListener(OnCloseMask);
            }
        }

        /// <summary>Counts up to money over all but the last two seconds of showTime, then closes.</summary>
        public void InitPage(long money, float showTime)
        {
            mWinMoney = money;
            mCountStartTime = Time.realtimeSinceStartup;
            mCountEndTime = mCountStartTime + Mathf.Max(0f, showTime - 2f);
            ShowCount();
            StartCoroutine(CloseAfter(showTime));
        }

        /// <summary>A tap shows the whole amount at once.</summary>
        private void OnCloseMask()
        {
            mCountEndTime = Time.realtimeSinceStartup;
            ShowCount();
        }

        private void Update()
        {
            ShowCount();
        }

        private void ShowCount()
        {
            if (mContentText == null)
            {
                return;
            }
            float span = mCountEndTime - mCountStartTime;
            float t = span <= 0f ? 1f : Mathf.Clamp01((Time.realtimeSinceStartup - mCountStartTime) / span);
            long shown = (long)(mWinMoney * t);
            mContentText.text = shown.ToString().PadLeft(mWinMoney.ToString().Length, '0');
        }

        private IEnumerator CloseAfter(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            PageManager.ClosePopupByKey(PageManager.Game5WinJackpotPagePrefab);
        }
    }
}
