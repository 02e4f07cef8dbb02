/*
 * In landscape, scales a 60-degree field of view by 16:9 over the screen's height-to-width ratio,
 * e.g. 2400x1080 gives 48.
 */
using UnityEngine;

public class UICameraScale : MonoBehaviour
{
    [SerializeField]
    Camera mCamera = null;

    float fW = 16;
    float fH = 9;

    void Start()
    {
        if (Screen.width > Screen.height)
        {
            float Value = 60 * (Screen.height * (1.0f / Screen.width)) / (fH / fW);
            mCamera.fieldOfView = (int)Value;
        }
    }
}
