/*
 * Turns server replies for the lobby and many game rooms into events on the GlobalEventNotify
 * singleton, and builds a few outgoing lobby requests. Most handlers follow one path: they parse
 * the JsonEnvelope as SC_CMD_GAME_MESSAGE, deserialize body.privatedata with JsonUtility into a
 * game-specific type, wrap it in that game's event object with an Id, and send it under event code
 * 9. Listeners therefore tell games apart by event class and Id. Some handlers call CheckLogicSeq
 * with the payload's logicSeq before sending; others, such as the Prisalix, Sic Bo, Roulette,
 * TelriVex and Dragons5 ones, do not. Request methods fill a CS_ packet with a cmd number,
 * serialize it and pass the string to SocketManager.SendRaw, several after opening the wait popup
 * that some reply handlers close.
 */
using System.Collections.Generic;
using UnityEngine;
using FenbeNex;

/// <summary>
/// 大厅管理类
/// </summary>
public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    /// <summary>
    /// 轮盘-接收历史详情
    /// </summary>
    private void OnRouletteHistoryDetail2(JsonEnvelope message)
    {
        //解析
        if (null != message)
        {
            // This is the two-stage decode used throughout the class. The envelope parses as a
            // generic game message, and its body.privatedata is itself a JSON string that is
            // decoded again into the game-specific type.
            ClientProto.SC_CMD_GAME_MESSAGE scLoginRet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_QUERY_HISTORY_Detail sRecodePro = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY_Detail>(scLoginRet.body.privatedata);
            // Id 15 inside a RouletteEvent tells listeners on event code 9 which Roulette field is
            // filled. OnRouletteHistoryRefreshed decodes the same payload type but wraps it in a
            // PrisalixEvent2 instead.
            RouletteEvent pData = new RouletteEvent() { Id = 15, scSubsQueryHistoryDetail = sRecodePro };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// Decodes the TelriVex auto-times reply and forwards it unchanged. Unlike the Sakong and Texas
    /// handlers, it makes no CheckLogicSeq call before publishing.
    /// </summary>
    private void OnAutoTimesSet(JsonEnvelope message)
    {
        //解析
        if (null != message)
        {
            ClientProto.SC_CMD_GAME_MESSAGE scLoginRet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            TelriVexProto.SC_SUBS_SET_AUTO_TIMES sRecodePro = JsonUtility.FromJson<TelriVexProto.SC_SUBS_SET_AUTO_TIMES>(scLoginRet.body.privatedata);
            // TelriVex cmd 15 carries the auto-times setting result on channel 9.
            TelriVexEvent pData = new TelriVexEvent()
            {
                Id = 15,
                AutoTimes = sRecodePro
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 查询账户流水信息
    /// </summary>
    private void OnWinLoseQueried(JsonEnvelope message)
    {
        if (message != null)
        {
            // The whole parsed reply, not a privatedata sub-object, becomes TransWinLose.
            // Listeners on code 23 therefore read fields straight from SC_CMD_QUERY_TRANS_WINLOSE.
            ClientProto.SC_CMD_QUERY_TRANS_WINLOSE sQueryAccountInfo = message.Parse<ClientProto.SC_CMD_QUERY_TRANS_WINLOSE>();
            TransAllEvent eventData = new TransAllEvent();
            eventData.TransWinLose = sQueryAccountInfo;
            GlobalEventNotify.GetInstance().SendEvent(23, eventData);
        }
    }

    /// <summary>
    /// 开奖号码游戏-接收开奖消息
    /// </summary>
    private void OnWinNumberLottery(JsonEnvelope message)
    {
        // This runs before the null check, so the net tips popup closes even when the message is
        // null and nothing else happens.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (message != null)
        {
            ClientProto.SC_WIN_NUMBER_LOTTERY scWinNumLottery = message.Parse<ClientProto.SC_WIN_NUMBER_LOTTERY>();
            // Unlike most handlers here, the parsed object itself is the event data on code 42,
            // with no wrapper event. A null parse result publishes nothing.
            if (scWinNumLottery != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(42, scWinNumLottery);
            }
        }
    }

    /// <summary>
    /// 开奖号码游戏-接收游戏离开通知消息
    /// </summary>
    private void OnLeaveNumberGameLobby(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_SUBS_LEAVE_NUMBERGAME_LOBBY leaveNumber = message.Parse<ClientProto.SC_SUBS_LEAVE_NUMBERGAME_LOBBY>();
            // Code 30 carries a LeaveEventData whose LeaveLobby holds the whole parsed message
            // rather than a decoded privatedata payload.
            LeaveEventData pData = new LeaveEventData { LeaveLobby = leaveNumber };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(30, pData);
        }
    }

    /// <summary>
    /// Sakong-接收下注消息
    /// </summary>
    private void OnSakongBetSent(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SAKONGProto.SC_SUBS_SEND_BET subBetRet = JsonUtility.FromJson<SAKONGProto.SC_SUBS_SEND_BET>(packet.body.privatedata);
            SakongEvent pData = new SakongEvent();
            pData.Id = 2;
            pData.betResult = subBetRet;
            // CheckLogicSeq runs before SendEvent, so whatever it does with the sequence number
            // happens before any listener sees bet result Id 2.
            CheckLogicSeq(subBetRet.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// Sakong-接收加注消息
    /// </summary>
    private void OnSakongChipsAdded(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SAKONGProto.SC_SUBS_ADD_CHIPS subAddChips = JsonUtility.FromJson<SAKONGProto.SC_SUBS_ADD_CHIPS>(packet.body.privatedata);
            SakongEvent pData = new SakongEvent();
            // Id 11 routes this to the AddChips field of SakongEvent; the bet handler uses Id 2
            // and betResult for the same event class.
            pData.Id = 11;
            pData.AddChips = subAddChips;
            // The raise payload's logicSeq is checked before publishing, in the same order as the
            // other Sakong handlers.
            CheckLogicSeq(subAddChips.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// AduQ-接收再来一把消息
    /// </summary>
    private void OnAduQWillSameGame(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            AduQProto.SC_SUBS_WILL_SAME_GAME subSameGame = JsonUtility.FromJson<AduQProto.SC_SUBS_WILL_SAME_GAME>(packet.body.privatedata);
            AduQEvent pData = new AduQEvent();
            // AduQ Id 3 carries the same-game reply. Its sequence is checked first, unlike the
            // AduQ game-status handler below, which publishes without a check.
            pData.Id = 3;
            pData.WillSameGame = subSameGame;
            CheckLogicSeq(subSameGame.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 鱼虾蟹-接收球球历史列表
    /// </summary>
    private void OnPrisalixBallListQueried(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // Ball history parses privatedata into the Prisalix ball-list type and sets only the
            // SC_SUBS_QUERY_BALL_LIST field on the event.
            PRISALIXProto.SC_SUBS_QUERY_BALL_LIST scQueryBallList = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_QUERY_BALL_LIST>(packet.body.privatedata);
            PrisalixEvent2 pData = new PrisalixEvent2() { Id = 13, SC_SUBS_QUERY_BALL_LIST = scQueryBallList };
            // The ball history goes out as Prisalix cmd 13 and is not checked against the sequence.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 多米诺-获取是否在线消息
    /// </summary>
    private void OnDominoOnlineChecked(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // Only uniqueId is read from this payload, and nothing is published on the event bus
            // for this message; the handler only replies to the server.
            DominoProto.SC_SUBS_IS_ONLINE subIsOnline = JsonUtility.FromJson<DominoProto.SC_SUBS_IS_ONLINE>(packet.body.privatedata);
            /*此处发送心跳包给服务器*/
            DominoProto.SC_SUBS_IS_ONLINE onlineReply = new DominoProto.SC_SUBS_IS_ONLINE();
            // A fresh reply object carries only the echoed uniqueId, so every other field
            // serializes with its default value.
            onlineReply.uniqueId = subIsOnline.uniqueId;
            string res = JsonUtility.ToJson(onlineReply);
            // The reply goes back through PageManager.SendGameCommandAlt rather than
            // SocketManager.SendRaw. It is tagged CMD_GAME_MESSAGE, uses the gameid taken from the
            // incoming packet, and passes the value 15.
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, packet.gameid, 15, res);
        }
    }

    /// <summary>
    /// TelriVex-接收重置通知
    /// </summary>
    private void OnTelriVexReset(JsonEnvelope message)
    {
        if (message != null)
        {
            // No payload is parsed. A non-null message alone triggers a bare TelriVexEvent with Id
            // 18 and no data fields set.
            TelriVexEvent pData = new TelriVexEvent();
            pData.Id = 18;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 鱼虾蟹-接收本局战绩
    /// </summary>
    private void OnPrisalixGameResult2(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // The round result is decoded into the Prisalix game-result type; there is no sequence
            // check before publishing.
            PRISALIXProto.SC_SUBS_GAME_RESULET scGameResult = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_GAME_RESULET>(packet.body.privatedata);
            // The round result goes out as Prisalix cmd 7.
            PrisalixEvent2 pData = new PrisalixEvent2() {Id = 7, SC_SUBS_GAME_RESULET = scGameResult };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9,pData);
        }
    }

    /// <summary>
    /// Dragon5-接收当前奖池金额
    /// </summary>
    private void OnDragonsJackpotUpdated(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL scJackPot = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL>(packet.body.privatedata);
            // Jackpot amounts go out as Dragons5 Id 3 in field message3. There is no sequence
            // check, so every update is forwarded as it arrives.
            Dragons5Event pData = new Dragons5Event() {Id = 3, message3 = scJackPot };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);

        }
    }

    /// <summary>
    /// 接收游戏历史信息
    /// </summary>
    private void OnGameHistoryQueried2(JsonEnvelope message)
    {
        // Closes the net tips popup before checking the message, so a null reply still removes it.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (message != null)
        {
            ClientProto.SC_CMD_QUERY_GAMEHISTORY packet = message.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
            // A null parse result skips publishing entirely; an empty hisList still publishes an
            // event with an empty list.
            if (packet != null)
            {
                GameHistoryEvent pData = new GameHistoryEvent();
                pData.msgHistory = new List<string>();
                pData.msgHistory.Clear();
                // Copies hisList entries in order, for example three server entries give
                // msgHistory.Count of 3 with the same order.
                for (int i = 0; i < packet.body.hisList.Length; ++i)
                {
                    pData.msgHistory.Add(packet.body.hisList[i]);
                }
                
                // Event code 11 is also used by OnRoomGameLogReceived with a JokerPoker detail
                // object as data, so listeners on 11 receive more than one data type.
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(11, pData);
            }
        }
    }

    /// <summary>
    /// 请求自动坐下
    /// </summary>
    public void RequestAutoSitDown(string gameid, int roomType, int playerCount, int isFast)
    {
        // Opens the wait popup before sending. The room-list handlers and the nickname handler in
        // this class close it with ClosePopupByKey.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        Debug.LogError("AutoSeat:" + roomType);
        ClientProto.CS_CMD_AUTO_SITDOWN packet = new ClientProto.CS_CMD_AUTO_SITDOWN();
        // cmd 45 identifies the packet. The body carries the four arguments unchanged, so isFast
        // travels as an int and roomType, for example 2, is written as 2.
        packet.cmd = 45;
        packet.body = new ClientProto.CS_CMD_AUTO_SITDOWN_body();
        packet.body.roomType = roomType;
        packet.body.gameid = gameid;
        packet.body.playerCount = playerCount;
        packet.body.isFast = isFast;
        string resjson = JsonUtility.ToJson(packet);
        // Serialized with JsonUtility and sent raw; every SendRaw call in this class passes false
        // as the second argument.
        SocketManager.SendRaw(resjson,false);

    }

    /// <summary>
    /// 鱼虾蟹-返回大厅
    /// </summary>
    private void OnPrisalixRoomBackLobby(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // Back-to-lobby is decoded into the Prisalix type and published without a sequence
            // check.
            PRISALIXProto.SC_SUBS_ROOM_BACKLOBBY subBackLobby = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_ROOM_BACKLOBBY>(packet.body.privatedata);
            // Back-to-lobby goes out as Prisalix cmd 12.
            PrisalixEvent2 pData = new PrisalixEvent2() { Id = 12, SC_SUBS_ROOM_BACKLOBBY = subBackLobby };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// JokerPoker-接收房间列表
    /// </summary>
    private void OnJokerRoomListQueried(JsonEnvelope message)
    {
        // Closes the wait popup and logs before the null check, so both happen even for a null
        // message.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        Debug.Log("查询5POKER房间列表");
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            JokerPokerProto.SC_SUBS_QUERY_ROOMLIST subQueryRoom = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOMLIST>(packet.body.privatedata);
            
            // Sent on code 41 as a JokerRoomListEvent with no Id, unlike the per-game events on
            // code 9.
            JokerRoomListEvent pData = new JokerRoomListEvent() { scSubsQueryroomlist = subQueryRoom };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(41, pData);
        }
    }

    /// <summary>
    /// 大老二-接收手牌
    /// </summary>
    private void OnBig2HandCardSent(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Big2Proto.SC_SUBS_SEND_HAND_CARD subHCard = JsonUtility.FromJson<Big2Proto.SC_SUBS_SEND_HAND_CARD>(packet.body.privatedata);
            Big2Event pData = new Big2Event();
            // Big2 Id 1 carries the dealt hand in BIG2_SC_SUBS_SEND_HAND_CARD.
            pData.Id = 1;
            pData.BIG2_SC_SUBS_SEND_HAND_CARD = subHCard;
            // The hand's logicSeq goes through CheckLogicSeq before listeners receive the cards.
            CheckLogicSeq(subHCard.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 鱼虾蟹-接收历史详情
    /// </summary>
    private void OnRouletteHistoryRefreshed(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // The payload is RouletteProto's history detail type, the same as in
            // OnRouletteHistoryDetail2. Here it is wrapped in PrisalixEvent2 with Id 15, so only
            // listeners for PrisalixEvent2 receive it.
            RouletteProto.SC_SUBS_QUERY_HISTORY_Detail sRecodePro = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY_Detail>(packet.body.privatedata);
            PrisalixEvent2 pData = new PrisalixEvent2() { Id = 15, SC_SUBS_QUERY_HISTORY_Detail = sRecodePro };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 接收非法状态的状态回复
    /// </summary>
    private void OnPrisalixBetError2(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // The illegal-state reply is decoded into the Prisalix bet-error type; nothing here
            // inspects its contents.
            PRISALIXProto.SC_SUBS_BET_ERROR subBetError = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_BET_ERROR>(packet.body.privatedata);
            // The bet error goes out as Prisalix cmd 16.
            PrisalixEvent2 pData = new PrisalixEvent2() { Id = 16, SC_SUBS_BET_ERROR = subBetError };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// BandarQ-接收下注消息
    /// </summary>
    private void OnBandarQBetSent(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_SEND_BET subBetRet = JsonUtility.FromJson<BandarQProto.SC_SUBS_SEND_BET>(packet.body.privatedata);
            BandarQEvent pData = new BandarQEvent();
            // BandarQ Id 2 carries the bet result in SendBet; the standup handler uses Id 5 for
            // the same event class.
            pData.Id = 2;
            pData.SendBet = subBetRet;
            // Sequence check first, then publish, matching the Sakong bet handler.
            CheckLogicSeq(subBetRet.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// Dadu-接收返回大厅消息
    /// </summary>
    private void OnDaduWillLobby2(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            DaduProto.SC_SUBS_WILL_LOBBY subBetRet = JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_LOBBY>(packet.body.privatedata);
            DaduEvent pData = new DaduEvent();
            // Dadu Id 4 carries the back-to-lobby payload, and its logicSeq is checked before
            // sending.
            pData.Id = 4;
            pData.DADU_SC_SUBS_WILL_LOBBY = subBetRet;
            CheckLogicSeq(subBetRet.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 轮盘-接收发牌消息
    /// </summary>
    private void OnRouletteGameDealing(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_GAME_DEALING subBetRet = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_DEALING>(packet.body.privatedata);
            RouletteEvent pData = new RouletteEvent();
            // Roulette Id 10 carries dealing data; no CheckLogicSeq call is made for Roulette
            // messages in this class.
            pData.Id = 10;
            pData.Roulette_SC_SUBS_GAME_DEALING = subBetRet;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// Poker7-接收下注消息
    /// </summary>
    private void OnPoker7BetSent(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_SEND_BET subBetRet = JsonUtility.FromJson<Poker7Proto.SC_SUBS_SEND_BET>(packet.body.privatedata);
            Poker7Event pData = new Poker7Event();
            // Poker7 Id 5 carries the bet result in sendBet, checked against the sequence before
            // publishing.
            pData.Id = 5;
            pData.sendBet = subBetRet;
            CheckLogicSeq(subBetRet.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 鱼虾蟹-接收停止下注消息
    /// </summary>
    private void OnPrisalixGameStopBet(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // Stop-bet is decoded into the Prisalix type with no sequence check.
            PRISALIXProto.SC_SUBS_GAME_STOP_BET scGameStopBet = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_GAME_STOP_BET>(packet.body.privatedata);
            // Stop-bet goes out as Prisalix cmd 9.
            PrisalixEvent2 pData = new PrisalixEvent2() { Id = 9, SC_SUBS_GAME_STOP_BET = scGameStopBet };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 德州-接收公共牌
    /// </summary>
    private void OnTexasPublicCards(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            TexaspokerProto.SC_SUBS_SEND_PUBLIC_CARDS subDeCards = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_SEND_PUBLIC_CARDS>(packet.body.privatedata);
            TexasEvent pData = new TexasEvent();
            // Texas Id 2 carries public cards; the bet-notice handler uses Id 3 for the same
            // TexasEvent class.
            pData.Id = 2;
            pData.publicCards = subDeCards;
            // Public cards go through CheckLogicSeq before listeners update the table.
            CheckLogicSeq(subDeCards.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// Sakong-接收再来一把消息
    /// </summary>
    private void OnSakongWillSameGame(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SAKONGProto.SC_SUBS_WILL_SAME_GAME subAddChips = JsonUtility.FromJson<SAKONGProto.SC_SUBS_WILL_SAME_GAME>(packet.body.privatedata);
            SakongEvent pData = new SakongEvent();
            // Sakong Id 3 is the same-game reply; its payload is stored in WillSameGame and
            // checked for sequence first.
            pData.Id = 3;
            pData.WillSameGame = subAddChips;
            CheckLogicSeq(subAddChips.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }        
    }

    /// <summary>
    /// Sakong-接收申请离开
    /// </summary>
    private void OnSakongWillStandup(JsonEnvelope message)
    {
        if (message != null)
        {
            // Logs on entry for every non-null message, before parsing.
            UnityEngine.Debug.Log("进入Standup方法");
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SAKONGProto.SC_SUBS_WILL_STANDUP subWillStandup = JsonUtility.FromJson<SAKONGProto.SC_SUBS_WILL_STANDUP>(packet.body.privatedata);
            SakongEvent pData = new SakongEvent();
            // Sakong Id 5 carries the standup request in willStandup, after the sequence check.
            pData.Id = 5;
            pData.willStandup = subWillStandup;
            CheckLogicSeq(subWillStandup.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// Sic Bo-停止下注
    /// </summary>
    private void OnSicboGameStopBet(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SICBOProto.SC_SUBS_GAME_STOP_BET subBetRet = JsonUtility.FromJson<SICBOProto.SC_SUBS_GAME_STOP_BET>(packet.body.privatedata);
            // Sic Bo stop-bet goes out as Id 9 on code 9 without a sequence check.
            SicboEvent pData = new SicboEvent() { Id = 9, SICBO_SC_SUBS_GAME_STOP_BET = subBetRet };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 接收房间游戏记录
    /// </summary>
    private void OnRoomGameLogReceived(JsonEnvelope message)
    {
        // Closes the net tips popup and logs before the null check, so both run for a null message
        // too.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        Debug.Log("接收历史消息");
        if (message != null)
        {

            // This reply uses a different wrapper, whose JSON payload is body.subMsg rather than
            // body.privatedata, with subMsgId selecting the payload type.
            ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG packet = message.Parse<ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG>();
            if (packet != null)
            {
                // For example, subMsgId 20 decodes a room game log and publishes it as
                // JokerEventData Id 20 on code 9. Any other value, such as 21, is decoded as a
                // history detail instead.
                if (packet.body.subMsgId == 20)
                {
                    JokerPokerProto.SC_SUBS_QUERY_ROOM_GAME_LOG postPlayerList = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOM_GAME_LOG>(packet.body.subMsg);
                    JokerEventData pData = new JokerEventData() { Id = 20, roomGameLog = postPlayerList };
                    LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
                }
                else
                {
                    JokerPokerProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL gameDetailHis = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL>(packet.body.subMsg);
                    // The detail object itself, with no wrapper event, goes out on code 11, the
                    // same code the game-history handlers use for GameHistoryEvent.
                    LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(11, gameDetailHis);
                }

                    
            }
        }
    }

    /// <summary>
    /// Sic Bo-返回大厅
    /// </summary>
    private void OnSicboRoomBackLobby(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SICBOProto.SC_SUBS_ROOM_BACKLOBBY subBackLobby = JsonUtility.FromJson<SICBOProto.SC_SUBS_ROOM_BACKLOBBY>(packet.body.privatedata);
            // Sic Bo back-to-lobby goes out as Id 12, matching the Id the Prisalix back-to-lobby
            // handler uses in its own event class.
            SicboEvent pData = new SicboEvent() { Id = 12, SICBO_SC_SUBS_ROOM_BACKLOBBY = subBackLobby };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// Sic Bo-接收游戏历史列表
    /// </summary>
    private void OnSicboHistoryQueried(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SICBOProto.SC_SUBS_QUERY_HISTORY scQueryBallList = JsonUtility.FromJson<SICBOProto.SC_SUBS_QUERY_HISTORY>(packet.body.privatedata);
            // Sic Bo game history goes out as Id 13 in SICBO_SC_SUBS_QUERY_HISTORY.
            SicboEvent pData = new SicboEvent() { Id = 13, SICBO_SC_SUBS_QUERY_HISTORY = scQueryBallList};
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// Sic Bo-接收球球历史列表
    /// </summary>
    private void OnSicboBallHistoryQueried(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SICBOProto.SC_SUBS_QUERY_BALL_HISTORY scQueryBallList = JsonUtility.FromJson<SICBOProto.SC_SUBS_QUERY_BALL_HISTORY>(packet.body.privatedata);
            // Ball history for Sic Bo uses Id 16 and a separate field from the game history above.
            SicboEvent pData = new SicboEvent() { Id = 16, SICBO_SC_SUBS_QUERY_BALL_HISTORY = scQueryBallList };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

   
    /// <summary>
    /// 接受银行规则
    /// </summary>
    private void OnBankRuleReceived(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_BANK_RULE bankRuleCMD = message.Parse<ClientProto.SC_CMD_BANK_RULE>();
            BankRuleEvent eventData = new BankRuleEvent();
            // The whole parsed bank-rule reply becomes mInfo and is published on code 28.
            eventData.mInfo = bankRuleCMD;
            GlobalEventNotify.GetInstance().SendEvent(28, eventData);
        }
    }

    /// <summary>
    /// AduQ-接收游戏状态
    /// </summary>
    private void OnAduQGameStatus(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            AduQProto.SC_SUBS_GAME_STATUS subGameStatus = JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_STATUS>(packet.body.privatedata);
            AduQEvent pData = new AduQEvent();
            pData.Id = 8;
            pData.aduQStatus = subGameStatus;
            // AduQ status Id 8 is published without CheckLogicSeq, unlike the AduQ start and
            // same-game handlers.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// BandarQ-接收申请离开
    /// </summary>
    private void OnBandarQWillStandup(JsonEnvelope message)
    {
        if (message != null)
        {
            // Logs on entry, in the same way as the Sakong standup handler.
            UnityEngine.Debug.Log("进入Standup方法");
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_WILL_STANDUP subWillStandup = JsonUtility.FromJson<BandarQProto.SC_SUBS_WILL_STANDUP>(packet.body.privatedata);
            BandarQEvent pData = new BandarQEvent();
            pData.Id = 5;
            // BandarQ Id 5 carries the standup payload, checked for sequence before publishing.
            pData.BANDARQ_SC_SUBS_WILL_STANDUP = subWillStandup;
            CheckLogicSeq(subWillStandup.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// TelriVex-接收小游戏开始
    /// </summary>
    private void OnTelriVexSmallGameStart(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // The small-game start is decoded into the TelriVex type and published without a
            // sequence check.
            TelriVexProto.SC_SUBS_GAME_SMALLGAME_START scStart = JsonUtility.FromJson<TelriVexProto.SC_SUBS_GAME_SMALLGAME_START>(packet.body.privatedata);

            // The small game start goes out as TelriVex cmd 2.
            TelriVexEvent pData = new TelriVexEvent() { Id = 2, TELRIVEX_SC_GAME_SMALLGAME_START = scStart };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 查询余额
    /// </summary>
    public void RequestBalanceCheck()
    {
        // cmd 81 with no body assigned. Unlike most requests here, it opens no wait popup, so
        // nothing needs closing when the reply arrives.
        ClientProto.CS_CMD_CHECK_BALANCE packet = new ClientProto.CS_CMD_CHECK_BALANCE();
        packet.cmd = 81;

        string res = JsonUtility.ToJson(packet);
        SocketManager.SendRaw(res,false);
    }
    /// <summary>
    /// Dragon5-接收杀小龙后选择的龙
    /// </summary>
    private void OnDragonsSmallGameSelect(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON sMiniResultPro = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(packet.body.privatedata);
            // Dragons5 Id 6 carries the dragon chosen after the small game, in scSmallDragon.
            Dragons5Event pData = new Dragons5Event() { Id = 6, scSmallDragon = sMiniResultPro };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 轮盘-接收房间列表
    /// </summary>
    private void OnRouletteRoomListQueried(JsonEnvelope message)
    {
        // Closes the wait popup before the null check, in the same way as the JokerPoker room-list
        // handler.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_QUERY_ROOMLIST subQueryRoom = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROOMLIST>(packet.body.privatedata);
            RouletteRoomListEvent pData = new RouletteRoomListEvent() { scSubsQueryRoomList = subQueryRoom };
            // The room list goes out on code 29 as a RouletteRoomListEvent with no Id.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(29, pData);
        }
    }

    /// <summary>
    /// AduQ-接收游戏开始消息
    /// </summary>
    private void OnAduQGameStart(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            AduQProto.SC_SUBS_GAME_START subStart = JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_START>(packet.body.privatedata);
            AduQEvent pData = new AduQEvent();
            pData.Id = 7;
            pData.gameStart = subStart;
            // logicSeq is read through pData.gameStart, which is the same object as subStart, so
            // the check sees the decoded value.
            CheckLogicSeq(pData.gameStart.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 德州-接收下注通知
    /// </summary>
    private void OnTexasNoticeBet(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            TexaspokerProto.SC_SUBS_NOTICE_BET subStart = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_NOTICE_BET>(packet.body.privatedata);
            TexasEvent pData = new TexasEvent();
            // Texas Id 3 carries the bet notice in noticeBet, checked for sequence first.
            pData.Id = 3;
            pData.noticeBet = subStart;
            CheckLogicSeq(subStart.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 接收游戏历史信息
    /// </summary>
    private void OnGameHistoryLoaded(JsonEnvelope message)
    {
        // Closes the net tips popup even when the message is null.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (message != null)
        {
            ClientProto.SC_CMD_QUERY_GAMEHISTORY packet = message.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
            if (packet != null)
            {
                GameHistoryEvent pData = new GameHistoryEvent();
                pData.msgHistory = new List<string>();
                pData.msgHistory.Clear();
                // Copies entries in server order; an empty hisList publishes an event with an
                // empty msgHistory.
                for (int i = 0; i < packet.body.hisList.Length; ++i)
                {
                    pData.msgHistory.Add(packet.body.hisList[i]);
                }
                
                // Published on code 11 as GameHistoryEvent, in the same way as
                // OnGameHistoryQueried2.
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(11, pData);
            }
        }
    }

    /// <summary>
    /// 筛选聊天
    /// </summary>
    public List<FenbeNex.ChatEmojItem> FindChatEmojisByGame2(string gameID)
    {
        // Returns a new list each call; when no entry matches, the result is empty rather than
        // null.
        List<FenbeNex.ChatEmojItem> filterList = new List<FenbeNex.ChatEmojItem>();
        // int.Parse throws on null or non-numeric text, so gameID must hold a plain integer such
        // as "3".
        int curID = int.Parse(gameID);
        foreach (var item in chatEmojItems)
        {
            // For gameID "3", only values whose mGameID is 3 are kept, in the iteration order of
            // chatEmojItems.
            if (item.Value.mGameID == curID)
            {
                filterList.Add(item.Value);
            }
        }
        return filterList;
    }

    /// <summary>
    /// 查询全部流水记录
    /// </summary>
    public void RequestTransAll(int roomtype)
    {
        // Opens the wait popup before sending the query.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);

        ClientProto.CS_CMD_QUERY_TRANS_ALL packet = new ClientProto.CS_CMD_QUERY_TRANS_ALL();
        // cmd 88 with no body assigned, so the serialized packet carries only the command number.
        packet.cmd = 88;

        string resjson = JsonUtility.ToJson(packet);
        SocketManager.SendRaw(resjson,false);
    }

    /// <summary>
    /// 查询取款订单情况
    /// </summary>
    private void OnWithdrawDoing(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_DOING_BANK_WITHDRAW sDoingBankWithdraw = message.Parse<ClientProto.SC_CMD_DOING_BANK_WITHDRAW>();
            BankEventData eventData = new BankEventData();
            // The whole parsed withdraw reply is published as mInfo on code 21.
            eventData.mInfo = sDoingBankWithdraw;
            GlobalEventNotify.GetInstance().SendEvent(21, eventData);
        }
    }

    /// <summary>
    /// 设置新银行卡的请求函数
    /// </summary>
    public void RequestInsertBank(ClientProto.bankInfo bi)
    {
        // Opens the wait popup before the bank-card request is sent.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        ClientProto.CS_CMD_INSERT_BANK packet = new ClientProto.CS_CMD_INSERT_BANK();
        packet.cmd = 62;
        packet.body = new ClientProto.CS_CMD_INSERT_BANK_body();
        // The caller's bankInfo is placed in the body as given; no field is checked here.
        packet.body.bank = bi;

        string res = JsonUtility.ToJson(packet);
        SocketManager.SendRaw(res,false);
    }

    /// <summary>
    /// 处理改名函数
    /// </summary>
    private void OnNicknameChanged(JsonEnvelope message)
    {
        // The wait popup closes before the null check, so it is removed even when the reply is
        // null.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (message != null) {
            ClientProto.SC_CMD_CHANGE_NICKNAME resMsg = message.Parse<ClientProto.SC_CMD_CHANGE_NICKNAME>();
            // When result is true, the new nickname is written into the account info object from
            // LoginManager, and code 3 is sent with null data so listeners refresh from that
            // object.
            if (resMsg.body.result) {
                ClientProto.AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
                accountInfo.name = resMsg.body.nickName;
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(3, null);
            } else {
                // When result is false, a tips page shows the localized nickname-exists text with
                // the value 1f. Nothing is shown if the page or its UITipsPage component is
                // missing.
                GameObject uiGo = PageManager.OpenPage(PageManager.TipsPagePath(), false);
                if (uiGo != null)
                {
                    UITipsPage uiTip = uiGo.GetComponent<UITipsPage>();
                    if (uiTip != null) {
                        uiTip.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NICKNAME_ALREADY_EXIST), 1f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 接收房间倒计时的函数
    /// </summary>
    private void OnRoomCountdown2(JsonEnvelope message) 
    {
        if (message != null) {
            ClientProto.SC_CMD_ROOM_COUNTDOWN packetMsg = message.Parse<ClientProto.SC_CMD_ROOM_COUNTDOWN>();
            if (packetMsg != null) {
                // isCancel and time are copied as they are, so a cancel message still carries its
                // time value, for example 0 or 30.
                bool isCancel = packetMsg.body.isCancel;
                int time = packetMsg.body.time;
                ChatEventArgs pData;
                pData = new ChatEventArgs();
                pData._isCancel = isCancel;
                pData._time = time;
                // logicSeq travels inside the event rather than through CheckLogicSeq, leaving any
                // sequence handling to listeners on code 10.
                pData.logicSeq = packetMsg.body.logicSeq;
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(10, pData);
            }
        }
    }

    /// <summary>
    /// Takes no action for any message, null or not.
    /// </summary>
    private void OnUnhandledMessage(JsonEnvelope message) { 
    }

    /// <summary>
    /// Sic Bo-停止下注通知
    /// </summary>
    private void OnSicboStopBetNotified(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE packet = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SICBOProto.SC_SUBS_GAME_STOP_BET subBetRet = JsonUtility.FromJson<SICBOProto.SC_SUBS_GAME_STOP_BET>(packet.body.privatedata);
            // Produces the same event as OnSicboGameStopBet, Id 9 on code 9, from the same payload
            // type.
            SicboEvent pData = new SicboEvent() { Id = 9, SICBO_SC_SUBS_GAME_STOP_BET = subBetRet };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, pData);
        }
    }

    /// <summary>
    /// 处理登录密码修改请求
    /// </summary>
    public void RequestChangePassword(string old, string newpcw)
    {
        // Opens the wait popup before sending the change request.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);

        // The new password is kept in pendingPassword before the send, so the value is available
        // to other code in the class while the request is in flight.
        pendingPassword = newpcw;

        ClientProto.CS_CMD_CHANGE_PASSWD packet = new ClientProto.CS_CMD_CHANGE_PASSWD();
        // cmd 36 with old and new passwords in the body.
        packet.cmd = 36;
        packet.body = new ClientProto.CS_CMD_CHANGE_PASSWD_body();
        packet.body.newpasswd = newpcw;
        packet.body.oldpasswd = old;

        string resjson = JsonUtility.ToJson(packet);
        // Sent raw after serialization, in the same way as the other requests in this class.
        SocketManager.SendRaw(resjson, false);
    }
}
