using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One ready-made phrase of the Texas chat page; a press sends the phrase, as shown, through the
/// page.
/// </summary>
public class UIGame4ChatShortMsgItem : MonoBehaviour
{
    public UIGame4ChatPage mFather;

    [SerializeField]
    private Text mItemText;
    [SerializeField]
    private Button mItemButton;

    private FenbeNex.ChadraviVelItem mItem;

    void OnEnable()
    {
        mItemButton.onClick.AddListener(OnItemClick);
    }

    void OnDisable()
    {
        mItemButton.onClick.RemoveListener(OnItemClick);
    }

    /// <summary>Shows the phrase of the item's text key (mLocID, a LocKeys value).</summary>
    public void SetContent(FenbeNex.ChadraviVelItem item)
    {
        mItem = item;
        mItemText.text = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)item.mLocID);
    }

    private void OnItemClick()
    {
        if (mFather != null && mItem != null)
        {
            mFather.OnGameMoveSendEvent(gameObject, mItemText.text);
        }
    }
}
