using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Big Two table (game "14", scene "14"): opens the options and chat pages, shows chat
/// lines by the seats, holds the card and arrow sprites of the table's rows (move log, result
/// rows), and gives the heartbeat its logic sequence. GetInstance is null while no table is on
/// the scene.
/// </summary>
public class UIGame14Root : MonoBehaviour
{
    public const string GAME_ID = "14";
    public const float TALK_SECONDS = 3f;

    private static UIGame14Root instance;

    /// <summary>The result rows' arrows: [0] for a win (or even), [1] for a loss.</summary>
    public Sprite[] Arrows;

    [SerializeField]
    private Button mOptionsButton;
    [SerializeField]
    private Button mChatButton;
    /// <summary>Per chair (0 to 3): the chat bubble, its text and its emoji.</summary>
    [SerializeField]
    private GameObject[] mTalkRoots;
    [SerializeField]
    private Text[] mTalkTexts;
    [SerializeField]
    private Image[] mTalkEmojis;
    [SerializeField]
    private Sprite[] mEmojSprites;

    private int mLogicSeq;
    private readonly float[] mTalkEndTimes = new float[4];

    public static UIGame14Root GetInstance()
    {
        return instance;
    }

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    /// <summary>
    /// The face of a card number: the suits in blocks of 16 (1-13 diamonds, 17-29 hearts, 33-45
    /// clubs, 49-61 spades), the rank within the block. Null for any other number.
    /// </summary>
    public Sprite GetSpriteByNum(int num)
    {
        return CardSpriteLoader.LoadCardSprite(num);
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        mOptionsButton.onClick.AddListener(OpenOptions);
        mChatButton.onClick.AddListener(OpenChatPage);
        for (int i = 0; i < mTalkRoots.Length; i++)
        {
            mTalkRoots[i].SetActive(false);
        }
    }

    void Update()
    {
        for (int i = 0; i < mTalkRoots.Length && i < mTalkEndTimes.Length; i++)
        {
            if (mTalkRoots[i].activeSelf && Time.time >= mTalkEndTimes[i])
            {
                mTalkRoots[i].SetActive(false);
            }
        }
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
        mOptionsButton.onClick.RemoveListener(OpenOptions);
        mChatButton.onClick.RemoveListener(OpenChatPage);
    }

    /// <summary>
    /// A chat line from the server, shown by the chair of the member who sent it (type 3 is an
    /// emoji, any other a text). A sender not seated in the room is not shown.
    /// </summary>
    public void UpdateReceiveChat(ClientProto.SC_CMD_CHAT chat)
    {
        if (chat == null || chat.body == null || chat.body.content == null)
        {
            return;
        }
        ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (body == null || body.memberlist == null)
        {
            return;
        }
        for (int i = 0; i < body.memberlist.Length; i++)
        {
            if (body.memberlist[i].id == chat.body.playerId)
            {
                ShowTalk(body.memberlist[i].chair, chat.body.content.type == 3, chat.body.content.tent);
                return;
            }
        }
    }

    private void ShowTalk(int chair, bool isEmoji, string content)
    {
        if (chair < 0 || chair >= mTalkRoots.Length)
        {
            return;
        }
        mTalkRoots[chair].SetActive(true);
        mTalkEndTimes[chair] = Time.time + TALK_SECONDS;
        if (chair < mTalkTexts.Length)
        {
            mTalkTexts[chair].gameObject.SetActive(!isEmoji);
            mTalkTexts[chair].text = isEmoji ? string.Empty : content;
        }
        if (chair < mTalkEmojis.Length)
        {
            mTalkEmojis[chair].gameObject.SetActive(isEmoji);
            if (isEmoji && mEmojSprites != null)
            {
                for (int i = 0; i < mEmojSprites.Length; i++)
                {
                    if (mEmojSprites[i] != null && mEmojSprites[i].name == content)
                    {
                        mTalkEmojis[chair].sprite = mEmojSprites[i];
                        break;
                    }
                }
            }
        }
    }

    private void OpenOptions()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(BigTwoEvent.BigTwo_Click));
        GameObject page = PageManager.OpenPage(PageManager.Game14OptionsPrefab, PlayerPrefKeys.Big2Name);
        if (page == null)
        {
            return;
        }
        UIGame14Options options = page.GetComponent<UIGame14Options>();
        if (options != null)
        {
            options.UpdateSeatControls();
        }
    }

    private void OpenChatPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(BigTwoEvent.BigTwo_Click));
        PageManager.OpenPage(PageManager.Game14ChatPagePrefab, PlayerPrefKeys.Big2Name);
    }
}
