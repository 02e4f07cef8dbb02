/*
 * Fills one row of a lottery bet slip from a oneBet record and passes clicks on its clear button
 * to subscribers. A caller picks the renderer through ShowBetByType or ShowBetDispatch with a game
 * type. Each renderer writes the stake (betJetton divided by 1000), the actual stake, their
 * difference and the odds into the serialized Text fields, then fills the itemNum slots in a
 * layout chosen by betType. OnEnable and OnDisable attach and detach the button listener.
 * OnClearClicked passes curItemId, set by SetItemIdTinted or SetItemIdAndTint, to every handler
 * combined into DClear.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameSlipItem : MonoBehaviour
{
    /// <summary>
    /// Receives the curItemId of the row whose clear button was pressed.
    /// </summary>
    public delegate void ClickHandler(int itemId);

    /// <summary>
    /// Slots that each have a child named TextNum holding one digit or label; several renderers
    /// index slots 0 to 3, so those paths need at least four entries.
    /// </summary>
    [SerializeField]
    private GameObject[] itemNum;

    /// <summary>
    /// Odds labels: index 0 carries the bet's own odds, and indexes 1 and 2 carry extra odds shown
    /// only by some renderers.
    /// </summary>
    [SerializeField]
    private Text[] oddsText;

    [SerializeField]
    private Text betText;

    [SerializeField]
    private Text disCountText;

    [SerializeField]
    private Text subText;

    [SerializeField]
    private Text typeText;

    [SerializeField]
    private Button clear;

    /// <summary>
    /// Row identifier handed to DClear handlers; set by the SetItemId methods rather than the
    /// Inspector.
    /// </summary>
    [HideInInspector]
    public int curItemId;

    /// <summary>
    /// Multicast handler list, built up and torn down by the Subscribe and Unsubscribe methods
    /// through Delegate.Combine and Delegate.Remove.
    /// </summary>
    private event ClickHandler DClear;

    /// <summary>
    /// Maps a position index from 0 to 3 to a label; the first two are fixed strings and the last
    /// two are localized, and any other value yields an empty string.
    /// </summary>
    private string GetPositionLabel(int position)
    {
        string text = string.Empty;
        switch (position)
        {
            case 0:
                text = "As";
                break;
            case 1:
                text = "Kop";
                break;
            case 2:
                text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Head);
                break;
            case 3:
                text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Tail);
                break;
        }
        return text;
    }

    /// <summary>
    /// Stores the id and, for odd ids only, sets the row's Image to opaque white; even ids keep
    /// their current color. Example: id 3 gives 3 % 2 = 1 and is tinted, while id 4 gives 0 and is
    /// left alone.
    /// </summary>
    public void SetItemIdTinted(int itemId)
    {
        curItemId = itemId;
        if (itemId % 2 != 0)
        {
            base.transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Renders 4D, 3D and 2D bets. Types 20 and above move the main odds label and hide every slot
    /// before the switch re-enables the ones it fills, and only types 21 and 22 show the second and
    /// third odds.
    /// </summary>
    private void ShowDigitBet(LotteryProto.oneBet bet)
    {
        // Clears every slot first, so digits from a previous bet do not remain in slots that the
        // current type leaves unfilled.
        for (int i = 0; i < itemNum.Length; i++)
        {
            itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = string.Empty;
        }
        typeText.gameObject.SetActive(false);
        gameObject.SetActive(true);
        // The stake is shown after integer division by 1000, so 2500000 shows as 2500. The font
        // check uses the undivided value, so displayed stakes of 1000 or more get the smaller
        // size.
        betText.text = CoinFormatter.MoneyMinus(bet.betJetton / 1000L);
        if (bet.betJetton >= 1000000)
        {
            betText.fontSize = 30;
        }
        else
        {
            betText.fontSize = 40;
        }
        subText.text = CoinFormatter.MoneyMinus(bet.betActualJetton);
        // The discount is the stake minus the amount actually charged; like subText, it is shown
        // without the division by 1000.
        disCountText.text = CoinFormatter.MoneyMinus(bet.betJetton - bet.betActualJetton);
        WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], bet.odds);
        if (bet.betType >= 20)
        {
            // For types 21 and 22 the main odds label sits at y 32, above the two extra labels;
            // every other type puts it back at y -6.
            oddsText[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-64f, 32f);
            for (int j = 0; j < itemNum.Length; j++)
            {
                // Hiding all slots here means that, for types 20 and above, only the slots the
                // switch below re-enables stay visible.
                itemNum[j].transform.Find("TextNum").gameObject.SetActive(false);
            }
            if (bet.betType == 21 || bet.betType == 22)
            {
                WriteAllCoinData.SetOddsMultiplierLabel(oddsText[1], bet.odds_1);
                WriteAllCoinData.SetOddsMultiplierLabel(oddsText[2], bet.odds_2);
                oddsText[1].gameObject.SetActive(true);
                oddsText[2].gameObject.SetActive(true);
            }
            else
            {
                oddsText[1].gameObject.SetActive(false);
                oddsText[2].gameObject.SetActive(false);
                oddsText[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-64f, -6f);
            }
        }
        else
        {
            oddsText[1].gameObject.SetActive(false);
            oddsText[2].gameObject.SetActive(false);
            oddsText[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-64f, -6f);
        }
        typeText.gameObject.SetActive(true);
        // Each case copies betNumber characters into a fixed window of slots. 4D fills slots 0 to
        // 3, 3D fills slots 1 to 3 from characters 0 to 2, and front, middle and rear 2D fill
        // slots 0-1, 1-2 and 2-3 from characters 0 and 1. Example: a 3D bet "507" puts 5, 0 and 7
        // into slots 1, 2 and 3.
        switch (bet.betType)
        {
            case 1:
            case 21:
                typeText.text = "4D";
                typeText.fontSize = 60;
                // Reads betNumber up to index itemNum.Length - 1, so the number must have at least
                // as many characters as there are slots.
                for (int k = 0; k < itemNum.Length; k++)
                {
                    itemNum[k].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[k].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[k].ToString();
                }
                break;
            case 2:
            case 22:
                typeText.text = "3D";
                typeText.fontSize = 60;
                for (int l = 1; l < itemNum.Length; l++)
                {
                    itemNum[l].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[l].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[l - 1].ToString();
                }
                break;
            case 3:
            case 23:
                typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DFRONT);
                typeText.fontSize = 35;
                for (int m = 0; m < 2; m++)
                {
                    itemNum[m].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[m].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[m].ToString();
                }
                break;
            case 4:
            case 24:
                typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DMIDDLE);
                typeText.fontSize = 35;
                for (int n = 1; n < 3; n++)
                {
                    itemNum[n].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[n].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[n - 1].ToString();
                }
                break;
            case 5:
            case 25:
                typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DREAR);
                typeText.fontSize = 35;
                for (int i2 = 2; i2 < 4; i2++)
                {
                    itemNum[i2].transform.Find("TextNum").gameObject.SetActive(true);
                    itemNum[i2].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[i2 - 2].ToString();
                }
                break;
        }
    }

    /// <summary>
    /// Removes one occurrence of the handler; removing a handler that was never added leaves DClear
    /// as it was.
    /// </summary>
    public void UnsubscribeClicked(ClickHandler handler)
    {
        DClear = (ClickHandler)System.Delegate.Remove(DClear, handler);
    }

    /// <summary>
    /// Shows a 3D bet with its own odds in label 0 and, labelled 4D, the odds GetOdd returns for
    /// 402 and 6 in label 1. Odds are divided by 10000 for display, so 95000 prints as "3D 9.5x".
    /// Label 2 is not touched here.
    /// </summary>
    private void ShowThreeDigitBet(LotteryProto.oneBet bet)
    {
        for (int i = 0; i < itemNum.Length; i++)
        {
            itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = string.Empty;
        }
        typeText.gameObject.SetActive(false);
        gameObject.SetActive(true);
        betText.text = CoinFormatter.MoneyMinus(bet.betJetton / 1000L);
        if (bet.betJetton >= 1000000)
        {
            betText.fontSize = 30;
        }
        else
        {
            betText.fontSize = 40;
        }
        subText.text = CoinFormatter.MoneyMinus(bet.betActualJetton);
        LotteryProto.roomOdds roomOdds = UIGame40Root.GetInstance().GetOdd(402, 6);
        disCountText.text = CoinFormatter.MoneyMinus(bet.betJetton - bet.betActualJetton);
        oddsText[0].text = "3D " + (float)bet.odds / 10000f + "x";
        oddsText[1].text = "4D " + (float)roomOdds.odds / 10000f + "x";
        oddsText[1].gameObject.SetActive(true);
        // Fills every slot from betNumber, so the number needs at least itemNum.Length characters.
        for (int j = 0; j < itemNum.Length; j++)
        {
            itemNum[j].transform.Find("TextNum").gameObject.SetActive(true);
            itemNum[j].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber[j].ToString();
        }
    }

    /// <summary>
    /// Shows a single digit in the slot chosen by betType: 101 to 104 select slots 0 to 3, so 103
    /// writes into itemNum[2] under a localized label. The whole betNumber string goes into that
    /// one slot.
    /// </summary>
    private void ShowSingleDigitBet(LotteryProto.oneBet bet)
    {
        for (int i = 0; i < itemNum.Length; i++)
        {
            itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = string.Empty;
        }
        typeText.gameObject.SetActive(false);
        gameObject.SetActive(true);
        betText.text = CoinFormatter.MoneyMinus(bet.betJetton / 1000L);
        if (bet.betJetton >= 1000000)
        {
            betText.fontSize = 30;
        }
        else
        {
            betText.fontSize = 40;
        }
        subText.text = CoinFormatter.MoneyMinus(bet.betActualJetton);
        disCountText.text = CoinFormatter.MoneyMinus(bet.betJetton - bet.betActualJetton);
        WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], bet.odds);
        typeText.gameObject.SetActive(true);
        typeText.fontSize = 40;
        itemNum[bet.betType - 101].transform.Find("TextNum").gameObject.SetActive(true);
        itemNum[bet.betType - 101].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber;
        switch (bet.betType)
        {
            case 101:
                typeText.text = "As";
                break;
            case 102:
                typeText.text = "Kop";
                break;
            case 103:
                typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Head);
                break;
            case 104:
                typeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Tail);
                break;
        }
    }

    /// <summary>
    /// Shows a 2D bet with its own odds, plus two more odds fetched through GetOdd for 302 and 303
    /// with 5, labelled 3D and 4D. It skips the clearing loop the other digit renderers run,
    /// because it writes into every slot.
    /// </summary>
    private void ShowTwoDigitBet(LotteryProto.oneBet bet)
    {
        typeText.gameObject.SetActive(false);
        gameObject.SetActive(true);
        betText.text = CoinFormatter.MoneyMinus(bet.betJetton / 1000L);
        if (bet.betJetton >= 1000000)
        {
            betText.fontSize = 30;
        }
        else
        {
            betText.fontSize = 40;
        }
        subText.text = CoinFormatter.MoneyMinus(bet.betActualJetton);
        disCountText.text = CoinFormatter.MoneyMinus(bet.betJetton - bet.betActualJetton);
        oddsText[0].text = "2D " + (float)bet.odds / 10000f + "x";
        LotteryProto.roomOdds roomOdds = UIGame40Root.GetInstance().GetOdd(302, 5);
        LotteryProto.roomOdds roomOdds2 = UIGame40Root.GetInstance().GetOdd(303, 5);
        oddsText[1].text = "3D " + (float)roomOdds.odds / 10000f + "x";
        oddsText[2].text = "4D " + (float)roomOdds2.odds / 10000f + "x";
        oddsText[1].gameObject.SetActive(true);
        oddsText[2].gameObject.SetActive(true);
        for (int i = 0; i < itemNum.Length; i++)
        {
            itemNum[i].transform.Find("TextNum").gameObject.SetActive(true);
            // Splits betNumber into characters, one per slot, so the number needs at least
            // itemNum.Length characters.
            itemNum[i].transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber.ToCharArray()[i].ToString();
        }
    }

    /// <summary>
    /// Detaches the listener added in OnEnable, so repeated enable and disable cycles do not stack
    /// duplicate calls.
    /// </summary>
    private void OnDisable()
    {
        clear.onClick.RemoveListener(OnClearClicked);
    }

    /// <summary>
    /// Maps 0 to 3 to localized big, small, odd and even labels; any other value yields an empty
    /// string.
    /// </summary>
    private string GetSizeParityLabel(int kind)
    {
        string text = string.Empty;
        switch (kind)
        {
            case 0:
                text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Big);
                break;
            case 1:
                text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Small);
                break;
            case 2:
                text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_ODD);
                break;
            case 3:
                text = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Even);
                break;
        }
        return text;
    }

    /// <summary>
    /// Routes by game type. Type 4, and any value not listed, leaves the row unchanged.
    /// ShowBetDispatch uses the same switch.
    /// </summary>
    public void ShowBetByType(LotteryProto.oneBet bet, int gameType)
    {
        switch (gameType)
        {
            case 1:
            case 2:
                ShowDigitBet(bet);
                break;
            case 3:
                ShowSingleDigitBet(bet);
                break;
            case 5:
                ShowTwoDigitBet(bet);
                break;
            case 7:
                ShowAnimalBet(bet);
                break;
            case 6:
                ShowThreeDigitBet(bet);
                break;
            case 13:
                ShowComboBet(bet);
                break;
        }
    }

    /// <summary>
    /// Behaves like SetItemIdTinted: it stores the id and tints only odd ids white.
    /// </summary>
    public void SetItemIdAndTint(int itemId)
    {
        curItemId = itemId;
        if (itemId % 2 != 0)
        {
            base.transform.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Attaches the clear handler each time the row becomes active; OnDisable removes it again.
    /// </summary>
    private void OnEnable()
    {
        clear.onClick.AddListener(OnClearClicked);
    }

    /// <summary>
    /// Performs the same removal as UnsubscribeClicked.
    /// </summary>
    public void UnsubscribeClickedAlt(ClickHandler handler)
    {
        DClear = (ClickHandler)System.Delegate.Remove(DClear, handler);
    }

    /// <summary>
    /// Shows an animal bet in slot 0. Subtracting 501 from betType picks the sprite from
    /// animalSprite, and adding 43 to that offset picks the GameTextKey for the name. Example:
    /// betType 503 uses sprite 2 and key value 45.
    /// </summary>
    private void ShowAnimalBet(LotteryProto.oneBet bet)
    {
        typeText.gameObject.SetActive(false);
        gameObject.SetActive(true);
        betText.text = CoinFormatter.MoneyMinus(bet.betJetton / 1000L);
        if (bet.betJetton >= 1000000)
        {
            betText.fontSize = 30;
        }
        else
        {
            betText.fontSize = 40;
        }
        subText.text = CoinFormatter.MoneyMinus(bet.betActualJetton);
        disCountText.text = CoinFormatter.MoneyMinus(bet.betJetton - bet.betActualJetton);
        WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], bet.odds);
        itemNum[0].GetComponent<Image>().sprite = UIGame40Root.GetInstance().animalSprite[bet.betType - 501];
        itemNum[0].transform.Find("TextName").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText((GameTextKey)(bet.betType - 501 + 43));
    }

    /// <summary>
    /// Adds a handler; adding the same handler twice makes it run twice per click.
    /// </summary>
    public void SubscribeClicked(ClickHandler handler)
    {
        DClear = (ClickHandler)System.Delegate.Combine(DClear, handler);
    }

    /// <summary>
    /// Decodes two bet types counted from 2001 into a position label and a size or parity label
    /// each. The offset divided by 4 gives the position and the remainder gives the kind. Example:
    /// betType 2006 gives offset 5, so position 1 and kind 1, shown as Kop and the small label.
    /// </summary>
    private void ShowComboBet(LotteryProto.oneBet bet)
    {
        typeText.gameObject.SetActive(false);
        gameObject.SetActive(true);
        betText.text = CoinFormatter.MoneyMinus(bet.betJetton / 1000L);
        if (bet.betJetton >= 1000000)
        {
            betText.fontSize = 30;
        }
        else
        {
            betText.fontSize = 40;
        }
        subText.text = CoinFormatter.MoneyMinus(bet.betActualJetton);
        disCountText.text = CoinFormatter.MoneyMinus(bet.betJetton - bet.betActualJetton);
        WriteAllCoinData.SetOddsMultiplierLabel(oddsText[0], bet.odds);
        itemNum[0].transform.Find("TextNum").GetComponent<Text>().text = GetPositionLabel((bet.betType - 2001) / 4);
        itemNum[1].transform.Find("TextNum").GetComponent<Text>().text = GetSizeParityLabel((bet.betType - 2001) % 4);
        itemNum[2].transform.Find("TextNum").GetComponent<Text>().text = GetPositionLabel((bet.betType_2 - 2001) / 4);
        itemNum[3].transform.Find("TextNum").GetComponent<Text>().text = GetSizeParityLabel((bet.betType_2 - 2001) % 4);
    }

    /// <summary>
    /// Routes exactly as ShowBetByType does.
    /// </summary>
    public void ShowBetDispatch(LotteryProto.oneBet bet, int gameType)
    {
        switch (gameType)
        {
            case 1:
            case 2:
                ShowDigitBet(bet);
                break;
            case 3:
                ShowSingleDigitBet(bet);
                break;
            case 5:
                ShowTwoDigitBet(bet);
                break;
            case 7:
                ShowAnimalBet(bet);
                break;
            case 6:
                ShowThreeDigitBet(bet);
                break;
            case 13:
                ShowComboBet(bet);
                break;
        }
    }

    /// <summary>
    /// Resets the room totals on UIGame40Root before notifying, then hands this row's curItemId to
    /// every subscriber.
    /// </summary>
    private void OnClearClicked()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        DClear.Invoke(curItemId);
    }

    /// <summary>
    /// Performs the same addition as SubscribeClicked.
    /// </summary>
    public void SubscribeClickedAlt(ClickHandler handler)
    {
        DClear = (ClickHandler)System.Delegate.Combine(DClear, handler);
    }
}
