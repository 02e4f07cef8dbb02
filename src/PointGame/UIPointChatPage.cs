/*
 * Drives the point game's chat panel, which has two tabs: a chat tab with emoji and short-message
 * buttons, and a game-move tab with a scrolling text log. InitializePage picks the visible tabs
 * from a login setting, keeps the move list, fills both button grids, slides the panel in and
 * shows the chosen tab. Element 0 of the move list is a status flag. Update rebuilds the log on
 * any frame where that flag reads UnDone, and RefreshGameMove sets it to Done, so writing UnDone
 * into it causes one redraw. InitializePage must run before the first Update, because Update reads
 * the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using FenbeNex;

namespace PointGame
{
    public class UIPointChatPage : MonoBehaviour
    {
        [SerializeField]
        private Image mRootImage;

        [SerializeField]
        private Button mCloseButton;

        [SerializeField]
        private Button mCloseMask;

        [SerializeField]
        private GameObject mEmotionRootObj;

        [SerializeField]
        private GameObject mEmotionPrefabObj;

        [SerializeField]
        private GameObject mShorMsgRootObj;

        [SerializeField]
        private GameObject mShorMsgPrefabObj;

        [SerializeField]
        private GameObject mChatTransFather;

        [SerializeField]
        private GameObject mGameMoveTransFather;

        [SerializeField]
        private Toggle mTapBarChat;

        [SerializeField]
        private Toggle mTapBarGameMove;

        [SerializeField]
        private Text mGameMoveText;

        [SerializeField]
        private ScrollRect mGameMoveScroll;

        [SerializeField]
        private Sprite[] mEmojItemSprite;

        [SerializeField]
        private GameObject[] selectLine;

        [SerializeField]
        private GameObject mShugang;

        [SerializeField]
        private GameObject mOnlyChatText;

        /// <summary>
        /// Held by reference from InitializePage, so the caller's later writes to it show up here.
        /// Index 0 is the status flag and log lines start at index 1.
        /// </summary>
        private List<string> mOriginalGameMoveList;

        private float mGameMoveTextHeight;

        public static string[] CARD_TYPE_SHOW = new string[]
        {
            "♦",
            "♥",
            "♣",
            "♠"
        };

        /// <summary>
        /// Log lines in display order, kept between builds so the next build knows how many lines
        /// the text already holds.
        /// </summary>
        private List<string> mShowContentList = new List<string>();

        private void Start()
        {
        }

        /// <summary>
        /// Two modes. With up to 190 entries, lines from index 1 are copied in order and only those
        /// beyond last build's count are appended. With more than 190, element 190 is parsed as a
        /// start index and the text is replaced by lines start..190 followed by 1..start-1; a value
        /// of 50 shows 50..190 and then 1..49.
        /// </summary>
        private void BuildGameMoveText()
        {
            // Read before Clear: this is the number of lines already written into the text
            // component.
            int count = this.mShowContentList.Count;
            this.mShowContentList.Clear();
            int num = 0;
            if (this.mOriginalGameMoveList.Count > 190)
            {
                // int.Parse throws if element 190 is not an integer string, and the loops assume a
                // value from 1 to 190.
                int num2 = int.Parse(this.mOriginalGameMoveList[190]);
                for (int i = num2; i <= 190; i++)
                {
                    this.mShowContentList.Add(this.mOriginalGameMoveList[i]);
                }
                for (int j = 1; j < num2; j++)
                {
                    this.mShowContentList.Add(this.mOriginalGameMoveList[j]);
                }
                count = 0;
                num = 190;
            }
            else
            {
                for (int k = 1; k < this.mOriginalGameMoveList.Count; k++)
                {
                    this.mShowContentList.Add(this.mOriginalGameMoveList[k]);
                }
                num = this.mShowContentList.Count;
            }
            string text = string.Empty;
            // Example for the short mode: last build had 3 lines and the list now has 6 entries
            // (flag plus 5), so l runs from 3 to 4 and two lines are added.
            for (int l = count; l < num; l++)
            {
                text = text + this.mShowContentList[l] + "\n";
            }
            // The wrapped window reorders every time, so its text is replaced; the short log grows
            // only at the end, so it is appended to.
            if (this.mOriginalGameMoveList.Count > 190)
            {
                this.mGameMoveText.text = text;
                return;
            }
            this.mGameMoveText.text += text;
        }

        /// <summary>
        /// Sets the text rect's height to its preferred height and then, if that is taller than the
        /// scroll view, moves the text up by the overflow. A preferred height of 900 in a 600-high
        /// view gives y = 300.
        /// </summary>
        private void UpdateGameMoveTextSize()
        {
            this.mGameMoveText.GetComponent<RectTransform>().sizeDelta = new Vector2(this.mGameMoveText.GetComponent<RectTransform>().sizeDelta.x, this.mGameMoveText.preferredHeight);
            this.mGameMoveTextHeight = this.mGameMoveText.preferredHeight - this.mGameMoveScroll.GetComponent<RectTransform>().sizeDelta.y;
            if (this.mGameMoveTextHeight > 0f)
            {
                this.mGameMoveText.GetComponent<RectTransform>().localPosition = new Vector3(this.mGameMoveText.GetComponent<RectTransform>().localPosition.x, this.mGameMoveTextHeight);
            }
        }

        private void OnCloseClicked()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLOSE));
            float x = this.mRootImage.rectTransform.sizeDelta.x;
            float y = this.mRootImage.rectTransform.sizeDelta.y;
            // Panel names ending in "v" (any case) slide vertically for 0.4s to minus the panel
            // width; others slide horizontally for 0.25s to minus its height. ShowObjectName runs
            // only once the slide has finished.
            if (this.gameObject.name.ToLower().EndsWith("v"))
            {
                TweenSettingsExtensions.OnComplete<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions46.DOAnchorPosY(this.mRootImage.rectTransform, -x, 0.4f, false), Ease.OutQuad), () => UGUIHelper.ShowObjectName(LMMonoSingleton<UGUIHelper>.GetInstance().GetChatPrefab()));
                return;
            }
            TweenSettingsExtensions.OnComplete<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions46.DOAnchorPosX(this.mRootImage.rectTransform, -y, 0.25f, false), Ease.OutQuad), () => UGUIHelper.ShowObjectName(LMMonoSingleton<UGUIHelper>.GetInstance().GetChatPrefab()));
        }

        /// <summary>
        /// Plays the close sound and runs ShowObjectName at once, with no slide, then sends msg
        /// through the lobby with the flag true.
        /// </summary>
        public void ExitToLobbyWithSound(GameObject sender, string msg)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLOSE));
            UGUIHelper.ShowObjectName(LMMonoSingleton<UGUIHelper>.GetInstance().GetChatPrefab());
            LMMonoSingleton<LobbyManager>.GetInstance().SendChatMessage(true, msg);
        }

        public void OnTapBarChanged(bool isOn)
        {
            // Where two copies of the page are the only children of one parent, at sibling indexes 0
            // and 1, the other copy is updated by message, then this one. The table opens the page
            // alone (its root is the page), so there may be no other child to message.
            int siblingIndex = this.gameObject.transform.GetSiblingIndex();
            if (this.transform.parent.childCount == 2)
                this.transform.parent.GetChild(1 - siblingIndex).SendMessage("SetTapContentShow");
            this.SetTapContentShow();
        }

        private void RefreshGameMove(bool force = true)
        {
            // Marking Done first stops Update from rebuilding again on the next frame.
            this.mOriginalGameMoveList[0] = UIPointChatPage.GameMoveStatus.Done.ToString();
            this.BuildGameMoveText();
            this.UpdateGameMoveTextSize();
        }

        /// <summary>
        /// Only the chat toggle is read: off means the game-move tab. The choice is also passed to
        /// RootForPointGame as the chat mode.
        /// </summary>
        private void SetTapContentShow()
        {
            if (this.mTapBarChat.isOn)
            {
                RootForPointGame.Instance().SetChatMode(true);
                this.mChatTransFather.gameObject.SetActive(true);
                this.mGameMoveTransFather.gameObject.SetActive(false);
                // The select lines swap only when both tabs exist; in the single-tab layout
                // InitializePage turns both lines on.
                if (!this.mOnlyChatText.activeSelf)
                {
                    this.selectLine[0].SetActive(false);
                    this.selectLine[1].SetActive(true);
                }
                return;
            }
            RootForPointGame.Instance().SetChatMode(false);
            this.mChatTransFather.gameObject.SetActive(false);
            this.mGameMoveTransFather.gameObject.SetActive(true);
            // In a ScrollRect, 0 is the bottom, so the newest log lines are in view.
            this.mGameMoveScroll.verticalNormalizedPosition = 0f;
            if (!this.mOnlyChatText.activeSelf)
            {
                this.selectLine[0].SetActive(true);
                this.selectLine[1].SetActive(false);
            }
        }

        public void InitializePage(List<string> gameMoveList, bool showChat)
        {
            // When the login setting disables chat, both tab toggles are hidden and showChat is
            // forced false, so only the game-move log shows.
            if (!LMMonoSingleton<LoginManager>.GetInstance().GetShowChatGame5())
            {
                showChat = false;
                this.mTapBarChat.gameObject.SetActive(false);
                this.mShugang.SetActive(false);
                this.selectLine[0].SetActive(true);
                this.selectLine[1].SetActive(true);
                this.mOnlyChatText.SetActive(true);
                this.mTapBarGameMove.gameObject.SetActive(false);
            }
            else
            {
                this.mShugang.SetActive(true);
                this.mOnlyChatText.SetActive(false);
                this.mTapBarGameMove.gameObject.SetActive(true);
            }
            if (showChat)
            {
                this.mTapBarChat.isOn = true;
                this.mTapBarGameMove.isOn = false;
            }
            else
            {
                this.mTapBarChat.isOn = false;
                this.mTapBarGameMove.isOn = true;
            }
            this.mOriginalGameMoveList = gameMoveList;
            // Builds the log right away; the false argument has no effect on RefreshGameMove.
            this.RefreshGameMove(false);
            // Both the emoji query and the short-message query use game id "4".
            List<ChatEmojItem> list = LMMonoSingleton<LobbyManager>.GetInstance().FindChatEmojisByGame("4");
            for (int i = 0; i < list.Count; i++)
            {
                GameObject gameObject = Instantiate<GameObject>(this.mEmotionPrefabObj);
                if (gameObject != null)
                {
                    gameObject.transform.SetParent(this.mEmotionRootObj.transform);
                    // Scale and position are reset after SetParent so each item lines up with its
                    // grid root.
                    gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    gameObject.transform.localPosition = Vector3.zero;
                    UIPointChatEmotionItem component = gameObject.GetComponent<UIPointChatEmotionItem>();
                    if (component != null)
                    {
                        component.mFather = this;
                        component.SetEmojiSprite(list[i], this.mEmojItemSprite);
                    }
                }
            }
            List<ChadraviVelItem> list2 = LMMonoSingleton<LobbyManager>.GetInstance().GetItemsByGameId("4");
            for (int j = 0; j < list2.Count; j++)
            {
                GameObject gameObject2 = Instantiate<GameObject>(this.mShorMsgPrefabObj);
                if (gameObject2 != null)
                {
                    gameObject2.transform.SetParent(this.mShorMsgRootObj.transform);
                    gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
                    gameObject2.transform.localPosition = Vector3.zero;
                    UIPointChatShortMsgItem component2 = gameObject2.GetComponent<UIPointChatShortMsgItem>();
                    if (component2 != null)
                    {
                        component2.mFather = this;
                        component2.SetItemText(list2[j]);
                    }
                }
            }
            // Slides the panel to 0 on the same axis that OnCloseClicked uses to hide it, after a
            // 0.1s delay.
            if (this.gameObject.name.ToLower().EndsWith("v"))
            {
                TweenSettingsExtensions.OnComplete<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOAnchorPosY(this.mRootImage.rectTransform, 0f, 0.4f, false), 0.1f), Ease.OutQuad), () => { });
            }
            else
            {
                TweenSettingsExtensions.OnComplete<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(TweenSettingsExtensions.SetDelay<Tweener>(ShortcutExtensions46.DOAnchorPosX(this.mRootImage.rectTransform, 0f, 0.4f, false), 0.1f), Ease.OutQuad), () => { });
            }
            // Applies the chosen tab directly, whether or not setting the toggles above raised
            // their change event.
            this.SetTapContentShow();
        }

        private void OnEnable()
        {
            // Listeners are added on each enable; OnDisable removes the two close listeners.
            this.mCloseMask.onClick.AddListener(new UnityAction(this.OnCloseClicked));
            this.mCloseButton.onClick.AddListener(new UnityAction(this.OnCloseClicked));
            this.mTapBarChat.onValueChanged.AddListener(new UnityAction<bool>(this.OnTapBarChanged));
        }

        private void OnDisable()
        {
            this.mCloseMask.onClick.RemoveListener(new UnityAction(this.OnCloseClicked));
            this.mCloseButton.onClick.RemoveListener(new UnityAction(this.OnCloseClicked));
        }

        private void OnDestroy()
        {
            this.mRootImage = null;
            this.mCloseButton = null;
            this.mCloseMask = null;
            this.mEmotionRootObj = null;
            this.mEmotionPrefabObj = null;
            this.mShorMsgRootObj = null;
            this.mShorMsgPrefabObj = null;
            this.mTapBarChat = null;
            this.mTapBarGameMove = null;
            this.mGameMoveText = null;
        }

        private void Update()
        {
            // The flag is compared as the enum's name string, so element 0 must hold exactly
            // "UnDone" to trigger a rebuild.
            if (this.mOriginalGameMoveList[0] == UIPointChatPage.GameMoveStatus.UnDone.ToString())
            {
                this.RefreshGameMove(true);
            }
        }

        /// <summary>
        /// Same as ExitToLobbyWithSound but with no sound, and sends msg with the flag false.
        /// </summary>
        public void LeaveToLobbyQuietly(GameObject sender, string msg)
        {
            UGUIHelper.ShowObjectName(LMMonoSingleton<UGUIHelper>.GetInstance().GetChatPrefab());
            LMMonoSingleton<LobbyManager>.GetInstance().SendChatMessage(false, msg);
        }

        /// <summary>
        /// Stored in element 0 of the move list as its name string rather than as a number.
        /// </summary>
        public enum GameMoveStatus
        {
            UnDone,
            Done
        }
    }
}
