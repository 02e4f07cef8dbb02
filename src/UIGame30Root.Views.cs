using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The joker video-poker table (game "30", scene "30"): its views, state and life. On start, and
/// whenever the room data changes (event 6), the table is restored from the room-enter body
/// (HandleUpdateRoomDataEvent). GetInstance is null while no table is on the scene.
/// Every view with an S suffix is the portrait copy of the one without.
/// </summary>
public partial class UIGame30Root : MonoBehaviour
{
    public class PlayerInfo
    {
        public string Name = string.Empty;
        public long Money;
        public string Icon = "0";
        /// <summary>The gamble bets offered after a win (bet, half, double).</summary>
        public List<int> GambleButtons = new List<int>();
    }

    public enum GameRunState
    {
        GameEnd,
        Gaming,
    }

    /// <summary>Seconds a lost hand stays on the table before the next deal is offered.</summary>
    public const float LOSE_SHOW_SECONDS = 1.5f;

    private static UIGame30Root _instance;

    [SerializeField]
    private Text textMoney;
    [SerializeField]
    private Text textMoneyS;
    [SerializeField]
    private Text textName;
    /// <summary>The round's number (period).</summary>
    [SerializeField]
    private Text roomP;
    [SerializeField]
    private Text roomId;
    [SerializeField]
    private Image headImg;
    [SerializeField]
    private GameObject animMask;
    [SerializeField]
    private GameObject animMaskS;
    /// <summary>The "choose the cards to hold" title of the draw.</summary>
    [SerializeField]
    private GameObject changeTitle;
    [SerializeField]
    private GameObject changeTitleS;
    /// <summary>The winning hand's name; its Text child holds the name.</summary>
    [SerializeField]
    private GameObject winCardType;
    [SerializeField]
    private GameObject winCardTypeS;
    [SerializeField]
    private GameObject winRayol;
    [SerializeField]
    private Button btnGmable;
    [SerializeField]
    private Button btnGmableS;
    [SerializeField]
    private Button saveBtn;
    [SerializeField]
    private Button saveBtnS;
    [SerializeField]
    private Button cashier;
    /// <summary>The deal button, which is the draw button during the draw; its child "Image" shows which.</summary>
    [SerializeField]
    private Button dealOrDrw;
    [SerializeField]
    private Button refreshCoin;
    [SerializeField]
    private Text viewMode;
    [SerializeField]
    private Image BigBouns;
    /// <summary>The five card slots; each has a child "poker" (the card), and may have "hold" and "win" marks.</summary>
    [SerializeField]
    private GameObject[] fiveHold;
    /// <summary>The pay table rows by hand (cardType - 1); each has a child "num" with the payout.</summary>
    [SerializeField]
    private GameObject[] cardTypeOdds;
    [SerializeField]
    private GameObject[] cardTypeOddsS;
    /// <summary>The bet changer; its parent holds the bet's "TextNum".</summary>
    [SerializeField]
    private GameObject changeOdds;
    [SerializeField]
    private UIGame30JackpotBonus JokerpotBounS;
    /// <summary>Card faces by suit * 13 + rank (code / 16 * 13 + code % 16); 53 is the joker (code 66).</summary>
    [SerializeField]
    private Sprite[] bigCard;
    [SerializeField]
    private Sprite cardBack;
    /// <summary>The deal button's picture: [0] deal, [1] draw.</summary>
    [SerializeField]
    private Sprite[] dealOrDraw;

