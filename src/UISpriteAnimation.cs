using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Frame animation of the Image on the same object: shows SpriteFrames one after another at FPS
/// frames a second, once or (Loop) over and over, and reports each frame shown to curDelegete
/// (CalendarAni's digit flip moves its own images on those frames; the chat emotions just play).
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
    public delegate void FrameHandler(int frame);

    /// <summary>
    /// Raised with the frame's index (0 the first frame of SpriteFrames) each time one is shown.
    /// </summary>
    public event FrameHandler curDelegete;

    public List<Sprite> SpriteFrames = new List<Sprite>();
    public bool Loop;
    public float FPS = 30f;

    private bool playing;
    private bool reverse;
    private int step;
    private float nextFrameTime;

    /// <summary>
    /// Starts from the first frame (the last one when reverse), shown at once.
    /// </summary>
    public void Begin(bool reverse)
    {
        this.reverse = reverse;
        step = 0;
        playing = SpriteFrames != null && SpriteFrames.Count > 0;
        if (!playing)
        {
            return;
        }
        nextFrameTime = Time.time + 1f / Mathf.Max(1f, FPS);
        ShowFrame();
    }

    public void Stop()
    {
        playing = false;
    }

    void Update()
    {
        if (!playing || Time.time < nextFrameTime)
        {
            return;
        }
        nextFrameTime = Time.time + 1f / Mathf.Max(1f, FPS);
        if (step + 1 >= SpriteFrames.Count)
        {
            if (!Loop)
            {
                playing = false;
                return;
            }
            step = 0;
        }
        else
        {
            step++;
        }
        ShowFrame();
    }

    private void ShowFrame()
    {
        int frame = reverse ? SpriteFrames.Count - 1 - step : step;
        Image image = GetComponent<Image>();
        if (image != null && SpriteFrames[frame] != null)
        {
            image.sprite = SpriteFrames[frame];
        }
        // A listener may start the animation again or stop it from its handler (CalendarAni does
        // on its last frame), so nothing is read after the call.
        if (curDelegete != null)
        {
            curDelegete(frame);
        }
    }
}
