/*
 * Shows a notification banner that slides down by its own height, then slides back to zero and
 * closes its popup. ShowMessage sets the text and a five-second deadline that Update polls; the
 * close button runs the same exit through Hide, which is wired in OnEnable and unwired in
 * OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class NotificationTopTipsPage : MonoBehaviour
{
    [SerializeField]
    private Button mCloseButton;

    [SerializeField]
    private Text mContentText;

    [SerializeField]
    private Image mRootImage;

    /// <summary>
    /// A negative value means no auto-close is pending.
    /// </summary>
    private float closeTime = -1;

    private void OnDestroy()
    {
        mCloseButton = null;
        mContentText = null;
        mRootImage = null;
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(Hide);
    }

    void OnEnable()
    {
        mCloseButton.onClick.AddListener(Hide);
    }

    /// <summary>
    /// 外部加载，显示
    /// </summary>
    /// <param name="str"></param>
    public void ShowMessage(string str)
    {
        // Real time ignores Time.timeScale, so the deadline still runs while the game is paused.
        closeTime = Time.realtimeSinceStartup + 5;
        mContentText.text = str;
        // An image height of 120 gives a target anchored Y of -120.
        float size = mRootImage.rectTransform.sizeDelta.y * -1;
        mRootImage.rectTransform.DOAnchorPosY(size, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
        });
    }

    void Update()
    {
        if (closeTime >= 0 && Time.realtimeSinceStartup > closeTime)
        {
            // Cleared first so the exit tween starts only once.
            closeTime = -1;
            mRootImage.rectTransform.DOAnchorPosY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                PageManager.ClosePopupByKey(PageManager.NotificationTopTipsPagePrefab);
            });
        }
    }

    /// <summary>
    /// 隐藏 动画
    /// </summary>
    private void Hide()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.DAILEY_BUTTON_CLOSE);
        mRootImage.rectTransform.DOAnchorPosY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            PageManager.ClosePopupByKey(PageManager.NotificationTopTipsPagePrefab);
        });
    }
}
