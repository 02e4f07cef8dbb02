using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short notice popup, opened by PageManager from PageManager.TipsPagePath(): shows one text and
/// closes itself after the given number of seconds.
/// </summary>
public class UITipsPage : MonoBehaviour
{
    [SerializeField]
    private Text mTipsText;

    /// <summary>
    /// Shows text and closes the page after seconds of game time. A second call on the same page
    /// replaces the text and starts the count again.
    /// </summary>
    public void ShowTips(string text, float seconds)
    {
        mTipsText.text = text;
        CancelInvoke("ClosePage");
        Invoke("ClosePage", seconds);
    }

    private void ClosePage()
    {
        // OpenPopup names the page after its prefab, so the name finds this page on the stack.
        PageManager.ClosePopupNamed(gameObject.name);
    }
}
