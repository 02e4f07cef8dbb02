/*
 * Requests the log of one round of game 30 and shows it in a horizontal and a vertical layout at
 * the same time. RequestGameLogByRoom subscribes OnMyRecordReceiveInfo to the GameStatusChange
 * event, then sends the query as JSON inside a single-game socket envelope. When a JokerEventData
 * reply with the matching Id arrives, its detail array is parsed into MyGameRecord and each entry
 * is drawn by its type: "deal" fills the header and first card row, "hold" adds the second row and
 * the win or loss line, "gambol" adds a gamble card with a caption. The deal entry must come
 * before hold, because hold uses the bet that deal stores in preBet.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using JokerPokerProto;

/// <summary>
/// One log entry. JsonUtility fills public fields by name, so each field name must match its JSON
/// key. Amounts are divided by 100 for display, and savetime is read as seconds since 1970 UTC.
/// </summary>
[Serializable]
public class GameRecord
{
    public int id;
	public string periode;
	public string name;
	public string type;
	public int bet;
	public int winscore;
	public int winjackpot;
	public int endbalance;
	public string dealcardlist;
	public string holdcardlist;
	public int savetime;
    public int gambelCard;
    public int cardtype;
    public int gambelBetType;
    public string gambelSelect;
    public string gambelResult;
}

/// <summary>
/// Wraps the entry list because JsonUtility cannot parse a bare top-level JSON array; the handler
/// builds the wrapping object.
/// </summary>
[Serializable]
public class MyGameRecord
{
    public List<GameRecord> detail;
}

public class UIGame30RecordPage : MonoBehaviour {

    [SerializeField] private UIWhirlScp m_WhirlScp;
	/// <summary>
	/// ShowDeck indexes this array up to 53, so it needs at least 54 sprites.
	/// </summary>
	[SerializeField] private Sprite[] m_CardSprites;

    /// <summary>
    /// Every horizontal field below has a vertical twin, and the reply handler writes the same
    /// values into both sets.
    /// </summary>
    [Header("Horizontal")]
    [SerializeField] private Button m_CloseButton;
    [SerializeField] private Text m_UniqueIdText;
    [SerializeField] private Text m_GameIdText;
	[SerializeField] private Text m_PlayerNameText;
    [SerializeField] private Text m_EndBalanceText;
    [SerializeField] private Text m_WinScoreText;
	[SerializeField] private Text m_GambelScoreText;
    [SerializeField] private Text m_TimeText;
    [SerializeField] private Text m_TableText;
	[SerializeField] private GameObject m_JackpotItem;
    [SerializeField] private GameObject m_GamblePrefab;
    [SerializeField] private RectTransform m_ScrollContent;
    [SerializeField] private Transform cardParent;
    /// <summary>
    /// The reply handler sets this height to 1160 plus 250 for each gamble entry.
    /// </summary>
    [SerializeField] private GameObject contentH;
    /// <summary>
    /// Caption template that Start hides; ShowTitleCards clones it and turns on each clone.
    /// </summary>
    [SerializeField] private GameObject titlePerfb;

    [Header("Vertical")]
    [SerializeField] private Button m_CloseButtonV;
    [SerializeField] private Text m_UniqueIdTextV;
    [SerializeField] private Text m_GameIdTextV;
    [SerializeField] private Text m_PlayerNameTextV;
    [SerializeField] private Text m_EndBalanceTextV;
    [SerializeField] private Text m_WinScoreTextV;
    [SerializeField] private Text m_GambelScoreTextV;
    [SerializeField] private Text m_TimeTextV;
    [SerializeField] private Text m_TableTextV;
    [SerializeField] private GameObject m_JackpotItemV;
    [SerializeField] private GameObject m_GamblePrefabV;
    [SerializeField] private RectTransform m_ScrollContentV;
    [SerializeField] private Transform cardParentV;
    [SerializeField] private GameObject titlePerfbV;

	/// <summary>
	/// Hides the caption templates so that only their clones show in the card lists.
	/// </summary>
	private void Start()
    {
        titlePerfb.SetActive(false);
        titlePerfbV.SetActive(false);
	}

    private void Update()
    {
    }

	/// <summary>
	/// The trailing space lets the label sit in front of the payout text. A code outside 1 to 12
	/// gives an empty string.
	/// </summary>
	private string GetCardValue(int cardvalue){
		string r = string.Empty;
		switch (cardvalue) {
		case 1:
			r = "ACE PAIR ";
			break;
		case 2:
			r = "TWO PAIR ";
			break;
		case 3:
			r = "3 OF KIND ";
			break;
		case 4:
			r = "STRAIGHT ";
			break;
		case 5:
			r = "FLUSH ";
			break;
		case 6:
			r = "FULL HOUSE ";
			break;
		case 7:
			r = "FULL HOUSE ";
			break;
		case 8:
			r = "4 OF KIND ";
			break;
		case 9:
			r = "STRAIGHT FLUSH ";
			break;
		case 10:
			r = "5 OF KIND ";
			break;
		case 11:
			r = "ROYAL FLUSH ";
			break;
		case 12:
			r = "HAPPY ROYAL ";
			break;
		default:
			break;
			}

		return r;
	}

	/// <summary>
	/// Card images start at child 1, so the item needs at least cards.Length + 1 children. Code 66
	/// uses sprite 53. Any other code c uses index c/16*13 + c%16; for example 35 gives 2*13 + 3 =
	/// 29. Every entry must be integer text for int.Parse.
	/// </summary>
	private void ShowDeck(GameObject card, string[] cards){
		for (int i = 0; i < cards.Length; i++) {
			if (int.Parse (cards [i]) == 66) {
				card.transform.GetChild (i+1).GetComponent<Image> ().sprite = m_CardSprites [53];
			} else {
				card.transform.GetChild (i+1).GetComponent<Image> ().sprite = m_CardSprites [int.Parse (cards [i]) / 16 * 13 + int.Parse (cards [i]) % 16];
			}
		}
	}

	public void RequestGameLogByRoom(string room_id,string periode){
        if (m_CloseButton != null)
        {
            m_CloseButton.onClick.AddListener(delegate ()
            {
                OnCloseButton();
            });
        }

        if (m_CloseButtonV != null)
        {
            m_CloseButtonV.onClick.AddListener(delegate ()
            {
                OnCloseButton();
            });
        }

        // The listener is taken off before it is added, so a second request does not register it
        // twice; OnDisable removes it.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener((int)GameEventType.GameStatusChange, OnMyRecordReceiveInfo);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener((int)GameEventType.GameStatusChange, OnMyRecordReceiveInfo);

        CS_SUBS_QUERY_ROOM_GAME_LOG messageSendInUser = new CS_SUBS_QUERY_ROOM_GAME_LOG();
        // TryParse sets the field to 0 when the text does not parse.
        int.TryParse(room_id , out messageSendInUser.room_id);
        long.TryParse(periode , out messageSendInUser.periode);

        // The sub-message is serialized first and carried as a string in body.subMsg, so the outer
        // ToJson produces JSON that contains escaped JSON.
        string sendString = JsonUtility.ToJson(messageSendInUser);
        ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG msg = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG();
        msg.cmd = (int)ClientProto.CMD.CS_CMD_SINGLEGAMEMSG;
        msg.body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body();
        msg.body.gameId = "30";
        msg.body.subMsgId = (int)GameProto.CS_SUB_CMD.CS_SUBS_QUERY_ROOM_GAME_LOG;
        msg.body.subMsg = sendString;

        string outString = JsonUtility.ToJson(msg);

        SocketManager.SendRaw(outString, false);
    }

    /// <summary>
    /// Adds one caption row under parent with a fixed size of 50 by 65.
    /// </summary>
    void ShowTitleCards(GameObject prefab, Transform parent, string caption)
    {
        GameObject titleCard = GameObject.Instantiate(prefab);
        titleCard.SetActive(true);
        // SetParent keeps the world transform, so local position and scale are reset afterwards.
        titleCard.transform.SetParent(parent);
        titleCard.transform.localPosition = Vector3.zero;
        titleCard.transform.localScale = Vector3.one;

        titleCard.GetComponent<RectTransform>().sizeDelta = new Vector2(50, 65);

        titleCard.GetComponent<Text>().text = caption;
    }

    /// <summary>
    /// Builds one card row. The label comes from type: "deal" gives First Turn, "hold" gives Second
    /// Turn, and anything else gives Gamble Bet followed by betType.
    /// </summary>
    void ShowDeckCardH(GameObject prefab, Transform parent, string cards, string type, int betType = 1)
    {
        string[] cardResult;

        GameObject deckItem = GameObject.Instantiate(prefab);
        deckItem.SetActive(true);
        deckItem.transform.SetParent(parent);
        deckItem.transform.localPosition = Vector3.zero;
        deckItem.transform.localScale = Vector3.one;
        if (type == "deal")
        {
            deckItem.transform.Find("Text").GetComponent<Text>().text = "First Turn";
        }
        else if (type == "hold")
        {
            deckItem.transform.Find("Text").GetComponent<Text>().text = "Second Turn";
        }
        else
        {
            deckItem.transform.Find("Text").GetComponent<Text>().text = "Gamble Bet " + betType;
        }

        // Text longer than 2 characters is treated as a bracketed list, so "[35,66]" becomes "35"
        // and "66". A short single code such as "35" becomes a one-element array.
        if (cards.Length > 2)
        {
            cards = cards.Replace("[", string.Empty);
            cards = cards.Replace("]", string.Empty);
            cardResult = cards.Split(',');
        }
        else
        {
            cardResult = new string[1] { cards };
        }
        ShowDeck(deckItem, cardResult);
    }

    void OnCloseButton()
    {
        PageManager.ClosePopupByKey(PageManager.Game30RecordPagePrefab);
    }

    private void OnEnable()
    {
        
    }

    /// <summary>
    /// Unsubscribes so a disabled page ignores replies; RequestGameLogByRoom subscribes again.
    /// </summary>
    void OnDisable()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener((int)GameEventType.GameStatusChange, OnMyRecordReceiveInfo);
    }

    /// <summary>
    /// Codes 1, 2 and 3 give bet labels with a trailing space; any other code gives an empty
    /// string.
    /// </summary>
    string GetCardbetTypeName(int betType)
    {
        string r = string.Empty;

        switch (betType)
        {
            case 1:
                r = "Bet ";
                break;
            case 2:
                r = "Half Bet ";
                break;
            case 3:
                r = "Double Bet ";
                break;
            default:
                break;
        }

        return r;
    }

    /// <summary>
    /// The event is shared with other status changes, so the handler checks the exact runtime type
    /// and then the message Id.
    /// </summary>
    void OnMyRecordReceiveInfo(int eventType, object data)
    {
        if (typeof(JokerEventData) != data.GetType())
            return;

        // totalreward adds up the net result of the gamble entries. addHeight starts at 1160 and
        // grows per gamble. gambleind numbers gamble rows from 1. preBet holds the absolute deal
        // bet before scaling.
        int totalreward = 0;
        int addHeight = 1160;
        int gambleind = 1;
        int preBet = 0;
        JokerEventData msg = (JokerEventData)data;
        if (msg.Id == (int)GameProto.CS_SUB_CMD.CS_SUBS_QUERY_ROOM_GAME_LOG)
        {
            // detail holds array text, so "[{...},{...}]" becomes {"detail":[{...},{...}]} for the
            // wrapper class.
            string s = "{\"detail\":" + msg.roomGameLog.detail + "}";
            MyGameRecord gameRecord = JsonUtility.FromJson<MyGameRecord>(s);
            for (int i = 0; i < gameRecord.detail.Count; i++)
            {
                if (gameRecord.detail[i].type == "deal")
                {
                    m_UniqueIdText.text = msg.roomGameLog.periode.ToString();
                    m_GameIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameStrings.KEY_GAME5POKER_HAPPYROYALTitle);

                    // Converts the seconds since 1970 UTC to the device's local time.
                    m_TimeText.text = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(gameRecord.detail[i].savetime).ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");

                    m_PlayerNameText.text = gameRecord.detail[i].name;
                    // The integer division runs before Abs, so -250 becomes -2 and shows as 2.
                    m_EndBalanceText.text = CoinFormatter.MoneyMinus(Mathf.Abs(gameRecord.detail[i].bet / 100)) + " Coin";
                    m_TableText.text = msg.roomGameLog.room_id.ToString();
                    // Kept unscaled so the multiplier on the hold branch divides raw values.
                    preBet = Mathf.Abs(gameRecord.detail[i].bet);

                    m_UniqueIdTextV.text = msg.roomGameLog.periode.ToString();
                    m_GameIdTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameStrings.KEY_GAME5POKER_HAPPYROYALTitle);

                    m_TimeTextV.text = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(gameRecord.detail[i].savetime).ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");

                    m_PlayerNameTextV.text = gameRecord.detail[i].name;
                    m_EndBalanceTextV.text = CoinFormatter.MoneyMinus(Mathf.Abs(gameRecord.detail[i].bet / 100)) + " Coin";
                    m_TableTextV.text = msg.roomGameLog.room_id.ToString();

                    // Rows are appended in the order of the entries, so the list follows the order
                    // of the log.
                    ShowDeckCardH(m_JackpotItem, cardParent, gameRecord.detail[i].dealcardlist, gameRecord.detail[i].type, 1);
                    ShowDeckCardH(m_JackpotItemV, cardParentV, gameRecord.detail[i].dealcardlist, gameRecord.detail[i].type, 1);
                }
                else if (gameRecord.detail[i].type == "hold")
                {
                    
                    int endbalance = 0;

                    // Adds the hand win and the jackpot win for this round.
                    endbalance = gameRecord.detail[i].winjackpot + gameRecord.detail[i].winscore;

                    string resultTypeCard = string.Empty;
                    ShowDeckCardH(m_JackpotItem, cardParent, gameRecord.detail[i].holdcardlist, gameRecord.detail[i].type, 1);
                    ShowDeckCardH(m_JackpotItemV, cardParentV, gameRecord.detail[i].holdcardlist, gameRecord.detail[i].type, 1);
                    // Negative totals are shown with the sign flipped and with the /100 scaling
                    // used on the win branch.
                    if (endbalance < 0)
                    {
                        m_WinScoreText.text =  CoinFormatter.MoneyMinus(endbalance / -100);
                        m_WinScoreText.transform.parent.GetComponent<Text>().text = "GAME LOSE:";

                        m_WinScoreTextV.text = CoinFormatter.MoneyMinus(endbalance / -100);
                        m_WinScoreTextV.transform.parent.GetComponent<Text>().text = "GAME LOSE:";
                    }
                    else
                    {
                        resultTypeCard = GetCardValue(gameRecord.detail[i].cardtype);
                        string tmp = resultTypeCard;
                        // With preBet 1000 and winscore 5000, the multiplier is 5000/1000 = 5, and
                        // MoneyMinus receives 10 and 50. The integer division drops fractions, so
                        // a winscore of 2500 shows x2.
                        resultTypeCard = tmp + CoinFormatter.MoneyMinus(preBet/100) + " Coin x"+ gameRecord.detail[i].winscore/preBet + " = "+ CoinFormatter.MoneyMinus(gameRecord.detail[i].winscore/100) + " Coin";
                        if (gameRecord.detail[i].winjackpot > 0)
                        {
                            resultTypeCard+= " JackPot Win "
                                + CoinFormatter.MoneyMinus(gameRecord.detail[i].winjackpot / 100);
                        }

                        m_WinScoreText.text = CoinFormatter.MoneyMinus(endbalance/100) + " Coin";
                        m_WinScoreText.transform.parent.GetComponent<Text>().text = "GAME WIN:";

                        m_WinScoreTextV.text = CoinFormatter.MoneyMinus(endbalance / 100) + " Coin";
                        m_WinScoreTextV.transform.parent.GetComponent<Text>().text = "GAME WIN:";

                        ShowTitleCards(titlePerfb, cardParent, resultTypeCard);
                        ShowTitleCards(titlePerfbV, cardParentV, resultTypeCard);
                    }
                    
                }
                else if (gameRecord.detail[i].type == "gambol")
                {
                    string gamblerRet = string.Empty;

                    // The stake is shown as bet / -100, so a bet recorded as -1000 shows as 10.
                    // With a winscore of 2000, that entry adds 1000 to totalreward.
                    totalreward += gameRecord.detail[i].bet + gameRecord.detail[i].winscore;

                    gamblerRet = GetCardbetTypeName(gameRecord.detail[i].gambelBetType);

                    gamblerRet += CoinFormatter.MoneyMinus(gameRecord.detail[i].bet / -100) + " Coin";
                    // An even selection is labelled Big and an odd one Small. gambelSelect must be
                    // integer text.
                    if (int.Parse(gameRecord.detail[i].gambelSelect) % 2 == 0)
                    {
                        gamblerRet += " Big";
                    }
                    else
                    {
                        gamblerRet += " Small";
                    }
                    // A winscore of zero or less counts as a loss and reports the stake.
                    if (gameRecord.detail[i].winscore <= 0)
                    {
                        gamblerRet += " Lose: ";
                        gamblerRet += CoinFormatter.MoneyMinus(gameRecord.detail[i].bet / -100) + " Coin";
                    }
                        
                    else
                    {
                        gamblerRet += " Win: ";
                        gamblerRet += CoinFormatter.MoneyMinus(gameRecord.detail[i].winscore / 100) + " Coin";
                    }
                        

                    // Each gamble entry adds a card row and a caption row, so the scroll area
                    // grows by 250.
                    addHeight += 250;

                    ShowDeckCardH(m_GamblePrefab, cardParent, gameRecord.detail[i].gambelCard.ToString(), gameRecord.detail[i].type, gambleind);
                    ShowDeckCardH(m_GamblePrefabV, cardParentV, gameRecord.detail[i].gambelCard.ToString(), gameRecord.detail[i].type, gambleind);
                    ShowTitleCards(titlePerfb, cardParent, gamblerRet);
                    ShowTitleCards(titlePerfbV, cardParentV, gamblerRet);

                    gambleind++;
                }
            }
            // Shows the magnitude only; the label below carries the sign. A total of zero counts
            // as a loss.
            m_GambelScoreText.text = CoinFormatter.MoneyMinus(Math.Abs((totalreward / 100))) + " Coin";
            m_GambelScoreTextV.text = CoinFormatter.MoneyMinus(Math.Abs((totalreward / 100))) + " Coin";
            if (totalreward > 0)
            {
                m_GambelScoreText.transform.parent.GetComponent<Text>().text = "GAMBLE WIN:";
                m_GambelScoreTextV.transform.parent.GetComponent<Text>().text = "GAMBLE WIN:";
            }
            else
            {
                m_GambelScoreText.transform.parent.GetComponent<Text>().text = "GAMBLE LOSE:";
                m_GambelScoreTextV.transform.parent.GetComponent<Text>().text = "GAMBLE LOSE:";
            }

            // Only the horizontal content is resized.
            contentH.GetComponent<RectTransform>().sizeDelta = new Vector2(0, addHeight);
        }
    }
}
