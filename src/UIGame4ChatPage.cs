/*
 * Shows a game 4 chat popup with two tabs: emoji and short-message chat, and a scrolling log of
 * game moves. Open must run first: it picks the starting tab, keeps the caller's move list, builds
 * one row per emoji and per short message from LobbyManager, and slides the panel in. Update then
 * polls that list every tenth frame and rebuilds the log text only when its contents differ from
 * the last rendered copy. Row components call back into the send handlers, which close the popup
 * and pass the text to LobbyManager.
 */
using System.Collections.Generic;
using DG.Tweening;
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

public class UIGame4ChatPage : MonoBehaviour
{
    /// <summary>
    /// 方片，红心，梅花，黑桃
    /// </summary>
    public static string[] CARD_TYPE_SHOW = new string[] {"♦", "♥", "♣", "♠" };


    [SerializeField]
    private Image mRootImage = null;

    [SerializeField]
    private UnityEngine.UI.Button mCloseButton = null;

    [SerializeField]
    private Button mCloseMask = null;

    [SerializeField]
    private GameObject mEmotionRootObj = null;

    [SerializeField]
    private GameObject mEmotionPrefabObj = null;

    [SerializeField]
    private GameObject mShorMsgRootObj = null;

    [SerializeField]
    private GameObject mShorMsgPrefabObj = null;

    [SerializeField]
    private GameObject mChatTransFather = null;

    [SerializeField]
    private GameObject mGameMoveTransFather = null;

    [SerializeField]
    private Toggle mTapBarChat = null;

    [SerializeField]
    private Toggle mTapBarGameMove = null;

    [SerializeField]
    private Text mGameMoveText = null;

    [SerializeField]
    private ScrollRect mGameMoveScroll = null;

    [SerializeField]
    private Sprite[] mEmojItemSprite;
    
