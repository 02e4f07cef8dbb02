/*
 * Fills one result row for the local player: the win/loss arrow and amount badge, coin total,
 * name, head, seat number and final hand. The hand arrives as server card codes. SetPlayerInfo or
 * ApplySeatInfo copies them, UpdateCardName converts each one into suit*100+rank in originalCard,
 * SortAndShowCards orders the list, and UpdateCardCZDZCI puts sprites on up to thirteen slots.
 * originalCard is the state these steps share, and it is rebuilt on every call that has cards. The
 * final order is by rank, with 3 first and then aces and twos, and suits ascend within each rank.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class HistoryMy : MonoBehaviour
{
    /// <summary>
    /// Converted hand, each card stored as suit digit*100 + rank, for example 203 for rank 3 with
    /// suit 2.
    /// </summary>
    List<int> originalCard = new List<int>();
    [SerializeField]
    private GameObject jetton;//当前房间底注
    [SerializeField]
    private Image head;//头像
    [SerializeField]
    private Text myCoin;//金币
    [SerializeField]
    private Text myName;//名字
    [SerializeField]
    private Transform cardNormal;//牌
    [SerializeField]
    private Image Arrow;//输赢箭头显示
    [SerializeField]
    private Image sitNum;//我的座位号
    /// <summary>
    /// Indexed directly by the seat number passed in as mySit.
    /// </summary>
    [SerializeField]
    private Sprite[] numImg;

    /// <summary>
    /// _finalCardsBack must be a non-null array; an empty one hides the hand.
    /// </summary>
    public void SetPlayerInfo(int mySit, int[] _finalCardsBack, long _coin, long coins, string nickname, int head = 0)
    {
        List<int> myCardsBack = new List<int>();

        // A zero amount gets the same arrow as a win.
        if (_coin >= 0)
        {
            Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
        }
        else
        {
            Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
        }


        // TextBet is reset to the origin before the +20 shift below, so repeated calls don't keep
        // pushing it right.
        jetton.transform.Find("TextBet").localPosition = new Vector3(0, 0, 0);
        jetton.transform.Find("TextBet").GetComponent<Text>().text = CoinFormatter.MoneyMinus(_coin);
        float imgWidht = jetton.transform.Find("TextBet").GetComponent<Text>().preferredWidth;
        jetton.transform.Find("TextBet").localPosition = new Vector3(jetton.transform.Find("TextBet").localPosition.x + 20, jetton.transform.Find("TextBet").localPosition.y, 0);
        // With a text width of 100, the badge becomes 160x25, the text sits at x=20, Image at
        // x=-46 and ImgArrow at x=-70.
        jetton.GetComponent<RectTransform>().sizeDelta = new Vector2(imgWidht + 60, 25);
        jetton.transform.Find("Image").localPosition = new Vector3(-(imgWidht / 2 - 4), 0, 0);
        jetton.transform.Find("ImgArrow").localPosition = new Vector3(-(imgWidht / 2 + 20), 0, 0);
        myCoin.text = CoinFormatter.MoneyMinus(coins);
        myName.text = nickname;
        this.head.sprite = PageManager.GetHeadSpriteAlt(head);
        Debug.Log("我的座位是+++++++++++" + mySit);
        // mySit must be a valid index into numImg.
        sitNum.sprite = numImg[mySit];
        // Returning here leaves originalCard and the card slots from the previous hand untouched,
        // apart from hiding their parent.
        if (_finalCardsBack.Length == 0)
        {
            cardNormal.gameObject.SetActive(false);
            return;
        }
        else
        {
            cardNormal.gameObject.SetActive(true);
        }

        for (int i = 0; i < _finalCardsBack.Length; i++)
        {
            myCardsBack.Add(_finalCardsBack[i]);
        }
        UpdateCardName(myCardsBack);
    }
    void Start()
    {
    }
    /// <summary>
    /// Maps each server code range onto suit*100 + rank: 1..13 becomes 101..113, 17..29 becomes
    /// 301..313, 33..45 becomes 201..213 and 49..61 becomes 401..413. For example, 35 becomes 203.
    /// </summary>
    public int ConvertServerCard(int a)
    {
        int num = 0;
        if (a >= 1 && a <= 13)
        {
            //黑桃
            num = a;
            return num + 100;
        }
        else if (a >= 17 && a <= 29)
        {
            //黄
            num = a - 16;
            return num + 300;
        }
        else if (a >= 33 && a <= 45)
        {
            //红
            num = a - 32;
            return num + 200;
        }
        else if (a >= 49 && a <= 61)
        {
            //花
            num = a - 48;
            return num + 400;
        }
        // Any other code becomes -1. Its suit digit is 0, so no case in UpdateCardCZDZCI sets a
        // sprite for it.
        Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + a);
        return -1;
    }

    /// <summary>
    /// Moves every card of rank num to the end of originalCard. For example, [101, 305, 201]
    /// becomes [305, 101, 201].
    /// </summary>
    void OrderCard(int num)//对2进行排序
    {
        // A match moved to the end shifts the next card into slot j, so the scan stays on slot j
        // and stops before the matches already moved, which keep their order.
        int end = originalCard.Count;
        for (int j = 0; j < end; j++)
        {
            if (originalCard[j] % 100 == num && (originalCard[j] / 10) % 10 == 0)
            {
                int temp = originalCard[j];
                for (int k = j; k < originalCard.Count - 1; k++)
                {
                    originalCard[k] = originalCard[k + 1];
                }
                originalCard[originalCard.Count - 1] = temp;
                end--;
                j--;
            }
        }
    }
    /// <summary>
    /// Sorts the list in place and returns that same list. The first bubble pass orders the cards
    /// by rank (value % 100); it is stable, so the second pass only has to fix the suit order
    /// inside each rank.
    /// </summary>
    List<int> OrderSjCards(List<int> cards)     //排序
    {
        for (int i = 0; i < cards.Count - 1; i++)
        {
            for (int j = 0; j < cards.Count - 1 - i; j++)
            {
                if (cards[j] % 100 > cards[j + 1] % 100)
                {
                    int temp = cards[j];
                    cards[j] = cards[j + 1];
                    cards[j + 1] = temp;
                }
            }
        }
        // Swaps neighbours only when they share a rank and the higher suit digit comes first. For
        // example, [403, 203, 105] becomes [203, 403, 105].
        for (int i = 0; i < cards.Count - 1; i++)
        {
            for (int j = 0; j < cards.Count - 1 - i; j++)
            {
                if (cards[j] % 100 == cards[j + 1] % 100 && cards[j] / 100 > cards[j + 1] / 100)
                {
                    int temp = cards[j];
                    cards[j] = cards[j + 1];
                    cards[j + 1] = temp;
                }
            }
        }
        return cards;
    }

    void UpdateCardName(List<int> music)
    {
        originalCard.Clear();
        for (int i = 0; i < music.Count; ++i)
        {
            originalCard.Add(ConvertServerCard(music[i]));
        }
        SortAndShowCards();
    }
    /// <summary>
    /// Runs exactly the same steps as SetPlayerInfo.
    /// </summary>
    public void ApplySeatInfo(int mySit, int[] _finalCardsBack, long _coin, long coins, string nickname, int head = 0)
    {
        List<int> myCardsBack = new List<int>();

        if (_coin >= 0)
        {
            Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
        }
        else
        {
            Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
        }
        jetton.transform.Find("TextBet").localPosition = new Vector3(0, 0, 0);
        jetton.transform.Find("TextBet").GetComponent<Text>().text = CoinFormatter.MoneyMinus(_coin);
        float imgWidht = jetton.transform.Find("TextBet").GetComponent<Text>().preferredWidth;
        jetton.transform.Find("TextBet").localPosition = new Vector3(jetton.transform.Find("TextBet").localPosition.x + 20, jetton.transform.Find("TextBet").localPosition.y, 0);
        jetton.GetComponent<RectTransform>().sizeDelta = new Vector2(imgWidht + 60, 25);
        jetton.transform.Find("Image").localPosition = new Vector3(-(imgWidht / 2 - 4), 0, 0);
        jetton.transform.Find("ImgArrow").localPosition = new Vector3(-(imgWidht / 2 + 20), 0, 0);
        myCoin.text = CoinFormatter.MoneyMinus(coins);
        myName.text = nickname;
        this.head.sprite = PageManager.GetHeadSpriteAlt(head);
        Debug.Log("我的座位是+++++++++++" + mySit);
        sitNum.sprite = numImg[mySit];
        if (_finalCardsBack.Length == 0)
        {
            cardNormal.gameObject.SetActive(false);
            return;
        }
        else
        {
            cardNormal.gameObject.SetActive(true);
        }

        for (int i = 0; i < _finalCardsBack.Length; i++)
        {
            myCardsBack.Add(_finalCardsBack[i]);
        }
        UpdateCardName(myCardsBack);
    }


    /// <summary>
    /// A null argument falls back to originalCard. Slot children are found by the names "1" to
    /// "13".
    /// </summary>
    void UpdateCardCZDZCI(List<int> cards)//对最大的牌进行刷新
    {
        if (cards == null)
        {
            cards = originalCard;
        }

        // Slots past the hand size are hidden, and cards beyond the thirteenth are never shown.
        for (int i = 0; i < 13; ++i)
        {
            if (i >= cards.Count)
            {
                cardNormal.Find((i + 1).ToString()).gameObject.SetActive(false);
                continue;
            }
            cardNormal.Find((i + 1).ToString()).gameObject.SetActive(true);
            // Turns suit*100+rank back into the server code for the sprite lookup. For example,
            // 203 gives 3+32=35 and 304 gives 4+16=20.
            switch (cards[i] / 100)
            {
                case 1:
                    cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetSpriteByNum(cards[i] % 100);
                    break;
                case 2:
                    cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetSpriteByNum(cards[i] % 100 + 32);
                    break;
                case 3:
                    cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetSpriteByNum(cards[i] % 100 + 16);
                    break;
                case 4:
                    cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetSpriteByNum(cards[i] % 100 + 48);
                    break;
            }
        }
    }

    /// <summary>
    /// The rank sort must run first, and aces must move before twos, so the final order ends with
    /// the aces followed by the twos.
    /// </summary>
    void SortAndShowCards()
    {
        originalCard = OrderSjCards(originalCard);
        OrderCard(1);
        OrderCard(2);
        UpdateCardCZDZCI(originalCard);
    }

    /// <summary>
    /// Uses the same code mapping as ConvertServerCard.
    /// </summary>
    public int ConvertServerNumber(int a)
    {
        int num = 0;
        if (a >= 1 && a <= 13)
        {
            //黑桃
            num = a;
            return num + 100;
        }
        else if (a >= 17 && a <= 29)
        {
            //黄
            num = a - 16;
            return num + 300;
        }
        else if (a >= 33 && a <= 45)
        {
            //红
            num = a - 32;
            return num + 200;
        }
        else if (a >= 49 && a <= 61)
        {
            //花
            num = a - 48;
            return num + 400;
        }
        Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + a);
        return -1;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
