/*
 * Plays the jackpot amount reveal. Each Text shows one decimal digit of the seed, and the digits
 * fly one after another from a lower Y to the resting Y before the panel hides itself after a
 * fixed wait. Init must run first to read the two Y positions from the layout, and Play starts a
 * run. The control button jumps to the final layout on the first click and closes the panel on the
 * second. Stop and OnDisable also snap every digit into its final place.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 点数游戏 - Jackpot 奖金 UI
/// </summary>
public class UIPointJackpotWin : MonoBehaviour
{
    [SerializeField] private UnityEngine.UI.Text[] mJackpotCountText = null;
    [SerializeField] private Button mControlButton = null;
    [SerializeField] private float mPositionFromY = -20f;
    [SerializeField] private float mPositionToY = 0f;
    /// <summary>
    /// Clicks since the last Play; only the first and second have any effect.
    /// </summary>
    private int mCurClickCount = 0;
    
    private float mTextFlyTime = 0.3f;
    private float mTextGapTime = 0.1f;
    /// <summary>
    /// Seconds the finished number stays on screen before the panel hides itself.
    /// </summary>
    private float mTotalTime = 5f;

    /// <summary>
    /// Set to false only by the second click; while it is true, the end of ProgressCor snaps the
    /// digits before hiding.
    /// </summary>
    private bool mIsInGap = true;
    
    private DG.Tweening.Tweener[] mTextTweener = null;
    private Coroutine mProgressCor = null;
    
    public void Init()
    {
        // Needs at least two Texts: the first one's current Y becomes the resting position and the
        // second one's becomes the starting position.
        mPositionToY = mJackpotCountText[0].transform.localPosition.y;
        mPositionFromY = mJackpotCountText[1].transform.localPosition.y;
    }
    
    /// <summary>
    /// 根据 seed重置状态
    /// </summary>
    /// <param name="seed">点数</param>
    private void ResetState(long seed = 0)
    {
        for (int i = 0; i < mJackpotCountText.Length; i++)
        {
            if (mJackpotCountText[i] != null)
            {
                mJackpotCountText[i].transform.localPosition = new Vector3(mJackpotCountText[i].transform.localPosition.x, mPositionFromY);
                // Index i holds the 10^i digit, so index 0 is the units digit; for seed 1234,
                // index 0 shows 4, index 1 shows 3 (123.4 % 10 truncated), and index 2 shows 2.
                mJackpotCountText[i].text = ((int)(seed / (Mathf.Pow(10f, i)) % 10f)).ToString();
                mJackpotCountText[i].gameObject.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
        mControlButton.onClick.RemoveListener(ClickButton);
        if (mProgressCor != null)
        {
            StopCoroutine(mProgressCor);
            mProgressCor = null;
        }
        if (mTextTweener != null)
        {
            PlayStart();
        }
    }

    void OnDestroy()
    {
        mJackpotCountText = null;
        mControlButton = null;
        mProgressCor = null;
        mTextTweener = null;
    }

    /// <summary>
    /// 立即将所有数字显示到最终位置
    /// </summary>
    private void PlayStart()
    {
        if (mTextTweener == null)
        {
            return;
        }
        for (int i = 0; i < mTextTweener.Length; i++)
        {
            if (mTextTweener[i] != null && mTextTweener[i].IsPlaying())
            {
                // Kill(true) completes the tween at its end value before removing it; the position
                // is then set directly as well, which also covers digits whose tween never
                // started.
                mTextTweener[i].Kill(true);
            }

            mJackpotCountText[i].transform.localPosition = new Vector3(mJackpotCountText[i].transform.localPosition.x, mPositionToY);
            mJackpotCountText[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 进度
    /// </summary>
    private IEnumerator ProgressCor()
    {
        for (int i = 0; i < mJackpotCountText.Length; i++)
        {
            if (mJackpotCountText[i] != null)
            {
                // Digits reveal from index 0 upward, one every mTextGapTime; with six digits the
                // last one starts moving at 0.6 seconds and the panel hides at about 5.6 seconds.
                yield return new WaitForSeconds(mTextGapTime);

                mJackpotCountText[i].gameObject.SetActive(true);
                mTextTweener[i] = mJackpotCountText[i].transform.DOLocalMoveY(mPositionToY, mTextFlyTime)
                    .SetEase(Ease.InQuad);
            }
        }

        yield return new WaitForSeconds(mTotalTime);
        
        if (mIsInGap)
        {
            PlayStart();
        }
        gameObject.SetActive(false);
        mProgressCor = null;
    }
    
    public void Play(long seed)
    {
        mIsInGap = true;
        // Removing before adding keeps a single ClickButton listener across repeated Play calls.
        mControlButton.onClick.RemoveListener(ClickButton);
        mControlButton.onClick.AddListener(ClickButton);
        mCurClickCount = 0;
        if (mProgressCor != null)
        {
            StopCoroutine(mProgressCor);
            mProgressCor = null;
            // A run already in progress is snapped to its final layout before the new run resets
            // the digits.
            PlayStart();
        }
        mTextTweener = new Tweener[mJackpotCountText.Length];
        gameObject.SetActive(true);
        ResetState(seed);
        mProgressCor = StartCoroutine(ProgressCor());
    }
    
    private void ClickButton()
    {
        mCurClickCount++;
        if (mCurClickCount == 1)
        {
            PlayStart();
            if (mProgressCor != null)
            {
                // Stopping the coroutine also cancels the automatic hide, so after the first click
                // the panel stays until the second click or Stop.
                StopCoroutine(mProgressCor);
                mProgressCor = null;
            }
        }

        if (mCurClickCount == 2)
        {
            mIsInGap = false;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    public void Stop()
    {
        PlayStart();
        if (mProgressCor != null)
        {
            StopCoroutine(mProgressCor);
            mProgressCor = null;
        }
        gameObject.SetActive(false);
    }
}
