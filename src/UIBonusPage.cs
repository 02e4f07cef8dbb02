/*
 * A popup page with a back button, which plays a click sound and closes the popup through
 * PageManager, and a share button, which plays a sound and logs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBonusPage : MonoBehaviour
{
    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private Button mShareButton;
    void Start()
    {
    }

    void OnClickBackButton()
    {
        Debug.Log("关闭Bonus");
        SoundManager.GetInstance().PlaySound(SoundIds4.FX_Click);
        PageManager.ClosePopupByKey(PageManager.BonusPagePrefab);
    }

    void OnClickShareButton()
    {
        SoundManager.GetInstance().PlaySound(SoundIds4.FX_Button);
        Debug.Log("分享");
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnClickBackButton);
        mShareButton.onClick.RemoveListener(OnClickShareButton);
    }

    private void OnDestroy()
    {
        mBackButton = null;
        mShareButton = null;

    }

    /// <summary>
    /// Listeners are added here and removed in OnDisable, so each enable/disable cycle leaves one
    /// handler per button rather than stacking them.
    /// </summary>
    void OnEnable()
    {
        mBackButton.onClick.AddListener(OnClickBackButton);
        mShareButton.onClick.AddListener(OnClickShareButton);
    }

    public void Refresh()
    {
    }
}
