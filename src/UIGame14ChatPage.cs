/*
 * Start creates one item per emoji that the lobby lists for game 14, parented under
 * mEmotionRootObj, and hands each item this page and the sprite array. onClickEmot sends a chosen
 * emoji's name as a chat message and closes the page. The close button and the background mask
 * share Close; they are bound in OnEnable and unbound in OnDisable, so each enable binds them
 * once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Big Two chat page (bundle prefab Game14ChatPage): the game's emojis, one item each; a
/// press sends the emoji to the room and closes the page.
/// </summary>
public class UIGame14ChatPage : MonoBehaviour
{
    [SerializeField]
    private GameObject mEmotionRootObj;
    [SerializeField]
    private GameObject mEmotionPrefabObj;
    [SerializeField]
    private Sprite[] mEmojItemSprite;
    [SerializeField]
    private Button mCloseButton;
    [SerializeField]
    private Button mCloseMask;

    void OnEnable()
    {
        mCloseButton.onClick.AddListener(Close);
        mCloseMask.onClick.AddListener(Close);
    }

    void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(Close);
        mCloseMask.onClick.RemoveListener(Close);
    }

    void Start()
    {
        List<FenbeNex.ChatEmojItem> emojis = LMMonoSingleton<LobbyManager>.GetInstance().FindChatEmojisByGame(UIGame14Root.GAME_ID);
        // With no emoji list for the game the page opens empty.
        if (emojis == null)
        {
            return;
        }
        for (int i = 0; i < emojis.Count; i++)
        {
            GameObject itemObj = Instantiate(mEmotionPrefabObj);
            itemObj.SetActive(true);
            itemObj.transform.SetParent(mEmotionRootObj.transform);
            // SetParent keeps the world transform, so the prefab copy's scale and position are
            // reset to the root's space here.
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.localPosition = Vector3.zero;
            UIGame14ChatEmotionItem item = itemObj.GetComponent<UIGame14ChatEmotionItem>();
            if (item != null)
            {
                // The item keeps this page as mFather and gets the emoji entry plus the whole
                // sprite array.
                item.mFather = this;
                item.SetEmojiIcon(emojis[i], mEmojItemSprite);
            }
        }
    }

    /// <summary>An emoji item was pressed: the emoji (its name) goes to the room.</summary>
    public void onClickEmot(GameObject item, string emojName)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(BigTwoEvent.BigTwo_Click));
        // Only the emoji name is sent; the pressed item object is not used.
        LMMonoSingleton<LobbyManager>.GetInstance().SendChatMessage(true, emojName);
        PageManager.ClosePopupByKey(PageManager.Game14ChatPagePrefab);
    }

    private void Close()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(BigTwoEvent.BigTwo_Close));
        PageManager.ClosePopupByKey(PageManager.Game14ChatPagePrefab);
    }
}
