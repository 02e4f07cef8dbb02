/*
 * Drives one chat phrase cell. A setup call stores a phrase entry and shows the localized text for
 * the entry's numeric loc id, and a click hands this object and the shown text to the owning page.
 * The click handler is bound only while the cell is enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    // 聊天自定义短语item
    public class UIPointChatShortMsgItem : MonoBehaviour
    {
        [SerializeField]
        private Text mItemText;

        [SerializeField]
        private Button mItemButton;

        FenbeNex.ChadraviVelItem mChadraviVelItem;
        public UIPointChatPage mFather;

        public void SetItemText(FenbeNex.ChadraviVelItem item)
        {
            mChadraviVelItem = item;
            string itemStr = LocManager.GetInstance().GetText((LocKeys)mChadraviVelItem.mLocID);
            mItemText.text = itemStr;
        }

        private void OnDestroy()
        {
        }

        /// <summary>
        /// Behaves exactly like SetItemText.
        /// </summary>
        public void ApplyChatItem(FenbeNex.ChadraviVelItem item)
        {
            mChadraviVelItem = item;
            string itemStr = LocManager.GetInstance().GetText((LocKeys)mChadraviVelItem.mLocID);
            mItemText.text = itemStr;
        }

        private void OnItemClick()
        {
            // Clicks before any setup call, or while no page is assigned, are ignored. The page
            // receives the label's displayed text, not the entry itself.
            if (mChadraviVelItem != null && mFather != null)
            {
                mFather.LeaveToLobbyQuietly(gameObject, mItemText.text);
            }
        }

        private void OnEnable()
        {
            mItemButton.onClick.AddListener(OnItemClick);
        }

        private void Start()
        {
        }

        private void OnDisable()
        {
            mItemButton.onClick.RemoveListener(OnItemClick);
        }
    }
}
