/*
 * Routes server packets to client listeners. Each handler takes a JsonEnvelope and parses it into
 * a typed command. Most handlers parse a generic game message, decode its privatedata JSON into a
 * game-specific packet, wrap that in an event object tagged with an Id and broadcast it through
 * GlobalEventNotify.SendEvent on a numeric channel. Handlers that receive a logicSeq pass it to
 * CheckLogicSeq, which keeps the last value in StatusCode; SetRoundSeq writes StatusCode directly.
 * Seat handlers update room members before notifying, and several handlers first close a waiting
 * or network tip popup.
 */
using ClientProto;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    /// <summary>
    /// Handles a sicbo bet-undo message. A null envelope is ignored, so nothing is broadcast for
    /// it.
    /// </summary>
    private void OnSicboBetUndo(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();

            // Decoding takes two steps. Parse yields the generic message, and its body.privatedata
            // is a JSON string that JsonUtility decodes into the sicbo undo packet.
            var body = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_BET_UNDO>(LVar.body.privatedata);
            // Only SendBetUndo is filled, and Id 3 is set alongside it, so listeners can tell this
            // SicboEvent apart from the other SicboEvent payloads sent on the same channel.
            var customData = new SicboEvent
            {
                Id = 3,
                SendBetUndo = body,
            };
            // Channel 9 carries the in-game events of every game handled here. Listeners tell them
            // apart by event class and Id, not by channel.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }

    private void OnRoomCountdown(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_ROOM_COUNTDOWN LVar = inetCMD.Parse<SC_CMD_ROOM_COUNTDOWN>();
            // Unlike most handlers here, this one checks the parsed command for null before
            // reading its body.
            if (LVar != null)
            {
                var isCancel = LVar.body.isCancel;
                var time = LVar.body.time;
                // The countdown's logicSeq is copied into the event, but it is not passed to
                // CheckLogicSeq, so StatusCode stays unchanged.
                var customData = new ChatEventArgs
                {
                    _isCancel = isCancel,
                    _time = time,
                    logicSeq = LVar.body.logicSeq,
                };
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(10, customData);
            }
        }
    }
    //游戏消息
    private void OnRouletteRowHistory2(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            // Roulette row history is wrapped in a SicboEvent with Id 14 rather than in a
            // roulette-specific event type.
            var body = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROW_HISTORY>(LVar.body.privatedata);
            var customData = new SicboEvent
            {
                Id = 14,
                rowHistory = body
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);

        }
    }

    private void OnPoker7CallIn(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<Poker7Proto.SC_SUBS_CALL_IN>(LVar.body.privatedata);
            var customData = new Poker7Event
            {
                Id = 1,
                callIn = body,

            };
            // The sequence check runs before SendEvent. Any listener that reads StatusCode while
            // handling the event therefore already sees this message's logicSeq.
            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }

    private void OnBandarQAddChips(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<BandarQProto.SC_SUBS_ADD_CHIPS>(LVar.body.privatedata);
            var customData = new BandarQEvent
            {
                Id = 11,
                addChips = body,

            };
            // As in the Poker7 call-in handler, StatusCode is advanced before the broadcast.
            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }
    //词云db
    private void OnLobbyWordGame(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            var lWordData = inetCMD.Parse<SC_CMD_LOBBY_WORD_GAME>();
            var body = lWordData.body;
            // The parsed body is sent as is, with no wrapper event, on channel 26.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(26, body);
        }
    }

    private void OnQuerySlotInfo(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            var lWordData = inetCMD.Parse<SC_CMD_LOBBY_QUERY_SOLTINFO>();
            var body = lWordData.body;

            // Only the slot list is copied into a fresh SlotInfoData, so listeners on channel 35
            // get no other body fields.
            SlotInfoData lCostBetRet = new SlotInfoData();
            lCostBetRet.SlotList = body.soltList;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(35, lCostBetRet);
        }
    }
    //游戏消息
    private void OnBandarQGameStatus(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            // The game status is not passed to CheckLogicSeq, so it does not move StatusCode.
            var body = JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_STATUS>(LVar.body.privatedata);
            var customData = new BandarQEvent
            {
                Id = 8,
                GameStatus = body
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);

        }
    }

    /// <summary>
    /// Stores the name in accountName and does nothing else.
    /// </summary>
    public void SetAccountName(string name)
    {
        accountName = name;
    }
    //同同下注
    private void OnSicboSameGame(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_SAME_GAME>(LVar.body.privatedata);
            var customData = new SicboEvent
            {
                Id = 5,
                sameGame = body,
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }
    //同同翻倍
    private void OnSicboBet2X(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_BET_2X>(LVar.body.privatedata);
            var customData = new SicboEvent
            {
                Id = 6,
                bet2X = body,
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }
    //上局开奖命中历史
    private void OnGameHistoryQueried(JsonEnvelope inetCMD)
    {
        // The tip popup is closed before the null check, so it closes even when the envelope is
        // null.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (inetCMD != null)
        {

            SC_CMD_QUERY_GAMEHISTORY LVar = inetCMD.Parse<SC_CMD_QUERY_GAMEHISTORY>();
            if (LVar != null)
            {
                GameHistoryEvent customData = new GameHistoryEvent();
                // A new list is built on every call. Listeners therefore get a list that later
                // packets never change, and the Clear on the empty list has no effect.
                customData.msgHistory = new List<string>();
                customData.msgHistory.Clear();
                // The entries are copied in server order. An empty hisList still sends an event,
                // with an empty list.
                for (int i = 0; i < LVar.body.hisList.Length; i++)
                {
                    customData.msgHistory.Add(LVar.body.hisList[i]);
                }
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(11, customData);
            }
        }
    }
    //游戏开始
    private void OnSicboGameStart(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<SICBOProto.SC_SUBS_GAME_START>(LVar.body.privatedata);
            var customData = new SicboEvent
            {
                Id = 8,
                gameStart = body
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);

        }
    }

    //投注历史
    private void OnRouletteHistoryDetail(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY_Detail>(LVar.body.privatedata);
            // Roulette bet-history detail is sent as a PrisalixEvent2 with Id 15, the same class
            // the Prisalix dealing handler uses with Id 10.
            var customData = new PrisalixEvent2
            {
                Id = 15,
                SC_SUBS_QUERY_HISTORY_Detail = body
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);

        }
    }

    private void OnSuperDragonRoomList(JsonEnvelope inetCMD)
    {
        // The waiting popup is closed whatever the envelope holds. The room list then goes out on
        // channel 40 instead of the in-game channel 9.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_QUERY_ROOMLIST>(LVar.body.privatedata);
            var customData = new RoomListEvent
            {
                roomList = body
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(40, customData);
        }
    }

    //游戏开始发牌
    private void OnPrisalixDealing(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_GAME_DEALING>(LVar.body.privatedata);
            var customData = new PrisalixEvent2
            {
                Id = 10,
                SC_SUBS_GAME_DEALING = body
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);

        }
    }
    //这里是玩家离开房间
    private void OnTelriVexLeave(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<TelriVexProto.SC_SUBS_LEAVE>(LVar.body.privatedata);
            var customData = new TelriVexEvent
            {
                Id = 8,
                leave = body,
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }

    private void OnKickRelogin(JsonEnvelope inetCMD)
    {
        // Logs at error level on every call, including when the state check below ends the handler
        // early.
        Debug.LogError("HandReloginKick");
        // The whole handler is skipped when the last state is already CStateLogin. A kick that
        // arrives while the client is on the login state therefore neither overwrites the reason
        // nor switches state again.
        if (StateManager.GetLastStateName() != "CStateLogin")
        {
            SC_CMD_KICK_RELOGIN LRequest = inetCMD.Parse<SC_CMD_KICK_RELOGIN>();

            // A positive numeric reason wins and is looked up as a LocKeys text. The server string
            // is used only when the reason is zero or below.
            if (LRequest.reason > 0)
            {
                LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)LRequest.reason);
            }
            else if (LRequest.reasonStr != null && LRequest.reasonStr.Length > 0)
            {
                // If reason is zero or below and reasonStr is null or empty, neither branch runs,
                // and mBackLoginReason keeps whatever value it already had.
                LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = GameManager.GetServerLocTextByContent(LRequest.reasonStr);
            }

            // Switches to CStateLogin in every case that passed the state check, including when no
            // reason text was set.
            StateManager.SwitchState("CStateLogin", false);
        }
    }

    //站起
    private void OnRoomStandUp(JsonEnvelope inetCMD)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (inetCMD != null)
        {

            SC_CMD_ROOM_STANDUP LResponse = inetCMD.Parse<SC_CMD_ROOM_STANDUP>();
            // When result is false, there is no sequence check and no stand-up notify, but the
            // channel 7 event below still goes out.
            if (LResponse.body.result)
            {

                int lChair = LResponse.body.chair;
                CheckLogicSeq(LResponse.body.logicSeq);
                bool LisSpectator = LResponse.body.isSpectator;
                // This variant calls only NotifyRoomStandup. OnRoomStandUpReply also calls
                // UpdateRoomMembers with a null member first.
                NotifyRoomStandup(lChair, LResponse.body);

            }
        }
        // Sent on every call, including a null envelope or a failed result, with no payload.
        // Listeners of channel 7 cannot tell success from failure through this event.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(7, null);
    }

    private void OnDaduGameStatus(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_STATUS>(LVar.body.privatedata);
            var customData = new DaduEvent
            {
                Id = 8,
                GameStatus = body
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }

    private void OnQueryRoomList(JsonEnvelope inetCMD)
    {
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (inetCMD != null)
        {
            SC_CMD_QUERY_ROOMLIST LVar = inetCMD.Parse<SC_CMD_QUERY_ROOMLIST>();
            RoomListData data = new RoomListData();
            // The whole parsed packet, not just its body, is handed to listeners on channel 1.
            data.packet = LVar;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(1, data);
        }
    }

    private void OnTexasNoticeBet2(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_NOTICE_BET>(LVar.body.privatedata);
            var customData = new TexasEvent
            {
                Id = 3,
                noticeBet = body
            };
            // Like the other bet-notice and send-bet handlers, this advances StatusCode before
            // broadcasting.
            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }

    private void OnBig2RoomDetail(JsonEnvelope inetCMD)
    {
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<Big2Proto.SC_SUBS_QUERY_ROOM_DETAIL>(LVar.body.privatedata);
            // The room detail goes on channel 33 after the waiting popup closes, not through the
            // in-game channel.
            var customData = new Big2RoomDetailData
            {
                RoomDetail = body
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(33, customData);
        }
    }

    private void OnJokerHoldCard(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_HOLD_CARD>(LVar.body.privatedata);
            var customData = new JokerEventData
            {
                Id = 2,
                holdCard = body
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }

    private void OnTexasSendBet(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_SEND_BET>(LVar.body.privatedata);
            var customData = new TexasEvent
            {
                Id = 4,
                sendBet = body
            };
            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }

    /// <summary>
    /// Sets the baseline that CheckLogicSeq compares against. For example, after SetRoundSeq(4),
    /// the next logicSeq of 6 passes the check silently.
    /// </summary>
    public void SetRoundSeq(int seq)
    {
        StatusCode = seq;
    }

    //用户已经有玩家坐下
    private void OnRoomSitDown(JsonEnvelope inetCMD)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (inetCMD != null)
        {

            SC_CMD_ROOM_SITDOWN LResponse = inetCMD.Parse<SC_CMD_ROOM_SITDOWN>();

            // On success the member list is updated before NotifyRoomSitdown, so the notified code
            // sees the new occupant in its chair.
            if (LResponse.body.result)
            {
                int lChair = LResponse.body.chair;
                CheckLogicSeq(LResponse.body.logicSeq);
                var member = LResponse.body.member;
                // The false flag marks a seat being taken. The stand-up reply handler passes null
                // with true for the reverse case.
                UpdateRoomMembers(lChair, member, false);

                NotifyRoomSitdown(lChair, LResponse.body);


            }
            else
            {
                // A failure is reported as chair -1 with a null body. The sequence check is
                // skipped because no logicSeq is read.
                NotifyRoomSitdown(-1, null);
            }
        }
        // Sent after either branch and even for a null envelope, always with a null payload.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(8, null);
    }


    //这里是刷新玩家筹码的
    private void OnPoker7RefreshBalance(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<Poker7Proto.SC_SUBS_REFRESH_BALANCE>(LVar.body.privatedata);
            var customData = new Poker7Event
            {
                Id = 15,

                refreshBalance = body
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }


    //PHPBX历史
    private void OnSicboBallHistory(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<SICBOProto.SC_SUBS_QUERY_BALL_HISTORY>(LVar.body.privatedata);
            var customData = new SicboEvent
            {
                Id = 16,
                SICBO_SC_SUBS_QUERY_BALL_HISTORY = body
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);

        }
    }

    //奖池版 购买后返回
    private void OnJackpotBuyFailed(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_JACKPOT_BUY_FALSE LVar = inetCMD.Parse<SC_CMD_JACKPOT_BUY_FALSE>();

            // Channel 16 is sent with a null payload, so listeners receive none of the parsed
            // command's fields.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(16, null);
        }
    }
    //这个是大小历史
    private void OnGameHistoryRefreshed(JsonEnvelope inetCMD)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (inetCMD != null)
        {

            // Reads the same command type as OnGameHistoryQueried and follows the same steps,
            // including the channel 11 broadcast.
            SC_CMD_QUERY_GAMEHISTORY LVar = inetCMD.Parse<SC_CMD_QUERY_GAMEHISTORY>();
            if (LVar != null)
            {
                GameHistoryEvent customData = new GameHistoryEvent();
                customData.msgHistory = new List<string>();
                customData.msgHistory.Clear();
                for (int i = 0; i < LVar.body.hisList.Length; i++)
                {
                    customData.msgHistory.Add(LVar.body.hisList[i]);
                }
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(11, customData);
            }
        }
    }
    //这里是玩家离开房间
    private void OnPoker7RoomBackLobby(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<Poker7Proto.SC_SUBS_ROOM_BACKLOBBY>(LVar.body.privatedata);
            var customData = new Poker7Event
            {
                Id = 13,
                roomBackLobby = body,
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }

    //立马下注
    private void OnDominoNoticeBet(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<DominoProto.SC_SUBS_NOTICE_BET>(LVar.body.privatedata);
            var customData = new DominoEvent
            {
                Id = 3,
                noticeBet = body
            };
            // StatusCode is advanced before listeners are told to bet.
            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }

    //站起
    private void OnRoomStandUpReply(JsonEnvelope inetCMD)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (inetCMD != null)
        {

            SC_CMD_ROOM_STANDUP LResponse = inetCMD.Parse<SC_CMD_ROOM_STANDUP>();
            if (LResponse.body.result)
            {

                int lChair = LResponse.body.chair;
                CheckLogicSeq(LResponse.body.logicSeq);
                bool LisSpectator = LResponse.body.isSpectator;
                // The chair is updated with a null member and the true flag before
                // NotifyRoomStandup. This mirrors the sit-down handler, which passes the member
                // and false.
                UpdateRoomMembers(lChair, null, true);
                NotifyRoomStandup(lChair, LResponse.body);

            }
        }
        // As in OnRoomStandUp, this goes out regardless of the envelope or the result.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(7, null);
    }

    private void OnChangePasswd(JsonEnvelope inetCMD)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (inetCMD != null)
        {
            SC_CMD_CHANGE_PASSWD LVar = inetCMD.Parse<SC_CMD_CHANGE_PASSWD>();
            // The password is saved only on success. On failure, or for a null envelope, the
            // stored login password is left as it was.
            if (LVar.body.result)
            {


                // Writes pendingPassword, so that field must hold the newly requested password by
                // the time this reply arrives.
                PlayerPrefs.SetString(PlayerPrefKeys.LoginPasswordKey, pendingPassword);
            }
        }
    }

    /// <summary>
    /// Tracks the server's logic sequence in StatusCode. It logs every value at error level and
    /// adds a second marker log when the step from the previous value is not exactly 2.
    /// </summary>
    private void CheckLogicSeq(int logicSeq)
    {
        Debug.LogError("LogicSeq:" + logicSeq + ":" + StatusCode);
        // For example, with StatusCode 10, a logicSeq of 12 passes without the marker, while 13 or
        // 11 logs the marker.
        if (logicSeq != StatusCode + 2)
        {
            Debug.LogError("===========:" + logicSeq + ":" + StatusCode);
        }
        // The new value is stored even after a mismatch, so one gap is logged once and the next
        // check compares against the new value.
        StatusCode = logicSeq;
    }

    private void OnQueryBankNameLength(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_QUERY_BANK_NAME_LENGTH LVar = inetCMD.Parse<SC_CMD_QUERY_BANK_NAME_LENGTH>();
            BankStatusEvent data = new BankStatusEvent();
            // The whole parsed packet, not its body, is attached as BankNameLength and sent on
            // channel 20.
            data.BankNameLength = LVar;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(20, data);
        }
    }

    private void OnDaduCompCards(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<DaduProto.SC_SUBS_COMP_CARDS_RES>(LVar.body.privatedata);
            var customData = new DaduEvent
            {
                Id = 6,
                CompCardsRes = body
            };
            // The compare-cards result advances StatusCode, while the Dadu game status handler
            // above leaves it untouched.
            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }

    //发牌
    private void OnDaduSendHandCard(JsonEnvelope inetCMD)
    {
        if (inetCMD != null)
        {
            SC_CMD_GAME_MESSAGE LVar = inetCMD.Parse<SC_CMD_GAME_MESSAGE>();
            var body = JsonUtility.FromJson<DaduProto.SC_SUBS_SEND_HAND_CARD>(LVar.body.privatedata);
            var customData = new DaduEvent
            {
                Id = 1,
                sendHandCard = body
            };
            // Dealt hand cards are sequence-checked before the broadcast, so StatusCode holds this
            // logicSeq while listeners run.
            CheckLogicSeq(body.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, customData);
        }
    }
}
