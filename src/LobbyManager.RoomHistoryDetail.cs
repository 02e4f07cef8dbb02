/*
 * Turns server packets into in-process events. Most handlers follow the same path: parse the
 * JsonEnvelope into a ClientProto command wrapper, deserialize the game-specific JSON string in
 * body.privatedata or body.subMsg with JsonUtility, wrap the result in that game's event object
 * with a numeric Id, and post it through GlobalEventNotify on a numbered channel. Handlers that
 * call CheckLogicSeq do so before SendEvent, so the payload's sequence is checked before any
 * listener reacts. A few methods send rather than receive (SendAddChips, EnterRoom and the
 * online-query replies). Others only touch shared state such as messageQueue, chatEmojItems,
 * SelectedRoomId and StatusCode, or switch app state on relogin.
 */
using ClientProto;
using DG.Tweening;
using Dragons5Proto;
using FenbeNex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    /// <summary>
    /// Routes a global game message by its string gameId. "17" through "20" each deserialize
    /// body.subMsg into that game's room-history-detail type and post it on channel 9. "30" hands
    /// the whole envelope to OnRoomGameLogReceived. Any other id matches no branch and the packet
    /// is dropped without an event. The comparison is on exact strings, so "017" does not match
    /// "17".
    /// </summary>
    void DispatchRoomHistoryDetail(JsonEnvelope packet)
    {
        // A null packet is ignored and no event is posted.
        if (packet != null)
        {
            // Only the outer wrapper is parsed here; the game payload stays a JSON string in
            // body.subMsg and is deserialized per branch below, because each game uses its own
            // proto type.
            ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG recvPacket = packet.Parse<ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG>();
            if (recvPacket.body.gameId == "17")
            {
                Dragons5Proto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL detailhistory = JsonUtility.FromJson<Dragons5Proto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(recvPacket.body.subMsg);
                Dragons5Event t = new Dragons5Event();
                // Event Ids are chosen per game and do not follow the gameId. This branch uses 17
                // while gameId "18" uses 19, so listeners must match on the Id each branch sets.
                t.Id = 17;
                t.detailhistory = detailhistory;
                GlobalEventNotify.GetInstance().SendEvent(9, t);
            }
            else if (recvPacket.body.gameId == "18")
            {
                TelriVexProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL detailhistory = JsonUtility.FromJson<TelriVexProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL>(recvPacket.body.subMsg);
                TelriVexEvent t = new TelriVexEvent();
                // Id 19 here, not 17 like the neighbouring branches; changing it would route this
                // history detail to a different listener case.
                t.Id = 19;
                t.detailhistory = detailhistory;
                GlobalEventNotify.GetInstance().SendEvent(9, t);
            }
            else if (recvPacket.body.gameId == "19")
            {
                SuperDragonProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL detailhistory = JsonUtility.FromJson<SuperDragonProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(recvPacket.body.subMsg);
                // SuperDragonEvent2 carries its message id in m_iGame_MSG_ID rather than Id, so
                // listeners for this game read a different field than the other branches.
                SuperDragonEvent2 t = new SuperDragonEvent2();
                t.m_iGame_MSG_ID = 17;
                t.detailhistory = detailhistory;
                GlobalEventNotify.GetInstance().SendEvent(9, t);
            }
            else if (recvPacket.body.gameId == "20")
            {
                SuperDragonDeluxeProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL detailhistory = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(recvPacket.body.subMsg);
                SuperDragonDeluxeEvent t = new SuperDragonDeluxeEvent();
                t.Id = 17;
                t.detailhistory = detailhistory;
                GlobalEventNotify.GetInstance().SendEvent(9, t);
            }
            else if (recvPacket.body.gameId == "30")
            {
                // The raw envelope is passed on unparsed, so OnRoomGameLogReceived must do its own
                // Parse of the wrapper.
                OnRoomGameLogReceived(packet);
            }
        }
    }

    /// <summary>
    /// Posts a Domino bet result as event Id 4 on channel 9, with the payload taken from
    /// body.privatedata.
    /// </summary>
    void HandleSendBetResult(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            DominoProto.SC_SUBS_SEND_BET data = JsonUtility.FromJson<DominoProto.SC_SUBS_SEND_BET>(recv.body.privatedata);
            DominoEvent msg;
            msg = new DominoEvent();
            msg.Id = 4;
            msg.sendBet = data;
            // The sequence check runs before SendEvent, so whatever CheckLogicSeq does with
            // logicSeq happens before listeners process this bet.
            CheckLogicSeq(data.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Posts the whole parsed bank-deposit query command, wrapper included, on channel 20 without
    /// unwrapping its body.
    /// </summary>
    void HandleBankDepositQuery(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_QUERY_BANK_DEPOSIT recvData = packet.Parse<ClientProto.SC_CMD_QUERY_BANK_DEPOSIT>();
            BankStatusEvent msg;
            msg = new BankStatusEvent();

            msg.m_recvData = recvData;
            // Uses the generic LMMonoSingleton accessor rather than
            // GlobalEventNotify.GetInstance() as the game handlers do; the channel number 20 is
            // what listeners key on.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(20, msg);
        }
    }

    /// <summary>
    /// Posts a BandarQ compare-cards result as event Id 6 on channel 9, after the logicSeq check.
    /// </summary>
    void HandleCompCardsResult(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_COMP_CARDS_RES data = JsonUtility.FromJson<BandarQProto.SC_SUBS_COMP_CARDS_RES>(recv.body.privatedata);
            BandarQEvent msg;
            msg = new BandarQEvent();
            msg.Id = 6;
            msg.sendCompCards = data;
            CheckLogicSeq(data.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Branch for branch this matches DispatchRoomHistoryDetail: the same gameIds, types, Ids and
    /// channel. A change to the routing in one method leaves the other routing as before unless
    /// both are edited.
    /// </summary>
    void HandleGlobalGameMessage(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG recvPacket = packet.Parse<ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG>();
            if (recvPacket.body.gameId == "17")
            {
                Dragons5Proto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL detailhistory = JsonUtility.FromJson<Dragons5Proto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(recvPacket.body.subMsg);
                Dragons5Event t = new Dragons5Event();
                t.Id = 17;
                t.detailhistory = detailhistory;
                GlobalEventNotify.GetInstance().SendEvent(9, t);
            }
            else if (recvPacket.body.gameId == "18")
            {
                TelriVexProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL detailhistory = JsonUtility.FromJson<TelriVexProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL>(recvPacket.body.subMsg);
                TelriVexEvent t = new TelriVexEvent();
                t.Id = 19;
                t.detailhistory = detailhistory;
                GlobalEventNotify.GetInstance().SendEvent(9, t);
            }
            else if (recvPacket.body.gameId == "19")
            {
                SuperDragonProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL detailhistory = JsonUtility.FromJson<SuperDragonProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(recvPacket.body.subMsg);
                SuperDragonEvent2 t = new SuperDragonEvent2();
                t.m_iGame_MSG_ID = 17;
                t.detailhistory = detailhistory;
                GlobalEventNotify.GetInstance().SendEvent(9, t);
            }
            else if (recvPacket.body.gameId == "20")
            {
                SuperDragonDeluxeProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL detailhistory = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>(recvPacket.body.subMsg);
                SuperDragonDeluxeEvent t = new SuperDragonDeluxeEvent();
                t.Id = 17;
                t.detailhistory = detailhistory;
                GlobalEventNotify.GetInstance().SendEvent(9, t);
            }
            else if (recvPacket.body.gameId == "30")
            {
                // As in the other dispatcher, gameId "30" forwards the unparsed envelope.
                OnRoomGameLogReceived(packet);
            }
        }
    }
    /// <summary>
    /// Sends an add-chips request as sub-command 14 inside CMD_GAME_MESSAGE. gameId "4" serializes
    /// the Texaspoker proto class and every other id serializes the Domino class; the branch only
    /// decides which class is turned into JSON. For example, SendAddChips("4", 500) sends a
    /// Texaspoker payload with addToJetton 500, while SendAddChips("7", 500) sends the Domino one.
    /// </summary>
    public void SendAddChips(string gameId, long addToJetton)
    {
        if (gameId == "4")
        {
            TexaspokerProto.CS_SUBS_ADD_CHIPS subData = new TexaspokerProto.CS_SUBS_ADD_CHIPS();
            subData.addToJetton = addToJetton;
            string subStr = JsonUtility.ToJson(subData);
            // The gameId string is forwarded unchanged so the server can route the sub-command to
            // that game.
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, gameId, 14, subStr);
        }
        else
        {
            DominoProto.CS_SUBS_ADD_CHIPS subData = new DominoProto.CS_SUBS_ADD_CHIPS();
            subData.addToJetton = addToJetton;
            string subStr = JsonUtility.ToJson(subData);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, gameId, 14, subStr);
        }
    }
    /// <summary>
    /// Posts a Big2 will-stand-up notice as event Id 8 on channel 9, after the logicSeq check.
    /// </summary>
    void HandleStandupNotice(JsonEnvelope packet)
    {
        if (packet != null)
        {
            UnityEngine.Debug.Log("进入Standup方法");
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Big2Proto.SC_SUBS_WILL_STANDUP data = JsonUtility.FromJson<Big2Proto.SC_SUBS_WILL_STANDUP>(recv.body.privatedata);
            Big2Event msg;
            msg = new Big2Event();
            msg.Id = 8;
            msg.willStandUp = data;
            CheckLogicSeq(data.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Answers a BandarQ online query. It reads uniqueId from the incoming payload and replies with
    /// a fresh object holding only that uniqueId, sent as sub-command 12 to the gameid the request
    /// arrived on. Other fields of the incoming payload are not echoed back.
    /// </summary>
    void HandleIsOnlineQuery2(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_IS_ONLINE data = JsonUtility.FromJson<BandarQProto.SC_SUBS_IS_ONLINE>(recv.body.privatedata);
            // A new object is built instead of reserializing data, so only uniqueId goes into the
            // reply.
            string subStr = JsonUtility.ToJson(new BandarQProto.SC_SUBS_IS_ONLINE() { uniqueId = data.uniqueId});
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, recv.gameid, 12, subStr);
        }
    }

    /// <summary>
    /// Posts a Roulette back-to-lobby notice as event Id 12 on channel 9; this handler has no
    /// logicSeq check.
    /// </summary>
    void HandleRoomBackLobby(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_ROOM_BACKLOBBY backToLobby = JsonUtility.FromJson<RouletteProto.SC_SUBS_ROOM_BACKLOBBY>(recv.body.privatedata);
            RouletteEvent msg;
                msg = new RouletteEvent();
            msg.Id = 12;
            msg.BackLobby = backToLobby;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }
    /// <summary>
    /// Plain setter for SelectedRoomId, with no range check on roomId.
    /// </summary>
    public void set_SelectedRoomId(int roomId)
    {
        SelectedRoomId = roomId;
    }
    /// <summary>
    /// Posts a Domino pre-selection as event Id 9; the event field is spelled preSection, unlike
    /// TexasEvent's preSelection.
    /// </summary>
    void HandlePreSelection(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            DominoProto.SC_SUBS_PRE_SELECTION data = JsonUtility.FromJson<DominoProto.SC_SUBS_PRE_SELECTION>(recv.body.privatedata);
            DominoEvent msg;
                msg = new DominoEvent();
            msg.Id = 9;
            msg.preSection = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Closes the wait tip before the null check, so even a null packet dismisses the popup that a
    /// room-list request left open.
    /// </summary>
    void HandleRoomListQuery(JsonEnvelope packet)
    {
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_QUERY_ROOMLIST data = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_QUERY_ROOMLIST>(recv.body.privatedata);
            RoomListPacket roomList = new RoomListPacket()
            {
                gameroomList = data,
            };
            // The SuperDragon room list goes out wrapped in RoomListPacket on channel 40, not on
            // the per-game channel 9.
            GlobalEventNotify.GetInstance().SendEvent(40, roomList);
        }
    }

    /// <summary>
    /// Posts the whole parsed trans-all query on channel 22 inside a TransAllEvent.
    /// </summary>
    void HandleTransAllQuery(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_QUERY_TRANS_ALL recvData = packet.Parse<ClientProto.SC_CMD_QUERY_TRANS_ALL>();
            TransAllEvent msg;
            msg = new TransAllEvent();

            msg.TransAll = recvData;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(22, msg);
        }
    }

    /// <summary>
    /// Closes the net tips popup first, then queues the broadcast text on messageQueue; nothing is
    /// displayed here, so the text appears only when another part of the class dequeues it.
    /// </summary>
    void HandleRollingBroadcast2(JsonEnvelope packet)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (packet != null)
        {
            ClientProto.SC_CMD_ROLLING_BROADMSG recvData = packet.Parse<ClientProto.SC_CMD_ROLLING_BROADMSG>();
            // The recvData null check guards only the parse result; the packet null check above is
            // separate.
            if (recvData != null)
            {
                messageQueue.Enqueue(recvData.body.msg);
            }
        }
    }

    /// <summary>
    /// Handles the reconnect-login reply. It first clears the pending go-to-login flag and, if the
    /// last state was the game, closes the net tips popup. The branches work as follows: result
    /// true and not bound to a server, while in CStateGame, switches to CStateHome; result true and
    /// bound keeps the current state; result false switches to CStateLogin unless the app is
    /// already there.
    /// </summary>
    void HandleReloginEvent(JsonEnvelope packet)
    {
        // This is cleared before any packet checks, so even a null packet cancels the pending
        // login redirect.
        SocketManager.ClearGoToLoginPending();
        if (StateManager.GetLastStateName() == "CStateGame")
        {
            PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        }
        UnityEngine.Debug.LogError("HandReloginEvent");
        if (packet != null)
        {
            ClientProto.SC_CMD_RECONNECT_LOGIN recvData = packet.Parse<ClientProto.SC_CMD_RECONNECT_LOGIN>();
            if (recvData != null)
            {
                // On success the only action is the home switch for an unbound player who is in
                // game; players outside CStateGame are left where they are.
                if (recvData.body.result)
                {
                    if (!recvData.body.isBindServer)
                    {
                            if (StateManager.GetLastStateName() == "CStateGame")
                        {
                                StateManager.SwitchState("CStateHome", false);
                        }
                    }
                }
                else
                {
                        // The guard avoids re-entering CStateLogin when it is already the last
                        // state.
                        if (StateManager.GetLastStateName() != "CStateLogin")
                        {
                            StateManager.SwitchState("CStateLogin", false);
                        }
                }
            }
        }
    }

    /// <summary>
    /// Plain setter for StatusCode; any int is accepted.
    /// </summary>
    public void set_StatusCode(int value)
    {
        StatusCode = value;
    }

    /// <summary>
    /// Posts a Sakong hand-card deal as event Id 1 on channel 9, after the logicSeq check.
    /// </summary>
    void HandleSendHandCard(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SAKONGProto.SC_SUBS_SEND_HAND_CARD data = JsonUtility.FromJson<SAKONGProto.SC_SUBS_SEND_HAND_CARD>(recv.body.privatedata);
            SakongEvent msg;
            msg = new SakongEvent();
            msg.Id = 1;
            msg.sendHandCard = data;
            CheckLogicSeq(data.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }
    /// <summary>
    /// Posts a Prisalix 2x bet as event Id 6; the event field is named after the proto type it
    /// holds.
    /// </summary>
    void HandleSendBet2x2(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            PRISALIXProto.SC_SUBS_SEND_BET_2X data = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_SEND_BET_2X>(recv.body.privatedata);
            PrisalixEvent2 msg = new PrisalixEvent2();
            msg.Id = 6;
            msg.SC_SUBS_SEND_BET_2X = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Posts a Sicbo dealing as event Id 10 on channel 9, without a logicSeq check, unlike the AduQ
    /// dealing handlers that also use Id 10.
    /// </summary>
    void HandleGameDealing2(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SICBOProto.SC_SUBS_GAME_DEALING data = JsonUtility.FromJson<SICBOProto.SC_SUBS_GAME_DEALING>(recv.body.privatedata);
            SicboEvent msg = new SicboEvent();
            msg.Id = 10;
            msg.gameDealing = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Posts an AduQ game status as event Id 8 on channel 9, without a sequence check.
    /// </summary>
    void HandleGameStatus(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            AduQProto.SC_SUBS_GAME_STATUS data = JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_STATUS>(recv.body.privatedata);
            AduQEvent msg;
            msg = new AduQEvent();
            msg.Id = 8;
            msg.aduQStatus = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }
    /// <summary>
    /// Posts a SuperDragon balance refresh using m_iGame_MSG_ID 18, the same id field style as the
    /// history-detail branch for gameId "19".
    /// </summary>
    void HandleRefreshBalance3(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_REFRESH_BALANCE data = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_REFRESH_BALANCE>(recv.body.privatedata);
            SuperDragonEvent2 msg;
                msg = new SuperDragonEvent2();
            msg.m_iGame_MSG_ID = 18;
            msg.refreshBalance = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Plain getter returning the stored ServerAddress.
    /// </summary>
    public string get_ServerAddress()
    {
        return ServerAddress;
    }
    /// <summary>
    /// Posts a SuperDragon auto-times update with m_iGame_MSG_ID 15; Dragons5 also uses 15 for its
    /// own auto-times event, but the two go out in different event types.
    /// </summary>
    void HandleSetAutoTimes2(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SuperDragonProto.SC_SUBS_SET_AUTO_TIMES data = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_SET_AUTO_TIMES>(recv.body.privatedata);
            SuperDragonEvent2 msg;
            msg = new SuperDragonEvent2();
            msg.m_iGame_MSG_ID = 15;
            msg.setAutoTimes = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Posts a Texas poker pre-selection as event Id 9 in the preSelection field.
    /// </summary>
    void HandlePreSelectionTexas(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            TexaspokerProto.SC_SUBS_PRE_SELECTION data = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_PRE_SELECTION>(recv.body.privatedata);
            TexasEvent msg;
            msg = new TexasEvent();
            msg.Id = 9;
            msg.preSelection = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Posts a Roulette bet error as event Id 16 on channel 9; the error content stays in the
    /// payload for the listener to show.
    /// </summary>
    void HandleBetError(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_BET_ERROR data = JsonUtility.FromJson<RouletteProto.SC_SUBS_BET_ERROR>(recv.body.privatedata);
            RouletteEvent msg;
            msg = new RouletteEvent();
            msg.Id = 16;
            msg.betError = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Same steps as HandleBankDepositQuery: the full query command goes out on channel 20 inside a
    /// BankStatusEvent.
    /// </summary>
    void HandleBankDepositQueryAlt(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_QUERY_BANK_DEPOSIT recvData = packet.Parse<ClientProto.SC_CMD_QUERY_BANK_DEPOSIT>();
            BankStatusEvent msg;
            msg = new BankStatusEvent();

            msg.m_recvData = recvData;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(20, msg);
        }
    }
    /// <summary>
    /// Posts an AduQ dealing as event Id 10, checking logicSeq before listeners run.
    /// </summary>
    void HandleGameDealingAdu(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            AduQProto.SC_SUBS_GAME_DEALING data = JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_DEALING>(recv.body.privatedata);
            AduQEvent msg;
            msg = new AduQEvent();
            msg.Id = 10;
            msg.gameDealing = data;
            CheckLogicSeq(data.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// The Sakong version of the online-query reply: it echoes only uniqueId as sub-command 12 to
    /// the incoming gameid.
    /// </summary>
    void HandleIsOnlineSakong(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SAKONGProto.SC_SUBS_IS_ONLINE data = JsonUtility.FromJson<SAKONGProto.SC_SUBS_IS_ONLINE>(recv.body.privatedata);
            string subStr = JsonUtility.ToJson(new SAKONGProto.SC_SUBS_IS_ONLINE() { uniqueId = data.uniqueId });
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, recv.gameid, 12, subStr);
        }
    }

    /// <summary>
    /// Posts the lobby word-game body object on channel 26. HandleLobbyWord7Poker posts a plain
    /// string on the same channel, so listeners on 26 can receive either type and must check it.
    /// </summary>
    void HandleLobbyWordGame(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_LOBBY_WORD_GAME msg = packet.Parse<ClientProto.SC_CMD_LOBBY_WORD_GAME>();
            ClientProto.SC_CMD_LOBBY_WORD_GAME_body body = msg.body;
            GlobalEventNotify.GetInstance().SendEvent(26, body);
        }
    }

    /// <summary>
    /// Same steps as HandlePreSelection: a Domino pre-selection as event Id 9 in preSection.
    /// </summary>
    void HandlePreSelectionDomino(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            DominoProto.SC_SUBS_PRE_SELECTION data = JsonUtility.FromJson<DominoProto.SC_SUBS_PRE_SELECTION>(recv.body.privatedata);
            DominoEvent msg;
            msg = new DominoEvent();
            msg.Id = 9;
            msg.preSection = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Posts a BandarQ stop-bet as event Id 9 on channel 9, after the logicSeq check.
    /// </summary>
    void HandleGameStopBet(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_GAME_STOP_BET data = JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_STOP_BET>(recv.body.privatedata);
            BandarQEvent msg;
            msg = new BandarQEvent();
            msg.Id = 9;
            msg.sendStopBet = data;
            CheckLogicSeq(data.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }


    /// <summary>
    /// Posts a Domino pot-list update as event Id 12, checking logicSeq first so listeners see an
    /// already-checked sequence.
    /// </summary>
    void HandleUpdatePotList(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            DominoProto.SC_SUBS_UPDATE_POTLIST data = JsonUtility.FromJson<DominoProto.SC_SUBS_UPDATE_POTLIST>(recv.body.privatedata);
            DominoEvent msg;
            msg = new DominoEvent();
            msg.Id = 12;
            msg.potList = data;
            CheckLogicSeq(data.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }


    /// <summary>
    /// Posts a Dadu stop-bet as event Id 9, after the logicSeq check.
    /// </summary>
    void HandleDaduStopBet2(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            DaduProto.SC_SUBS_GAME_STOP_BET data = JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_STOP_BET>(recv.body.privatedata);
            DaduEvent msg;
            msg = new DaduEvent();
            msg.Id = 9;
            msg.GameStopBet = data;
            CheckLogicSeq(data.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }
    /// <summary>
    /// Posts the whole room player-count command on channel 17 inside a RoomPlayerCountEvent.
    /// </summary>
    void HandleRoomPlayerCount2(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_QUERY_ROOM_PLAYER_COUNT recovData = packet.Parse<ClientProto.SC_CMD_QUERY_ROOM_PLAYER_COUNT>();
            RoomPlayerCountEvent msg;
            msg = new RoomPlayerCountEvent();
            msg.SC_CMD_QUERY_ROOM_PLAYER_COUNT = recovData;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(17, msg);
        }
    }
    /// <summary>
    /// Posts the whole jackpot push command on channel 4; it is stored in the mRefershType field.
    /// </summary>
    void HandleJackpotPush(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_JACKPOT_PUSH recvData = packet.Parse<ClientProto.SC_CMD_JACKPOT_PUSH>();
            JackpotEvent msg;
            msg = new JackpotEvent();
            msg.mRefershType = recvData;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(4, msg);
        }
    }

    /// <summary>
    /// Returns every chat emoji whose mGameID equals the numeric value of mIndex, in the order
    /// chatEmojItems enumerates. A game with no emojis gives an empty list, never null. int.Parse
    /// throws on a null or non-numeric mIndex, so "17" works but "abc" does not.
    /// </summary>
    public List<ChatEmojItem> FindChatEmojisByGame(string mIndex)
    {
        List<ChatEmojItem> emojlist = new List<ChatEmojItem>();
        // Parsed once before the loop, so each entry costs only an int comparison; leading zeros
        // parse away, so "017" matches game 17.
        int gameid = int.Parse(mIndex);
        // Only item.Value is used; the keys of chatEmojItems play no part in the match.
        foreach (var item in chatEmojItems)
        {
            if (item.Value.mGameID == gameid)
            {
                emojlist.Add(item.Value);
            }
        }
        return emojlist;
    }

    /// <summary>
    /// Posts a Dragons5 gamble selection as event Id 13 on channel 9.
    /// </summary>
    void HandleGambleSelect(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Dragons5Proto.SC_SUBS_GAMBLE_SELECT data = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAMBLE_SELECT>(recv.body.privatedata);
            Dragons5Event msg;
            msg = new Dragons5Event();
            msg.Id = 13;
            msg.GambleSelect = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }
    /// <summary>
    /// Acts only on failure. It closes the wait tip and shows body.reason as a tip box. A
    /// successful auto-sitdown does nothing here and leaves the wait tip open.
    /// </summary>
    void HandleAutoSitdown(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_AUTO_SITDOWN recvData = packet.Parse<ClientProto.SC_CMD_AUTO_SITDOWN>();
            if (!recvData.body.result)
            {
                PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
                GameManager.ShowErrorTips(recvData.body.reason, GameManager.MessageBoxKind.enType_Tip, string.Empty);
            }
        }
    }
    /// <summary>
    /// Parses the envelope straight into the SUBS word type with no CMD wrapper and posts only its
    /// word string on channel 26.
    /// </summary>
    void HandleLobbyWord7Poker(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_SUBS_LOBBY_WORD_7POKER recData = packet.Parse<ClientProto.SC_SUBS_LOBBY_WORD_7POKER>();
            string body = recData.word;
            GlobalEventNotify.GetInstance().SendEvent(26, body);
        }
    }


    /// <summary>
    /// Posts Domino public cards as event Id 2, after the logicSeq check.
    /// </summary>
    void HandleSendPublicCards(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            DominoProto.SC_SUBS_SEND_PUBLIC_CARDS data = JsonUtility.FromJson<DominoProto.SC_SUBS_SEND_PUBLIC_CARDS>(recv.body.privatedata);
            DominoEvent msg;
            msg = new DominoEvent();
            msg.Id = 2;
            msg.sendPublicCards = data;
            CheckLogicSeq(data.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Plain getter for StatusCode, paired with set_StatusCode above.
    /// </summary>
    public int get_StatusCode()
    {
        return StatusCode;
    }

    /// <summary>
    /// Posts a Sicbo bet confirmation as event Id 2 on channel 9.
    /// </summary>
    void HandleSicboBetConfirm(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SICBOProto.SC_SUBS_SEND_BET_CONFIRM data = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_BET_CONFIRM>(recv.body.privatedata);
            SicboEvent msg = new SicboEvent();
            msg.Id = 2;
            msg.sendBetConfirm = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Opens the wait tip, then sends a room-enter request. The command number 31 is set by hand
    /// and the JSON goes out through SocketManager.SendRaw rather than
    /// PageManager.SendGameCommandAlt. For example, EnterRoom("19", "3", 1000) sends gameid "19",
    /// roomid "3" and takeInJetton 1000. The tip stays up until a reply handler closes
    /// WaitTipsPagePrefab, such as the auto-sitdown failure path.
    /// </summary>
    public void EnterRoom(string gameid, string roomid, long takeIn)
    {
        // The popup opens before sending, so it is already shown when a fast reply arrives to
        // close it.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);

        ClientProto.CS_CMD_ROOM_ENTER enter = new ClientProto.CS_CMD_ROOM_ENTER();
        enter.cmd = 31;
        enter.body = new ClientProto.CS_CMD_ROOM_ENTER_body();
        enter.body.gameid = gameid;
        enter.body.roomid = roomid;
        enter.body.takeInJetton = takeIn;
        string enterStr = JsonUtility.ToJson(enter);
        SocketManager.SendRaw(enterStr, false);
    }

    /// <summary>
    /// Same steps as HandleGameDealingAdu: an AduQ dealing as event Id 10, after the logicSeq
    /// check.
    /// </summary>
    void HandleGameDealingAdu2(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            AduQProto.SC_SUBS_GAME_DEALING data = JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_DEALING>(recv.body.privatedata);
            AduQEvent msg;
            msg = new AduQEvent();
            msg.Id = 10;
            msg.gameDealing = data;
            CheckLogicSeq(data.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Closes the wait tip even on a null packet, then posts the Poker7 room list on channel 24,
    /// separate from the SuperDragon list on 40.
    /// </summary>
    void HandlePoker7RoomList(JsonEnvelope packet)
    {

        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);

        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_QUERY_ROOMLIST data = JsonUtility.FromJson<Poker7Proto.SC_SUBS_QUERY_ROOMLIST>(recv.body.privatedata);
            Poker7RoomListEvent roomList = new Poker7RoomListEvent()
            {
                RoomList = data,
            };
            GlobalEventNotify.GetInstance().SendEvent(24, roomList);
        }
    }
    /// <summary>
    /// Posts a Roulette same-game notice as event Id 5 on channel 9.
    /// </summary>
    void HandleSameGame(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_SEND_SAME_GAME data = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_SAME_GAME>(recv.body.privatedata);
            RouletteEvent msg;
            msg = new RouletteEvent();
            msg.Id = 5;
            msg.sendSameGame = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }
    /// <summary>
    /// Same steps as HandleLobbyWord7Poker: the word string goes out on channel 26.
    /// </summary>
    void HandleLobbyWord7PokerAlt(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_SUBS_LOBBY_WORD_7POKER recData = packet.Parse<ClientProto.SC_SUBS_LOBBY_WORD_7POKER>();
            string body = recData.word;
            GlobalEventNotify.GetInstance().SendEvent(26, body);
        }
    }


    /// <summary>
    /// Posts the result of a bank deposit operation on channel 21 inside BankEventData, separate
    /// from the deposit query on channel 20.
    /// </summary>
    void HandleDoingBankDeposit(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_DOING_BANK_DEPOSIT recvData = packet.Parse<ClientProto.SC_CMD_DOING_BANK_DEPOSIT>();
            BankEventData msg;
            msg = new BankEventData();

            msg.m_recvData = recvData;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(21, msg);
        }
    }

    /// <summary>
    /// Posts a Dragons5 small-game start as event Id 2 in scSmallStart.
    /// </summary>
    void HandleSmallGameStart(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START data = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START>(recv.body.privatedata);
            Dragons5Event msg;
            msg = new Dragons5Event();
            msg.Id = 2;
            msg.scSmallStart = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Posts an AduQ add-chips result as event Id 11, after the logicSeq check.
    /// </summary>
    void HandleAddChips2(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            AduQProto.SC_SUBS_ADD_CHIPS data = JsonUtility.FromJson<AduQProto.SC_SUBS_ADD_CHIPS>(recv.body.privatedata);
            AduQEvent msg;
            msg = new AduQEvent();
            msg.Id = 11;
            msg.sendAddChips = data;
            CheckLogicSeq(data.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Posts a Dragons5 jackpot start as event Id 4 on channel 9.
    /// </summary>
    void HandleStartJackpot(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Dragons5Proto.SC_SUBS_GAME_START_JACKPOT data = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START_JACKPOT>(recv.body.privatedata);
            Dragons5Event msg;
            msg = new Dragons5Event();
            msg.Id = 4;
            msg.jackpotStart = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Posts a Dragons5 auto-times update as event Id 15 in setAutoTimes.
    /// </summary>
    void HandleSetAutoTimesDragons(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Dragons5Proto.SC_SUBS_SET_AUTO_TIMES data = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_SET_AUTO_TIMES>(recv.body.privatedata);
            Dragons5Event msg;
            msg = new Dragons5Event();
            msg.Id = 15;
            msg.setAutoTimes = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

    /// <summary>
    /// Closes the net tips popup before the null check, then posts a Joker poker balance refresh as
    /// event Id 18 on channel 9.
    /// </summary>
    void HandleRefreshBalanceJoker(JsonEnvelope packet)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        UnityEngine.Debug.Log("接收钱数刷新的消息");
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            JokerPokerProto.SC_SUBS_REFRESH_BALANCE data = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_REFRESH_BALANCE>(recv.body.privatedata);
            JokerEventData msg;
            msg = new JokerEventData();
            msg.Id = 18;
            msg.RefreshBalance = data;
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }
    /// <summary>
    /// Posts a Poker7 set-full notice as event Id 3, checking logicSeq before listeners receive it.
    /// </summary>
    void HandleSetFull(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE recv = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_SET_FULL data = JsonUtility.FromJson<Poker7Proto.SC_SUBS_SET_FULL>(recv.body.privatedata);
            Poker7Event msg;
            msg = new Poker7Event();
            msg.Id = 3;
            msg.scSubsSetFull = data;
            CheckLogicSeq(data.logicSeq);
            GlobalEventNotify.GetInstance().SendEvent(9, msg);
        }
    }

}
