/*
 * Detaches socket callbacks for the slot-style games and holds many server-message callbacks that
 * turn network replies into client events. The detach method clears handlers by numeric command
 * code and by a string group plus sub-command number, for groups "17" through "20". Most callbacks
 * share one path: they check the envelope, parse it as a game message, decode the game-specific
 * payload from its `privatedata` JSON string, wrap it in an event with a numeric Id, and broadcast
 * it through the `GlobalEventNotify` singleton. Some of them first pass the payload's `logicSeq`
 * to `CheckLogicSeq`. A few callbacks reply to the server, or open a message box or tip page,
 * instead of raising an event.
 */
using System.Collections.Generic;
using UnityEngine;
using PRISALIXProto;
using RouletteProto;
using SICBOProto;
using AduQProto;
using Big2Proto;
using DaduProto;
using Dragons5Proto;
using DominoProto;
using Poker7Proto;
using SAKONGProto;
using SuperDragonProto;
using BandarQProto;
using TexaspokerProto;
using SuperDragonDeluxeProto;
using ClientProto;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    /// <summary>
    /// Despite its name, this method only removes callbacks; nothing is added. Each call builds a
    /// fresh `MessageHandler` over the same method of this instance, and C# delegates with the same
    /// target and method compare equal, so the fresh delegate can identify the earlier
    /// registration. Within a group, sub-command 7 goes with a room-list callback, 1 with game
    /// start, 8 with leave, 10 with change bet and 15 with auto times. Refresh balance is sub 18 in
    /// groups "17", "19" and "20", but sub 17 in group "18".
    /// </summary>
    private void RegisterHandlers2()
    {
        // Handlers keyed by a `CommandCodes` constant are cleared with `ClearHandlerById`;
        // handlers under a string group are cleared with `ClearNamedHandler`.
        SocketManager.ClearHandlerById(CommandCodes.CMD_SINGLG_GAME_GLOBAL_MSG, new SocketManager.MessageHandler(HandleGlobalGameMessage));
        // A single variable holds the group name and is reassigned before each block, so every
        // clear call in a block uses the group set just above it.
        string cmdName = "17";
        // Group "17" clears fifteen sub-commands: 1 to 8, 10, 12 to 15, 18 and 19. Sub 9, 11, 16
        // and 17 are not touched here.
        SocketManager.ClearNamedHandler(cmdName, 7, new SocketManager.MessageHandler(OnDragons5QueryRoomList));
        SocketManager.ClearNamedHandler(cmdName, 1, new SocketManager.MessageHandler(OnDragonsGameStart));
        SocketManager.ClearNamedHandler(cmdName, 2, new SocketManager.MessageHandler(OnDragonsSmallGameStart));
        SocketManager.ClearNamedHandler(cmdName, 3, new SocketManager.MessageHandler(HandleJackpotPool));
        SocketManager.ClearNamedHandler(cmdName, 4, new SocketManager.MessageHandler(OnDragons5GameStartJackpot));
        SocketManager.ClearNamedHandler(cmdName, 5, new SocketManager.MessageHandler(OnDragonsJackpotTurnover));
        SocketManager.ClearNamedHandler(cmdName, 6, new SocketManager.MessageHandler(OnDragonsSmallGameSelect));
        SocketManager.ClearNamedHandler(cmdName, 8, new SocketManager.MessageHandler(OnDragonsLeave));
        SocketManager.ClearNamedHandler(cmdName, 10, new SocketManager.MessageHandler(OnDragons5ChangeBetBroadcast));
        SocketManager.ClearNamedHandler(cmdName, 12, new SocketManager.MessageHandler(OnDragons5GambleSelectStart));
        SocketManager.ClearNamedHandler(cmdName, 13, new SocketManager.MessageHandler(HandleGambleSelect));
        SocketManager.ClearNamedHandler(cmdName, 14, new SocketManager.MessageHandler(NotifyGambleEnd));
        SocketManager.ClearNamedHandler(cmdName, 15, new SocketManager.MessageHandler(HandleSetAutoTimesDragons));
        SocketManager.ClearNamedHandler(cmdName, 18, new SocketManager.MessageHandler(HandleRefreshBalance));
        SocketManager.ClearNamedHandler(cmdName, 19, new SocketManager.MessageHandler(NotifyEventNineteen));
        // These two id-coded clears sit among the group "17" calls but go through the id-keyed
        // table, not the named one.
        SocketManager.ClearHandlerById(CommandCodes.CMD_LOBBY_QUERY_SOLTINFO, new SocketManager.MessageHandler(HandleSlotInfo));
        SocketManager.ClearHandlerById(CommandCodes.CMD_LOBBY_WORD_DRAGONS5, new SocketManager.MessageHandler(ShowNoticeMessage));

        // Group "18" clears eight sub-commands. Its balance refresh is bound at sub 17, and sub 18
        // goes to a reset callback.
        cmdName = "18";
        // The room-list handler is cleared at sub 7, the same position it has in every other
        // group.
        SocketManager.ClearNamedHandler(cmdName, 7, new SocketManager.MessageHandler(HandleTelriVexRoomList));
        SocketManager.ClearNamedHandler(cmdName, 1, new SocketManager.MessageHandler(HandleTelriVexGameStart));
        SocketManager.ClearNamedHandler(cmdName, 2, new SocketManager.MessageHandler(OnTelriVexSmallGameStart));
        SocketManager.ClearNamedHandler(cmdName, 8, new SocketManager.MessageHandler(OnTelriVexLeave));
        SocketManager.ClearNamedHandler(cmdName, 10, new SocketManager.MessageHandler(OnTelriVexChangeBet));
        SocketManager.ClearNamedHandler(cmdName, 15, new SocketManager.MessageHandler(HandleSetAutoTimes));
        // Sub 17 here stands where sub 18 stands in the other groups, so a change to the balance
        // refresh ids must keep this group separate.
        SocketManager.ClearNamedHandler(cmdName, 17, new SocketManager.MessageHandler(HandleRefreshBalance2));
        SocketManager.ClearNamedHandler(cmdName, 18, new SocketManager.MessageHandler(OnTelriVexReset));

        // Group "19" clears seven sub-commands: 1, 7, 8, 10, 15, 18 and 19. Sub 19 goes to a
        // hold-reel callback.
        cmdName = "19";
        SocketManager.ClearNamedHandler(cmdName, 7, new SocketManager.MessageHandler(HandleRoomListQuery));
        SocketManager.ClearNamedHandler(cmdName, 1, new SocketManager.MessageHandler(OnSuperDragonGameStart));
        SocketManager.ClearNamedHandler(cmdName, 8, new SocketManager.MessageHandler(HandleSuperDragonLeave));
        SocketManager.ClearNamedHandler(cmdName, 10, new SocketManager.MessageHandler(OnSuperDragonChangeBet));
        SocketManager.ClearNamedHandler(cmdName, 15, new SocketManager.MessageHandler(HandleSuperDragonAutoTimes));
        SocketManager.ClearNamedHandler(cmdName, 18, new SocketManager.MessageHandler(HandleRefreshBalance3));
        SocketManager.ClearNamedHandler(cmdName, 19, new SocketManager.MessageHandler(OnSuperDragonHoldReel));

        // Group "20" uses the same seven sub-command numbers as group "19", each bound to its own
        // callback.
        cmdName = "20";
        SocketManager.ClearNamedHandler(cmdName, 7, new SocketManager.MessageHandler(OnSuperDragonRoomList));
        SocketManager.ClearNamedHandler(cmdName, 1, new SocketManager.MessageHandler(OnSuperDragonGameStart2));
        SocketManager.ClearNamedHandler(cmdName, 8, new SocketManager.MessageHandler(OnSuperDragonDeluxeLeave));
        SocketManager.ClearNamedHandler(cmdName, 10, new SocketManager.MessageHandler(HandleSuperDragonDeluxeChangeBet));
        SocketManager.ClearNamedHandler(cmdName, 15, new SocketManager.MessageHandler(OnSuperDragonSetAutoTimes));
        SocketManager.ClearNamedHandler(cmdName, 18, new SocketManager.MessageHandler(OnSuperDragonRefreshBalance));
        SocketManager.ClearNamedHandler(cmdName, 19, new SocketManager.MessageHandler(HandleHoldReel));

    }


    /// <summary>
    /// Decodes a Dragons5 small-game dragon choice and raises it as event Id 6. There is no
    /// sequence check.
    /// </summary>
    private void OnDragons5SelectDragon(JsonEnvelope msg)
    {
        if (msg != null)
        {
            // The envelope is parsed as the generic game message first; the game-specific data is
            // only present as a JSON string inside `body.privatedata`.
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            // Unity's `JsonUtility.FromJson` fills the public fields of the target type; any field
            // missing from the JSON keeps its default value.
            Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON selectDragon = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(rsp.body.privatedata);

            // Listeners on `GameStatusChange` tell the event kinds apart by the event class and
            // its Id, so the value 6 must match what the Dragons5 side expects for a dragon
            // selection.
            Dragons5Event logicData = new Dragons5Event() { Id = 6, scSmallDragon = selectDragon };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Domino pot-list update and raises it as event Id 12.
    /// </summary>
    private void OnDominoUpdatePotList(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            DominoProto.SC_SUBS_UPDATE_POTLIST resp = JsonUtility.FromJson<DominoProto.SC_SUBS_UPDATE_POTLIST>(rsp.body.privatedata);

            DominoEvent logicData;
            logicData = new DominoEvent();
            logicData.Id = 12;
            logicData.potList = resp;
            // The payload's `logicSeq` is passed to `CheckLogicSeq` before `SendEvent`, so that
            // check always runs ahead of every listener of this event.
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Sakong add-chips message as event Id 11, with a sequence check before the
    /// broadcast.
    /// </summary>
    private void OnSakongAddChips(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE msgBody = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SAKONGProto.SC_SUBS_ADD_CHIPS resp = JsonUtility.FromJson<SAKONGProto.SC_SUBS_ADD_CHIPS>(msgBody.body.privatedata);

            SakongEvent logicData;
            logicData = new SakongEvent();
            logicData.Id = 11;
            logicData.AddChips = resp;
            // Same order as the other sequence-checked handlers: check first, then broadcast.
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes an AduQ will-stand-up notice as event Id 5, with a sequence check.
    /// </summary>
    private void OnAduQWillStandup(JsonEnvelope msg)
    {
        if (msg != null)
        {

            // The log line is written for every non-null message, before any parsing happens.
            Debug.Log("进入Standup方法");

            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            AduQProto.SC_SUBS_WILL_STANDUP resp = JsonUtility.FromJson<AduQProto.SC_SUBS_WILL_STANDUP>(rsp.body.privatedata);

            AduQEvent logicData;
            logicData = new AduQEvent();
            logicData.Id = 5;
            logicData.WillStandup = resp;
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Matches the AduQ stand-up handler, including event Id 5, but uses the Dadu proto and
    /// `DaduEvent`; the two are told apart only by event class.
    /// </summary>
    private void OnDaduWillStandup(JsonEnvelope msg)
    {
        if (msg != null)
        {

            Debug.Log("进入Standup方法");

            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            DaduProto.SC_SUBS_WILL_STANDUP resp = JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_STANDUP>(rsp.body.privatedata);

            DaduEvent logicData;
            logicData = new DaduEvent();
            logicData.Id = 5;
            logicData.WillStandup = resp;
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Sakong will-return-to-lobby notice as event Id 4, with a sequence check.
    /// </summary>
    private void OnSakongWillLobby(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SAKONGProto.SC_SUBS_WILL_LOBBY resp = JsonUtility.FromJson<SAKONGProto.SC_SUBS_WILL_LOBBY>(rsp.body.privatedata);

            SakongEvent logicData;
            logicData = new SakongEvent();
            logicData.Id = 4;
            logicData.WillLobby = resp;
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Big2 will-return-to-lobby notice as event Id 7, with a sequence check. It logs the
    /// same stand-up text as the AduQ and Dadu handlers.
    /// </summary>
    private void OnBig2WillLobby(JsonEnvelope msg)
    {
        if (msg != null)
        {
            Debug.Log("进入Standup方法");

            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Big2Proto.SC_SUBS_WILL_LOBBY resp = JsonUtility.FromJson<Big2Proto.SC_SUBS_WILL_LOBBY>(rsp.body.privatedata);

            Big2Event logicData;
            logicData = new Big2Event();
            // Big2 uses Id 7 for this notice, while Sakong uses Id 4 for the same kind of message;
            // each game numbers its events on its own.
            logicData.Id = 7;
            logicData.willLobby = resp;
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Sakong game start as event Id 7.
    /// </summary>
    private void OnSakongGameStart(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SAKONGProto.SC_SUBS_GAME_START resp = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_START>(rsp.body.privatedata);

            SakongEvent logicData;
            logicData = new SakongEvent();
            logicData.Id = 7;
            logicData.GameStart = resp;
            // The sequence number is read back through the event's field, which holds the same
            // decoded object as `resp`.
            this.CheckLogicSeq(logicData.GameStart.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// PRISALIX events carry no logicSeq check here; they are only decoded and fired.
    /// </summary>
    private void OnPrisalixGameStart2(JsonEnvelope m)
    {
        // Decoded and broadcast as `PrisalixEvent2` Id 8.
        if (m != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = m.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            PRISALIXProto.SC_SUBS_GAME_START resp = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_GAME_START>(rsp.body.privatedata);

            PrisalixEvent2 logicData = new PrisalixEvent2() { Id = 8, SC_SUBS_GAME_START = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Raises no event. It reads `uniqueId` from the server message and sends it back at once on
    /// the same game id with sub-command 15.
    /// </summary>
    private void OnDominoIsOnline(JsonEnvelope m)
    {
        if (m != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = m.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            DominoProto.SC_SUBS_IS_ONLINE resp = JsonUtility.FromJson<DominoProto.SC_SUBS_IS_ONLINE>(rsp.body.privatedata);

            // The reply carries only `uniqueId`; every other field of the serialized object keeps
            // its default value.
            string command = JsonUtility.ToJson(new DominoProto.SC_SUBS_IS_ONLINE() { uniqueId = resp.uniqueId });

            // `rsp.gameid` makes the reply go to the same game the message came from.
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, rsp.gameid, 15, command);
        }
    }

    /// <summary>
    /// Decodes a Domino game status as event Id 8. Unlike the other Domino handlers, it never calls
    /// `CheckLogicSeq`.
    /// </summary>
    private void OnDominoGameStatus(JsonEnvelope m)
    {
        if (m != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = m.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            DominoProto.SC_SUBS_GAME_STATUS resp = JsonUtility.FromJson<DominoProto.SC_SUBS_GAME_STATUS>(rsp.body.privatedata);

            DominoEvent logicData;
            logicData = new DominoEvent();
            logicData.Id = 8;
            logicData.gameStatus = resp;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }


    /// <summary>
    /// Decodes a Domino hand-card deal as event Id 1, with a sequence check before the broadcast.
    /// </summary>
    private void OnDominoSendHandCard2(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            DominoProto.SC_SUBS_SEND_HAND_CARD resp = JsonUtility.FromJson<DominoProto.SC_SUBS_SEND_HAND_CARD>(rsp.body.privatedata);
            DominoEvent logicData;
            logicData = new DominoEvent();
            logicData.Id = 1;
            logicData.sendHandCard = resp;
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Poker7 hand-card deal as event Id 6, with a sequence check.
    /// </summary>
    private void OnPoker7SendHandCard(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Poker7Proto.SC_SUBS_SEND_HAND_CARD resp = JsonUtility.FromJson<Poker7Proto.SC_SUBS_SEND_HAND_CARD>(rsp.body.privatedata);
            Poker7Event logicData;
            logicData = new Poker7Event();
            logicData.Id = 6;
            logicData.SendHandCard = resp;
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Dragons5 jackpot game start as event Id 4. It is cleared under group "17"
    /// sub-command 4, so the event Id equals that sub-command number.
    /// </summary>
    private void OnDragons5GameStartJackpot(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_GAME_START_JACKPOT resp = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START_JACKPOT>(rsp.body.privatedata);

            Dragons5Event logicData = new Dragons5Event() { Id = 4, jackpotStart = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Poker7 game start as event Id 9, with a sequence check.
    /// </summary>
    private void OnPoker7GameStart(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Poker7Proto.SC_SUBS_GAME_START resp = JsonUtility.FromJson<Poker7Proto.SC_SUBS_GAME_START>(rsp.body.privatedata);

            Poker7Event logicData;
            logicData = new Poker7Event();
            logicData.Id = 9;
            logicData.gameStart = resp;
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Dadu card-comparison result as event Id 6, with a sequence check.
    /// </summary>
    private void OnDaduCompCardsRes(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            DaduProto.SC_SUBS_COMP_CARDS_RES resp = JsonUtility.FromJson<DaduProto.SC_SUBS_COMP_CARDS_RES>(rsp.body.privatedata);

            DaduEvent logicData;
            logicData = new DaduEvent();
            logicData.Id = 6;
            logicData.CompCardsRes = resp;
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Poker7 card-comparison result as event Id 7. The structure matches the Dadu
    /// version, but the Id and proto type differ.
    /// </summary>
    private void OnPoker7CompCardsRes(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Poker7Proto.SC_SUBS_COMP_CARDS_RES resp = JsonUtility.FromJson<Poker7Proto.SC_SUBS_COMP_CARDS_RES>(rsp.body.privatedata);

            Poker7Event logicData;
            logicData = new Poker7Event();
            logicData.Id = 7;
            logicData.compCardsRes = resp;
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a PRISALIX bet undo as `PrisalixEvent2` Id 3, with no sequence check.
    /// </summary>
    private void OnPrisalixSendBetUndo(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            PRISALIXProto.SC_SUBS_SEND_BET_UNDO resp = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_SEND_BET_UNDO>(rsp.body.privatedata);

            PrisalixEvent2 logicData = new PrisalixEvent2() { Id = 3, SC_SUBS_SEND_BET_UNDO = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Turns a game-history reply into a list of strings and raises it under `UpdateGameResult`,
    /// not `GameStatusChange`.
    /// </summary>
    private void OnQueryGameHistory(JsonEnvelope msg)
    {
        // The network tip popup is closed before the null check, so it closes even when the
        // message is null.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (msg != null)
        {
            ClientProto.SC_CMD_QUERY_GAMEHISTORY rsp = msg.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
            if (rsp != null)
            {

                // Each call creates a new list, so listeners never share entries with an earlier
                // history event.
                GameHistoryEvent logicData = new GameHistoryEvent();
                logicData.msgHistory = new List<string>();
                logicData.msgHistory.Clear();
                // Entries are copied one by one in server order; an empty `hisList` still raises
                // the event, with an empty list.
                for (int i = 0; i < rsp.body.hisList.Length; i++)
                {
                    logicData.msgHistory.Add(rsp.body.hisList[i]);

                }
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.UpdateGameResult, logicData);
            }
        }
    }

    /// <summary>
    /// Decodes a Sicbo same-game message as event Id 5, with no sequence check.
    /// </summary>
    private void OnSicboSendSameGame(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_SEND_SAME_GAME resp = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_SAME_GAME>(rsp.body.privatedata);

            SicboEvent logicData = new SicboEvent() { Id = 5, sameGame = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Roulette bet confirmation as event Id 2. Sicbo's confirmation below uses Id 2 as
    /// well, so only the event class separates them.
    /// </summary>
    private void OnRouletteSendBetConfirm(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            RouletteProto.SC_SUBS_SEND_BET_CONFIRM resp = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_CONFIRM>(rsp.body.privatedata);

            RouletteEvent logicData = new RouletteEvent() { Id = 2, scSubsSendBetConfirm = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }


    /// <summary>
    /// Decodes a Sicbo bet confirmation as `SicboEvent` Id 2.
    /// </summary>
    private void OnSicboSendBetConfirm(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_SEND_BET_CONFIRM resp = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_BET_CONFIRM>(rsp.body.privatedata);

            SicboEvent logicData = new SicboEvent() { Id = 2, sendBetConfirm = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Poker7 bet as event Id 4, with a sequence check.
    /// </summary>
    private void OnPoker7SendBet(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Poker7Proto.SC_SUBS_SEND_BET resp = JsonUtility.FromJson<Poker7Proto.SC_SUBS_SEND_BET>(rsp.body.privatedata);

            Poker7Event logicData;
            logicData = new Poker7Event();
            logicData.Id = 4;
            logicData.sendBet = resp;
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Poker7 call-in as event Id 2, with a sequence check.
    /// </summary>
    private void OnPoker7CallIn2(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Poker7Proto.SC_SUBS_CALL_IN resp = JsonUtility.FromJson<Poker7Proto.SC_SUBS_CALL_IN>(rsp.body.privatedata);

            Poker7Event logicData;
            logicData = new Poker7Event();
            logicData.Id = 2;
            logicData.callIn = resp;
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Answers a Texas poker online check in the same way as the Domino one: read `uniqueId`, then
    /// send it back on the same game id with sub-command 15, raising no event.
    /// </summary>
    private void OnTexasIsOnline(JsonEnvelope m)
    {

        if (m != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = m.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            TexaspokerProto.SC_SUBS_IS_ONLINE resp = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_IS_ONLINE>(rsp.body.privatedata);

            // The reply is serialized from the client-to-server type `CS_SUBS_IS_ONLINE`, filled
            // from the decoded server payload.
            string command = JsonUtility.ToJson(new TexaspokerProto.CS_SUBS_IS_ONLINE() { uniqueId = resp.uniqueId });

            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, rsp.gameid, 15, command);
        }

    }

    /// <summary>
    /// Decodes a Texas add-chips message as event Id 14, with a sequence check.
    /// </summary>
    private void OnTexasAddChips(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            TexaspokerProto.SC_SUBS_ADD_CHIPS resp = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_ADD_CHIPS>(rsp.body.privatedata);

            TexasEvent logicData;
            logicData = new TexasEvent();
            logicData.Id = 14;
            logicData.addChips = resp;
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Roulette back-to-lobby message as event Id 12.
    /// </summary>
    private void OnRouletteBackLobby(JsonEnvelope m)
    {
        if (m != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = m.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            RouletteProto.SC_SUBS_ROOM_BACKLOBBY resp = JsonUtility.FromJson<RouletteProto.SC_SUBS_ROOM_BACKLOBBY>(rsp.body.privatedata);

            RouletteEvent logicData = new RouletteEvent() { Id = 12, BackLobby = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Roulette bet clear as event Id 4.
    /// </summary>
    private void OnRouletteSendBetClear(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            RouletteProto.SC_SUBS_SEND_BET_CLEAR resp = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_CLEAR>(rsp.body.privatedata);

            RouletteEvent logicData = new RouletteEvent() { Id = 4, betClear = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Roulette bet-doubling message as event Id 6.
    /// </summary>
    private void OnRouletteSendBet2x(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            RouletteProto.SC_SUBS_SEND_BET_2X resp = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_2X>(rsp.body.privatedata);

            RouletteEvent logicData = new RouletteEvent() { Id = 6, SendBet2x = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Roulette history query as event Id 13. This history goes through
    /// `GameStatusChange`, unlike the lobby history handler above.
    /// </summary>
    private void OnRouletteQueryHistory(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            RouletteProto.SC_SUBS_QUERY_HISTORY resp = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY>(rsp.body.privatedata);

            RouletteEvent logicData = new RouletteEvent() { Id = 13, QueryHistory = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Static, so it is created once and shared. After the first notice it stays bound to the
    /// `LobbyManager` instance that created it.
    /// </summary>
    private static MessageBoxCallback noticeCallback;

    /// <summary>
    /// Shows a server lobby notice in an OK message box. The envelope is parsed straight into the
    /// notice type, with no inner `privatedata` step.
    /// </summary>
    private void OnPoker7LobbyWord(JsonEnvelope m)
    {
        if (m != null)
        {
            ClientProto.SC_SUBS_LOBBY_WORD_7POKER resp = m.Parse<ClientProto.SC_SUBS_LOBBY_WORD_7POKER>();

            // A null or empty notice text opens nothing.
            if (string.IsNullOrEmpty(resp.word))
            {
                return;
            }
            // The page is opened first and its component is looked up after, so if either is
            // missing the notice is dropped with no error.
            GameObject goWarning = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);

            if (goWarning != null)
            {
                UIMessageBoxPage messagebox = goWarning.GetComponent<UIMessageBoxPage>();
                if (messagebox != null)
                {
                    string title = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE);
                    // The callback is created lazily on first use and reused for every later
                    // notice.
                    if (noticeCallback == null)
                    {
                        noticeCallback = new MessageBoxCallback(OnPurchaseClosed);
                    }
                    // The title comes from the localized notice key, and the body is the server
                    // text as it arrived.
                    messagebox.SetMessageBox(
                        MessageBoxType.enMessageBoxType_OK,
                        title, resp.word,
                        noticeCallback);
                }
            }
        }
    }

    /// 修改密码的回复 
    private void OnChangePasswordResult(JsonEnvelope m)
    {
        // The wait popup is closed before the null check, so it closes even when no result comes
        // back.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (m != null)
        {
            ClientProto.SC_CMD_CHANGE_PASSWD rsp = m.Parse<ClientProto.SC_CMD_CHANGE_PASSWD>();

            string message = null;
            // On failure, the server's `errmsg` is added after the localized failure text; C#
            // string concatenation treats a null `errmsg` as empty, giving just the localized
            // text.
            if (rsp.body.result == false)
            {
                //修改密码失败
                message = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_PROFILE_CHANGE_PASSWORD_FAIL) + rsp.body.errmsg;
            }
            else
            {
                //修改密码成功
                message = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_PROFILE_CHANGE_PASSWORD_OK);
            }

            // The tip page opens for both success and failure, with the message chosen above.
            GameObject goWarning = PageManager.OpenPage(PageManager.TipsPagePath(), false);
            if (goWarning != null)
            {
                UITipsPage tips = goWarning.GetComponent<UITipsPage>();
                if (tips != null)
                {
                    tips.ShowTips(message, 1f);
                }
            }

            // Only on success is the value held in `pendingPassword` saved to `PlayerPrefs` under
            // the login password key, and the profile popup closed. On failure both stay as they
            // were.
            if (rsp.body.result == true)
            {
                // 成功就关闭修改密码的界面
                PlayerPrefs.SetString(PlayerPrefKeys.LoginPasswordKey, pendingPassword);
                // This runs after the tip page has been opened, so the tip is already up when the
                // profile popup closes.
                PageManager.ClosePopupByKey(PageManager.ProfilePageAltPath());
            }

        }

    }

    /// <summary>
    /// Decodes a Dragons5 change-bet broadcast as event Id 10. The body matches
    /// `OnDragons5ChangeBetBroadcast` below.
    /// </summary>
    private void OnDragons5ChangeBetNotify(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET resp = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET>(rsp.body.privatedata);

            Dragons5Event logicData = new Dragons5Event() { Id = 10, BroadChangeBet = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Texas game start as event Id 7, assigning the decoded payload straight into the
    /// event.
    /// </summary>
    private void OnTexasGameStart(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            TexasEvent logicData;
            logicData = new TexasEvent();
            logicData.Id = 7;
            logicData.GameStart = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_GAME_START>(rsp.body.privatedata);
            // The sequence number is read from the event's payload after it is assigned, so the
            // check uses the same object that listeners receive.
            this.CheckLogicSeq(logicData.GameStart.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a BandarQ stop-bet message as event Id 9, with a sequence check.
    /// </summary>
    private void OnBandarQStopBet(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            BandarQProto.SC_SUBS_GAME_STOP_BET resp = JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_STOP_BET>(rsp.body.privatedata);

            BandarQEvent logicData;
            logicData = new BandarQEvent();
            logicData.Id = 9;
            logicData.sendStopBet = resp;
            this.CheckLogicSeq(resp.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a SuperDragon game start. This event class is keyed by `m_iGame_MSG_ID` rather than
    /// `Id`.
    /// </summary>
    private void OnSuperDragonGameStart3(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SuperDragonProto.SC_SUBS_GAME_START resp = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_GAME_START>(rsp.body.privatedata);

            // The message id 1 here matches sub-command 1, the game-start slot in each group that
            // the detach method clears.
            SuperDragonEvent2 logicData = new SuperDragonEvent2() { m_iGame_MSG_ID = 1, gameStart = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Poker7 room list and raises it under its own `Poker7RoomList` event type, with no
    /// Id.
    /// </summary>
    private void OnPoker7QueryRoomList(JsonEnvelope msg)
    {
        // Closes the wait popup whether or not the message is null.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Poker7Proto.SC_SUBS_QUERY_ROOMLIST resp = JsonUtility.FromJson<Poker7Proto.SC_SUBS_QUERY_ROOMLIST>(rsp.body.privatedata);

            Poker7RoomListEvent logicData = new Poker7RoomListEvent() { RoomList = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.Poker7RoomList, logicData);
        }
    }

    /// <summary>
    /// Wraps the whole transaction reply, parsed straight from the envelope, and raises it as
    /// `TransAll`.
    /// </summary>
    private void OnQueryTransAll(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_QUERY_TRANS_ALL rsp = msg.Parse<ClientProto.SC_CMD_QUERY_TRANS_ALL>();

            TransAllEvent logicData;
            logicData = new TransAllEvent();
            logicData.TransAll = rsp;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.TransAll, logicData);
        }
    }

    /// <summary>
    /// Raises the bank status reply under `BankQueryRet`. `OnQueryBankBonus` uses the same event
    /// type and class.
    /// </summary>
    private void OnQueryBankStatus(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_QUERY_BANK_STATUS rsp = msg.Parse<ClientProto.SC_CMD_QUERY_BANK_STATUS>();

            BankStatusEvent logicData;
            logicData = new BankStatusEvent();
            // Only the status field is set here; the bonus handler sets `BankBonus` instead.
            // Listeners can tell which reply came by which field is filled.
            logicData.cmd_query_bank_param_comprehensive = rsp;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.BankQueryRet, logicData);
        }
    }

    /// <summary>
    /// Parses the mail-read reply straight from the envelope and raises it as `MailIsRead`.
    /// </summary>
    private void OnMailIsRead(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_SUBS_QUERY_MAIL_ISREAD rsp = msg.Parse<ClientProto.SC_SUBS_QUERY_MAIL_ISREAD>();

            MailReadEvent logicData = new MailReadEvent() { MailIsRead = rsp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.MailIsRead, logicData);
        }
    }

    /// <summary>
    /// Decodes a Dragons5 change-bet broadcast as event Id 10. The Id matches sub-command 10, which
    /// this callback is cleared under in group "17".
    /// </summary>
    private void OnDragons5ChangeBetBroadcast(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET resp = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET>(rsp.body.privatedata);

            Dragons5Event logicData = new Dragons5Event() { Id = 10, BroadChangeBet = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a SuperDragonDeluxe leave message as event Id 8. It is cleared under group "20"
    /// sub-command 8, so the event Id equals the sub-command number.
    /// </summary>
    private void OnSuperDragonDeluxeLeave(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SuperDragonDeluxeProto.SC_SUBS_LEAVE resp = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_LEAVE>(rsp.body.privatedata);

            SuperDragonDeluxeEvent logicData = new SuperDragonDeluxeEvent() { Id = 8, LeaveData = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a Dragons5 balance refresh as event Id 18, with no sequence check.
    /// </summary>
    private void OnDragons5RefreshBalance(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_REFRESH_BALANCE resp = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_REFRESH_BALANCE>(rsp.body.privatedata);

            Dragons5Event logicData = new Dragons5Event() { Id = 18, refreshBalance = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Wraps the jackpot push, parsed straight from the envelope, and raises it as `JackpotPush`.
    /// </summary>
    private void OnJackpotPush(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_JACKPOT_PUSH rsp = msg.Parse<ClientProto.SC_CMD_JACKPOT_PUSH>();

            JackpotEvent logicData;
            logicData = new JackpotEvent();
            logicData.mRefershType = rsp;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.JackpotPush, logicData);
        }
    }

    /// <summary>
    /// Sets only `BankBonus` on a new `BankStatusEvent` and raises it as `BankQueryRet`, the same
    /// event type the status handler uses.
    /// </summary>
    private void OnQueryBankBonus(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_QUERY_BANK_BONUS rsp = msg.Parse<ClientProto.SC_CMD_QUERY_BANK_BONUS>();

            BankStatusEvent logicData;
            logicData = new BankStatusEvent();
            // A new event object is built for each reply, so a bonus reply never carries a status
            // from an earlier message.
            logicData.BankBonus = rsp;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.BankQueryRet, logicData);
        }
    }

    /// <summary>
    /// Fires a TelriVex event with Id 18 and no payload. The message body is never parsed; it only
    /// has to be non-null.
    /// </summary>
    private void OnNotifyEmptyEvent(JsonEnvelope msg)
    {
        // Only the null check guards the broadcast; the content of the message has no effect on
        // the event.
        if (msg != null)
        {
            TelriVexEvent logicData = new TelriVexEvent() { Id = 18 };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Event Id 16 carries the bet error for the PRISALIX table.
    /// </summary>
    private void OnPrisalixBetError(JsonEnvelope msg)
    {
        // Decoded and raised without a sequence check, like the other PRISALIX handlers.
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            PRISALIXProto.SC_SUBS_BET_ERROR resp = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_BET_ERROR>(rsp.body.privatedata);

            PrisalixEvent2 logicData = new PrisalixEvent2() { Id = 16, SC_SUBS_BET_ERROR = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }

    /// <summary>
    /// Decodes a PRISALIX game result as `PrisalixEvent2` Id 7, with no sequence check; the proto
    /// type name is used exactly as declared.
    /// </summary>
    private void OnPrisalixGameResult(JsonEnvelope msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE rsp = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            PRISALIXProto.SC_SUBS_GAME_RESULET resp = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_GAME_RESULET>(rsp.body.privatedata);

            PrisalixEvent2 logicData = new PrisalixEvent2() { Id = 7, SC_SUBS_GAME_RESULET = resp };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, logicData);
        }
    }
}
