/*
 * Rolls a single digit label one step at a time from a current value to a target, wrapping 9 to 0
 * upward or 0 to 9 downward. StartCounting sets the values and starts NumLoop. Every mJumpDelay
 * seconds, NumLoop completes the previous step's tweens, then calls NextNumHelper to slide the
 * current text out and the next digit in over textHeigh units.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TextAnimationtest : MonoBehaviour {
    [SerializeField]
    private List<Text> mCenterText;
    [SerializeField]
    private List<Text> mOtherText;

    [SerializeField]
    private Text mCurText;
    [SerializeField]
    private Text mTargetText;


    private int curNum;
    private int targetNum;
    private Coroutine coroutine;

    public void SetTarget(int num)
    {
        targetNum = num;
    }

    void Update()
    {


    }

    private List<Tweener> mJumpTweenerLst = new List<Tweener>();
    private float mJumpDelay = 0.1f;
    private int textHeigh = 40;
    /// <summary>
    /// Tweens only the y of the anchored position, linearly over the given duration and keeping x.
    /// It records the tweener so NumLoop can complete it before the next step starts.
    /// </summary>
    private Tween MoveText(Text handler, float toY, float delay)
    {
        Tweener tweener = DOTween.To(() =>
        handler.rectTransform.anchoredPosition, (value) =>
        handler.rectTransform.anchoredPosition = value,
                new Vector2(handler.rectTransform.anchoredPosition.x, toY), delay)
                .SetEase(Ease.Linear);

        mJumpTweenerLst.Add(tweener);
        return tweener;
    }
    void Start() { }

    private void NextNumHelper(int num, bool isLeft)
    {
        mCurText.text = num.ToString();
        if (isLeft)
        {
            if (num + 1 > 9)
            {
                num = 0;
            }
            else
            {
                num += 1;
            }
        }
        else
        {
            if (num - 1 < 0)
            {
                num = 9;
            }
            else
            {
                num -= 1;
            }
        }



        mTargetText.text = num.ToString();

        mCurText.rectTransform.anchoredPosition = new Vector2(mCurText.rectTransform.anchoredPosition.x, 0);
        // The incoming digit starts one text height above when counting up, or below when counting
        // down, while the outgoing one leaves in the opposite direction; both arrive after
        // mJumpDelay.
        mTargetText.rectTransform.anchoredPosition = new Vector2(mTargetText.rectTransform.anchoredPosition.x, (isLeft ? 1 : -1) * textHeigh);

        MoveText(mCurText, (isLeft ? -1 : 1) * textHeigh, mJumpDelay);
        MoveText(mTargetText, 0, mJumpDelay);
    }
    #region 2.0.1.6

    IEnumerator NumLoop(bool isLeft)
    {
        while (curNum != targetNum)
        {
            while (mJumpTweenerLst.Count > 0)
            {
                //立即完成
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }
            NextNumHelper(curNum, isLeft);
            if (isLeft)
            {
                curNum++;
            }
            else
            {
                curNum--;
            }
            // Wraps the counter into 0 to 9; for example, counting down from 0 gives -1, which
            // becomes 9.
            if (curNum < 0)
            {
                curNum = 9;
            }
            else if (curNum > 9)
            {
                curNum = 0;
            }


            yield return new WaitForSeconds(mJumpDelay);
        }
    }

    public void StartCounting(int curNum, int TargetNum, bool isLeftDir, bool isStart = true)
    {    //设置当前数字
        // With isStart false, the digit keeps counting from wherever the earlier loop left curNum.
        if (isStart)
        {
            this.curNum = curNum;
        }
        //设置目标数字
        this.targetNum = TargetNum;
        //协程
        coroutine = StartCoroutine(NumLoop(isLeftDir));
    }
    #endregion
}
