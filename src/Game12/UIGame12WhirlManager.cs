using UnityEngine;
using UnityEngine.UI;

namespace Game12
{
    /// <summary>
    /// Turns the Prisalix table between its horizontal and vertical layouts ("whirl"): it shows the
    /// root object of one layout and hides the other, sets the screen orientation as UIWhirlSet does,
    /// and moves each TFData target onto the place (and picture) given for that layout.
    /// UIGame12Root asks it from Update when the device is tilted and on entering the room.
    /// </summary>
    public class UIGame12WhirlManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_HorizontalGo;
        [SerializeField]
        private GameObject m_VerticalGo;
        /// <summary>
        /// Objects that follow the layout: index 0 of hengShuTf/hengShuImg is the horizontal layout,
        /// index 1 the vertical one.
        /// </summary>
        [SerializeField]
        private TFData[] m_TfDatas;

        private DisplayOrientation mScreenStatus = DisplayOrientation.HorizontalScreen;

        /// <summary>
        /// The layout shown now.
        /// </summary>
        internal DisplayOrientation GetScreenStatus()
        {
            return mScreenStatus;
        }

        /// <summary>
        /// Asks for a layout: true when the table has switched to it, false when it was shown
        /// already (the caller then closes nothing).
        /// </summary>
        internal bool GetScreenStatus(DisplayOrientation status)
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
        internal void SetScreenStatus(DisplayOrientation status)
        {
            mScreenStatus = status;
            bool isHorizontal = status == DisplayOrientation.HorizontalScreen;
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
            ApplyTfDatas(isHorizontal ? 0 : 1);
        }

        /// <summary>
        /// Copies the placement of the layout's reference transform onto each target and gives the
        /// target's Image the layout's sprite; entries without a reference for the layout stay put.
        /// </summary>
        private void ApplyTfDatas(int layout)
        {
            if (m_TfDatas == null)
            {
                return;
            }
            foreach (TFData data in m_TfDatas)
            {
                if (data == null || data.TargetTf == null)
                {
                    continue;
                }
                if (data.hengShuTf != null && layout < data.hengShuTf.Length && data.hengShuTf[layout] != null)
                {
                    RectTransform place = data.hengShuTf[layout];
                    data.TargetTf.position = place.position;
                    data.TargetTf.rotation = place.rotation;
                    data.TargetTf.localScale = place.localScale;
                    data.TargetTf.sizeDelta = place.sizeDelta;
                }
                if (data.hengShuImg != null && layout < data.hengShuImg.Length && data.hengShuImg[layout] != null)
                {
                    Image image = data.TargetTf.GetComponent<Image>();
                    if (image != null)
                    {
                        image.sprite = data.hengShuImg[layout];
                    }
                }
            }
        }

        private void OnDestroy()
        {
            m_HorizontalGo = null;
            m_VerticalGo = null;
            m_TfDatas = null;
        }
    }
}
