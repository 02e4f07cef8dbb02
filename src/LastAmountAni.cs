/*
 * Animates a single text digit counting from one value to another, one step at a time. PlayFromTo
 * sets a per-step delay so the whole count takes about 0.7 seconds, then starts CountRoutine. On
 * each step, ShowStep writes the current and next numbers into two texts, and CreateMoveTween
 * slides the current text out while the next text slides into y = 20. Tweens are kept in a list so
 * the next step can complete them first, and registered EndCallback handlers run when the count
 * stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LastAmountAni : MonoBehaviour
{
    [SerializeField]
    private Text mCurText;
    [SerializeField]
    private Text mTargetText;

    private int curNum;
    private int targetNum;

    List<Tweener> mJumpTweenerLst = new List<Tweener>();

    private Coroutine countRoutine;

    private int textHeigh = 140;

    /// <summary>
    /// 每一帧的时间
    /// </summary>
    private float delaying = 0.5f;

    private EndCallback aniEnd;


    // Use this for initialization
    void Start()
    {

    }

    public void SetTextX(int x)
    {
        mCurText.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, mCurText.GetComponent<RectTransform>().anchoredPosition.y);
        mTargetText.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, mTargetText.GetComponent<RectTransform>().anchoredPosition.y);
    }


    // Update is called once per frame
    void Update()
    {

    }

    public void AttachEndHandler(EndCallback handler)
    {
        aniEnd += handler;
    }

    public void UnsubscribeEnd(EndCallback handler)
    {
        aniEnd -= handler;
    }

    /// <summary>
    /// Ends the count without reaching the code after the loop, so aniEnd is not invoked.
    /// </summary>
    public void StopJump()
    {
        if (countRoutine != null)
        {
            StopCoroutine(countRoutine);
        }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="text">文本</param>
    /// <param name="height">高度</param>
    /// <param name="duration">时间</param>
    /// <returns></returns>
    private Tween CreateMoveTween(Text text, float height, float duration)
    {
        Tweener tweenLocal2 = DOTween.To(() => text.rectTransform.anchoredPosition, (x) => { text.rectTransform.anchoredPosition = x; }, new Vector2(text.rectTransform.anchoredPosition.x, height), duration).SetEase(Ease.Linear);
        mJumpTweenerLst.Add(tweenLocal2);
        return tweenLocal2;
    }

    public void PlayFromTo(int from, int to)
    {
        curNum = from;
        targetNum = to;
        // From 2 to 5 this gives 0.7 / 3 ≈ 0.233 s per step; when from equals to the result is
        // infinite, but the loop then does not run and aniEnd fires at once.
        delaying = 0.7f / Mathf.Abs(curNum - targetNum);
        SetVisible(true);
        countRoutine = StartCoroutine(CountRoutine());
    }

    private IEnumerator CountRoutine()
    {
        // Stops at the target or once the value leaves 0 to 9; going from 8 to 12, it shows 8→9
        // and 9→10, then stops with curNum at 10.
        while (curNum != targetNum && curNum >= 0 && curNum <= 9)
        {
            // Completing the tweens snaps the previous step's texts to their end positions before
            // ShowStep repositions them.
            while (mJumpTweenerLst.Count > 0)
            {
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }
            if (curNum < targetNum)
            {
                ShowStep(curNum, false);
                curNum += 1;
            }
            else
            {
                ShowStep(curNum, true);
                curNum -= 1;
            }
            yield return new WaitForSeconds(delaying);
        }
        if (aniEnd != null)
        {
            Debug.Log("进入结束");
            aniEnd();
        }
    }

    public void ShowNumber(int number)
    {
        mCurText.text = number.ToString();
        mTargetText.text = number.ToString();
        SetVisible(true);
    }

    public void SetVisible(bool visible)
    {
        mCurText.gameObject.SetActive(visible);
        mTargetText.gameObject.SetActive(visible);
    }

    private void ShowStep(int number, bool countDown)
    {
        mCurText.text = number.ToString();
        mTargetText.text = (countDown ? number - 1 : number + 1).ToString();
        mCurText.rectTransform.anchoredPosition = new Vector2(mCurText.rectTransform.anchoredPosition.x, 20);
        // When counting down, the next number starts 140 above and the current one leaves
        // downward; when counting up, both directions reverse.
        mTargetText.rectTransform.anchoredPosition = new Vector2(mTargetText.rectTransform.anchoredPosition.x, (countDown ? 1 : -1) * textHeigh);
        CreateMoveTween(mCurText, (countDown ? -1 : 1) * textHeigh, delaying);
        CreateMoveTween(mTargetText, 20, delaying);
    }

    public delegate void EndCallback();
}
