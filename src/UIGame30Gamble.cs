using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The joker table's gamble page (bundle prefab FiveJokerGamble): after a win the player bets it
/// on big or small. RestoreGamble puts back a gamble that was under way when the table was
/// entered again.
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

    /// <summary>
    /// Shows the gamble as the room data's scene left it (a Gamble_Scene in JSON): the amount at
    /// stake, the win so far, the cards drawn and the bets still offered, which the player's
    /// gamble bets take over.
    /// </summary>
    public void RestoreGamble(string sceneInfo, UIGame30Root.PlayerInfo player)
    {
        JokerPokerProto.Gamble_Scene scene = JsonUtility.FromJson<JokerPokerProto.Gamble_Scene>(sceneInfo);
        if (scene == null)
        {
            return;
        }
        mAmountText.text = CoinFormatter.MoneyMinus(scene.GambleAmount);
        mWinText.text = CoinFormatter.MoneyMinus(scene.GambleWin);
        for (int i = 0; i < mHistoryCards.Length; i++)
        {
            bool has = scene.cardColorHistory != null && i < scene.cardColorHistory.Length;
            mHistoryCards[i].gameObject.SetActive(has);
            if (has)
            {
                mHistoryCards[i].sprite = UIGame30SitchFruits.GetCardSprite(mCardSprites, scene.cardColorHistory[i]);
            }
        }
        List<int> offered = new List<int>();
        if (scene.gambleButton != null)
        {
            offered.AddRange(scene.gambleButton);
        }
        for (int i = 0; i < mBetButtons.Length; i++)
        {
            mBetButtons[i].gameObject.SetActive(offered.Contains(i + 1));
        }
        if (player != null)
        {
            player.GambleButtons = offered;
        }
    }
}
