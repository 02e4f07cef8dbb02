using System.Collections.Generic;
using UnityEngine;

namespace Game13
{
    /// <summary>
    /// Turns the Sicbo table between its horizontal and vertical layouts ("whirl"). UIGame13Root
    /// asks it from Update when the device is tilted and on entering the room.
    /// </summary>
    public class UIGame13WhirlManager : UIGame13WhirlManager<DeviceOrientation>
    {
    }

    /// <summary>
    /// Turns a table between its horizontal and vertical layouts, named by TStatus (whose first
    /// value, HorizontalScreen, is the horizontal layout): it shows the root object of one layout,
    /// hides the other and sets the screen orientation as UIWhirlSet does.
    /// </summary>
    public class UIGame13WhirlManager<TStatus> : MonoBehaviour where TStatus : struct
    {
        [SerializeField]
        private GameObject m_HorizontalGo;
        [SerializeField]
        private GameObject m_VerticalGo;

        private TStatus mScreenStatus;

        internal TStatus GetScreenStatus()
        {
            return mScreenStatus;
        }

        /// <summary>
        /// Asks for a layout: true when the table has switched to it, false when it was shown
        /// already (the caller then closes nothing).
        /// </summary>
        internal bool GetScreenStatus(TStatus status)
        {
            if (EqualityComparer<TStatus>.Default.Equals(status, mScreenStatus))
            {
                return false;
            }
            SetScreenStatus(status);
            return true;
        }

        /// <summary>
        /// Shows the given layout, whatever is shown now.
        /// </summary>
        internal void SetScreenStatus(TStatus status)
        {
            mScreenStatus = status;
            bool isHorizontal = EqualityComparer<TStatus>.Default.Equals(status, default(TStatus));
            if (isHorizontal)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                Screen.autorotateToPortrait = false;
                Screen.autorotateToPortraitUpsideDown = false;
                Screen.autorotateToLandscapeLeft = true;
                Screen.autorotateToLandscapeRight = true;
            }
            else
            {
                Screen.orientation = ScreenOrientation.Portrait;
                Screen.autorotateToPortrait = true;
                Screen.autorotateToPortraitUpsideDown = true;
                Screen.autorotateToLandscapeLeft = false;
                Screen.autorotateToLandscapeRight = false;
            }
            if (m_HorizontalGo != null)
            {
                m_HorizontalGo.SetActive(isHorizontal);
            }
            if (m_VerticalGo != null)
            {
                m_VerticalGo.SetActive(!isHorizontal);
            }
            OnLayout(isHorizontal);
        }

        protected virtual void OnLayout(bool isHorizontal)
        {
        }
    }
}
