/*
 * Turns server pushes into client events and builds lobby requests for the lobby manager. Most
 * game handlers unwrap an SC_CMD_GAME_MESSAGE envelope and deserialize its body.privatedata string
 * a second time into a game-specific type with JsonUtility. They wrap the result in a game event
 * object tagged with an Id and broadcast it through GlobalEventNotify on channel 9. Request
 * methods fill a command object with a numeric cmd and send its JSON through
 * SocketManager.SendRaw. Room state cached here (roomEnterBody, cachedRoomId, quickSeatInfo) is
 * set by the setters, read by UpdateRoomMembers and GetCurrentRoomKey, and reset by
 * ClearRoomState.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine.UI;
using ClientProto;
using UnityEngine.SocialPlatforms.Impl;

/// <summary>
/// 大厅管理器.
/// </summary>
public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    #region 响应SC_CMD_GAME_MESSAGE协议协议, 这个协议收到后需要将消息再分类
    /// <summary>
    /// 服务器退出.
    /// </summary>
    private static void HandleServerExit(MessageBoxResult result)
    {
        // Fits a message-box callback but ignores result; it raises global event 18 with no
        // payload and then closes the alternate message box, unlike ExitToLobby, which only closes
        // it.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(18, null);
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
    }

    /// <summary>
    /// 锄大地发手牌.
    /// </summary>
    private void OnBig2HandCardSent2(JsonEnvelope msg)
    {
        // A null envelope is dropped silently, as in every handler here that checks it, so no
        // event reaches listeners.
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            // privatedata is itself a JSON string, so the card data needs this second
            // deserialization after the envelope parse.
            Big2Proto.SC_SUBS_SEND_HAND_CARD hand = JsonUtility.FromJson<Big2Proto.SC_SUBS_SEND_HAND_CARD>(gameMsg.body.privatedata);

            Big2Event evt = new Big2Event();
            evt.Id = 1;
            evt.BIG2_SC_SUBS_SEND_HAND_CARD = hand;
            // The logic sequence is checked before the event is broadcast, so whatever
            // CheckLogicSeq does happens before any listener on channel 9 runs.
            CheckLogicSeq(hand.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, evt);
        }
    }

    /// <summary>
    /// 清除缓存
    /// </summary>
    public void ClearRoomState()
    {
        // After this reset GetCurrentRoomKey returns null. UpdateRoomMembers needs
        // SetRoomEnterInfo to be called again first, because it reads roomEnterBody.memberlist
        // directly.
        messageQueue.Clear();
        this.pendingPassword = null;
        this.roomEnterBody = null;
        this.cachedRoomId = null;
    }
    /// <summary>
    /// 修改昵称响应
    /// </summary>
    private void OnChangeNicknameResponse(JsonEnvelope jsonAttr)
    {
        // The wait popup is closed before the null check, so it is dismissed even when no response
        // body arrives.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (jsonAttr != null)
        {
            SC_CMD_CHANGE_NICKNAME resp = jsonAttr.Parse<SC_CMD_CHANGE_NICKNAME>();
            if (resp.body.result)
            {
                // The name is written into the account object that LoginManager returns. Pages
                // learn of the change through event 3, not through a new fetch.
                AccountBaseInfo accountRoot = LoginManager.GetInstance().GetAccountInfo();
                accountRoot.name = resp.body.nickName;
                //通知页面
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(3, null);
            }
            else
            {
                // Any false result shows the "nickname already exists" text. The response is not
                // checked for any other reason.
                GameObject goWnd = PageManager.OpenPage(PageManager.TipsPagePath(), false);
                if (goWnd != null)
                {
                    UITipsPage tipsPage = goWnd.GetComponent<UITipsPage>();
                    if (tipsPage != null)
                    {
                        tipsPage.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NICKNAME_ALREADY_EXIST), 1f);
                    }
                }
            }
        }
    }

    public void QueryJackpotWinList(string gameId)
    {
        ClientProto.CS_CMD_QUERY_JACKPOT_WINLIST req = new ClientProto.CS_CMD_QUERY_JACKPOT_WINLIST();
        // This request opens no wait popup, unlike QueryRoomList and QueryTransAll, so nothing has
        // to close one when the answer arrives.
        req.cmd = 53;
        req.body = new ClientProto.CS_CMD_QUERY_JACKPOT_WINLIST_body();
        req.body.gameid = gameId;
        string jsonString = JsonUtility.ToJson(req);
        SocketManager.SendRaw(jsonString, false);
    }


    /// <summary>
    /// 在线状态推送
    /// </summary>
    private void ReplyIsOnline(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            // Acts as an acknowledgement: the server's uniqueId is copied into the reply
            // unchanged.
            TexaspokerProto.SC_SUBS_IS_ONLINE req = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_IS_ONLINE>(gameMsg.body.privatedata);
            TexaspokerProto.CS_SUBS_IS_ONLINE bean = new TexaspokerProto.CS_SUBS_IS_ONLINE()
            {
                uniqueId = req.uniqueId
            };
            string data = JsonUtility.ToJson(bean);
            // The reply goes back under the same gameid as the incoming message, with sub-command
            // 15.
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, gameMsg.gameid,
            15, data);
        }
    }
    private void OnTexasPublicCardsDealt(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            TexaspokerProto.SC_SUBS_SEND_PUBLIC_CARDS publicCard = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_SEND_PUBLIC_CARDS>(gameMsg.body.privatedata);

            TexasEvent cash = new TexasEvent();
            cash.Id = 2;
            cash.publicCards = publicCard;
            // Like the hand-card handlers, public cards pass through CheckLogicSeq before
            // broadcast. Balance, roulette, sicbo and dragon handlers in this file skip that
            // check.
            CheckLogicSeq(publicCard.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, cash);
        }
    }

    private void OnRefreshBalance(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            Poker7Proto.SC_SUBS_REFRESH_BALANCE refreshBalance = JsonUtility.FromJson<Poker7Proto.SC_SUBS_REFRESH_BALANCE>(gameMsg.body.privatedata);

            Poker7Event ev = new Poker7Event();
            ev.Id = 15;
            ev.refreshBalance = refreshBalance;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, ev);
        }
    }

    private void NotifyEventNineteen(JsonEnvelope msg)
    {
        // The message serves only as a null guard. Its content is never parsed, and the event
        // carries only Id 19.
        if (msg != null)
        {
            Dragons5Event ev = new Dragons5Event();
            ev.Id = 19;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, ev);
        }
    }

    /// <summary>
    /// 请求快速入座信息
    /// </summary>
    public void QueryQuickseatInfo(string gameId)
    {
        CS_CMD_QUICKSEAT_INFO req = new CS_CMD_QUICKSEAT_INFO();
        // Command code 57 asks for quick-seat data. SetQuickseatInfo is where such data is stored.
        req.cmd = 57;
        req.body = new CS_CMD_QUICKSEAT_INFO_body();
        req.body.gameid = gameId;
        string jsonString = JsonUtility.ToJson(req);
        SocketManager.SendRaw(jsonString, false);
    }

    /// <summary>
    /// 德州扑克发手牌
    /// </summary>
    private void OnTexasHandCardSent(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            TexaspokerProto.SC_SUBS_SEND_HAND_CARD hand = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_SEND_HAND_CARD>(gameMsg.body.privatedata);

            TexasEvent cash = new TexasEvent();
            cash.Id = 1;
            cash.handCard = hand;
            CheckLogicSeq(hand.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, cash);
        }
    }

    /// <summary>
    /// 成员变化
    /// </summary>
    private void UpdateRoomMembers(int chair, RoomMember member, bool flag)
    {
        // Despite its name, this holds the current member count, copied into a list so entries can
        // be added or removed.
        int initialChair = roomEnterBody.memberlist.Length;

        List<RoomMember> itemsList = new List<RoomMember>();
        for (int i = 0; i < initialChair; i++)
        {
            itemsList.Add(roomEnterBody.memberlist[i]);
        }

        // When flag is true the member argument is ignored and a member is removed by chair
        // number. When it is false the member is appended.
        if (flag)
        {
            int indexCached = -1;
            // Only the first member whose chair matches is removed. Example: chairs [0,2,3] with
            // chair=2 become [0,3]. If no chair matches, the list stays the same, but it is still
            // written back and event 6 is still raised.
            for (int i = 0; i < itemsList.Count; ++i)
            {
                if (itemsList[i].chair == chair)
                {
                    indexCached = i;
                    break;
                }
            }
            if (indexCached >= 0)
            {
                itemsList.RemoveAt(indexCached);
            }
        }
        else
        {
            // The new member is appended without a duplicate-chair check and without sorting.
            // Example: chairs [0,2,3] plus a member on chair 1 become [0,2,3,1].
            itemsList.Add(member);
        }
        // A new array replaces memberlist. Code holding the old array reference keeps the old
        // contents.
        roomEnterBody.memberlist = itemsList.ToArray();

        LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(6, null);
    }

    /// <summary>
    /// 推送站起消息.
    /// </summary>
    private void OnWillStandup(JsonEnvelope msg)
    {
        if (msg != null)
        {
            Debug.Log("进入Standup方法");
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            Big2Proto.SC_SUBS_WILL_STANDUP hand = JsonUtility.FromJson<Big2Proto.SC_SUBS_WILL_STANDUP>(gameMsg.body.privatedata);
            Big2Event evt = new Big2Event();
            evt.Id = 8;
            evt.willStandUp = hand;
            // CheckLogicSeq runs on the stand-up payload before broadcast, the same order used for
            // Big2 hand cards and comparison results.
            CheckLogicSeq(hand.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, evt);
        }
    }
    private void OnSicboGameResult(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_GAME_RESULET gameResult = JsonUtility.FromJson<SICBOProto.SC_SUBS_GAME_RESULET>(gameMsg.body.privatedata);

            SicboEvent ev = new SicboEvent();
            ev.Id = 7;
            ev.GameResult = gameResult;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, ev);
        }
    }

    /// <summary>
    /// 请求房间列表
    /// </summary>
    public void QueryRoomList(string gameid, int roomtype)
    {
        // The wait popup opened here is left up until a response handler closes it, for example
        // OnSicboRoomList.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        CS_CMD_QUERY_ROOMLIST req = new ClientProto.CS_CMD_QUERY_ROOMLIST();
        // Command 28 carries both gameid and roomtype, so one request shape serves every game's
        // room list.
        req.cmd = 28;
        req.body = new CS_CMD_QUERY_ROOMLIST_body();
        req.body.gameid = gameid;
        req.body.roomtype = roomtype;
        string jsonString = JsonUtility.ToJson(req);
        SocketManager.SendRaw(jsonString, false);
    }

    /// <summary>
    /// 超级龙开局.
    /// </summary>
    private void OnSuperDragonGameStart2(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            SuperDragonDeluxeProto.SC_SUBS_GAME_START hand = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_GAME_START>(gameMsg.body.privatedata);

            SuperDragonDeluxeEvent ev = new SuperDragonDeluxeEvent();
            ev.Id = 1;
            ev.gameBegin = hand;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, ev);
        }
    }

    /// <summary>
    /// 玩家离开.
    /// </summary>
    private void OnDragonsLeave(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            // The leave payload goes out under Dragons5Event Id 8. Unlike the Big2 and Texas
            // handlers, it has no sequence check.
            Dragons5Proto.SC_SUBS_LEAVE hand = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_LEAVE>(gameMsg.body.privatedata);

            Dragons5Event ev = new Dragons5Event();
            ev.Id = 8;
            ev.leaveInfo = hand;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, ev);
        }
    }

    /// <summary>
    /// 牌型比大小结果.
    /// </summary>
    private void OnBig2CompCardsResult(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            Big2Proto.SC_SUBS_COMP_CARDS_RES res = JsonUtility.FromJson<Big2Proto.SC_SUBS_COMP_CARDS_RES>(gameMsg.body.privatedata);

            Big2Event evt = new Big2Event();
            evt.Id = 4;
            evt.finalRes = res;
            // The comparison result is sequence-checked before broadcast, like other Big2 events
            // that carry a logicSeq.
            CheckLogicSeq(res.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, evt);
        }
    }

    /// <summary>
    /// 预选操作.
    /// </summary>
    private void OnTexasPreSelection(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();


            // Pre-selection data is broadcast without a CheckLogicSeq call, unlike Texas hand and
            // public cards.
            TexaspokerProto.SC_SUBS_PRE_SELECTION preSelection = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_PRE_SELECTION>(gameMsg.body.privatedata);

            TexasEvent ev = new TexasEvent();
            ev.Id = 9;
            ev.preSelection = preSelection;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, ev);
        }
    }
    /// <summary>
    /// 国家列表
    /// </summary>
    private void OnLotteryCountryList(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            LotteryProto.SC_SUBS_QUERY_COUNTRYLIST countryList = JsonUtility.FromJson<LotteryProto.SC_SUBS_QUERY_COUNTRYLIST>(gameMsg.body.privatedata);

            // The lottery country list travels in a GameCommand keyed by eventtype 11 rather than
            // a typed event with an Id, but it still goes out on channel 9.
            GameCommand lot = new GameCommand();
            lot.eventtype = 11;
            lot.mList = countryList;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, lot);
        }
    }
    /// <summary>
    /// 快速入座信息
    /// </summary>
    public void SetQuickseatInfo(SC_CMD_QUICKSEAT_INFO_body omg)
    {
        // Stores the body reference as received, replacing any earlier quick-seat data.
        this.quickSeatInfo = omg;
    }
    public void QueryTransAll(int n)
    {
        // Opens the wait popup before sending, so the response path is expected to close it.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        ClientProto.CS_CMD_QUERY_TRANS_ALL req = new ClientProto.CS_CMD_QUERY_TRANS_ALL();
        // Command 67 is sent with no body fields set, so only cmd reaches the server.
        req.cmd = 67;
        string jsonString = JsonUtility.ToJson(req);
        SocketManager.SendRaw(jsonString, false);
    }
    /// <summary>
    /// 进入房间信息
    /// </summary>
    public void SetRoomEnterInfo(SC_CMD_ROOM_ENTER_body body)
    {
        // Must be called before UpdateRoomMembers, which dereferences roomEnterBody.memberlist
        // without a null check.
        this.roomEnterBody = body;
    }
    /// <summary>
    /// 撤销下注
    /// </summary>
    private void OnRouletteBetUndo(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            // Undo data is forwarded as Id 3 without any logic-sequence check.
            RouletteProto.SC_SUBS_SEND_BET_UNDO hand = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_UNDO>(gameMsg.body.privatedata);

            RouletteEvent evt = new RouletteEvent();
            evt.Id = 3;
            evt.scSubsSendBetUndo = hand;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, evt);
        }
    }

    internal string GetCurrentRoomKey()
    {
        // Returns null before a room id has been cached and after ClearRoomState.
        return cachedRoomId;
    }

    /// <summary>
    /// 轮盘游戏 开局.
    /// </summary>
    private void OnRouletteGameStart(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            RouletteProto.SC_SUBS_GAME_START hand = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_START>(gameMsg.body.privatedata);
            RouletteEvent evt = new RouletteEvent();
            evt.Id = 8;
            evt.gameStart = hand;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, evt);
        }
    }

    /// <summary>
    /// 奖池流水.
    /// </summary>
    private void OnDragonJackpotTurnover(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            // The jackpot turnover payload is carried in the event's message5 field under Id 5.
            Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON dealer = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(gameMsg.body.privatedata);

            Dragons5Event ev = new Dragons5Event();
            ev.Id = 5;
            ev.message5 = dealer;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, ev);
        }
    }

    private void OnRoomBackLobby(JsonEnvelope jsonAttr)
    {
        // The network tips popup is closed first, whether or not the envelope is null.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (jsonAttr != null)
        {
            SC_CMD_ROOM_BACKLOBBY backRoom = jsonAttr.Parse<SC_CMD_ROOM_BACKLOBBY>();
            Debug.LogError("backReason:" + backRoom.body.result + ":" + backRoom.body.reason);
            if (backRoom.body.result == true)
            {
                // Only jetton values above -999999999 overwrite the stored coin amount. A value at
                // or below that bound leaves the balance as it was while the rest of the handler
                // still runs.
                if (backRoom.body.jetton > -999999999)
                {
                    LoginManager.GetInstance().SetCoinAmount(backRoom.body.jetton);
                }
                // The switch to CStateHome happens only when the last state was CStateGame.
                // Otherwise a successful back-to-lobby reply updates only the coins.
                if (StateManager.GetLastStateName() == "CStateGame")
                {
                    StateManager.SwitchState("CStateHome", false);
                    // The reason is localized through GameManager and stored on the singleton
                    // after the state switch, so the home state can read StatusMessage afterwards.
                    LobbyManager.GetInstance().StatusMessage = GameManager.GetServerLocTextByContent(backRoom.body.reason);
                    Debug.LogError("backReason444:" + LobbyManager.GetInstance().StatusMessage + ":");
                }
            }
        }
    }
    /// <summary>
    /// 超级龙改变下注
    /// </summary>
    private void OnSuperDragonChangeBet(JsonEnvelope msg)
    {
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            SuperDragonDeluxeProto.SC_SUBS_BROAD_CHANGE_BET change = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_BROAD_CHANGE_BET>(gameMsg.body.privatedata);

            SuperDragonDeluxeEvent ev = new SuperDragonDeluxeEvent();
            ev.Id = 10;
            ev.changeBet = change;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, ev);
        }
    }

    private void OnMailReadStatus(JsonEnvelope msg)
    {
        if (msg != null)
        {
            // Unlike the game handlers, the mail read state is parsed straight from the envelope
            // with no privatedata step, and it goes out on event 25 instead of channel 9.
            SC_SUBS_QUERY_MAIL_ISREAD data = msg.Parse<SC_SUBS_QUERY_MAIL_ISREAD>();
            MailReadEvent e = new MailReadEvent()
            {
                MailIsRead = data
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(25, e);
        }
    }

    /// <summary>
    /// 骰宝房间列表
    /// </summary>
    private void OnSicboRoomList(JsonEnvelope msg)
    {
        // The wait popup opened by QueryRoomList is closed here before the null check, so it is
        // cleared even when the message is missing.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        MonoBehaviour.print("HandQueryRoomListEvent_Game7 ok");
        if (msg != null)
        {
            SC_CMD_GAME_MESSAGE gameMsg = msg.Parse<SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_QUERY_ROOMLIST rooms = JsonUtility.FromJson<SICBOProto.SC_SUBS_QUERY_ROOMLIST>(gameMsg.body.privatedata);

            RoomListEventData rank = new RoomListEventData();
            rank.RoomList = rooms;
            // Room lists use their own event channel, 32, rather than the shared game channel 9.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(32, rank);
        }
    }

    /// <summary>
    /// 请求插槽信息
    /// </summary>
    internal void QuerySlotInfo2()
    {
        ClientProto.CS_CMD_LOBBY_QUERY_SOLTINFO req = new ClientProto.CS_CMD_LOBBY_QUERY_SOLTINFO();
        // Command 301 is sent with no body, and no wait popup is opened for it.
        req.cmd = 301;
        string jsonString = JsonUtility.ToJson(req);
        SocketManager.SendRaw(jsonString, false);
    }

    private void NotifyRoomStandup(int chair, SC_CMD_ROOM_STANDUP_body msg)
    {
        // Stand-up events pair the chair index with the raw room body and go out on event 13.
        // Nothing in this method touches the cached member list.
        StandUpEventArgs evt = new StandUpEventArgs();
        evt.chair = chair;
        evt.roomEvent = msg;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(13, evt);
    }

    private static void ExitToLobby(MessageBoxResult result)
    {
        // The MessageBoxResult is ignored. This only closes the alternate message box and raises
        // no event, unlike HandleServerExit.
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
    }
    #endregion
}
