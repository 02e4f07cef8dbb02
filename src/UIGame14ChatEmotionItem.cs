/*
 * Shows one chat emoji on a button and tells the owning chat page when it is clicked. SetEmojiIcon
 * stores the emoji name, which onBtnClick later passes to mFather. The click listener is added
 * while the item is enabled and removed when it is disabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class UIGame14ChatEmotionItem : MonoBehaviour {

    public UIGame14ChatPage mFather;

    [SerializeField]
    private Image mIconImage;
    [SerializeField]
    private Button mItemButton;

    private List<Sprite> mEmotionLists = new List<Sprite>();

    private string mSpriteName;

    private void OnDestroy()
    {
        mIconImage = null;
        mItemButton = null;
    }

	// Use this for initialization
	void Start () {
		
	}

    void onBtnClick()
    {
        if (mFather != null) {
            mFather.onClickEmot(this.gameObject, mSpriteName);
        }
        
    }

    /// <summary>
    /// Adding here and removing in OnDisable keeps exactly one listener attached, even when the
    /// item is disabled and re-enabled.
    /// </summary>
    void OnEnable()
    {
        mItemButton.onClick.AddListener(onBtnClick);
    }

    void OnDisable()
    {
        mItemButton.onClick.RemoveListener(onBtnClick);
    }

    public void SetEmojiIcon(FenbeNex.ChatEmojItem pData, Sprite[] emojSprite) {
        string tempName = pData.mEmojName;
        Sprite tempSprite = null;
        // Takes the first sprite whose name matches. If none matches, the old sprite stays on
        // screen, but the new name is still stored for clicks.
        for (int i = 0; i < emojSprite.Length; ++i) {
            if (emojSprite[i].name == tempName) {
                tempSprite = emojSprite[i];
                break;
            }
        }
        
        mSpriteName = tempName;
        if (tempSprite != null) {
            mIconImage.sprite = tempSprite;
        }

    }

    public void ApplyEmojiIcon(FenbeNex.ChatEmojItem pData, Sprite[] emojSprite) {
        SetEmojiIcon(pData, emojSprite);
    }
}
