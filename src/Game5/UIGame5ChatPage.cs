using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    /// <summary>
    /// The domino table's chat page with its game-move tab. The table's move history is a list
    /// whose slot 0 holds ChatStatus (UnDone when lines came in since the page last read it) and
    /// whose slot 190, once the list is full, holds the index of the oldest line.
    /// </summary>
    public class UIGame5ChatPage : MonoBehaviour
    {
        public enum ChatStatus
        {
            UnDone,
            Done,
        }

        [SerializeField] private Button mCloseButton;
        [SerializeField] private Toggle mTapBarChat;
        [SerializeField] private Toggle mTapBarGameMove;
        [SerializeField] private GameObject mChatRoot;
        [SerializeField] private GameObject mGameMoveRoot;
        [SerializeField] private Text mGameMoveText;
        [SerializeField] private GameObject mEmotionRootObj;
        [SerializeField] private Button mEmotionPrefabObj;
        [SerializeField] private GameObject mShorMsgRootObj;
        [SerializeField] private Button mShorMsgPrefabObj;
        [SerializeField] private Sprite[] mEmojItemSprite;

        private List<string> mMoveHistory;

        private void OnEnable()
        {
            mCloseButton.onClick.AddListener(OnCloseButton);
            mTapBarChat.onValueChanged.AddListener(OnTapBarChanged);
        }

        private void OnDisable()
        {
            mCloseButton.onClick.RemoveListener(OnCloseButton);
            mTapBarChat.onValueChanged.RemoveListener(OnTapBarChanged);
        }

        /// <summary>Opens on the chat tab (isChat) or the move tab, with the table's move history.</summary>
        public void InitChatPage(List<string> moveHistory, bool isChat)
        {
            mMoveHistory = moveHistory;
            // With the table's chat switched off, only the move tab shows, as on the 3D page.
            bool showChat = LMMonoSingleton<LoginManager>.GetInstance().GetShowChatGame5();
            mTapBarChat.gameObject.SetActive(showChat);
            isChat &= showChat;
            mTapBarChat.isOn = isChat;
            mTapBarGameMove.isOn = !isChat;
            ShowTab(isChat);
            RefreshGameMove();
            // The emotions and phrases of the table games' chat (game 4's lists, as the 3D table's page reads them).
            foreach (FenbeNex.ChatEmojItem emoj in LMMonoSingleton<LobbyManager>.GetInstance().FindChatEmojisByGame("4"))
            {
                Button item = Instantiate(mEmotionPrefabObj, mEmotionRootObj.transform);
                item.GetComponent<Image>().sprite = System.Array.Find(mEmojItemSprite, sprite => sprite.name == emoj.mEmojName);
                item.onClick.AddListener(() => SendChat(true, emoj.mEmojName));
            }
            foreach (FenbeNex.ChadraviVelItem phrase in LMMonoSingleton<LobbyManager>.GetInstance().GetItemsByGameId("4"))
            {
                Button item = Instantiate(mShorMsgPrefabObj, mShorMsgRootObj.transform);
                string text = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)phrase.mLocID);
                item.GetComponentInChildren<Text>(true).text = text;
                item.onClick.AddListener(() => SendChat(false, text));
            }
        }

        private void SendChat(bool isEmotion, string content)
        {
            PageManager.ClosePopupByKey(PageManager.Game5ChatPagePath());
            LMMonoSingleton<LobbyManager>.GetInstance().SendChatMessage(isEmotion, content);
        }

        private void Update()
        {
            // New lines came in while the page is open.
            if (mMoveHistory != null && mMoveHistory.Count > 0 && mMoveHistory[0] == ChatStatus.UnDone.ToString())
            {
                RefreshGameMove();
            }
        }

        private void OnTapBarChanged(bool isChat)
        {
            ShowTab(isChat);
        }

        private void ShowTab(bool isChat)
        {
            mChatRoot.SetActive(isChat);
            mGameMoveRoot.SetActive(!isChat);
            if (UIGame5Root.GetInstance() != null)
            {
                UIGame5Root.GetInstance().SetChatPageIsChat(isChat);
            }
        }

        private void RefreshGameMove()
        {
            if (mMoveHistory == null || mMoveHistory.Count == 0)
            {
                return;
            }
            mMoveHistory[0] = ChatStatus.Done.ToString();
            List<string> lines = new List<string>();
            if (mMoveHistory.Count > 190)
            {
                // Full: the oldest line is at the head index kept in slot 190.
                int head = int.Parse(mMoveHistory[190]);
                for (int i = head; i < 190; i++)
                {
                    lines.Add(mMoveHistory[i]);
                }
                for (int i = 1; i < head; i++)
                {
                    lines.Add(mMoveHistory[i]);
                }
            }
            else
            {
                lines.AddRange(mMoveHistory.GetRange(1, mMoveHistory.Count - 1));
            }
            mGameMoveText.text = string.Join("\n", lines);
        }

        private void OnCloseButton()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLOSE));
            PageManager.ClosePopupByKey(PageManager.Game5ChatPagePath());
        }
    }
}
