/*
 * Switches the UI between a landscape root and a portrait root and sets the matching screen
 * orientation and autorotation. The choice is stored in the PlayerPrefs key "Screen" (1 landscape,
 * 2 portrait) and applied again on OnEnable.
 */
using UnityEngine;

public class UIWhirlSet : MonoBehaviour
{
    //切换横竖屏根对象
    [SerializeField] GameObject m_HorizontalGo ;
    [SerializeField] GameObject m_VerticalGo   ;
    Camera cam;

    void OnEnable()
    {
        cam = Object.FindObjectOfType<Camera>();
        // A missing key reads as 0, so only a stored 2 gives portrait and anything else gives
        // landscape.
        if (PlayerPrefs.GetInt("Screen") == 2)
        {
            SetOrientationLandscape(false);
        }
        else
        {
            SetOrientationLandscape(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 是否横屏
    /// </summary>
    /// <param name="isHorizontal">true表示横屏</param>
    public void SetOrientationLandscape(bool isHorizontal)
    {
        // Fills any unassigned root first, so the SetActive calls below have objects to work on.
        AdjustScreen();

        if (isHorizontal)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            // Landscape locks out both portrait rotations but lets the device turn between the two
            // landscape sides.
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            PlayerPrefs.SetInt("Screen", 1);
        }
        else
        {
            Screen.orientation = ScreenOrientation.Portrait;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            PlayerPrefs.SetInt("Screen", 2);
        }
        m_HorizontalGo.SetActive(isHorizontal);
        m_VerticalGo.SetActive(!isHorizontal);
    }
    private void AdjustScreen()
    {
        // Picks child paths by which canvas naming the hierarchy uses; only roots left null in the
        // inspector are looked up.
        if (transform.Find("Canvas_H") == null)
        {
            if (m_HorizontalGo == null) m_HorizontalGo = transform.Find("CanvasH/Root_H").gameObject;
            if (m_VerticalGo == null) m_VerticalGo = transform.Find("CanvasV/Root_V").gameObject;
        }
        else
        {
            if (m_HorizontalGo == null) m_HorizontalGo = transform.Find("Canvas_H/Root_H").gameObject;
            if (m_VerticalGo == null) m_VerticalGo = transform.Find("Canvas_H (1)/Root_V").gameObject;
        }
    }

    void Start()
    {

    }
}
