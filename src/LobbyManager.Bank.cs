/*
 * Receives lobby, bank, lottery and per-game server messages and turns each into an event, and
 * sends a few requests. Most handlers do the same steps: skip a null envelope, parse a typed
 * message, wrap it in an event object and publish it through GlobalEventNotify under a
 * GameEventType. Game replies come in two layers: an outer SC_CMD_GAME_MESSAGE whose
 * body.privatedata string is JSON for the game's own type. Some handlers pass logicSeq to
 * CheckLogicSeq before publishing. Senders serialize a request with JsonUtility and write it to
 * the socket, some after opening a wait page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using DG.Tweening;
using FenbeNex;

/// <summary>
/// 大厅管理
/// </summary>
public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    string accountName = string.Empty;
    /// <summary>
    /// Written only by SetLobbyTag in this part, which stores its argument without checks.
    /// </summary>
    string ServerAddress = string.Empty;
    ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody;
    string cachedRoomId;
    int fallbackChair;
    int StatusCode;
    int SelectedRoomId;
    ClientProto.SC_CMD_QUICKSEAT_INFO_body quickSeatInfo;
    string pendingPassword;
    MessageBoxCallback purchaseCallback;
    Dictionary<int, ChadraviVelItem> chadraviVelItems = new Dictionary<int, ChadraviVelItem>();
    Dictionary<int, ChatEmojItem> chatEmojItems = new Dictionary<int, ChatEmojItem>();

    public int GetOnlineCount()
    {
        return SelectedRoomId;
    }

    /// <summary>
    /// Filled by HandleRollingBroadcast. A Queue gives items back oldest first, so broadcasts are
    /// read in the order they arrived.
    /// </summary>
    Queue<string> messageQueue = new Queue<string>();

    /// <summary>
    /// 最新文本
    /// </summary>
    void HandleRollingBroadcast(JsonEnvelope msg)
    {
        // The tips popup is closed before the null check, so it closes even when the envelope is
        // null.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (msg != null)
        {
            SC_CMD_ROLLING_BROADMSG info = msg.Parse<SC_CMD_ROLLING_BROADMSG>();
            // A null parse result drops the broadcast. Otherwise the text is queued as received,
            // with no duplicate or length check, so a repeated broadcast is queued again.
            if (info != null)
            {
                messageQueue.Enqueue(info.body.msg);
            }
        }
    }

    /// <summary>
    /// Fills only InsertBank on BankEventData. BankOtherRet listeners can tell this apart from the
    /// deposit result, which fills m_recvData instead.
    /// </summary>
    void OnInsertBankReceived(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_INSERT_BANK info = msg.Parse<SC_CMD_INSERT_BANK>();
            BankEventData e = new BankEventData();
            e.InsertBank = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.BankOtherRet, e);
        }
    }
    /// <summary>
    /// Builds the same BankOtherRet event as OnInsertBankReceived, so listeners cannot tell which
    /// of the two handlers raised it.
    /// </summary>
    void HandleInsertBankReply(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_INSERT_BANK info = msg.Parse<SC_CMD_INSERT_BANK>();
            BankEventData e = new BankEventData();
            e.InsertBank = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.BankOtherRet, e);
        }
    }

    /// <summary>
    /// Publishes BankQueryRet with only BankNameLength set. HandleBankWithdraw uses the same event
    /// type but fills BankWithdraw, so listeners must check which field is set.
    /// </summary>
    void HandleBankNameLength(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_QUERY_BANK_NAME_LENGTH info = msg.Parse<SC_CMD_QUERY_BANK_NAME_LENGTH>();
            BankStatusEvent e = new BankStatusEvent();
            e.BankNameLength = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.BankQueryRet, e);
        }
    }

    void ShowLotteryDetailPage(JsonEnvelope msg)
    {
        // The tips popup is closed first, before the null check, matching the other reply handlers
        // here.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);

        if (msg != null)
        {
            SC_SUBS_QUERY_LOTTERY_TRANSATION_DETAIL info = msg.Parse<SC_SUBS_QUERY_LOTTERY_TRANSATION_DETAIL>();
            if (info != null)
            {
                // The page is opened before the component and bet list are checked, so it stays
                // open even when no bet is passed to it.
                GameObject pe = PageManager.OpenPage(PageManager.LotterySendBetPrefab, PlayerPrefKeys.LotteryName);
                if (pe != null)
                {
                    UILotteryDetailsPage detailsPage = pe.GetComponent<UILotteryDetailsPage>();
                    // Only the first bet is shown. With an empty betList the page is already open
                    // but OnHandlerShowWin is not called. The false flag and isGameFinish are
                    // passed straight through.
                    if (detailsPage != null && info.betList.Length > 0)
                    {
                        detailsPage.OnHandlerShowWin(info.betList[0], false, info.isGameFinish);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 返回大厅通知
    /// </summary>
    void HandleRoomBackToLobby(JsonEnvelope msg)
    {
        if (msg != null)
        {
            // The outer message is parsed from the envelope, then body.privatedata, itself a JSON
            // string, is deserialized with JsonUtility into the game's own type. Every game
            // handler below repeats this two-step unwrap.
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            PRISALIXProto.SC_SUBS_ROOM_BACKLOBBY info = UnityEngine.JsonUtility.FromJson<PRISALIXProto.SC_SUBS_ROOM_BACKLOBBY>(recvTable.body.privatedata);
            PrisalixEvent2 e = new PrisalixEvent2();
            // Id tells screens which field of the event is filled; 12 pairs with SC_SUBS_ROOM_BACKLOBBY for
            // this game.
            e.Id = 12;
            e.SC_SUBS_ROOM_BACKLOBBY = info;
            // GameStatusChange is shared by every game here, so listeners must tell events apart
            // by the event class as well as the Id.
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleSakongWillSameGame(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            SAKONGProto.SC_SUBS_WILL_SAME_GAME info = UnityEngine.JsonUtility.FromJson<SAKONGProto.SC_SUBS_WILL_SAME_GAME>(recvTable.body.privatedata);
            SakongEvent e = new SakongEvent();
            e.Id = 3;
            e.WillSameGame = info;
            // CheckLogicSeq receives the sequence before the event is published, so whatever it
            // does runs ahead of the listeners. Not every game handler makes this call; the status
            // handlers, for example, skip it.
            CheckLogicSeq(info.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);

        }
    }

    void HandleSetAutoTimes(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            TelriVexProto.SC_SUBS_SET_AUTO_TIMES info = UnityEngine.JsonUtility.FromJson<TelriVexProto.SC_SUBS_SET_AUTO_TIMES>(recvTable.body.privatedata);
            TelriVexEvent e = new TelriVexEvent();
            // Ids mean something only together with the event class. Here TelriVexEvent uses 15
            // for AutoTimes and 17 for RefreshBalance, while SuperDragonEvent2 also uses 15 but in
            // m_iGame_MSG_ID with setAutoTimes.
            e.Id = 15;
            e.AutoTimes = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleRefreshBalance2(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            TelriVexProto.SC_SUBS_REFRESH_BALANCE info = UnityEngine.JsonUtility.FromJson<TelriVexProto.SC_SUBS_REFRESH_BALANCE>(recvTable.body.privatedata);
            TelriVexEvent e = new TelriVexEvent();
            e.Id = 17;
            e.RefreshBalance = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }


    void HandleBankWithdraw(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_QUERY_BANK_WITHDRAW info = msg.Parse<SC_CMD_QUERY_BANK_WITHDRAW>();
            BankStatusEvent e = new BankStatusEvent();
            e.BankWithdraw = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.BankQueryRet, e);
        }
    }

    public void QueryBank2(int oldType, bool isLobby = true, string tbcode = "")
    {
        // The wait page is opened before sending, and nothing in this method closes it. The
        // BankQueryRet handlers here do not close it either.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        CS_CMD_QUERY_BANK msg = new CS_CMD_QUERY_BANK();
        msg.cmd = 58;
        msg.body = new CS_CMD_QUERY_BANK_body();
        msg.body.isLobby = isLobby;
        msg.body.tbcode = tbcode;
        // The first argument is sent as queryType. Callers that omit the others send isLobby true
        // and the default tbcode.
        msg.body.queryType = oldType;
        string sendStr = UnityEngine.JsonUtility.ToJson(msg);
        // The request goes out as one JSON string. The second SendRaw argument is false, as in
        // every other sender here.
        SocketManager.SendRaw(sendStr, false);

    }

    void HandleAddChips3(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_SUBS_ADD_CHIPS info = msg.Parse<SC_SUBS_ADD_CHIPS>();
            // The balance from the reply is applied before any UI work, so it is set even if the
            // message box fails to open.
            LoginManager.GetInstance().SetCoinAmount(info.balance);
            GameObject messagePage = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
            if (messagePage)
            {
                // The store page is closed only when the message box opened. If it did not, the
                // coins are updated but the store stays open.
                PageManager.ClosePopupByKey(PageManager.StorePageAltPath());
                UIMessageBoxPage uiMess = messagePage.GetComponent<UIMessageBoxPage>();
                if (uiMess != null)
                {
                    // Pressing OK calls OnPurchaseConfirmed. The amount text comes from
                    // CoinFormatter.MoneyMinus(info.addMoney), and the title and text are fixed
                    // English rather than looked up through LocManager.
                    uiMess.SetMessageBox(MessageBoxType.enMessageBoxType_OK, "Purchase Success",
                        string.Format("Purchase {0} success.", CoinFormatter.MoneyMinus(info.addMoney)),
                        new MessageBoxCallback(OnPurchaseConfirmed));
                }
            }
        }
    }

    void HandleDaduStopBet(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            DaduProto.SC_SUBS_GAME_STOP_BET info = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_STOP_BET>(recvTable.body.privatedata);
            DaduEvent e = new DaduEvent();
            // Ids are per event class: DaduEvent uses 9 for GameStopBet, and AduQEvent and
            // RouletteEvent also use 9 for their stop-bet payloads.
            e.Id = 9;
            e.GameStopBet = info;
            CheckLogicSeq(info.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleLeaveNumberGameLobby(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_SUBS_LEAVE_NUMBERGAME_LOBBY info = msg.Parse<SC_SUBS_LEAVE_NUMBERGAME_LOBBY>();
            LeaveEventData e = new LeaveEventData();
            e.LeaveLobby = info;
            // Published under UpdateRoomData rather than GameStatusChange, so only room-data
            // listeners receive it.
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.UpdateRoomData, e);
        }
    }


    void HandleCompCardsResult2(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            SAKONGProto.SC_SUBS_COMP_CARDS_RES info = UnityEngine.JsonUtility.FromJson<SAKONGProto.SC_SUBS_COMP_CARDS_RES>(recvTable.body.privatedata);
            SakongEvent e = new SakongEvent();
            e.Id = 6;
            e.CompCardsRes = info;
            CheckLogicSeq(info.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleAduQWillSameGame(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            AduQProto.SC_SUBS_WILL_SAME_GAME info = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_WILL_SAME_GAME>(recvTable.body.privatedata);
            AduQEvent e = new AduQEvent();
            e.Id = 3;
            e.WillSameGame = info;
            CheckLogicSeq(info.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleSicboDealing(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            SICBOProto.SC_SUBS_GAME_DEALING info = UnityEngine.JsonUtility.FromJson<SICBOProto.SC_SUBS_GAME_DEALING>(recvTable.body.privatedata);
            SicboEvent e = new SicboEvent();
            // Unlike HandleDaduDealing, this handler makes no CheckLogicSeq call before
            // publishing.
            e.Id = 10;
            e.gameDealing = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleTexasGameStatus(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            TexaspokerProto.SC_SUBS_GAME_STATUS info = UnityEngine.JsonUtility.FromJson<TexaspokerProto.SC_SUBS_GAME_STATUS>(recvTable.body.privatedata);
            TexasEvent e = new TexasEvent();
            e.Id = 8;
            e.GameStatus = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void NotifyRoomStandUp(int seatID, SC_CMD_ROOM_STANDUP_body info)
    {
        // seatID is copied to chair and info to roomEvent unchanged. Neither is checked, so a null
        // info reaches StandUp listeners as null.
        StandUpEventArgs args = new StandUpEventArgs();
        args.chair = seatID;
        args.roomEvent = info;
        GlobalEventNotify.GetInstance().SendEvent(GameEventType.StandUp, args);
    }

    void HandleRoomBackLobbyResult(JsonEnvelope msg)
    {
        // Closed before the null check, so the popup goes away even when no reply body is usable.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (msg != null)
        {
            SC_CMD_ROOM_BACKLOBBY info = msg.Parse<SC_CMD_ROOM_BACKLOBBY>();
            // Both result and reason are logged at error level, even on success.
            Debug.LogError("backReason:" + info.body.result + ":" + info.body.reason);

            if (info.body.result)
            {
                // A jetton at or below -999999999 leaves the coin amount unchanged. For example,
                // jetton 5000 sets the coins to 5000, while jetton -999999999 skips the update.
                if (info.body.jetton > -999999999)
                {
                    LoginManager.GetInstance().SetCoinAmount(info.body.jetton);
                }

                // The state switch happens only when the last state name is exactly "CStateGame";
                // from any other state the screen stays as it is. A false result does nothing
                // beyond the log line.
                if (StateManager.GetLastStateName() == "CStateGame")
                {
                    StateManager.SwitchState("CStateHome", false);

                    // The server reason is looked up as localized text and stored on StatusMessage
                    // after the switch to CStateHome has been requested.
                    LobbyManager.GetInstance().StatusMessage = GameManager.GetServerLocTextByContent(info.body.reason);
                    Debug.LogError("backReason444:" + LobbyManager.GetInstance().StatusMessage + ":");
                }
            }
        }
    }

    void HandleBandarQGameStatus(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_GAME_STATUS info = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_STATUS>(recvTable.body.privatedata);
            BandarQEvent e = new BandarQEvent();
            // BandarQEvent uses Id 8 for GameStatus, the same number DaduEvent, SakongEvent and
            // TexasEvent use for their status payloads.
            e.Id = 8;
            e.GameStatus = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleJokerBalanceRefresh(JsonEnvelope msg)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        // Logged before the null check, so it also appears for a null envelope.
        Debug.Log("接收钱数刷新的消息");
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            JokerPokerProto.SC_SUBS_REFRESH_BALANCE info = UnityEngine.JsonUtility.FromJson<JokerPokerProto.SC_SUBS_REFRESH_BALANCE>(recvTable.body.privatedata);
            JokerEventData e = new JokerEventData();
            e.Id = 18;
            e.RefreshBalance = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleQueryRoomList(JsonEnvelope msg)
    {
        // This reply closes the wait page rather than the network tips popup that most other
        // handlers close.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        MonoBehaviour.print("HandQueryRoomListEvent_Game7 ok");
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            // The room list is always deserialized as the SICBOProto type, whatever game sent it,
            // and published under QUERY_ROOMLIST_OK.
            SICBOProto.SC_SUBS_QUERY_ROOMLIST info = UnityEngine.JsonUtility.FromJson<SICBOProto.SC_SUBS_QUERY_ROOMLIST>(recvTable.body.privatedata);
            RoomListEventData e = new RoomListEventData();
            e.RoomList = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.QUERY_ROOMLIST_OK, e);
        }
    }

    void HandleBankDepositResult(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_DOING_BANK_DEPOSIT info = msg.Parse<SC_CMD_DOING_BANK_DEPOSIT>();
            BankEventData e = new BankEventData();
            // The deposit reply fills m_recvData, not InsertBank, on the shared BankOtherRet
            // event.
            e.m_recvData = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.BankOtherRet, e);
        }
    }

    public void SendBankDeposit(long depositAmount, string date)
    {
        // A wait page is opened, and nothing in this method closes it. The date is sent as the
        // given string, unparsed, next to the long amount.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        CS_CMD_DOING_BANK_DEPOSIT msg = new CS_CMD_DOING_BANK_DEPOSIT();
        msg.cmd = 63;
        msg.body = new CS_CMD_DOING_BANK_DEPOSIT_body();
        msg.body.depositAmount = depositAmount;
        msg.body.date = date;
        string sendStr = UnityEngine.JsonUtility.ToJson(msg);
        SocketManager.SendRaw(sendStr, false);
    }

    public void SendDominoBet(int type, long times)
    {
        // Only the inner bet is serialized here: type goes to betType and times to betCount. The
        // JSON string is then handed to SendGameCommandAlt with the game-message command code and
        // two fixed values. No wait page is opened.
        DominoProto.CS_SUBS_SEND_BET msgBody = new DominoProto.CS_SUBS_SEND_BET();
        msgBody.betCount = times;
        msgBody.betType = type;
        string sendStr = UnityEngine.JsonUtility.ToJson(msgBody);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "5", 4, sendStr);
    }
    /// <summary>
    /// 老虎机大奖查询
    /// </summary>
    internal void QuerySlotInfo()
    {
        // The request carries only the cmd field and no body. No wait page is opened for it.
        CS_CMD_LOBBY_QUERY_SOLTINFO val = new CS_CMD_LOBBY_QUERY_SOLTINFO
        {
            cmd = 301
        };
        string json = UnityEngine.JsonUtility.ToJson(val);
        SocketManager.SendRaw(json, false);
    }

    void HandleSakongGameStatus2(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            SAKONGProto.SC_SUBS_GAME_STATUS info = UnityEngine.JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_STATUS>(recvTable.body.privatedata);
            SakongEvent e = new SakongEvent();
            // No CheckLogicSeq call is made for status updates, unlike the Sakong card-result and
            // same-game handlers.
            e.Id = 8;
            e.GameStatus = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleJokerGambleSelect2(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            JokerPokerProto.SC_SUBS_GAMBLE_SELECT info = UnityEngine.JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAMBLE_SELECT>(recvTable.body.privatedata);
            JokerEventData e = new JokerEventData();
            e.Id = 13;
            e.GambleSelect = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleSuperDragonAutoTimes(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_SET_AUTO_TIMES info = UnityEngine.JsonUtility.FromJson<SuperDragonProto.SC_SUBS_SET_AUTO_TIMES>(recvTable.body.privatedata);
            SuperDragonEvent2 e = new SuperDragonEvent2();
            // SuperDragonEvent2 takes its id in m_iGame_MSG_ID rather than Id, so listeners read a
            // different field for this class.
            e.m_iGame_MSG_ID = 15;
            e.setAutoTimes = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleDaduGameStatus(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            DaduProto.SC_SUBS_GAME_STATUS info = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_STATUS>(recvTable.body.privatedata);
            DaduEvent e = new DaduEvent();
            e.Id = 8;
            e.GameStatus = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleLotteryWinner(JsonEnvelope msg)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (msg != null)
        {
            SC_WIN_WINNER_LOTTERY winnerLottery = msg.Parse<SC_WIN_WINNER_LOTTERY>();
            if (winnerLottery != null)
            {
                // The parsed message itself is published, with no wrapper event, and only when
                // parsing gave a non-null result.
                GlobalEventNotify.GetInstance().SendEvent(GameEventType.NoticeLotteryWinningInfo, winnerLottery);
            }
        }
    }

    void HandleBandarQAddChips(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_ADD_CHIPS info = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_ADD_CHIPS>(recvTable.body.privatedata);
            BandarQEvent e = new BandarQEvent();
            e.Id = 11;
            e.addChips = info;
            // Id 11 fills addChips. The sequence is checked before listeners see the added chips.
            CheckLogicSeq(info.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleTexasSendBet(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            TexaspokerProto.SC_SUBS_SEND_BET info = UnityEngine.JsonUtility.FromJson<TexaspokerProto.SC_SUBS_SEND_BET>(recvTable.body.privatedata);
            TexasEvent e = new TexasEvent();
            e.Id = 4;
            e.sendBet = info;
            // Texas bets go through CheckLogicSeq, while the Texas status handlers publish without
            // it.
            CheckLogicSeq(info.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    /// roulette
    /// <summary>
    /// /游戏结束禁止下注
    /// </summary>
    void HandleRouletteStopBet2(JsonEnvelope msg)
    {
        // Stop-bet for roulette is published with Id 9 in scSubsGameStopBet, with no sequence
        // check.
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_GAME_STOP_BET info = UnityEngine.JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_STOP_BET>(recvTable.body.privatedata);
            RouletteEvent e = new RouletteEvent();
            e.Id = 9;
            e.scSubsGameStopBet = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleDaduStandUp(JsonEnvelope msg)
    {
        if (msg != null)
        {
            // The log line runs only for a non-null envelope, before parsing.
            Debug.Log("进入Standup方法");
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            DaduProto.SC_SUBS_WILL_STANDUP info = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_STANDUP>(recvTable.body.privatedata);
            DaduEvent e = new DaduEvent();
            e.Id = 5;
            e.WillStandup = info;
            CheckLogicSeq(info.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleAduQStopBet(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            AduQProto.SC_SUBS_GAME_STOP_BET info = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_STOP_BET>(recvTable.body.privatedata);
            AduQEvent e = new AduQEvent();
            e.Id = 9;
            e.GameStopBet = info;
            CheckLogicSeq(info.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }
    void HandleDaduDealing(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            DaduProto.SC_SUBS_GAME_DEALING info = UnityEngine.JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_DEALING>(recvTable.body.privatedata);
            DaduEvent e = new DaduEvent();
            e.Id = 10;
            e.GameDealing = info;
            // Dealing for Dadu checks the sequence first, unlike the Sicbo and Prisalix dealing
            // handlers.
            CheckLogicSeq(info.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    public void SetLobbyTag(string word)
    {
        this.ServerAddress = word;
    }
    /// <summary>
    /// Texaspoker  GameStatusChange
    /// </summary>
    void HandleTexasStatusUpdate(JsonEnvelope msg)
    {
        // Produces the same event as HandleTexasGameStatus: a TexasEvent with Id 8 and GameStatus
        // set.
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            TexaspokerProto.SC_SUBS_GAME_STATUS info = UnityEngine.JsonUtility.FromJson<TexaspokerProto.SC_SUBS_GAME_STATUS>(recvTable.body.privatedata);
            TexasEvent e = new TexasEvent();
            e.Id = 8;
            e.GameStatus = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }


    void HandleHoldReel(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            SuperDragonDeluxeProto.SC_SUBS_HOLD_REEL info = UnityEngine.JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_HOLD_REEL>(recvTable.body.privatedata);
            SuperDragonDeluxeEvent e = new SuperDragonDeluxeEvent();
            // Id 19 in SuperDragonDeluxeEvent carries HoldReel, while JokerEventData uses 19 for
            // queryJackpot.
            e.Id = 19;
            e.HoldReel = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleSuperDragonLeave2(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            SuperDragonDeluxeProto.SC_SUBS_LEAVE info = UnityEngine.JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_LEAVE>(recvTable.body.privatedata);
            SuperDragonDeluxeEvent e = new SuperDragonDeluxeEvent();
            // Id 8 here means LeaveData, not a status payload as in several other event classes.
            e.Id = 8;
            e.LeaveData = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleJokerJackpot2(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            JokerPokerProto.SC_SUBS_QUERY_JACKPOT info = UnityEngine.JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_JACKPOT>(recvTable.body.privatedata);
            JokerEventData e = new JokerEventData();
            e.Id = 19;
            e.queryJackpot = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleSevenPokerLobbyWord(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_SUBS_LOBBY_WORD_7POKER info = msg.Parse<SC_SUBS_LOBBY_WORD_7POKER>();
            // The word string is published as the event payload itself under NoticeMsg, without a
            // wrapper. info is not null-checked before word is read.
            string val = info.word;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.NoticeMsg, val);
        }
    }


    void HandlePoker7HandCard(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_SEND_HAND_CARD info = UnityEngine.JsonUtility.FromJson<Poker7Proto.SC_SUBS_SEND_HAND_CARD>(recvTable.body.privatedata);
            Poker7Event e = new Poker7Event();
            e.Id = 6;
            e.SendHandCard = info;
            // The hand-card sequence is checked before listeners are told.
            CheckLogicSeq(info.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleDragons5GambleSelect(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            Dragons5Proto.SC_SUBS_GAMBLE_SELECT info = UnityEngine.JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAMBLE_SELECT>(recvTable.body.privatedata);
            Dragons5Event e = new Dragons5Event();
            // Id 13 sets GambleSelect. NotifyGambleCleared later sends Id 14 with the same field
            // null.
            e.Id = 13;
            e.GambleSelect = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleGameHistory3(JsonEnvelope msg)
    {
        // Closed before the null check, like the other network-tips handlers.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (msg != null)
        {
            SC_CMD_QUERY_GAMEHISTORY info = msg.Parse<SC_CMD_QUERY_GAMEHISTORY>();

            if (info != null)
            {
                GameHistoryEvent e = new GameHistoryEvent();
                e.msgHistory = new List<string>();
                // Copies every entry in order into a new list. An empty hisList still publishes an
                // event with an empty msgHistory. For example, entries a and b give msgHistory [a,
                // b].
                for (int i = 0; i < info.body.hisList.Length; i++)
                {
                    e.msgHistory.Add(info.body.hisList[i]);
                }

                GlobalEventNotify.GetInstance().SendEvent(GameEventType.UpdateGameResult, e);
            }
        }
    }

    void HandlePrisalixDealing(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            PRISALIXProto.SC_SUBS_GAME_DEALING info = UnityEngine.JsonUtility.FromJson<PRISALIXProto.SC_SUBS_GAME_DEALING>(recvTable.body.privatedata);
            PrisalixEvent2 e = new PrisalixEvent2();
            e.Id = 10;
            // The payload field carries the message type's own name, SC_SUBS_GAME_DEALING, and
            // pairs with Id 10.
            e.SC_SUBS_GAME_DEALING = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }
    void HandleTelriVexGameStart(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            TelriVexProto.SC_SUBS_GAME_START info = UnityEngine.JsonUtility.FromJson<TelriVexProto.SC_SUBS_GAME_START>(recvTable.body.privatedata);
            TelriVexEvent e = new TelriVexEvent();
            // Id 1 for TelriVex marks GameStart, with no sequence check.
            e.Id = 1;
            e.GameStart = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    /// <summary>
    /// BANDAR:EventReceive
    /// </summary>
    void HandleBandarQGameStart(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_GAME_START info = UnityEngine.JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_START>(recvTable.body.privatedata);
            BandarQEvent e = new BandarQEvent();
            e.Id = 7;
            e.GameStart = info;
            // Reads logicSeq through e.GameStart, which holds the same object as info.
            CheckLogicSeq(e.GameStart.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    void HandleLotteryTransactionDetail(JsonEnvelope msg)
    {
        // Passes the envelope on unchanged, so this reply gets the same handling as
        // ShowLotteryDetailPage, including the null check.
        ShowLotteryDetailPage(msg);
    }

    void HandleSicboBetError(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            SICBOProto.SC_SUBS_BET_ERROR info = UnityEngine.JsonUtility.FromJson<SICBOProto.SC_SUBS_BET_ERROR>(recvTable.body.privatedata);
            SicboEvent e = new SicboEvent();
            // Id 17 in SicboEvent is BetError, while TelriVexEvent uses 17 for RefreshBalance.
            e.Id = 17;
            e.BetError = info;
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    //修改密码
    void HandleChangePasswordResult(JsonEnvelope msg)
    {
        // The wait page is closed before the null check, so it closes even for a null envelope.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (msg != null)
        {
            SC_CMD_CHANGE_PASSWD info = msg.Parse<SC_CMD_CHANGE_PASSWD>();
            string mess = null;
            if (!info.body.result)
            {
                // On failure, the localized prefix and the server's errmsg are joined directly,
                // with no separator.
                mess = LocManager.GetInstance().GetText(LocKeys.KEY_PROFILE_CHANGE_PASSWORD_FAIL) + info.body.errmsg; //改密码失败
            }
            else
            {
                mess = LocManager.GetInstance().GetText(LocKeys.KEY_PROFILE_CHANGE_PASSWORD_OK); //改密码成功
            }
            GameObject tip = PageManager.OpenPage(PageManager.TipsPagePath(), false);
            if (tip != null)
            {
                UITipsPage uiTip = tip.GetComponent<UITipsPage>();
                if (uiTip != null)
                {
                    // The tip text depends only on result, and 1f is passed as ShowTips' second
                    // argument.
                    uiTip.ShowTips(mess, 1f);
                }
            }
            // The profile page is closed only on success, after the tip is shown. On failure it
            // stays open.
            if (info.body.result)
            {
                PageManager.ClosePopupByKey(PageManager.ProfilePageAltPath());
            }
        }
    }
    void NotifyGambleCleared(JsonEnvelope msg)
    {
        // The envelope is ignored. Listeners get Id 14 with GambleSelect null, so they cannot rely
        // on that field for this Id.
        Dragons5Event args = new Dragons5Event();
        args.Id = 14;
        args.GambleSelect = null;
        GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, args);
    }


    void HandleAduQHandCard(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE recvTable = msg.Parse<SC_CMD_GAME_MESSAGE>();
            AduQProto.SC_SUBS_SEND_HAND_CARD info = UnityEngine.JsonUtility.FromJson<AduQProto.SC_SUBS_SEND_HAND_CARD>(recvTable.body.privatedata);
            AduQEvent e = new AduQEvent();
            e.Id = 1;
            e.sendHandCard = info;
            // The sequence is checked before the AduQ hand card is published. The payload field is
            // sendHandCard, lower-case, unlike Poker7Event's SendHandCard.
            CheckLogicSeq(info.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }
}
