/*
 * Drives one clickable emoji cell in the chat page. A setup call stores an emoji name and shows
 * the matching sprite, and a click hands this object and that name to the owning page. The button
 * handler is added on enable and removed on disable, so re-enabling the cell does not stack
 * handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    // 聊天表情界面
    public class UIPointChatEmotionItem : MonoBehaviour
    {
        [SerializeField]
        private Image mIconImage;

        [SerializeField]
        private Button mItemButton;

        /// <summary>
        /// Has to be assigned from outside before clicks do anything; while it is null, clicks are
        /// ignored.
        /// </summary>
        public UIPointChatPage mFather;
        string mSpriteName;

        List<Sprite> mEmotionLists = new List<Sprite>();

        private void OnItemClick()
        {
            if (mFather != null)
            {
                mFather.ExitToLobbyWithSound(gameObject, mSpriteName);
            }
        }

        private void OnDestroy()
        {
            mIconImage = null;
            mItemButton = null;
        }

        private void OnDisable()
        {
            mItemButton.onClick.RemoveListener(OnItemClick);
        }

        private void OnEnable()
        {
            mItemButton.onClick.AddListener(OnItemClick);
        }

        private void Start()
        {
        }

        /// <summary>
        /// Picks the first sprite whose name equals the item's emoji name. The name is stored even
        /// when nothing matches. In that case the icon keeps its earlier sprite, yet a click still
        /// sends the new name.
        /// </summary>
        public void ApplyEmojiSprite(FenbeNex.ChatEmojItem item, Sprite[] sprites)
        {
            string emojId = item.mEmojName;
            Sprite sprite = null;

            for (int i = 0; i < sprites.Length; i++)
            {
                if (sprites[i].name == emojId)
                {
                    sprite = sprites[i];
                    break;
                }
            }

            mSpriteName = emojId;
            if (sprite != null)
            {
                mIconImage.sprite = sprite;
            }
        }

        /// <summary>
        /// Behaves exactly like ApplyEmojiSprite.
        /// </summary>
        public void SetEmojiSprite(FenbeNex.ChatEmojItem item, Sprite[] sprites)
        {
            string emojId = item.mEmojName;
            Sprite sprite = null;

            for (int i = 0; i < sprites.Length; i++)
            {
                if (sprites[i].name == emojId)
                {
                    sprite = sprites[i];
                    break;
                }
            }

            mSpriteName = emojId;

            if (sprite != null)
            {
                mIconImage.sprite = sprite;
            }
        }
    }
}
