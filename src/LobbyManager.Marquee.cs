/*
 * Turns server push messages for the lobby into client-side effects. Most handlers parse the
 * envelope as a game message, deserialize its privatedata JSON into a game-specific payload, wrap
 * that payload in the game's event type with an Id, and broadcast it through GlobalEventNotify,
 * usually with event code 9. Many of them first pass the payload's logicSeq to CheckLogicSeq, so
 * the sequence check comes before any listener reacts. The marquee handler builds a localized
 * announcement line, puts the game id in front and a key starting with "^" after it, and enqueues
 * it on MarqueeQueue(). Room entry chooses between staying on login, going home, re-entering or
 * switching to the game state, and keeps cachedRoomId and roomEnterBody for later use.
 */
using UnityEngine;
using System;
using System.Collections;

using System.Collections.Generic;
using UI;
using UnityEngine.UI;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    /// <summary>
    /// Builds at most one marquee line per SC_CMD_MARQUEE_MSG. A tmpId of 209 uses a jackpot
    /// template and 208 uses a win-big template. In both, szParamList positions 0, 1 and 2 fill
    /// {NAME}, {ROOMID} and {MONEY}, and later positions feed {CARDTYPE}. A negative tmpId takes
    /// the first parameter as literal text. Any other tmpId leaves str null, so nothing is queued.
    /// </summary>
    void HandleMarqueeMessage(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            // Suffix added to every queued line. It stays "^" unless the game is 6 and a fifth
            // parameter exists, in which case that parameter is appended after the caret.
            string key = "^";
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_MARQUEE_MSG>();
            string str = null;

            if (gameMessage.body.tmpId == 209)
            {
                // The jackpot template is only loaded when there are at least three parameters.
                if (gameMessage.body.szParamList.Length > 2)
                {
                    // Games 6 and 30 use the Game6TextKey jackpot text. Every other game uses the
                    // LocKeys one.
                    if (gameMessage.body.gameid != "6" && gameMessage.body.gameid != "30")
                    {
                        str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_MARQUEE_MSG_JACKPOT);
                        str = str.Replace("{NAME}", gameMessage.body.szParamList[0]);
                        str = str.Replace("{ROOMID}", gameMessage.body.szParamList[1]);
                        str = str.Replace("{MONEY}", gameMessage.body.szParamList[2]);
                    }
                    else
                    if (gameMessage.body.gameid == "30")
                    {
                        str = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_MARQUEE_MSG_JACKPOT);
                        str = str.Replace("{NAME}", gameMessage.body.szParamList[0]);
                        str = str.Replace("{ROOMID}", gameMessage.body.szParamList[1]);
                        // Game 30 takes {MONEY} from the fifth parameter instead of the third. It
                        // blanks {MONEY} when only three or four parameters arrive.
                        str = str.Replace("{MONEY}", gameMessage.body.szParamList.Length > 4 ? gameMessage.body.szParamList[4] : string.Empty);
                    }
                    else
                    {
                        str = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_MARQUEE_MSG_JACKPOT);
                        str = str.Replace("{NAME}", gameMessage.body.szParamList[0]);
                        str = str.Replace("{ROOMID}", gameMessage.body.szParamList[1]);
                        str = str.Replace("{MONEY}", gameMessage.body.szParamList[2]);
                    }

                }

                // Fills {CARDTYPE} according to the game id, using the fourth parameter as a card
                // code for games 4, 5 and 17.
                if (gameMessage.body.gameid == "4")
                {
                    if (gameMessage.body.szParamList.Length > 3)
                    {
                        int cardType = 0;

                        // For game 4 in this 209 branch, a non-numeric code skips replacement, so
                        // the {CARDTYPE} placeholder stays in the text.
                        if (int.TryParse(gameMessage.body.szParamList[3], out cardType))
                        {
                            // Game 4 codes map to consecutive LocKeys starting at 153. Codes 11
                            // and 12 are first folded to 2 and 3, and the key is then 153 + code -
                            // 1. So code 1 gives 153, code 11 gives 154 and code 12 gives 155.
                            int cardTypeResKey = 153;
                            if (cardType == 11)
                            {
                                cardType = 2;
                            }
                            else if (cardType == 12)
                            {
                                cardType = 3;
                            }
                            cardTypeResKey += cardType - 1;

                            // A code below 1 would point below 153, so it is logged and the
                            // placeholder is blanked.
                            if (cardType - 1 < 0)
                            {
                                Debug.LogError("Wrong!!! no cardType:" + cardType);
                                str = str.Replace("{CARDTYPE}", string.Empty);
                            }
                            else
                            {
                                str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)cardTypeResKey));
                            }
                        }
                    }
                }
                else if (gameMessage.body.gameid == "5")
                {
                    if (gameMessage.body.szParamList.Length > 3)
                    {
                        int cardType = 0;

                        if (int.TryParse(gameMessage.body.szParamList[3], out cardType))
                        {
                            // Game 5 remaps server codes 2, 3, 4 and 5 to LocKeys2 values 78, 79,
                            // 77 and 76. Any other code is kept unchanged, so a raw code already
                            // in 76..79 also passes the range check below.
                            if (cardType == 2)
                                cardType = 78;
                            else
                            if (cardType == 5)
                                cardType = 76;
                            else if (cardType == 3)
                                cardType = 79;
                            else if (cardType == 4)
                                cardType = 77;

                            // Any value outside 76..79 after remapping, for example code 1, is
                            // logged and the placeholder is blanked.
                            if (cardType > 79 || cardType < 76)
                            {
                                Debug.LogError("Wrong!!! no cardType:" + cardType);
                                str = str.Replace("{CARDTYPE}", string.Empty);
                            }
                            else
                            {
                                str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys2)cardType));
                            }
                        }
                    }
                }
                else if (gameMessage.body.gameid == "6")
                {
                    if (gameMessage.body.szParamList.Length > 4)
                    {
                        // Game 6 inserts the fifth parameter verbatim and also appends it to the
                        // suffix. For example, a fifth parameter "X" makes the key "^X".
                        str = str.Replace("{CARDTYPE}", gameMessage.body.szParamList[4]);
                        key += gameMessage.body.szParamList[4];
                    }
                    else
                    {
                        str = str.Replace("{CARDTYPE}", string.Empty);
                    }
                }
                else if (gameMessage.body.gameid == "17")
                {
                    if (gameMessage.body.szParamList.Length > 3)
                    {
                        int cardType = 0;
                        if (int.TryParse(gameMessage.body.szParamList[3], out cardType))
                        {
                            // Game 17 maps codes to consecutive Game17TextKey values starting at
                            // 34. Code 1 gives 34 and code 4 gives 37. Codes above 4 are logged
                            // and the placeholder is blanked.
                            if (cardType > 4)
                            {
                                Debug.LogError("Wrong!!! no cardType:" + cardType);
                                str = str.Replace("{CARDTYPE}", string.Empty);
                            }
                            else
                            {
                                str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((Game17TextKey)(34 + cardType - 1)));
                            }

                            // When the announced name (first parameter) differs from the logged-in
                            // account's name, the numeric code and a backtick go in front. For
                            // example, code 3 gives "3`" + text. The game id prefix is added ahead
                            // of that at the end.
                            if (!gameMessage.body.szParamList[0].Equals(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.name))
                            {
                                str = cardType + "`" + str;
                            }
                        }
                    }
                }
                else if (gameMessage.body.gameid == "30")
                {
                    if (gameMessage.body.szParamList.Length > 3)
                    {
                        Debug.Log("接收到5JOKer消息111111111111111");

                        // Game 30 selects the room given in the fourth parameter, then reads
                        // RoomStatus to pick the text. int.Parse throws a FormatException on a
                        // non-numeric value, whereas the other games use TryParse.
                        set_SelectedRoomId(int.Parse(gameMessage.body.szParamList[3]));
                        int cardType = 0;
                        // RoomStatus 11 maps to GameStrings 35 and 12 maps to 34. Any other status
                        // is cast straight to GameStrings.
                        if (RoomStatus == 11)
                        {
                            cardType = 35;
                        }
                        else if (RoomStatus == 12)
                        {
                            cardType = 34;
                        }
                        else
                        {
                            cardType = RoomStatus;
                        }
                        str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((GameStrings)cardType));
                    }
                    else
                    {
                        str = str.Replace("{CARDTYPE}", string.Empty);
                    }
                }


            }
            else if (gameMessage.body.tmpId == 208)
            {
                // The win-big template is loaded only with three or more parameters. Unlike the
                // jackpot case, it is the same text for every game.
                if (gameMessage.body.szParamList.Length > 2)
                {
                    str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_MARQUEE_MSG_WINBIG);
                    str = str.Replace("{NAME}", gameMessage.body.szParamList[0]);
                    str = str.Replace("{ROOMID}", gameMessage.body.szParamList[1]);
                    str = str.Replace("{MONEY}", gameMessage.body.szParamList[2]);
                }

                Debug.LogError("gameMessage.body.szParamList.Length" + gameMessage.body.szParamList.Length);

                // Card-type handling for 208 follows the 209 steps with three differences. Game 4
                // blanks {CARDTYPE} when the code is missing or non-numeric. Game 17 has no branch
                // of its own. Every unlisted game falls to the final else, which blanks the
                // placeholder.
                if (gameMessage.body.gameid == "4")
                {
                    if (gameMessage.body.szParamList.Length > 3)
                    {
                        Debug.LogError("gameMessage.body.szParamList3" + gameMessage.body.szParamList[3]);

                        int cardType = 0;
                        if (int.TryParse(gameMessage.body.szParamList[3], out cardType))
                        {
                            // Same LocKeys offset as for jackpots. For example, code 12 becomes 3,
                            // so the key is 153 + 2 = 155.
                            int cardTypeResKey = 153;


                            if (cardType == 11)
                            {
                                cardType = 2;
                            }
                            else if (cardType == 12)
                            {
                                cardType = 3;
                            }

                            cardTypeResKey += cardType - 1;

                            if (cardType - 1 < 0)
                            {
                                Debug.LogError("Wrong!!! no cardType:" + cardType);
                                str = str.Replace("{CARDTYPE}", string.Empty);
                            }
                            else
                            {
                                str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)cardTypeResKey));
                            }
                        }
                        else
                        {
                            str = str.Replace("{CARDTYPE}", string.Empty);
                        }
                    }
                    else
                    {
                        str = str.Replace("{CARDTYPE}", string.Empty);
                    }
                }
                else if (gameMessage.body.gameid == "5")
                {
                    if (gameMessage.body.szParamList.Length > 3)
                    {
                        int cardType = 0;
                        if (int.TryParse(gameMessage.body.szParamList[3], out cardType))
                        {
                            // Same 2/3/4/5 to 78/79/77/76 remapping as in the jackpot branch.
                            if (cardType == 2)
                                cardType = 78;
                            else
                            if (cardType == 5)
                                cardType = 76;
                            else if (cardType == 3)
                                cardType = 79;
                            else if (cardType == 4)
                                cardType = 77;

                            if (cardType > 79 || cardType < 76)
                            {
                                Debug.LogError("Wrong!!! no cardType:" + cardType);
                                str = str.Replace("{CARDTYPE}", string.Empty);
                            }
                            else
                            {
                                str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys2)cardType));
                            }
                        }
                    }
                }
                else if (gameMessage.body.gameid == "6")
                {
                    if (gameMessage.body.szParamList.Length > 4)
                    {
                        // As for jackpots, the fifth parameter is both shown in the text and
                        // appended to the key.
                        str = str.Replace("{CARDTYPE}", gameMessage.body.szParamList[4]);
                        key += gameMessage.body.szParamList[4];
                    }
                    else
                    {
                        str = str.Replace("{CARDTYPE}", string.Empty);
                    }
                }
                else if (gameMessage.body.gameid == "30")
                {
                    if (gameMessage.body.szParamList.Length > 3)
                    {
                        // The room is selected before RoomStatus is read, matching the order used
                        // in the jackpot branch for game 30.
                        set_SelectedRoomId(int.Parse(gameMessage.body.szParamList[3]));
                        Debug.Log("接收到5JOKer消息22222222222222");

                        int cardType = 0;
                        // Status 11 becomes GameStrings 35, 12 becomes 34, and any other status is
                        // used directly.
                        if (RoomStatus == 11)
                        {
                            cardType = 35;
                        }
                        else if (RoomStatus == 12)
                        {
                            cardType = 34;
                        }
                        else
                        {
                            cardType = RoomStatus;
                        }
                        str = str.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((GameStrings)cardType));
                    }
                    else
                    {
                        str = str.Replace("{CARDTYPE}", string.Empty);
                    }
                }
                else
                {
                    // Games without a branch here, game 17 included, get the {CARDTYPE}
                    // placeholder removed.
                    str = str.Replace("{CARDTYPE}", string.Empty);
                }
            }
            else if (gameMessage.body.tmpId < 0 && gameMessage.body.szParamList.Length > 0)
            {
                // With a negative tmpId, the first parameter is the whole message and no template
                // is used.
                str = gameMessage.body.szParamList[0];
                // Game 7 puts a two-character tag from the second parameter in front when that
                // parameter is "0", "24", "36" or "50"; "0" is written as "00". Any other value
                // leaves the text untagged. Example: gameid "7" with params ["Hi", "24"] queues
                // "7" + "24Hi" + "^" = "724Hi^".
                if (gameMessage.body.gameid == "7")
                {
                    if (gameMessage.body.szParamList[1] == "0")
                    {
                        str = "00" + str;
                    }
                    else if (gameMessage.body.szParamList[1] == "24")
                    {
                        str = "24" + str;
                    }
                    else if (gameMessage.body.szParamList[1] == "36")
                    {
                        str = "36" + str;
                    }
                    else if (gameMessage.body.szParamList[1] == "50")
                    {
                        str = "50" + str;
                    }
                }
            }

            // Only a line that was actually built is queued. The game id, or "0" when gameid is
            // null, goes in front and the key goes after. For example, gameid "4" with text T
            // queues "4T^".
            if (str != null)
            {
                str = (gameMessage.body.gameid ?? "0") + str;
                str += key;
                MarqueeQueue().Enqueue(str);
            }
        }
    }

    /// <summary>
    /// Decodes a history-detail reply's privatedata as a roulette detail payload. It is sent inside
    /// a SicboEvent with Id 15 on event code 9, without a logicSeq check.
    /// </summary>
    void OnQueryHistoryDetail(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            RouletteProto.SC_SUBS_QUERY_HISTORY_Detail body = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY_Detail>(gameMessage.body.privatedata);
            SicboEvent e = new SicboEvent
            {
                Id = 15,
                scSubsQueryHistoryDetail = body
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, e);
        }
    }

    /// <summary>
    /// Shows the wait popup, then sends command 89 with the query date and hal in its body. The
    /// JSON is written by JsonUtility and sent raw over the socket.
    /// </summary>
    public void RequestWinLoseReport(int opType, string date, int hal)
    {
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        ClientProto.CS_CMD_QUERY_TRANS_WINLOSE cmd = new ClientProto.CS_CMD_QUERY_TRANS_WINLOSE();
        cmd.cmd = 89;
        cmd.body = new ClientProto.CS_CMD_QUERY_TRANS_WINLOSE_body();
        cmd.body.queryDate = date;
        cmd.body.hal = hal;
        string json = JsonUtility.ToJson((object)cmd);
        SocketManager.SendRaw(json, false);
    }

    /// <summary>
    /// Poker7 call-in. The payload's logicSeq is checked before the event with Id 1 is broadcast.
    /// </summary>
    void OnCallIn(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_CALL_IN body = JsonUtility.FromJson<Poker7Proto.SC_SUBS_CALL_IN>(gameMessage.body.privatedata);

            Poker7Event e;
            e = new Poker7Event();
            e.Id = 1;
            e.callIn = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, e);
        }
    }
    /// <summary>
    /// Decodes the leave message as a JokerPoker payload and broadcasts it as JokerEventData with
    /// Id 8. No logicSeq check is made here.
    /// </summary>
    void OnLeave(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            JokerPokerProto.SC_SUBS_LEAVE body = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_LEAVE>(gameMessage.body.privatedata);

            JokerEventData e;
            e = new JokerEventData();
            e.Id = 8;
            e.scSubsLeave = body;

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, e);
        }
    }
    /// <summary>
    /// Prisalix ball list. The payload travels as PrisalixEvent2 with Id 13 on code 9, without a
    /// sequence check.
    /// </summary>
    void OnPrisalixQueryBallList(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            PRISALIXProto.SC_SUBS_QUERY_BALL_LIST body = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_QUERY_BALL_LIST>(gameMessage.body.privatedata);

            PrisalixEvent2 e = new PrisalixEvent2()
            {
                Id = 13,
                SC_SUBS_QUERY_BALL_LIST = body
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, e);
        }
    }
    /// <summary>
    /// Only a failed auto-sitdown has an effect here. The wait popup is closed and the server's
    /// reason is shown as a tip. On success this handler does nothing.
    /// </summary>
    void OnAutoSitdown(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var msg = rdr.Parse<ClientProto.SC_CMD_AUTO_SITDOWN>();

            if (!msg.body.result)
            {
                PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
                GameManager.ShowErrorTips(msg.body.reason, GameManager.MessageBoxKind.enType_Tip, string.Empty);
            }
        }
    }
    /// <summary>
    /// Handles the room-enter reply. On success, the game must pass the critical-state check and
    /// appear in the installed list before the client enters or re-enters the game state. On
    /// failure, the server's error is shown in the tips page.
    /// </summary>
    void OnRoomEnter(JsonEnvelope rdr)
    {
        Debug.Log("===========HandRoomEnterEvent===========");
        if (rdr != null)
        {
            Debug.LogError("TIME:" + System.DateTime.Now.Second + ":" + System.DateTime.Now.Millisecond);
            PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);

            // Event 8 is raised with no payload before the reply is parsed, so it fires for both
            // success and failure.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(8, null);

            var gameMessage = rdr.Parse<ClientProto.SC_CMD_ROOM_ENTER>();

            if (gameMessage.body.result)
            {
                string msgKey = gameMessage.body.gameid;

                // A game that fails GetGameCriticalState cannot be entered. The error text names
                // the game and turns {HC} into a line break.
                if (!LMMonoSingleton<GameManager>.GetInstance().GetGameCriticalState(msgKey))
                {
                    PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
                    string str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_LOAD_SCENE_ERROR);
                    str = str.Replace("{GAMENAME}", PlayerPrefKeys.GetLocalizedGameName(msgKey));
                    str = str.Replace("{HC}", "\n");

                    // From the login state, the error is shown in place unless the top page is
                    // already the alternate message box, which keeps a second box from opening.
                    // From any other state, the text is handed to LoginManager as the
                    // back-to-login reason and the client switches to login.
                    if (StateManager.GetLastStateName() == "CStateLogin")
                    {
                        PageManager.ClosePopupByKey(PageManager.AnnouncementPagePrefab);
                        if (PageManager.GetTopPageNameAlt() != System.IO.Path.GetFileName(PageManager.MessageBoxPageAltPath()))
                        {
                            GameManager.ShowErrorTips(str, GameManager.MessageBoxKind.enType_Box, string.Empty);
                        }
                    }
                    else
                    {
                        LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = str;
                        StateManager.SwitchState("CStateLogin", false);
                    }

                    return;
                }

                // The game id must equal one of the ids from GetHavedGame; CompareTo returning 0
                // counts as a match.
                bool bHave = false;
                string[] games = LMMonoSingleton<GameManager>.GetInstance().GetHavedGame();

                foreach (string key in games)
                {
                    if (key.CompareTo(gameMessage.body.gameid) == 0)
                    {
                        bHave = true;
                        break;
                    }
                }

                // For a game that is not in the list, its id is kept in cachedRoomId and the
                // client goes home. The status message is the KEY_STILL_AT_GAME text with that
                // game's name filled in.
                if (!bHave)
                {
                    Debug.Log("have no game !");
                    cachedRoomId = gameMessage.body.gameid;

                    StateManager.SwitchState("CStateHome", false);

                    LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_STILL_AT_GAME).Replace("{GAMENAME}", PlayerPrefKeys.GetLocalizedGameName(cachedRoomId));

                    return;
                }
                else
                {
                    // On a match, the cached id is cleared and the reply body is stored before any
                    // state change, so it is already in place when the switch below runs.
                    cachedRoomId = null;
                    roomEnterBody = gameMessage.body;
                }

                // In the game state, a RoomReenterEvent is raised on code 14 instead of switching
                // state. In the login state no switch happens, but roomEnterBody is still kept.
                if (StateManager.GetLastStateName() == "CStateGame")
                {
                    Debug.LogError("reEnter:" + rdr);
                    LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(14, default(RoomReenterEvent));
                }
                else if (StateManager.GetLastStateName() != "CStateLogin")
                {
                    StateManager.SwitchState("CStateGame", false);
                }
            }
            else
            {
                // A failed entry closes both popups and opens the tips page. A numeric errmsg is
                // treated as a LocKeys id and localized; any other errmsg is shown as sent.
                PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
                PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);

                GameObject main = PageManager.OpenPage(PageManager.TipsPagePath(), false);
                if (main != null)
                {
                    UITipsPage tipsPage = main.GetComponent<UITipsPage>();
                    if (tipsPage != null)
                    {
                        int keyId = 0;
                        if (int.TryParse(gameMessage.body.errmsg, out keyId))
                        {
                            tipsPage.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)keyId), 1f);
                        }
                        else
                        {
                            tipsPage.ShowTips(gameMessage.body.errmsg, 1f);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Domino add-chips. The sequence is checked, then DominoEvent Id 14 is broadcast on code 9.
    /// </summary>
    void OnDominoAddChips2(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            DominoProto.SC_SUBS_ADD_CHIPS body = JsonUtility.FromJson<DominoProto.SC_SUBS_ADD_CHIPS>(gameMessage.body.privatedata);

            DominoEvent notify;
            notify = new DominoEvent();
            notify.Id = 14;
            notify.addChips = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }
    }
    /// <summary>
    /// The net-tips popup closes even when rdr is null. Each hisList entry is copied into a new
    /// list, and a GameHistoryEvent goes out on code 11.
    /// </summary>
    void OnQueryGameHistory2(JsonEnvelope rdr)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);

        if (rdr != null)
        {
            var recv = rdr.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
            if (recv != null)
            {
                GameHistoryEvent notify;
                notify = new GameHistoryEvent();
                notify.msgHistory = new System.Collections.Generic.List<string>();
                notify.msgHistory.Clear();

                for (int i = 0; i < recv.body.hisList.Length; i++)
                {
                    notify.msgHistory.Add(recv.body.hisList[i]);
                }

                LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(11, notify);
            }

        }
    }
    /// <summary>
    /// Domino hand cards. The logicSeq is checked before DominoEvent Id 1 carries the payload to
    /// listeners.
    /// </summary>
    void OnDominoSendHandCard(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            DominoProto.SC_SUBS_SEND_HAND_CARD body = JsonUtility.FromJson<DominoProto.SC_SUBS_SEND_HAND_CARD>(gameMessage.body.privatedata);

            DominoEvent notify;
            notify = new DominoEvent();
            notify.Id = 1;
            notify.sendHandCard = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }

    }

    /// <summary>
    /// Sends chat command 17. The content type is 3 when isSubscribe is true and 2 otherwise, and
    /// the message text goes in tent.
    /// </summary>
    public void SendChatMessage2(bool isSubscribe, string msg)
    {
        ClientProto.CS_CMD_CHAT cmd = new ClientProto.CS_CMD_CHAT();
        cmd.cmd = 17;
        cmd.body = new ClientProto.CS_CMD_CHAT_body();
        cmd.body.content = new ClientProto.chatContent();
        cmd.body.content.type = isSubscribe ? 3 : 2;
        cmd.body.content.tent = msg;
        string json = JsonUtility.ToJson((object)cmd);
        SocketManager.SendRaw(json, false);
    }

    /// <summary>
    /// SuperDragonDeluxe balance refresh, sent as Id 18. No logicSeq check is made.
    /// </summary>
    void OnSuperDragonRefreshBalance(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SuperDragonDeluxeProto.SC_SUBS_REFRESH_BALANCE body = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_REFRESH_BALANCE>(gameMessage.body.privatedata);

            SuperDragonDeluxeEvent notify = new SuperDragonDeluxeEvent()
            {
                Id = 18,
                refreshBalance = body
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }
    }

    /// <summary>
    /// Dadu will-lobby. The sequence is checked, then DaduEvent Id 4 is broadcast.
    /// </summary>
    void OnDaduWillLobby(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            DaduProto.SC_SUBS_WILL_LOBBY body = JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_LOBBY>(gameMessage.body.privatedata);

            DaduEvent notify;
            notify = new DaduEvent();
            notify.Id = 4;
            notify.DADU_SC_SUBS_WILL_LOBBY = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }
    }

    /// <summary>
    /// Dragons5 gamble-select start, carried in message12 with Id 12 and no sequence check.
    /// </summary>
    void OnDragons5GambleSelectStart(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Dragons5Proto.SC_SUBS_GAMBLE_SELECT_START body = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAMBLE_SELECT_START>(gameMessage.body.privatedata);

            Dragons5Event notify = new Dragons5Event()
            {
                Id = 12,
                message12 = body
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }
    }

    /// <summary>
    /// The net-tips popup is closed first, even when rdr is null. pendingPassword is written to
    /// PlayerPrefs only when the server reports success, so a failed change leaves the stored login
    /// password as it was.
    /// </summary>
    void OnChangePassword(JsonEnvelope rdr)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);

        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_CHANGE_PASSWD>();

            if (gameMessage.body.result)
            {
                PlayerPrefs.SetString(PlayerPrefKeys.LoginPasswordKey, pendingPassword);
            }

        }
    }

    /// <summary>
    /// BandarQ will-same-game. The logicSeq is checked before BandarQEvent Id 3 is broadcast.
    /// </summary>
    void OnBandarQWillSameGame2(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_WILL_SAME_GAME body = JsonUtility.FromJson<BandarQProto.SC_SUBS_WILL_SAME_GAME>(gameMessage.body.privatedata);

            BandarQEvent e;
            e = new BandarQEvent();
            e.Id = 3;
            e.WillSameGame = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, e);
        }
    }

    /// <summary>
    /// BandarQ will-lobby. The sequence is checked, then Id 4 is broadcast.
    /// </summary>
    void OnBandarQWillLobby(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_WILL_LOBBY body = JsonUtility.FromJson<BandarQProto.SC_SUBS_WILL_LOBBY>(gameMessage.body.privatedata);

            BandarQEvent notify;
            notify = new BandarQEvent();
            notify.Id = 4;
            notify.WillLobby = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }
    }

    /// <summary>
    /// Wraps the messageQueue field. The setter replaces the whole queue, so code still holding the
    /// old reference keeps the old queue.
    /// </summary>
    public Queue<string> MessageQueue
    {
        get
        {
            return messageQueue;
        }
        set
        {
            messageQueue = value;
        }
    }

    /// <summary>
    /// Domino notice-bet. The sequence is checked, then DominoEvent Id 3 is broadcast.
    /// </summary>
    void OnDominoNoticeBet2(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            DominoProto.SC_SUBS_NOTICE_BET body = JsonUtility.FromJson<DominoProto.SC_SUBS_NOTICE_BET>(gameMessage.body.privatedata);

            DominoEvent notify;
            notify = new DominoEvent();
            notify.Id = 3;
            notify.noticeBet = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }

    }

    /// <summary>
    /// BandarQ card comparison result. The sequence is checked, then Id 6 is broadcast.
    /// </summary>
    void OnBandarQCompCards(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_COMP_CARDS_RES body = JsonUtility.FromJson<BandarQProto.SC_SUBS_COMP_CARDS_RES>(gameMessage.body.privatedata);

            BandarQEvent notify;
            notify = new BandarQEvent();
            notify.Id = 6;
            notify.sendCompCards = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }

    }


    #region receive cmd
    /// <summary>
    /// Dragons5 room list. The wait popup is closed before the null check. The payload goes out as
    /// a Dragons5RoomListEvent on code 37 with no Id set.
    /// </summary>
    void OnDragons5QueryRoomList(JsonEnvelope rdr)
    {
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        MonoBehaviour.print("HandQueryRoomListEvent_Game7 ok");
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_QUERY_ROOMLIST body = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_QUERY_ROOMLIST>(gameMessage.body.privatedata);

            Dragons5RoomListEvent e = new Dragons5RoomListEvent()
            {
                RoomList = body
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(37, e);
        }
    }

    /// <summary>
    /// Dragons5 game start, sent as Id 1 in scStart with no logicSeq check.
    /// </summary>
    void OnDragonsGameStart(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Dragons5Proto.SC_SUBS_GAME_START body = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START>(gameMessage.body.privatedata);

            Dragons5Event notify = new Dragons5Event()
            {
                Id = 1,
                scStart = body
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);

        }
    }

    /// <summary>
    /// Texas card comparison. The sequence is checked, then TexasEvent Id 5 is broadcast.
    /// </summary>
    void OnTexasCompCards(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            TexaspokerProto.SC_SUBS_COMP_CARDS_RES body = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_COMP_CARDS_RES>(gameMessage.body.privatedata);

            TexasEvent notify;
            notify = new TexasEvent();
            notify.Id = 5;
            notify.compareCards = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }
    }

    /// <summary>
    /// TelriVex broadcast bet change, sent as Id 10 with no sequence check.
    /// </summary>
    void OnTelriVexChangeBet(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            TelriVexProto.SC_SUBS_BROAD_CHANGE_BET body = JsonUtility.FromJson<TelriVexProto.SC_SUBS_BROAD_CHANGE_BET>(gameMessage.body.privatedata);

            TelriVexEvent notify = new TelriVexEvent()
            {
                Id = 10,
                msg = body
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }
    }

    /// <summary>
    /// Reset runs first, then lobby handlers are registered, then chat resources are loaded.
    /// Handlers are therefore registered only after the state has been cleared.
    /// </summary>
    public void Init()
    {
        Reset();
        RegisterLobbyHandlers();
        LoadChatResources();
    }

    /// <summary>
    /// Texas pot list. The sequence is checked, then TexasEvent Id 12 is broadcast.
    /// </summary>
    void OnTexasUpdatePotList(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            TexaspokerProto.SC_SUBS_UPDATE_POTLIST body = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_UPDATE_POTLIST>(gameMessage.body.privatedata);

            TexasEvent notify;
            notify = new TexasEvent();
            notify.Id = 12;
            notify.PotList = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }
    }

    /// <summary>
    /// BandarQ will-standup. The sequence is checked, then Id 5 is broadcast.
    /// </summary>
    void OnBandarQStandup(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            Debug.Log("进入Standup方法");
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_WILL_STANDUP body = JsonUtility.FromJson<BandarQProto.SC_SUBS_WILL_STANDUP>(gameMessage.body.privatedata);

            BandarQEvent notify;
            notify = new BandarQEvent();
            notify.Id = 5;
            notify.BANDARQ_SC_SUBS_WILL_STANDUP = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }
    }

    /// <summary>
    /// Roulette send-bet, sent as RouletteEvent Id 1 with no sequence check.
    /// </summary>
    void OnRouletteSendBet(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            RouletteProto.SC_SUBS_SEND_BET body = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET>(gameMessage.body.privatedata);

            RouletteEvent e = new RouletteEvent()
            {
                Id = 1,
                scSubsSendBet = body
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, e);
        }
    }

    /// <summary>
    /// Read-only; callers can read fallbackChair through it but cannot change it.
    /// </summary>
    public int FallbackChair
    {
        get
        {
            return fallbackChair;
        }
    }
    /// <summary>
    /// Prisalix bet confirmation, sent as PrisalixEvent2 Id 2 on code 9.
    /// </summary>
    void OnPrisalixSendBetConfirm(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            PRISALIXProto.SC_SUBS_SEND_BET_CONFIRM body = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_SEND_BET_CONFIRM>(gameMessage.body.privatedata);

            PrisalixEvent2 e = new PrisalixEvent2()
            {
                Id = 2,
                SC_SUBS_SEND_BET_CONFIRM = body
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, e);
        }
    }

    /// <summary>
    /// The net-tips popup is closed first. The result flags are copied over and each betList entry
    /// is added to a new list, then the LotteryHistoryEvent goes out on code 11, the same code used
    /// for game history.
    /// </summary>
    void OnLotteryHistory(JsonEnvelope rdr)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (rdr != null)
        {
            var recv = rdr.Parse<ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY>();

            if (recv != null)
            {
                LotteryHistoryEvent notify;
                notify = new LotteryHistoryEvent();
                notify.his = new System.Collections.Generic.List<ClientProto.oneMoveListHistory_Lottery>();
                notify.his.Clear();
                notify.countryType = recv.countryType;
                notify.error = recv.error;
                notify.isBetList = recv.isBetList;
                notify.isOK = recv.isOK;
                for (int i = 0; i < recv.betList.Length; i++)
                {
                    notify.his.Add(recv.betList[i]);
                }

                LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(11, notify);
            }
        }
    }


    /// <summary>
    /// Big2 send-bet. The sequence is checked, then Big2Event Id 3 is broadcast.
    /// </summary>
    void OnBig2SendBet(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Big2Proto.SC_SUBS_SEND_BET body = JsonUtility.FromJson<Big2Proto.SC_SUBS_SEND_BET>(gameMessage.body.privatedata);

            Big2Event e;
            e = new Big2Event();
            e.Id = 3;
            e.scSubsSendBet = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, e);
        }
    }

    /// <summary>
    /// Big2 cancel-autoplay. The logicSeq is checked before Id 11 is broadcast.
    /// </summary>
    void OnBig2CancelAutoplay(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            Debug.Log("自动出牌");
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Big2Proto.SC_SUBS_CANCEL_AUTOPLAY body = JsonUtility.FromJson<Big2Proto.SC_SUBS_CANCEL_AUTOPLAY>(gameMessage.body.privatedata);

            Big2Event e;
            e = new Big2Event();
            e.Id = 11;
            e.cancelAutoPlay = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, e);
        }
    }

    /// <summary>
    /// SuperDragonDeluxe auto-times, sent as Id 15 with no sequence check.
    /// </summary>
    void OnSuperDragonSetAutoTimes(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SuperDragonDeluxeProto.SC_SUBS_SET_AUTO_TIMES body = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_SET_AUTO_TIMES>(gameMessage.body.privatedata);

            SuperDragonDeluxeEvent notify = new SuperDragonDeluxeEvent()
            {
                Id = 15,
                autoTimes = body
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }
    }

    /// <summary>
    /// Dadu send-bet. The sequence is checked, then DaduEvent Id 2 is broadcast.
    /// </summary>
    void OnDaduSendBet(JsonEnvelope rdr)
    {
        if (rdr != null)
        {
            var gameMessage = rdr.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            DaduProto.SC_SUBS_SEND_BET body = JsonUtility.FromJson<DaduProto.SC_SUBS_SEND_BET>(gameMessage.body.privatedata);

            DaduEvent notify;
            notify = new DaduEvent();
            notify.Id = 2;
            notify.SendBet = body;

            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, notify);
        }
    }

    #endregion
}
