/*
 * Defines one selectable language row bound to a LocalizationItem. Setup stores the item's tag,
 * shows its description and keeps a callback; a button click passes the row itself to that
 * callback so the owner can read its tag. SetSelected and SetSelectedVisual show or hide a mark
 * and switch the label between white and black.
 */
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

public class UISettingPageItem : MonoBehaviour
{
    public delegate void ItemEventHandler(UISettingPageItem b);
    public ItemEventHandler onItemEvent;

    [SerializeField]
    private Button mItemButton;

    [SerializeField]
    private Text mLanguageText;

    [SerializeField]
    private Image mMarkImage;

    /// <summary>
    /// Stays empty until Setup or BindItem runs, so both tag getters return an empty string for an
    /// unbound row.
    /// </summary>
    private string mLanguageTag = string.Empty;

    public string GetLanguageTag()
    {
        return mLanguageTag;
    }
    private void OnDestroy()
    {
        onItemEvent = null;
        mItemButton = null;
        mLanguageText = null;
        mMarkImage = null;
    }
    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so re-enabling the row keeps one listener.
        this.mItemButton.onClick.AddListener(OnClkItem);
    }
    public void SetSelectedVisual(bool bSel)
    {
        mMarkImage.gameObject.SetActive(bSel);
        if (bSel)
        {
            mLanguageText.color = Color.white;
        }
        else
        {
            mLanguageText.color = Color.black;
        }
    }
    public void Setup(LocalizationItem tagItem, ItemEventHandler onItemEvent)
    {
        mLanguageTag = tagItem.mLanguage;
        // Replaces any earlier callback; binding again does not stack handlers.
        this.onItemEvent = onItemEvent;
        mLanguageText.text = tagItem.mLanguageDes;
    }
    public void BindItem(LocalizationItem tagItem, ItemEventHandler onItemEvent)
    {
        Setup(tagItem, onItemEvent);
    }
    private void OnClkItem()
    {
        // A click on a row that was never set up does nothing.
        if (onItemEvent != null)
        {
            onItemEvent(this);
        }
    }
    /// <summary>
    /// Does the same as SetSelectedVisual: the mark is shown only while selected, with white text
    /// then and black text otherwise.
    /// </summary>
    public void SetSelected(bool bSel)
    {
        mMarkImage.gameObject.SetActive(bSel);
        if (bSel)
        {
            mLanguageText.color = Color.white;
        }
        else
        {
            mLanguageText.color = Color.black;
        }
    }

    public string GetTag()
    {
        return mLanguageTag;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnDisable()
    {
        this.mItemButton.onClick.RemoveListener(OnClkItem);
    }
}
