using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One emoji of the Texas chat page; a press sends the emoji through the page.
/// </summary>
public class UIGame4ChatEmotionItem : MonoBehaviour
{
    public UIGame4ChatPage mFather;

    [SerializeField]
    private Image mIconImage;
    [SerializeField]
    private Button mItemButton;

    /// <summary>The emoji's name, which is what goes out; null until SetContent runs.</summary>
    private string mSpriteName;

    void OnEnable()
    {
        mItemButton.onClick.AddListener(OnItemClick);
    }

    void OnDisable()
    {
        mItemButton.onClick.RemoveListener(OnItemClick);
    }

    /// <summary>
    /// Shows the sprite named like the item's emoji (the first match). The name is kept even
    /// when no sprite matches, and the image then keeps its sprite.
    /// </summary>
    public void SetContent(FenbeNex.ChatEmojItem item, Sprite[] sprites)
    {
        mSpriteName = item.mEmojName;
        if (sprites == null)
        {
            return;
        }
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i] != null && sprites[i].name == mSpriteName)
            {
                mIconImage.sprite = sprites[i];
                break;
            }
        }
    }

    private void OnItemClick()
    {
        if (mFather != null && mSpriteName != null)
        {
            mFather.OnChatSendEvent(gameObject, mSpriteName);
        }
    }
}
