/*
 * Rebuilds a poker table screen from server room data, including after a reconnect.
 * RefreshRoomInfo reads the room-enter body from the lobby manager and parses its private JSON
 * into a table record. It then picks the player or audience role, rebuilds the bet list and payout
 * labels, and resets widgets before handing off to RestoreGameState. RestoreGameState branches on
 * the server game status to redraw cards, win highlighting and gamble controls from nested JSON
 * messages. The methods share fields such as myOdds, myMoney, cardWinType and mCountJumpTweenLst,
 * and HandleUpdateRoomDataEvent runs RefreshRoomInfo before RefreshUI.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class UIGame30Root : MonoBehaviour
{
    /// <summary>
    /// Builds the display string for a number and writes it to target. padZero takes precedence
    /// over formatCoins, so both being true still gives the zero-padded form. When extras has
    /// entries, the text goes through ApplyNumberText with those extras; otherwise it is assigned
    /// to target directly.
    /// </summary>
    private void SetNumberText(long value, Text target, bool formatCoins, bool padZero, string[] extras)
    {
        string text = string.Empty;
        if (padZero)
        {
            // Pads to nine characters with leading zeros, so 1234 becomes "000001234". Values
            // already nine or more digits long are left as they are.
            text = value.ToString().PadLeft(9, '0');
        }
        else if (formatCoins)
        {
            text = CoinFormatter.MoneyMinus(value);
        }
        else
        {
            text = value.ToString();
        }

        // A null array and an empty array are treated the same way: both fall through to the plain
        // assignment.
        if (extras != null && extras.Length != 0)
        {
            ApplyNumberText(extras, target, text);
        }
        else
        {
            target.text = text;
        }
    }

    /// <summary>
    /// Redraws the card sprites in the five slots, skipping any index contained in myCard. A null
    /// array leaves every slot untouched. Otherwise cards must have at least five entries, and
    /// fiveHold must have at least five entries, each with a "poker" child carrying an Image.
    /// </summary>
    private void RefreshUnheldCards(int[] cards)
    {
        if (cards == null)
        {
            return;
        }
        for (int i = 0; i < 5; i++)
        {
            if (myCard.Contains(i))
            {
                continue;
            }
            Image poker = fiveHold[i].transform.Find("poker").GetComponent<Image>();
            // The value 66 is handled apart from the formula below and always maps to sprite 53.
            if (cards[i] == 66)
            {
                Debug.Log("是大王派");
                poker.sprite = bigCard[53];
            }
            else
            {
                // The value divided by 16 selects a block of 13 sprites, and the remainder gives
                // the offset inside it. For example, 35 gives 35 / 16 = 2 and 35 % 16 = 3, so the
                // index is 2 * 13 + 3 = 29.
                poker.sprite = bigCard[cards[i] / 16 * 13 + cards[i] % 16];
            }
        }
    }

    /// <summary>
    /// Stops and empties any tweens held in mCountJumpTweenLst before storing the new balance. The
    /// same formatted amount is then written to both money labels.
    /// </summary>
    public void OnGambleFinished(long money)
    {
        if (mCountJumpTweenLst != null)
        {
            mCountJumpTweenLst.ForEach(t => t.Kill());
            mCountJumpTweenLst.Clear();
        }
        myMoney = money;
        Debug.Log("gamble结束 我的钱为" + money);
        textMoney.text = CoinFormatter.MoneyMinus(myMoney);
        textMoneyS.text = CoinFormatter.MoneyMinus(myMoney);
    }

    /// <summary>
    /// Pulls the current room-enter body from LobbyManager and deserializes the table state from
    /// roomInfo.fixRoomPrivate. It sets role, bets, payouts, player info and jackpots, then clears
    /// widgets and coroutines. Only after that reset does RestoreGameState run for the reported
    /// game status.
    /// </summary>
    private void RefreshRoomInfo()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        ClientProto.FixRoomInfo roomInfo = enterBody.roomInfo;
        JokerPokerProto.TableInfo table = JsonUtility.FromJson<JokerPokerProto.TableInfo>(roomInfo.fixRoomPrivate);
        JokerPokerProto.JokerGameStatus gameState = table.gameStatus;

        if (mCountJumpTweenLst != null)
        {
            mCountJumpTweenLst.ForEach(t => t.Kill());
            mCountJumpTweenLst.Clear();
        }

        mLogicSeq = table.logicSeq;
        Debug.Log("当前我的心跳" + mLogicSeq);
        cardRot = false;
        curRoomType = table.roomType;

        // The viewer counts as audience only when the member list is non-empty and its first
        // entry's id differs from the logged-in account id. An empty member list therefore leads
        // to the player branch.
        bool isAudience = enterBody.memberlist.Length != 0
            && enterBody.memberlist[0].id != LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id;
        if (isAudience)
        {
            Debug.Log("我是观众");
            cashier.gameObject.SetActive(false);
            textMoney.transform.parent.gameObject.SetActive(false);
            dealOrDrw.gameObject.SetActive(false);
            refreshCoin.gameObject.SetActive(false);
            viewMode.gameObject.SetActive(true);
            state = PlayerRole.enPlayerMode_Watch;
        }
        else
        {
            state = PlayerRole.enPlayerMode_Game;
            mGameState = GameRunState.GameEnd;
            viewMode.gameObject.SetActive(false);
            Debug.Log("我是玩家");
        }

        winCardType.SetActive(false);
        BigBouns.gameObject.SetActive(false);
        winRayol.SetActive(false);
        localStart = 0;
        onlineStart = 0;

        // The server list replaces the bets, in reverse order.
        betArry.Clear();
        // For example, a server list of 1, 5, 10 becomes 10, 5, 1 locally.
        for (int i = table.betArry.Length - 1; i >= 0; i--)
        {
            betArry.Add(table.betArry[i]);
        }
        InitBetOptions();
        InitOddsList(table.gameOddsList);

        // A positive betCnt from the server wins. Otherwise the last local entry is used, which is
        // the first server entry because of the reversal above. betArry must be non-empty in that
        // fallback, or the index lookup throws.
        myOdds = table.betCnt > 0 ? table.betCnt : betArry[betArry.Count - 1];

        // Each payout label shows the ratio multiplied by the current bet; for example, a ratio of
        // 50 and myOdds of 10 give "500". Both cardTypeOdds and cardTypeOddsS must have at least
        // Ratio.Length entries.
        for (int i = 0; i < Ratio.Length; i++)
        {
            string payout = (Ratio[i] * myOdds).ToString();
            cardTypeOdds[i].transform.Find("num").GetComponent<Text>().text = payout;
            cardTypeOddsS[i].transform.Find("num").GetComponent<Text>().text = payout;
        }

        changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        roomP.text = table.gameUniqueId.ToString();
        roomId.text = roomInfo.roomId.ToString();

        // The first member is treated as the seated player, so an audience viewer also sees that
        // player's name, money and head icon.
        if (enterBody.memberlist.Length > 0)
        {
            var me = enterBody.memberlist[0];
            myPlayer.Name = me.name;
            myPlayer.Money = me.jetton;
            myPlayer.Icon = me.icon;
            textName.text = me.name;
            myMoney = me.jetton;
            // Icon is parsed with int.Parse, so a non-numeric icon string throws a FormatException
            // here.
            headImg.sprite = PageManager.GetHeadSpriteAlt(int.Parse(myPlayer.Icon));
        }

        textMoney.text = CoinFormatter.MoneyMinus(myMoney);
        animMask.SetActive(false);
        animMaskS.SetActive(false);
        UpdateJackpot((int)table.localJackpotScore, (int)table.onlineJackpotScore);
        // The same jackpot scores are both displayed and recorded as the start values through
        // SetJackpotStart.
        SetJackpotStart((int)table.localJackpotScore, (int)table.onlineJackpotScore);
        SetHoldState(false);
        SetDrawMode(false);
        SetBetControlsActive(true);
        SetDealButtonActive(true);
        ResetCardSlots();
        dealOrDrw.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[0];
        // Stops every coroutine on this behaviour, for example a ShowLoseRoutine started by an
        // earlier restore, before RestoreGameState may start a fresh one.
        StopAllCoroutines();

        // When the server flags a reset, the card view is reset before the game state is restored
        // onto it.
        if (table.bIsReset)
        {
            UIGame30SitchFruits.GetInstance().ResetCards();
        }
        RestoreGameState(table, gameState);
    }

    /// <summary>
    /// Returns the static _instance field as it stands, so callers get null if it has not been
    /// assigned.
    /// </summary>
    public static UIGame30Root GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Ignores eventId and data and rebuilds everything from the lobby manager's stored room-enter
    /// body. RefreshRoomInfo must run first so that RefreshUI sees the refreshed fields.
    /// </summary>
    private void HandleUpdateRoomDataEvent(int eventId, object data)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        RefreshRoomInfo();
        RefreshUI();
    }

    /// <summary>
    /// Redraws the table for the server's game status. Init, Result and Gambol rebuild from the
    /// last hold-card message, while Draw rebuilds from the scene info. Any status not listed in
    /// the switch changes nothing.
    /// </summary>
    private void RestoreGameState(JokerPokerProto.TableInfo table, JokerPokerProto.JokerGameStatus gameState)
    {
        switch (gameState)
        {
            case JokerPokerProto.JokerGameStatus.enGameState_Init:
            {
                Debug.Log("此时游戏应该是在初始状态");
                // The hold message is JSON wrapped in JSON: the outer game message is parsed
                // first, and its body.privatedata holds the hold-card payload. When no hold
                // message is stored, only the initial card animation plays.
                if (table.mLastHoldMsg != string.Empty)
                {
                    ClientProto.SC_CMD_GAME_MESSAGE holdMsg = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(table.mLastHoldMsg);
                    JokerPokerProto.SC_SUBS_HOLD_CARD holdCard = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(holdMsg.body.privatedata);
                    // A payload without cards falls back to the initial animation and returns,
                    // skipping every later step of the restore.
                    if (holdCard.cardList == null || holdCard.cardList.Length == 0)
                    {
                        Debug.Log("当前断线重连没有 收到卡牌信息 显示初始卡牌动画");
                        UIGame30SitchFruits.GetInstance().PlayInitialCardAnimation();
                        return;
                    }

                    cardRot = true;
                    myOdds = holdCard.iBet;
                    myWinCoin = holdCard.iWinScore;
                    int[] initCards = new int[holdCard.cardList.Length];
                    for (int i = 0; i < holdCard.cardList.Length; i++)
                    {
                        initCards[i] = holdCard.cardList[i];
                    }
                    // This log reads indexes 0, 1 and 4, so the card list must hold at least five
                    // cards to get past it.
                    Debug.Log("当前卡牌的长度" + initCards.Length + "第一个：" + initCards[0] + "第二个" + initCards[1] + "最后一个" + initCards[4]);

                    roomP.text = holdCard.periode.ToString();
                    changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
                    changeTitle.SetActive(false);
                    changeTitleS.SetActive(false);
                    SetDrawMode(false);
                    SetBetControlsActive(false);
                    SetCardButtonsActive(false);
                    UpdateJackpot((int)holdCard.localJackpotScore, (int)holdCard.onlineJackpotScore);
                    SetJackpotStart((int)holdCard.localJackpotScore, (int)holdCard.onlineJackpotScore);
                    UIGame30SitchFruits.GetInstance().ShowCards(initCards);
                    mCardR = false;

                    // A non-empty gambleButton list marks the hand as a win. The winning type is
                    // then shown and its cards highlighted; otherwise the lose routine is started.
                    if (holdCard.gambleButton != null && holdCard.gambleButton.Length > 0)
                    {
                        Debug.Log("我赢钱了");
                        cardWinType = holdCard.winCardType;
                        ShowWinCardType();
                        HighlightWinCards(holdCard.cardList, holdCard.winCardList);
                        winCardType.SetActive(true);
                        winCardTypeS.SetActive(true);
                    }
                    else
                    {
                        Debug.Log("我输钱了  HHHHHHHH" + mCardR);
                        StartCoroutine(ShowLoseRoutine(false));
                    }

                    // Sets the payout label of the row for winCardType to "0", using a zero-based
                    // index, so winCardType 1 clears row 0. This runs on losing hands too, so
                    // winCardType must be at least 1 there.
                    cardTypeOdds[holdCard.winCardType - 1].transform.Find("num").GetComponent<Text>().text = "0";
                    cardTypeOddsS[holdCard.winCardType - 1].transform.Find("num").GetComponent<Text>().text = "0";
                }
                else
                {
                    UIGame30SitchFruits.GetInstance().PlayInitialCardAnimation();
                }
                break;
            }
            case JokerPokerProto.JokerGameStatus.enGameState_In_DRAW:
            {
                mGameState = GameRunState.Gaming;
                // Starts from a default-constructed message, so an empty lastSubMessage leaves
                // myOdds and the period at that message's default values.
                JokerPokerProto.SC_SUBS_GAME_START gameStart = new JokerPokerProto.SC_SUBS_GAME_START();
                if (table.lastSubMessage != string.Empty)
                {
                    ClientProto.SC_CMD_GAME_MESSAGE startMsg = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(table.lastSubMessage);
                    gameStart = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAME_START>(startMsg.body.privatedata);
                }
                JokerPokerProto.Draw_Scene scene = JsonUtility.FromJson<JokerPokerProto.Draw_Scene>(table.sceneInfo);

                isDeal = true;
                cardRot = true;
                myOdds = gameStart.iBet;
                // Always allocates exactly five cards. A scene list longer than five throws in the
                // copy loop, and a shorter one leaves the remaining slots at 0.
                int[] drawCards = new int[5];
                for (int i = 0; i < scene.cardList.Length; i++)
                {
                    drawCards[i] = scene.cardList[i];
                }
                Debug.Log("当前卡牌的长度" + drawCards.Length + "第一个：" + drawCards[0] + "第二个" + drawCards[1] + "最后一个" + drawCards[4]);

                changeTitle.SetActive(true);
                changeTitleS.SetActive(true);
                roomP.text = gameStart.periode.ToString();
                changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
                // Shows the second deal/draw sprite, whereas RefreshRoomInfo resets it to the
                // first. The card buttons are enabled so the player can pick holds.
                dealOrDrw.transform.Find("Image").GetComponent<Image>().sprite = dealOrDraw[1];
                SetDrawMode(true);
                SetBetControlsActive(false);
                SetDealButtonActive(false);
                SetCardButtonsActive(true);
                UIGame30SitchFruits.GetInstance().ShowCards(drawCards);
                break;
            }
            case JokerPokerProto.JokerGameStatus.enGameState_In_RESULT:
            {
                if (table.lastSubMessage != string.Empty)
                {
                    ClientProto.SC_CMD_GAME_MESSAGE lastMsg = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(table.lastSubMessage);
                    // Both stored messages are parsed here. holdCard drives the display and
                    // balance, while lastCard only supplies the gamble buttons in the branch
                    // further down.
                    ClientProto.SC_CMD_GAME_MESSAGE holdMsg = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(table.mLastHoldMsg);
                    JokerPokerProto.SC_SUBS_HOLD_CARD holdCard = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(holdMsg.body.privatedata);
                    JokerPokerProto.SC_SUBS_HOLD_CARD lastCard = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(lastMsg.body.privatedata);
                    if (holdCard.cardList == null || holdCard.cardList.Length == 0)
                    {
                        Debug.Log("当前断线重连没有 收到卡牌信息 显示初始卡牌动画");
                        UIGame30SitchFruits.GetInstance().PlayInitialCardAnimation();
                        return;
                    }

                    cardRot = true;
                    myOdds = holdCard.iBet;
                    myWinCoin = holdCard.iWinScore;
                    int[] resultCards = new int[holdCard.cardList.Length];
                    for (int i = 0; i < holdCard.cardList.Length; i++)
                    {
                        resultCards[i] = holdCard.cardList[i];
                    }
                    Debug.Log("当前卡牌的长度" + resultCards.Length + "第一个：" + resultCards[0] + "第二个" + resultCards[1] + "最后一个" + resultCards[4]);

                    roomP.text = holdCard.periode.ToString();
                    changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
                    changeTitle.SetActive(false);
                    changeTitleS.SetActive(false);
                    SetDrawMode(false);
                    SetBetControlsActive(false);
                    SetCardButtonsActive(false);
                    UpdateJackpot((int)holdCard.localJackpotScore, (int)holdCard.onlineJackpotScore);
                    SetJackpotStart((int)holdCard.localJackpotScore, (int)holdCard.onlineJackpotScore);
                    UIGame30SitchFruits.GetInstance().ShowCards(resultCards);
                    mCardR = false;

                    // The animation masks are turned on only for the player role; audience viewers
                    // never see them.
                    if (state == PlayerRole.enPlayerMode_Game)
                    {
                        animMask.SetActive(true);
                        animMaskS.SetActive(true);
                    }

                    if (holdCard.gambleButton != null && holdCard.gambleButton.Length > 0)
                    {
                        Debug.Log("我赢钱了");
                        cardWinType = holdCard.winCardType;
                        ShowWinCardType();
                        HighlightWinCards(holdCard.cardList, holdCard.winCardList);
                        winCardType.SetActive(true);
                        if (state == PlayerRole.enPlayerMode_Game)
                        {
                            btnGmable.gameObject.SetActive(true);
                            saveBtn.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        Debug.Log("我输钱了  HHHHHHHH" + mCardR);
                        animMask.SetActive(false);
                        animMaskS.SetActive(false);
                        StartCoroutine(ShowLoseRoutine(false));
                    }

                    // When the last sub-message is subcmd 17, the gamble and save choices are
                    // hidden and, for a won hand, the winning row is cleared. Any other
                    // sub-message restores the balance and the gamble buttons instead.
                    if (lastMsg.subcmd == 17)
                    {
                        animMask.SetActive(false);
                        animMaskS.SetActive(false);
                        btnGmable.gameObject.SetActive(false);
                        saveBtn.gameObject.SetActive(false);
                        if (holdCard.gambleButton != null && holdCard.gambleButton.Length > 0)
                        {
                            cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";
                            cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";
                        }
                    }
                    else
                    {
                        // For any last sub-message other than 17, the balance is taken from the
                        // hold payload's allPacketJetton and shown.
                        myMoney = holdCard.allPacketJetton;
                        textMoney.text = CoinFormatter.MoneyMinus(holdCard.allPacketJetton);
                        if (lastCard.gambleButton != null && lastCard.gambleButton.Length > 0)
                        {
                            // Replaces the player's gamble button list with a fresh list copied
                            // from the last message. If that message has no buttons, the existing
                            // list is kept.
                            myPlayer.GambleButtons = new List<int>();
                            for (int i = 0; i < lastCard.gambleButton.Length; i++)
                            {
                                myPlayer.GambleButtons.Add(lastCard.gambleButton[i]);
                            }
                        }
                    }
                }
                break;
            }
            case JokerPokerProto.JokerGameStatus.enGameState_In_GAMBOL:
            {
                // Opens the gamble page only when none is held yet, then restores it from the
                // table's sceneInfo and the current player. This happens before the hold message
                // is parsed, so the page is restored even when the card list turns out empty.
                if (mGamble == null)
                {
                    mGamble = PageManager.OpenPage(PageManager.FiveJokerGamblePrefab, PlayerPrefKeys.FiveJokerName);
                }
                if (mGamble != null)
                {
                    UIGame30Gamble gamble = mGamble.GetComponent<UIGame30Gamble>();
                    gamble.RestoreGamble(table.sceneInfo, myPlayer);
                }

                ClientProto.SC_CMD_GAME_MESSAGE holdMsg = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(table.mLastHoldMsg);
                JokerPokerProto.SC_SUBS_HOLD_CARD holdCard = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(holdMsg.body.privatedata);
                if (holdCard.cardList == null || holdCard.cardList.Length == 0)
                {
                    Debug.Log("当前断线重连没有 收到卡牌信息 显示初始卡牌动画");
                    UIGame30SitchFruits.GetInstance().PlayInitialCardAnimation();
                    return;
                }

                cardRot = true;
                myOdds = holdCard.iBet;
                myWinCoin = holdCard.iWinScore;
                int[] gambleCards = new int[holdCard.cardList.Length];
                for (int i = 0; i < holdCard.cardList.Length; i++)
                {
                    gambleCards[i] = holdCard.cardList[i];
                }

                roomP.text = holdCard.periode.ToString();
                changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
                changeTitle.SetActive(false);
                changeTitleS.SetActive(false);
                SetDrawMode(false);
                SetBetControlsActive(false);
                SetCardButtonsActive(false);
                UpdateJackpot((int)holdCard.localJackpotScore, (int)holdCard.onlineJackpotScore);
                SetJackpotStart((int)holdCard.localJackpotScore, (int)holdCard.onlineJackpotScore);
                UIGame30SitchFruits.GetInstance().ShowCards(gambleCards);
                mCardR = false;

                if (holdCard.gambleButton != null && holdCard.gambleButton.Length > 0)
                {
                    Debug.Log("我赢钱了");
                    cardWinType = holdCard.winCardType;
                    ShowWinCardType();
                    HighlightWinCards(holdCard.cardList, holdCard.winCardList);
                    winCardType.SetActive(true);
                }

                // The masks and the gamble and save buttons on both widget sets are hidden
                // whatever the hand's outcome.
                animMask.SetActive(false);
                btnGmable.gameObject.SetActive(false);
                saveBtn.gameObject.SetActive(false);
                animMaskS.SetActive(false);
                btnGmableS.gameObject.SetActive(false);
                saveBtnS.gameObject.SetActive(false);
                // On a losing hand cardWinType is not updated above, so this clears the row left
                // from an earlier value. That value must be at least 1 for the index to be valid.
                cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";
                cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Text>().text = "0";
                break;
            }
        }
    }

    /// <summary>
    /// Pushes both scores to the jackpot display and records them as the start values that
    /// RefreshRoomInfo zeroes at the beginning of a refresh.
    /// </summary>
    private void SetJackpotStart(int localScore, int onlineScore)
    {
        JokerpotBounS.SetOnlineJackpot(onlineScore);
        JokerpotBounS.SetLocalJackpot(localScore);
        localStart = localScore;
        onlineStart = onlineScore;
    }

    /// <summary>
    /// Divides by curRoomType using integer division, so 5000 with a room type of 100 gives 50 and
    /// any remainder is dropped. A curRoomType of zero throws a DivideByZeroException.
    /// </summary>
    private long ToRoomUnits(long value)
    {
        return value / curRoomType;
    }

    /// <summary>
    /// Only stores the flag in animaEnd; nothing in this method acts on it.
    /// </summary>
    public void SetAnimationEnded(bool ended)
    {
        animaEnd = ended;
    }
}
