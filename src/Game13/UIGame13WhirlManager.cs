using UnityEngine;

namespace Game13
{
    /// <summary>
    /// Turns the Sicbo table between its horizontal and vertical layouts ("whirl"): it shows the
    /// root object of one layout, hides the other and sets the screen orientation as UIWhirlSet
    /// does. UIGame13Root asks it from Update when the device is tilted and on entering the room.
    /// Twin of Game12.UIGame12WhirlManager.
    /// </summary>
    public class UIGame13WhirlManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_HorizontalGo;
        [SerializeField]
        private GameObject m_VerticalGo;

        private DeviceOrientation mScreenStatus = DeviceOrientation.HorizontalScreen;

        /// <summary>
        /// The layout shown now.
        /// </summary>
        internal DeviceOrientation GetScreenStatus()
        {
            return mScreenStatus;
        }

        /// <summary>
        /// Asks for a layout: true when the table has switched to it, false when it was shown
        /// already (the caller then closes nothing).
        /// </summary>
        internal bool GetScreenStatus(DeviceOrientation status)
        {
            if (status == mScreenStatus)
            {
                return false;
            }
            SetScreenStatus(status);
            return true;
        }

        /// <summary>
        /// Shows the given layout, whatever is shown now.
        /// </summary>
        internal void SetScreenStatus(DeviceOrientation status)
        {
            mScreenStatus = status;
            bool isHorizontal = status == DeviceOrientation.HorizontalScreen;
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
        }

        private void OnDestroy()
        {
            m_HorizontalGo = null;
            m_VerticalGo = null;
        }
    }
}
