using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One seat of the Texas table, used both at the table (the member sitting there, chat bubbles)
/// and in the history page (the seat as a past hand left it).
/// </summary>
public class UIGame4Player : MonoBehaviour
{
    public const float TALK_SECONDS = 3f;

    [SerializeField]
    private GameObject mPlayerRoot;
    /// <summary>Shown instead of the player while the seat is free.</summary>
    [SerializeField]
    private GameObject mEmptyRoot;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mChipText;
    [SerializeField]
    private Image mHeadImage;
    [SerializeField]
    private Image[] mHandCardImages;
    /// <summary>The dealer button.</summary>
    [SerializeField]
    private GameObject mButtonMark;
    /// <summary>Laid over a seat that folded.</summary>
    [SerializeField]
    private GameObject mFoldMask;
    [SerializeField]
    private GameObject mTalkRoot;
    [SerializeField]
    private Text mTalkText;
    [SerializeField]
    private Image mTalkEmoji;

    private string mPlayerId = string.Empty;

    /// <summary>The id of the member sitting here; empty while the seat is free.</summary>
    public string GetPlayerId()
    {
        return mPlayerId;
    }

    /// <summary>A member sits here: name, chips on the table and head.</summary>
    public void SetMember(ClientProto.RoomMember member)
    {
        if (member == null)
        {
            Clear();
            return;
        }
        mPlayerId = member.id;
        SetActive(mPlayerRoot, true);
        SetActive(mEmptyRoot, false);
        SetActive(mFoldMask, false);
        SetActive(mButtonMark, false);
        mNameText.text = member.name;
        mChipText.text = CoinFormatter.MoneyMinus(member.jetton);
        SetHead(member.icon);
        ShowCards(null);
    }

    public void Clear()
    {
        mPlayerId = string.Empty;
        SetActive(mPlayerRoot, false);
        SetActive(mEmptyRoot, true);
        SetActive(mTalkRoot, false);
        CancelInvoke("HideTalk");
    }

    /// <summary>
    /// The seat in a past hand: a seat nobody held shows as free; otherwise the name, the win (a
    /// negative amount is a loss), the cards, the fold mask (betState 1) and, for the dealer
    /// (isButton), the dealer button.
    /// </summary>
    public void SetInfo(TexaspokerProto.hisMemberInfo info, bool isButton)
    {
        if (info == null || !info.bIsSet)
        {
            Clear();
            return;
        }
        mPlayerId = string.Empty;
        SetActive(mPlayerRoot, true);
        SetActive(mEmptyRoot, false);
        SetActive(mButtonMark, isButton);
        SetActive(mFoldMask, info.betState == 1);
        mNameText.text = info.name;
        mChipText.text = CoinFormatter.MoneyMinus(info.winJetton);
        SetHead(info.icon);
        ShowCards(info.handCards);
    }

    /// <summary>
    /// A chat line over the seat: an emoji (the sprite of that name) or a text, gone after
    /// TALK_SECONDS.
    /// </summary>
    public void ShowTalk(bool isEmoji, string content, Sprite[] emojis)
    {
        SetActive(mTalkRoot, true);
        SetActive(mTalkText, !isEmoji);
        SetActive(mTalkEmoji, isEmoji);
        if (isEmoji)
        {
            if (emojis != null)
            {
                for (int i = 0; i < emojis.Length; i++)
                {
                    if (emojis[i] != null && emojis[i].name == content)
                    {
                        mTalkEmoji.sprite = emojis[i];
                        break;
                    }
                }
            }
        }
        else
        {
            mTalkText.text = content;
        }
        CancelInvoke("HideTalk");
        Invoke("HideTalk", TALK_SECONDS);
    }

    private void HideTalk()
    {
        SetActive(mTalkRoot, false);
    }

    private void SetHead(string icon)
    {
        int head;
        if (mHeadImage != null && int.TryParse(icon, out head))
        {
            mHeadImage.sprite = PageManager.GetHeadSpriteAlt(head);
        }
    }

    private void ShowCards(int[] cards)
    {
        for (int i = 0; i < mHandCardImages.Length; i++)
        {
            bool has = cards != null && i < cards.Length && cards[i] > 0;
            mHandCardImages[i].gameObject.SetActive(has);
            if (has)
            {
                mHandCardImages[i].sprite = CardSpriteLoader.LoadCardSprite(cards[i]);
            }
        }
    }

    private static void SetActive(GameObject go, bool active)
    {
        if (go != null)
        {
            go.SetActive(active);
        }
    }

    private static void SetActive(Component c, bool active)
    {
        if (c != null)
        {
            c.gameObject.SetActive(active);
        }
    }
}
