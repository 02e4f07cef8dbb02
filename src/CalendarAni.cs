/*
 * Shows a digit image that steps one value at a time from a start digit to a target digit,
 * wrapping from 9 to 0. BeginSpin loads the current digit's sprite from UIGame40Root's betNums
 * into three images and starts the sprite animation. While the object is enabled, OnAnimationFrame
 * reshapes and swaps those images frame by frame: it advances the digit on frame 3 and calls
 * BeginSpin again on frame 5. The cycle repeats until the digit equals the target, which reports
 * arrival to the root, and FinishAnimation stops everything and reports the stored target.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalendarAni : MonoBehaviour
{

    [SerializeField]
    private UISpriteAnimation calendarAni;
    [SerializeField]
    private Image iamgeUp;
    [SerializeField]
    private Image imageMid;
    [SerializeField]
    private Image imageDown;
    [SerializeField]
    private GameObject originalText;


    private int curLucklyN;

    private int targetLucklyN;

    /// <summary>
    /// Target kept for FinishAnimation to report; it is reassigned on every BeginSpin call,
    /// including the last one, where current equals target.
    /// </summary>
    private int myTarget;

    public void BeginSpin(int current, int target)
    {
        state = SpinState.start;
        myTarget = target;
        // Reached at the start when both values are equal, or after frame 5 has advanced the digit
        // to the target; the animation is not restarted, so the stepping loop ends here.
        if (current == target)
        {
            UIGame40Root.GetInstance().OnSpinArrived();
            iamgeUp.gameObject.SetActive(true);
            imageMid.gameObject.SetActive(false);
            imageMid.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            UIGame40Root.GetInstance().imageMask.SetActive(false);
            return;
        }
        curLucklyN = current;
        targetLucklyN = target;
        Debug.Log("当前的值为：" + curLucklyN + "  目标值为：" + target);
        imageDown.sprite = UIGame40Root.GetInstance().betNums[current];
        imageMid.sprite = UIGame40Root.GetInstance().betNums[current];
        iamgeUp.sprite = UIGame40Root.GetInstance().betNums[current];
        // Activating the object first runs OnEnable, which attaches the frame handler before
        // calendarAni.Begin starts producing frames.
        gameObject.SetActive(true);
        imageMid.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        imageMid.fillOrigin = (int)Image.OriginVertical.Top;
        imageMid.gameObject.SetActive(true);
        calendarAni.Begin(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnDisable()
    {
        // Paired with OnEnable, so each enable adds the handler once and a disabled object
        // receives no frames.
        calendarAni.curDelegete -= OnAnimationFrame;
    }

    public SpinState state = SpinState.stop;

    private void OnEnable()
    {
        calendarAni.curDelegete += OnAnimationFrame;

    }

    private void OnAnimationFrame(int frame)
    {
        switch (frame)
        {
            case 0:
                iamgeUp.gameObject.SetActive(false);
                imageDown.gameObject.SetActive(true);
                break;
            case 1:
                iamgeUp.gameObject.SetActive(false);
                imageDown.gameObject.SetActive(true);
                imageMid.GetComponent<RectTransform>().localScale = new Vector3(1, 0.7f, 1);
                break;
            case 2:
                imageMid.GetComponent<RectTransform>().localScale = new Vector3(1, 0.4f, 1);
                break;
            case 3:
                // Advances with wraparound, so betNums needs entries for 0 to 9; going from 8 to
                // target 1, the digit shows 8, 9, 0, 1 over three animation cycles.
                if (curLucklyN == 9)
                {
                    curLucklyN = 0;
                }
                else
                {
                    curLucklyN++;
                }
                iamgeUp.sprite = UIGame40Root.GetInstance().betNums[curLucklyN];
                imageMid.sprite = UIGame40Root.GetInstance().betNums[curLucklyN];
                imageDown.sprite = UIGame40Root.GetInstance().betNums[curLucklyN];
                iamgeUp.gameObject.SetActive(true);
                imageDown.gameObject.SetActive(false);
                imageMid.fillOrigin = (int)Image.OriginVertical.Bottom;
                imageMid.GetComponent<RectTransform>().localScale = new Vector3(1, 0.4f, 1);
                break;
            case 4:
                imageMid.gameObject.SetActive(false);
                imageDown.gameObject.SetActive(true);
                imageMid.GetComponent<RectTransform>().localScale = new Vector3(1, 0.7f, 1);
                break;
            case 5:
                // Restarts the cycle with the advanced digit; BeginSpin returns early once that
                // digit equals the target.
                BeginSpin(curLucklyN, targetLucklyN);
                break;
        }
    }

    public void FinishAnimation()
    {
        calendarAni.Stop();
        state = SpinState.stop;
        base.gameObject.SetActive(false);
        UIGame40Root.GetInstance().OnSpinFinished(myTarget);
    }

    public enum SpinState
    {
        start = 0,
        stop = 1,
        none = 2,
    }


}