    private int mLogicSeq;
    private PlayerRole state = PlayerRole.enPlayerMode_Game;
    private GameRunState mGameState = GameRunState.GameEnd;
    private PlayerInfo myPlayer = new PlayerInfo();
    private GameObject mGamble;
    private List<Tween> mCountJumpTweenLst = new List<Tween>();
    /// <summary>The bets the room offers, highest first.</summary>
    private List<int> betArry = new List<int>();
    /// <summary>The slots the player holds in the draw.</summary>
    private List<int> myCard = new List<int>();
    /// <summary>The pay table's multipliers by hand (cardType - 1).</summary>
    private int[] Ratio = new int[0];
    private long myMoney;
    private long myOdds;
    private long myWinCoin;
    private int cardWinType = 1;
    private int localStart;
    private int onlineStart;
    /// <summary>The room's coin unit; amounts are divided by it for display in room units.</summary>
    private int curRoomType = 1;
    private bool cardRot;
    private bool isDeal;
    private bool mCardR;
    private bool animaEnd;

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // 6: the room's data changed; the room-enter body holds the new table.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(6, HandleUpdateRoomDataEvent);
        if (changeOdds != null && changeOdds.GetComponent<Button>() != null)
        {
            changeOdds.GetComponent<Button>().onClick.AddListener(ChangeBet);
        }
        if (LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody() != null)
        {
            HandleUpdateRoomDataEvent(6, null);
        }
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(6, HandleUpdateRoomDataEvent);
        }
        mCountJumpTweenLst.ForEach(t => t.Kill());
        mCountJumpTweenLst.Clear();
    }

    /// <summary>
    /// A broadcast told of a jackpot won in this game with the hand jackpotCardType (0: none):
    /// the big bonus shows while one is told.
    /// </summary>
    public void UpdateJDTGValue(int jackpotCardType)
    {
        BigBouns.gameObject.SetActive(jackpotCardType > 0);
    }

    /// <summary>Writes text with extras round it: extras[0] before, extras[1] (if any) after.</summary>
    private void ApplyNumberText(string[] extras, Text target, string text)
    {
        target.text = extras[0] + text + (extras.Length > 1 ? extras[1] : string.Empty);
    }

    /// <summary>The bet changer shows while the room offers more than one bet.</summary>
    private void InitBetOptions()
    {
        SetBetControlsActive(true);
    }

    /// <summary>Steps to the next bet the room offers (after the last, the first again).</summary>
    private void ChangeBet()
    {
        if (betArry.Count == 0 || mGameState == GameRunState.Gaming)
        {
            return;
        }
        int index = betArry.IndexOf((int)myOdds);
        myOdds = betArry[(index + 1) % betArry.Count];
        changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        for (int i = 0; i < Ratio.Length; i++)
        {
            string payout = (Ratio[i] * myOdds).ToString();
            cardTypeOdds[i].transform.Find("num").GetComponent<Text>().text = payout;
            cardTypeOddsS[i].transform.Find("num").GetComponent<Text>().text = payout;
        }
    }

    /// <summary>The round's number shown is the last round played: pressing it opens that round's record.</summary>
    private void OpenRecordPage()
    {
        GameObject page = PageManager.OpenPage(PageManager.Game30RecordPagePrefab, PlayerPrefKeys.FiveJokerName);
        page.GetComponent<UIGame30RecordPage>().RequestGameLogByRoom(roomId.text, roomP.text);
    }

    /// <summary>The pay table's multipliers, one per pay table row (cardType - 1).</summary>
    private void InitOddsList(JokerPokerProto.GameOddsUnit[] odds)
    {
        Ratio = new int[cardTypeOdds.Length];
        if (odds == null)
        {
            return;
        }
        for (int i = 0; i < odds.Length; i++)
        {
            int row = odds[i].cardType - 1;
            if (row >= 0 && row < Ratio.Length)
            {
                Ratio[row] = odds[i].odds;
            }
        }
    }

    /// <summary>The jackpots count up from where they stood (localStart, onlineStart) to the new values.</summary>
    private void UpdateJackpot(int localScore, int onlineScore)
    {
        int local = localStart;
        int online = onlineStart;
        mCountJumpTweenLst.Add(DOTween.To(() => local, x => { local = (int)x; JokerpotBounS.SetLocalJackpot(local); }, (long)localScore, 1f));
        mCountJumpTweenLst.Add(DOTween.To(() => online, x => { online = (int)x; JokerpotBounS.SetOnlineJackpot(online); }, (long)onlineScore, 1f));
    }

    /// <summary>The hold marks show for the held slots; turning them off also lets go of every card.</summary>
    private void SetHoldState(bool show)
    {
        if (!show)
        {
            myCard.Clear();
        }
        for (int i = 0; i < fiveHold.Length; i++)
        {
            SetChildActive(fiveHold[i], "hold", show && myCard.Contains(i));
        }
    }

    /// <summary>In draw mode the deal button is the draw button.</summary>
    private void SetDrawMode(bool draw)
    {
        isDeal = draw;
        dealOrDrw.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[draw ? 1 : 0];
    }

    private void SetBetControlsActive(bool active)
    {
        if (changeOdds != null)
        {
            changeOdds.SetActive(active && betArry.Count > 1);
        }
    }

    /// <summary>The deal button works between rounds; in draw mode it stays usable to draw.</summary>
    private void SetDealButtonActive(bool active)
    {
        dealOrDrw.interactable = active || isDeal;
    }

    /// <summary>The cards can be pressed (held) only during the draw.</summary>
    private void SetCardButtonsActive(bool active)
    {
        for (int i = 0; i < fiveHold.Length; i++)
        {
            Button button = fiveHold[i].GetComponent<Button>();
            if (button != null)
            {
                button.interactable = active;
            }
        }
    }

    /// <summary>Every slot face down, with no hold or win mark.</summary>
    private void ResetCardSlots()
    {
        myCard.Clear();
        for (int i = 0; i < fiveHold.Length; i++)
        {
            fiveHold[i].transform.Find("poker").GetComponent<Image>().sprite = cardBack;
            SetChildActive(fiveHold[i], "hold", false);
            SetChildActive(fiveHold[i], "win", false);
        }
    }

    /// <summary>
    /// The winning hand's name (the game's text table, where hands 11 and 12 are keys 35 and 34)
    /// and, for a royal flush or better, the royal effect.
    /// </summary>
    private void ShowWinCardType()
    {
        int key = cardWinType == 11 ? 35 : (cardWinType == 12 ? 34 : cardWinType);
        string name = LMMonoSingleton<LocManager>.GetInstance().GetText((GameStrings)key);
        SetNameText(winCardType, name);
        SetNameText(winCardTypeS, name);
        winRayol.SetActive(cardWinType >= 11);
    }

    /// <summary>The win mark on each slot whose card is in the winning combination.</summary>
    private void HighlightWinCards(int[] cards, int[] winCards)
    {
        for (int i = 0; i < fiveHold.Length; i++)
        {
            bool win = cards != null && winCards != null && i < cards.Length && System.Array.IndexOf(winCards, cards[i]) >= 0;
            SetChildActive(fiveHold[i], "win", win);
        }
    }

    /// <summary>
    /// A lost hand stays up LOSE_SHOW_SECONDS; then the round is over and a new deal can be
    /// made. rotateCards is kept as the cards' turn state.
    /// </summary>
    private IEnumerator ShowLoseRoutine(bool rotateCards)
    {
        yield return new WaitForSeconds(LOSE_SHOW_SECONDS);
        mCardR = rotateCards;
        animMask.SetActive(false);
        animMaskS.SetActive(false);
        mGameState = GameRunState.GameEnd;
        SetBetControlsActive(true);
        SetDealButtonActive(true);
    }

    private void RefreshUI()
    {
        textMoney.text = CoinFormatter.MoneyMinus(myMoney);
        textMoneyS.text = CoinFormatter.MoneyMinus(myMoney);
        textName.text = myPlayer.Name;
        viewMode.gameObject.SetActive(state == PlayerRole.enPlayerMode_Watch);
    }

    private static void SetNameText(GameObject holder, string name)
    {
        Text text = holder.GetComponentInChildren<Text>(true);
        if (text != null)
        {
            text.text = name;
        }
    }

    private static void SetChildActive(GameObject parent, string child, bool active)
    {
        Transform t = parent.transform.Find(child);
        if (t != null)
        {
            t.gameObject.SetActive(active);
        }
    }
}
