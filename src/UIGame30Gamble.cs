using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The joker table's gamble page (bundle prefab FiveJokerGamble): after a win the player bets it
/// on big or small, one pick after another. RestoreGamble puts back a gamble that was under way
/// when the table was entered again.
/// </summary>
public class UIGame30Gamble : MonoBehaviour
{
    [SerializeField]
    private Text mAmountText;
    [SerializeField]
    private Text mWinText;
    /// <summary>The cards drawn so far in this gamble, oldest first.</summary>
    [SerializeField]
    private Image[] mHistoryCards;
    /// <summary>Card faces by suit * 13 + rank (code / 16 * 13 + code % 16).</summary>
    [SerializeField]
    private Sprite[] mCardSprites;
    /// <summary>The gamble bets (bet, half, double), offered as gambleButton lists them (1 to 3).</summary>
    [SerializeField]
    private Button[] mBetButtons;

    /// <summary>Big (on) or small (off): the side the next card is bet on.</summary>
    [SerializeField]
    private Toggle mBigToggle;
    /// <summary>The card drawn by the last pick.</summary>
    [SerializeField]
    private Image mDrawnCard;

    private UIGame30Root.PlayerInfo mPlayer;

    void Start()
    {
        for (int i = 0; i < mBetButtons.Length; i++)
        {
            int betType = i + 1;
            mBetButtons[i].onClick.AddListener(() => SendSelect(betType));
        }
        // 9: the game's messages; the joker's gamble pick reply comes as its event 13.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnGameMessage);
    }

    void OnDestroy()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, OnGameMessage);
        }
    }

    /// <summary>A bet button sends the pick: the side the toggle shows and the bet (1 to 3).</summary>
    private void SendSelect(int betType)
    {
        JokerPokerProto.CS_SUBS_GAMBLE_SELECT select = new JokerPokerProto.CS_SUBS_GAMBLE_SELECT
        {
            IsBig = mBigToggle.isOn,
            gambleBetType = betType
        };
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "30", 13, JsonUtility.ToJson(select));
    }

    /// <summary>
    /// The pick's reply shows the drawn card, the amount, the win, the cards drawn and the bets
    /// still offered; when no next pick is allowed the gamble is over, the table takes the balance
    /// and the page closes.
    /// </summary>
    private void OnGameMessage(int eventId, object data)
    {
        JokerEventData message = data as JokerEventData;
        if (message == null || message.Id != 13 || message.GambleSelect == null)
        {
            return;
        }
        JokerPokerProto.SC_SUBS_GAMBLE_SELECT reply = message.GambleSelect;
        mDrawnCard.sprite = UIGame30SitchFruits.GetCardSprite(mCardSprites, reply.cardValue);
        Show(reply.GambleAmount, reply.gambolWin, reply.cardHistory, reply.gambleButton);
        if (!reply.bPlayNext)
        {
            UIGame30Root.GetInstance().OnGambleFinished(reply.allPacketJetton);
            PageManager.ClosePopupByKey(PageManager.FiveJokerGamblePrefab);
        }
    }

    /// <summary>
    /// Shows the gamble as the room data's scene left it (a Gamble_Scene in JSON): the amount at
    /// stake, the win so far, the cards drawn and the bets still offered, which the player's
    /// gamble bets take over.
    /// </summary>
    public void RestoreGamble(string sceneInfo, UIGame30Root.PlayerInfo player)
    {
        JokerPokerProto.Gamble_Scene scene = JsonUtility.FromJson<JokerPokerProto.Gamble_Scene>(sceneInfo);
        mPlayer = player;
        if (scene == null)
        {
            return;
        }
        Show(scene.GambleAmount, scene.GambleWin, scene.cardColorHistory, scene.gambleButton);
    }

    private void Show(long amount, long win, int[] history, int[] gambleButton)
    {
        mAmountText.text = CoinFormatter.MoneyMinus(amount);
        mWinText.text = CoinFormatter.MoneyMinus(win);
        for (int i = 0; i < mHistoryCards.Length; i++)
        {
            bool has = history != null && i < history.Length;
            mHistoryCards[i].gameObject.SetActive(has);
            if (has)
            {
                mHistoryCards[i].sprite = UIGame30SitchFruits.GetCardSprite(mCardSprites, history[i]);
            }
        }
        List<int> offered = new List<int>();
        if (gambleButton != null)
        {
            offered.AddRange(gambleButton);
        }
        for (int i = 0; i < mBetButtons.Length; i++)
        {
            mBetButtons[i].gameObject.SetActive(offered.Contains(i + 1));
        }
        if (mPlayer != null)
        {
            mPlayer.GambleButtons = offered;
        }
    }
}
