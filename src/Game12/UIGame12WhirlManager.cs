using UnityEngine;
using UnityEngine.UI;

namespace Game12
{
    /// <summary>
    /// Turns the Prisalix table between its horizontal and vertical layouts as UIGame13WhirlManager
    /// does the Sicbo table, and moves each TFData target onto the place (and picture) given for
    /// that layout. UIGame12Root asks it from Update when the device is tilted and on entering the
    /// room.
    /// </summary>
    public class UIGame12WhirlManager : Game13.UIGame13WhirlManager<DisplayOrientation>
    {
        /// <summary>
        /// Objects that follow the layout: index 0 of hengShuTf/hengShuImg is the horizontal layout,
        /// index 1 the vertical one.
        /// </summary>
        [SerializeField]
        private TFData[] m_TfDatas;

        /// <summary>
        /// Copies the placement of the layout's reference transform onto each target and gives the
        /// target's Image the layout's sprite; entries without a reference for the layout stay put.
        /// </summary>
        protected override void OnLayout(bool isHorizontal)
        {
            int layout = isHorizontal ? 0 : 1;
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
    }
}