    public void Open(List<string> gameMoveList, bool isChat)
    {
        // When the login flag hides chat, the chat toggle is hidden and the page is forced onto
        // the game-move tab, whatever the caller asked for.
        if (!LoginManager.GetInstance().IsShowChatFlag())
        {
            isChat = false;
            mTapBarChat.gameObject.SetActive(false);
        }

        if (isChat)
        {
            mTapBarChat.isOn = true;
            mTapBarGameMove.isOn = false;
        }    
        else
        {
            mTapBarChat.isOn = false;
            mTapBarGameMove.isOn = true;
        }    

        // Only the reference is kept, so later additions the caller makes to this list are picked
        // up by the polling in Update.
        mOriginalGameMoveList = gameMoveList;
        // Passing false skips the change check, so the log is filled at once even if it matches
        // the previous render.
        UpdateGameMoveShow(false);

        // Each row gets this page as mFather, which is how a clicked row reaches OnChatSendEvent
        // or OnGameMoveSendEvent.
        List<ChatEmojItem> showEmojList = LobbyManager.GetInstance().FindChatEmojisByGame("4");
        for (int index = 0; index < showEmojList.Count; index += 1)
        {
            GameObject itemObj = GameObject.Instantiate(mEmotionPrefabObj);
            if (itemObj != null)
            {
                itemObj.transform.SetParent(mEmotionRootObj.transform);
                itemObj.transform.localScale = new Vector3(1, 1, 1);
                itemObj.transform.localPosition = Vector3.zero;

                UIGame4ChatEmotionItem itemComp = itemObj.GetComponent<UIGame4ChatEmotionItem>();
                if(itemComp != null)
                {
                    itemComp.mFather = this;
                    itemComp.SetContent(showEmojList[index], mEmojItemSprite);
                }    
            }    
        }

        List<ChadraviVelItem> showShortMsgList = LobbyManager.GetInstance().GetItemsByGameId("4");
        for (int index = 0; index < showShortMsgList.Count; index += 1)
        {
            GameObject itemObj = GameObject.Instantiate(mShorMsgPrefabObj);
            if (itemObj != null)
            {
                itemObj.transform.SetParent(mShorMsgRootObj.transform);
                itemObj.transform.localScale = new Vector3(1, 1, 1);
                itemObj.transform.localPosition = Vector3.zero;

                UIGame4ChatShortMsgItem itemComp = itemObj.GetComponent<UIGame4ChatShortMsgItem>();
                if (itemComp != null)
                {
                    itemComp.mFather = this;
                    itemComp.SetContent(showShortMsgList[index]);
                }
            }    
        }

        // An object name ending in "v" (any case) selects the vertical layout, which slides on Y
        // to 244; otherwise the panel slides on X to -358. Both wait 0.1s and run 0.4s.
        if(gameObject.name.ToLower().EndsWith("v"))
        {
            mRootImage.rectTransform.DOAnchorPosY(244f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(
            delegate ()
            {
            });
        }    
        else
        {
            mRootImage.rectTransform.DOAnchorPosX(-358f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(
            delegate ()
            {
            });
        }    

        SetTapContentShow();
    }

    // Update is called once per frame
    void Update()
    {
        // At 60 frames per second this checks the move list about six times a second instead of
        // every frame.
        if (Time.frameCount % 10 == 0)
        {
            UpdateGameMoveShow();
        }
    }

    private void OnEnable()
    {
        mCloseMask.onClick.AddListener(CloseClickHandle);
        mCloseButton.onClick.AddListener(CloseClickHandle);

        mTapBarChat.onValueChanged.AddListener(OnChatTabChanged);
    }

    /// <summary>
    /// With isCompare true the text is rebuilt only if the list changed; false forces a rebuild.
    /// </summary>
    private void UpdateGameMoveShow(bool isCompare = true)
    {
        if(isCompare)
        {
            bool isNeedUpdate = false;
            // Lists of equal length are compared string by string, and the first mismatch triggers
            // a rebuild. Any difference in length rebuilds straight away.
            if(mShowContentList.Count == mOriginalGameMoveList.Count)
            {
                for(int index = 0; index < mShowContentList.Count; index += 1)
                {
                    if(mShowContentList[index] != mOriginalGameMoveList[index])
                    {
                        isNeedUpdate = true;
                        break;
                    }    
                }
            }    
            else
            {
                isNeedUpdate = true;
            }    

            if (isNeedUpdate == false)
            {
                return;
            }    
        }    

        // The contents are copied rather than aliased, so the next comparison can detect changes
        // to the source list.
        mShowContentList.Clear();
        mShowContentList.AddRange(mOriginalGameMoveList);

        string showMsgStr = string.Empty;
        // Only the newest MAX_LENGTH entries are shown: with 200 entries and MAX_LENGTH 180,
        // rendering starts at index 20 and covers entries 20 to 199. Each entry, the last one
        // included, is followed by a newline.
        int showStartIndex = mShowContentList.Count > MAX_LENGTH ? (mShowContentList.Count - MAX_LENGTH) : 0;
        for (int index = showStartIndex; index < mShowContentList.Count; index += 1)
        {
            showMsgStr += mShowContentList[index];
            showMsgStr += "\n";
        }

        mGameMoveText.text = showMsgStr;
        // The text height is set to its preferred height so the scroll view's content matches the
        // rendered lines.
        mGameMoveText.GetComponent<RectTransform>().sizeDelta = new Vector2(
            mGameMoveText.GetComponent<RectTransform>().sizeDelta.x, mGameMoveText.preferredHeight);
    }

    void Start()
    {

    }

    /// <summary>
    /// Removing the close listeners here stops a later OnEnable from registering them a second
    /// time.
    /// </summary>
    private void OnDisable()
    {
        mCloseMask.onClick.RemoveListener(CloseClickHandle);
        mCloseButton.onClick.RemoveListener(CloseClickHandle);
    }

    private void OnDestroy()
    {
        mRootImage = null;
        mCloseButton = null;
        mCloseMask = null;
        mEmotionRootObj = null;
        mEmotionPrefabObj = null;
        mShorMsgRootObj = null;
        mShorMsgPrefabObj = null;
        mTapBarChat = null;
        mTapBarGameMove = null;
        mGameMoveText = null;
    }

    /// <summary>
    /// Set by Open and read on every poll; mShowContentList holds the copy that was last rendered.
    /// </summary>
    private List<string> mOriginalGameMoveList = null;
    private List<string> mShowContentList = new List<string>();
    /// <summary>
    /// The maximum number of most recent move lines put into the log text.
    /// </summary>
    public static int MAX_LENGTH = 180;

    /// <summary>
    /// 关闭按钮点击事件
    /// </summary>
    private void CloseClickHandle()
    {
        SoundManager.GetInstance().PlaySound(SoundIds4.BtnClick);

        // Closing mirrors the opening layouts: the vertical panel moves to Y -244 over 0.4s, the
        // horizontal one to X -778 over 0.25s. The popup is closed only when the tween completes.
        if (gameObject.name.ToLower().EndsWith("v"))
        {
            mRootImage.rectTransform.DOAnchorPosY(-244f, 0.4f).SetEase(Ease.OutQuad).OnComplete(
            delegate ()
            {
                PageManager.ClosePopupByKey(PageManager.Game4ChatPageAltPath());
            });
        }    
        else
        {
            mRootImage.rectTransform.DOAnchorPosX(-778f, 0.25f).SetEase(Ease.OutQuad).OnComplete(
            delegate ()
            {
                PageManager.ClosePopupByKey(PageManager.Game4ChatPageAltPath());
            });
        }    
    }

    /// <summary>
    /// 点击发送常见文本消息
    /// </summary>
    /// <param name="a_obj_request">the closer object or something you want to pass in</param>
    /// <param name="a_str_data">context must be string</param>
    public void OnGameMoveSendEvent(GameObject a_obj_request, string a_str_data)
    {
        // Short messages are sent with false as the first argument, emojis with true.
        // a_obj_request is not read in either handler.
        PageManager.ClosePopupByKey(PageManager.Game4ChatPageAltPath());
        LobbyManager.GetInstance().SendChatMessage(false, a_str_data);
    }

    /// <summary>
    /// 点击表情事件
    /// </summary>
    /// <param name="a_obj_request">the closer object or something you want to pass in</param>
    /// <param name="a_str_data">context must be string</param>
    public void OnChatSendEvent(GameObject a_obj_request, string a_str_data)
    {
        SoundManager.GetInstance().PlaySound(SoundIds4.BtnClick);
        PageManager.ClosePopupByKey(PageManager.Game4ChatPageAltPath());
        LobbyManager.GetInstance().SendChatMessage(true, a_str_data);
    }

    /// <summary>
    /// 开关按钮发生变化
    /// </summary>
    public void OnChatTabChanged(bool a_bool_result)
    {
        // A sibling index of 0 targets child 1, and 1 targets child 0. SendMessage calls
        // SetTapContentShow by name on the other object, so both pages stay on the same tab.
        int siblingIndex = gameObject.transform.GetSiblingIndex();
        transform.parent.GetChild(1 - siblingIndex).SendMessage("SetTapContentShow");

        SetTapContentShow();
    }

    internal void SetTapContentShow()
    {
        // The chat tab also tells UIGame4Root to show game play, and the move tab tells it to hide
        // it.
        if (mTapBarChat.isOn)
        {
            UIGame4Root.GetInstance().SetGamePlayShow(true);
            mChatTransFather.gameObject.SetActive(true);
            mGameMoveTransFather.gameObject.SetActive(false);
        }
        else
        {
            UIGame4Root.GetInstance().SetGamePlayShow(false);
            mChatTransFather.gameObject.SetActive(false);
            mGameMoveTransFather.gameObject.SetActive(true);
            // A normalized position of 0 is the bottom of the ScrollRect, so the newest moves are
            // in view when the tab opens.
            mGameMoveScroll.verticalNormalizedPosition = 0;
        }
    }
}
