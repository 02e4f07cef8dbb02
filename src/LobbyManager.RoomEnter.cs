/*
 * Carries the lobby's room-entry requests and the handlers for server replies and in-game
 * messages. Each sender fills a request object with a command code and body, serializes it with
 * JsonUtility.ToJson and passes the string to SocketManager.SendRaw. Some senders open the
 * wait-tips page first, and reply handlers close it. Most handlers skip a null envelope and parse
 * it into a top-level message; for game messages they then deserialize the body's privatedata
 * string into a game-specific payload, wrap it in an event with a numeric Id and send it through
 * GlobalEventNotify, usually as GameStatusChange. Many of them call CheckLogicSeq with the
 * payload's logicSeq before sending, and HandleRoomEnter stores the room-enter body that
 * GetMySeatChair reads and Reset clears.
 */
using ClientProto;
using FenbeNex;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
	/// <summary>
	/// Sends command 57 with only the gameid in its body. No wait page is opened here, so a reply
	/// handler has nothing to close for this request.
	/// </summary>
	public void SendQuickSeat(string gameid)
	{
		CS_CMD_QUICKSEAT_INFO cS_CMD_QUICKSEAT_INFO = new CS_CMD_QUICKSEAT_INFO();
		cS_CMD_QUICKSEAT_INFO.cmd = 57;
		cS_CMD_QUICKSEAT_INFO.body = new CS_CMD_QUICKSEAT_INFO_body();
		cS_CMD_QUICKSEAT_INFO.body.gameid = gameid;
		// JsonUtility serializes the public fields of the request, so the command code and the
		// nested body go into one JSON string.
		string msg = JsonUtility.ToJson(cS_CMD_QUICKSEAT_INFO);
		SocketManager.SendRaw(msg, false);
	}

	/// <summary>
	/// Parses the reply and passes it unchanged to TransAll listeners inside a TransAllEvent. The
	/// parsed object is not checked for null before it is wrapped.
	/// </summary>
	private void HandleQueryTransAll(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_QUERY_TRANS_ALL data = remsg.Parse<SC_CMD_QUERY_TRANS_ALL>();
			TransAllEvent e = new TransAllEvent
			{
				TransAll = data
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.TransAll, e);
		}
	}

	/// <summary>
	/// Returns the accountName field as it is; nothing is derived or cached here.
	/// </summary>
	public string SessionGameId
	{
		get
		{
			return this.accountName;
		}
	}

	/// <summary>
	/// Game messages are parsed twice. First the envelope becomes SC_CMD_GAME_MESSAGE, then
	/// body.privatedata, itself a JSON string, becomes the Poker7 compare-cards payload. The event
	/// goes out with Id 7 and the payload in compCardsRes.
	/// </summary>
	private void HandleCompCards2(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			Poker7Proto.SC_SUBS_COMP_CARDS_RES sC_SUBS_COMP_CARDS_RES = JsonUtility.FromJson<Poker7Proto.SC_SUBS_COMP_CARDS_RES>(sC_CMD_GAME_MESSAGE.body.privatedata);
			Poker7Event e = new Poker7Event
			{
				Id = 7,
				compCardsRes = sC_SUBS_COMP_CARDS_RES
			};
			// CheckLogicSeq runs before SendEvent, so the sequence number is checked before any
			// GameStatusChange listener reacts to this payload.
			this.CheckLogicSeq(sC_SUBS_COMP_CARDS_RES.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Sends the Sicbo send-bet payload with Id 1. Unlike the AduQ and Sakong send-bet handlers, it
	/// does not call CheckLogicSeq.
	/// </summary>
	private void HandleSicboSendBet(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			SICBOProto.SC_SUBS_SEND_BET sC_SUBS_SEND_BET = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_BET>(sC_CMD_GAME_MESSAGE.body.privatedata);
			SicboEvent e = new SicboEvent
			{
				Id = 1,
				sendBet = sC_SUBS_SEND_BET
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Sends the BandarQ dealing payload with Id 10, after its logicSeq has gone through
	/// CheckLogicSeq.
	/// </summary>
	private void HandleBandarQDealing(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			BandarQProto.SC_SUBS_GAME_DEALING sC_SUBS_GAME_DEALING = JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_DEALING>(sC_CMD_GAME_MESSAGE.body.privatedata);
			BandarQEvent e = new BandarQEvent
			{
				Id = 10,
				gameDealing = sC_SUBS_GAME_DEALING
			};
			this.CheckLogicSeq(sC_SUBS_GAME_DEALING.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Sends the AduQ will-lobby payload with Id 4, after CheckLogicSeq.
	/// </summary>
	private void HandleAduQWillLobby(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			AduQProto.SC_SUBS_WILL_LOBBY sC_SUBS_WILL_LOBBY = JsonUtility.FromJson<AduQProto.SC_SUBS_WILL_LOBBY>(sC_CMD_GAME_MESSAGE.body.privatedata);
			AduQEvent e = new AduQEvent
			{
				Id = 4,
				willLobby = sC_SUBS_WILL_LOBBY
			};
			this.CheckLogicSeq(sC_SUBS_WILL_LOBBY.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// The SuperDragon event types set m_iGame_MSG_ID rather than Id; the leave payload goes out
	/// with 8. No sequence check is made.
	/// </summary>
	private void HandleSuperDragonLeave(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			SuperDragonProto.SC_SUBS_LEAVE sC_SUBS_LEAVE = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_LEAVE>(sC_CMD_GAME_MESSAGE.body.privatedata);
			SuperDragonEvent2 e = new SuperDragonEvent2
			{
				m_iGame_MSG_ID = 8,
				leave = sC_SUBS_LEAVE
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Sends the AduQ stop-bet payload in GameStopBet with Id 9, after CheckLogicSeq.
	/// </summary>
	private void HandleAduQStopBet2(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			AduQProto.SC_SUBS_GAME_STOP_BET sC_SUBS_GAME_STOP_BET = JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_STOP_BET>(sC_CMD_GAME_MESSAGE.body.privatedata);
			AduQEvent e = new AduQEvent
			{
				Id = 9,
				GameStopBet = sC_SUBS_GAME_STOP_BET
			};
			this.CheckLogicSeq(sC_SUBS_GAME_STOP_BET.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Closes the net-tips popup before the null check, so the popup is removed even when the
	/// envelope is null. It then copies every hisList entry, in order, into a new list and sends it
	/// as UpdateGameResult. An empty hisList still sends an event, with an empty list.
	/// </summary>
	private void HandleGameHistory(JsonEnvelope remsg)
	{
		PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
		if (remsg != null)
		{
			SC_CMD_QUERY_GAMEHISTORY sC_CMD_QUERY_GAMEHISTORY = remsg.Parse<SC_CMD_QUERY_GAMEHISTORY>();
			if (sC_CMD_QUERY_GAMEHISTORY != null)
			{
				GameHistoryEvent eventArgs_TrendLine = new GameHistoryEvent();
				eventArgs_TrendLine.msgHistory = new List<string>();
				eventArgs_TrendLine.msgHistory.Clear();
				for (int i = 0; i < sC_CMD_QUERY_GAMEHISTORY.body.hisList.Length; i++)
				{
					eventArgs_TrendLine.msgHistory.Add(sC_CMD_QUERY_GAMEHISTORY.body.hisList[i]);
				}
				GlobalEventNotify.GetInstance().SendEvent(GameEventType.UpdateGameResult, eventArgs_TrendLine);
			}
		}
	}

	/// <summary>
	/// Accepts a message and does nothing with it.
	/// </summary>
	private void HandleNoOp(JsonEnvelope remsg)
	{
	}

	/// <summary>
	/// Sends the Roulette game-start payload with Id 8 and no sequence check.
	/// </summary>
	private void HandleRouletteGameStart(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			RouletteProto.SC_SUBS_GAME_START sC_SUBS_GAME_START = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_START>(sC_CMD_GAME_MESSAGE.body.privatedata);
			RouletteEvent e = new RouletteEvent
			{
				Id = 8,
				gameStart = sC_SUBS_GAME_START
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Sends the AduQ send-bet payload with Id 2, after CheckLogicSeq.
	/// </summary>
	private void HandleAduQSendBet(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			AduQProto.SC_SUBS_SEND_BET sC_SUBS_SEND_BET = JsonUtility.FromJson<AduQProto.SC_SUBS_SEND_BET>(sC_CMD_GAME_MESSAGE.body.privatedata);
			AduQEvent e = new AduQEvent
			{
				Id = 2,
				sendBet = sC_SUBS_SEND_BET
			};
			this.CheckLogicSeq(sC_SUBS_SEND_BET.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Sends the Sakong hand-card payload with Id 1, after CheckLogicSeq.
	/// </summary>
	private void HandleSakongSendHandCard(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			SAKONGProto.SC_SUBS_SEND_HAND_CARD sC_SUBS_SEND_HAND_CARD = JsonUtility.FromJson<SAKONGProto.SC_SUBS_SEND_HAND_CARD>(sC_CMD_GAME_MESSAGE.body.privatedata);
			SakongEvent e = new SakongEvent
			{
				Id = 1,
				sendHandCard = sC_SUBS_SEND_HAND_CARD
			};
			this.CheckLogicSeq(sC_SUBS_SEND_HAND_CARD.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Sends the SuperDragonDeluxe broadcast change-bet payload with Id 10 and no sequence check.
	/// </summary>
	private void HandleSuperDragonDeluxeChangeBet(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			SuperDragonDeluxeProto.SC_SUBS_BROAD_CHANGE_BET body = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_BROAD_CHANGE_BET>(sC_CMD_GAME_MESSAGE.body.privatedata);
			SuperDragonDeluxeEvent e = new SuperDragonDeluxeEvent
			{
				Id = 10,
				changeBet = body
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Repackages the jackpot query reply in the SC_CMD_JACKPOT_PUSH shape with cmd 44, copying
	/// jackpot into coin and keeping name. JackpotPush listeners therefore get query replies in the
	/// same structure they receive for pushes.
	/// </summary>
	private void HandleJackpotQuery(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_QUERY_JACKPOT sC_CMD_QUERY_JACKPOT = remsg.Parse<SC_CMD_QUERY_JACKPOT>();
			JackpotEvent eventArgs_PokenRefresh = new JackpotEvent();
			eventArgs_PokenRefresh.mRefershType = new SC_CMD_JACKPOT_PUSH();
			eventArgs_PokenRefresh.mRefershType.cmd = 44;
			eventArgs_PokenRefresh.mRefershType.body = new SC_CMD_JACKPOT_PUSH_body();
			eventArgs_PokenRefresh.mRefershType.body.coin = sC_CMD_QUERY_JACKPOT.body.jackpot;
			eventArgs_PokenRefresh.mRefershType.body.name = sC_CMD_QUERY_JACKPOT.body.name;
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.JackpotPush, eventArgs_PokenRefresh);
		}
	}

	/// <summary>
	/// Opens the wait-tips page, then sends command 71, which has no body. The page stays open
	/// until a handler closes it.
	/// </summary>
	public void QueryBankNameLength()
	{
		PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
		CS_CMD_QUERY_BANK_NAME_LENGTH msg = new CS_CMD_QUERY_BANK_NAME_LENGTH
		{
			cmd = 71
		};
		string msg2 = JsonUtility.ToJson(msg);
		SocketManager.SendRaw(msg2, false);
	}

	/// <summary>
	/// Sends command 53 for the given gameid without opening a wait page.
	/// </summary>
	public void QueryJackpotWinList2(string gameid)
	{
		CS_CMD_QUERY_JACKPOT_WINLIST cS_CMD_QUERY_JACKPOT_WINLIST = new CS_CMD_QUERY_JACKPOT_WINLIST();
		cS_CMD_QUERY_JACKPOT_WINLIST.cmd = 53;
		cS_CMD_QUERY_JACKPOT_WINLIST.body = new CS_CMD_QUERY_JACKPOT_WINLIST_body();
		cS_CMD_QUERY_JACKPOT_WINLIST.body.gameid = gameid;
		string msg = JsonUtility.ToJson(cS_CMD_QUERY_JACKPOT_WINLIST);
		SocketManager.SendRaw(msg, false);
	}

	/// <summary>
	/// Sends the Sakong stop-bet payload with Id 9, after CheckLogicSeq.
	/// </summary>
	private void HandleSakongStopBet(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			SAKONGProto.SC_SUBS_GAME_STOP_BET sC_SUBS_GAME_STOP_BET = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_STOP_BET>(sC_CMD_GAME_MESSAGE.body.privatedata);
			SakongEvent e = new SakongEvent
			{
				Id = 9,
				stopBet = sC_SUBS_GAME_STOP_BET
			};
			this.CheckLogicSeq(sC_SUBS_GAME_STOP_BET.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Follows the same steps as HandleSakongStopBet: same payload type, Id 9 and sequence check.
	/// Both message routes therefore reach listeners in the same form.
	/// </summary>
	private void HandleSakongStopBetNotify(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			SAKONGProto.SC_SUBS_GAME_STOP_BET sC_SUBS_GAME_STOP_BET = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_STOP_BET>(sC_CMD_GAME_MESSAGE.body.privatedata);
			SakongEvent e = new SakongEvent
			{
				Id = 9,
				stopBet = sC_SUBS_GAME_STOP_BET
			};
			this.CheckLogicSeq(sC_SUBS_GAME_STOP_BET.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Same steps as HandleGameHistory. It closes net tips first, then sends the copied hisList as
	/// UpdateGameResult.
	/// </summary>
	private void HandleGameHistoryReply(JsonEnvelope remsg)
	{
		PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
		if (remsg != null)
		{
			SC_CMD_QUERY_GAMEHISTORY sC_CMD_QUERY_GAMEHISTORY = remsg.Parse<SC_CMD_QUERY_GAMEHISTORY>();
			if (sC_CMD_QUERY_GAMEHISTORY != null)
			{
				GameHistoryEvent eventArgs_TrendLine = new GameHistoryEvent();
				eventArgs_TrendLine.msgHistory = new List<string>();
				eventArgs_TrendLine.msgHistory.Clear();
				for (int i = 0; i < sC_CMD_QUERY_GAMEHISTORY.body.hisList.Length; i++)
				{
					eventArgs_TrendLine.msgHistory.Add(sC_CMD_QUERY_GAMEHISTORY.body.hisList[i]);
				}
				GlobalEventNotify.GetInstance().SendEvent(GameEventType.UpdateGameResult, eventArgs_TrendLine);
			}
		}
	}

	/// <summary>
	/// Sends the Texas preselection update with Id 10 and no sequence check.
	/// </summary>
	private void HandleTexasPreselection(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			TexaspokerProto.SC_SUBS_UPDATE_PRESELECTION sC_SUBS_UPDATE_PRESELECTION = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_UPDATE_PRESELECTION>(sC_CMD_GAME_MESSAGE.body.privatedata);
			TexasEvent e = new TexasEvent
			{
				Id = 10,
				updatePreselection = sC_SUBS_UPDATE_PRESELECTION
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Looks up chadraviVelItems, which LoadChatResources fills, and returns null for an unknown
	/// ID. Before that method has run, every lookup returns null.
	/// </summary>
	public ChadraviVelItem GetChadraviVelItem(int nID)
	{
		if (this.chadraviVelItems.ContainsKey(nID))
		{
			return this.chadraviVelItems[nID];
		}
		return null;
	}

	/// <summary>
	/// Opens the wait-tips page and sends command 31 with the game id, room id and chips to take
	/// in. HandleRoomEnter closes that page when entry fails or the game is not ready. For example,
	/// EnterRoom2("4", "12", 1000) sends gameid "4", roomid "12" and takeInJetton 1000.
	/// </summary>
	public void EnterRoom2(string gameid, string roomid, long jetton)
	{
		PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
		CS_CMD_ROOM_ENTER cS_CMD_ROOM_ENTER = new CS_CMD_ROOM_ENTER();
		cS_CMD_ROOM_ENTER.cmd = 31;
		cS_CMD_ROOM_ENTER.body = new CS_CMD_ROOM_ENTER_body();
		cS_CMD_ROOM_ENTER.body.gameid = gameid;
		cS_CMD_ROOM_ENTER.body.roomid = roomid;
		cS_CMD_ROOM_ENTER.body.takeInJetton = jetton;
		string msg = JsonUtility.ToJson(cS_CMD_ROOM_ENTER);
		SocketManager.SendRaw(msg, false);
	}

	/// <summary>
	/// Replies to a Sakong is-online message. A new payload is built with only the received
	/// uniqueId, so all other incoming fields are dropped. It is sent back as sub-command 12 under
	/// the same gameid.
	/// </summary>
	private void HandleSakongIsOnline(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			SAKONGProto.SC_SUBS_IS_ONLINE sC_SUBS_IS_ONLINE = JsonUtility.FromJson<SAKONGProto.SC_SUBS_IS_ONLINE>(sC_CMD_GAME_MESSAGE.body.privatedata);
			SAKONGProto.SC_SUBS_IS_ONLINE sC_SUBS_IS_ONLINE2 = new SAKONGProto.SC_SUBS_IS_ONLINE();
			sC_SUBS_IS_ONLINE2.uniqueId = sC_SUBS_IS_ONLINE.uniqueId;
			string data = JsonUtility.ToJson(sC_SUBS_IS_ONLINE2);
			PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, sC_CMD_GAME_MESSAGE.gameid, 12, data);
		}
	}

	/// <summary>
	/// Works the same way as GetChadraviVelItem, but over chatEmojItems; it returns null for IDs
	/// that were not loaded.
	/// </summary>
	public ChatEmojItem GetChatEmojItem(int nID)
	{
		if (this.chatEmojItems.ContainsKey(nID))
		{
			return this.chatEmojItems[nID];
		}
		return null;
	}

	/// <summary>
	/// Routes chat to the first game root that currently exists, in this fixed order: UIGame4Root,
	/// UIGame5Root, UIGame14Root, then RootForPointGame. Only one root ever receives a message, and
	/// it is dropped when none exists.
	/// </summary>
	private void HandleChat(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_CHAT sC_CMD_CHAT = remsg.Parse<SC_CMD_CHAT>();
			if (sC_CMD_CHAT != null)
			{
				if (UIGame4Root.GetInstance() != null)
				{
					UIGame4Root.GetInstance().UpdateReceiveChat(sC_CMD_CHAT);
				}
				else if (UIGame5Root.GetInstance() != null)
				{
					UIGame5Root.GetInstance().ShowChatMessage(sC_CMD_CHAT);
				}
				else if (UIGame14Root.GetInstance() != null)
				{
					UIGame14Root.GetInstance().UpdateReceiveChat(sC_CMD_CHAT);
				}
				else if (RootForPointGame.Instance() != null)
				{
					RootForPointGame.Instance().ShowChatBubble(sC_CMD_CHAT);
				}
			}
		}
	}

	/// <summary>
	/// Uses the same routing order as HandleChat, so pushed chat and chat replies reach the same
	/// root.
	/// </summary>
	private void HandleChatPush(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_CHAT sC_CMD_CHAT = remsg.Parse<SC_CMD_CHAT>();
			if (sC_CMD_CHAT != null)
			{
				if (UIGame4Root.GetInstance() != null)
				{
					UIGame4Root.GetInstance().UpdateReceiveChat(sC_CMD_CHAT);
				}
				else if (UIGame5Root.GetInstance() != null)
				{
					UIGame5Root.GetInstance().ShowChatMessage(sC_CMD_CHAT);
				}
				else if (UIGame14Root.GetInstance() != null)
				{
					UIGame14Root.GetInstance().UpdateReceiveChat(sC_CMD_CHAT);
				}
				else if (RootForPointGame.Instance() != null)
				{
					RootForPointGame.Instance().ShowChatBubble(sC_CMD_CHAT);
				}
			}
		}
	}

	/// <summary>
	/// Sends the Big2 game-start payload with Id 5. Its logicSeq is read through e.gameStart, which
	/// is the same object as the parsed payload.
	/// </summary>
	private void HandleBig2GameStart(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			Big2Proto.SC_SUBS_GAME_START sC_SUBS_GAME_START = JsonUtility.FromJson<Big2Proto.SC_SUBS_GAME_START>(sC_CMD_GAME_MESSAGE.body.privatedata);
			Big2Event e = new Big2Event
			{
				Id = 5,
				gameStart = sC_SUBS_GAME_START
			};
			this.CheckLogicSeq(e.gameStart.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Sends the Big2 status payload with Id 6, without a sequence check.
	/// </summary>
	private void HandleBig2GameStatus(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			Big2Proto.SC_SUBS_GAME_STATUS sC_SUBS_GAME_STATUS = JsonUtility.FromJson<Big2Proto.SC_SUBS_GAME_STATUS>(sC_CMD_GAME_MESSAGE.body.privatedata);
			Big2Event e = new Big2Event
			{
				Id = 6,
				gameStatus = sC_SUBS_GAME_STATUS
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Clears the message queue, pending password, stored room-enter body and cached room id. The
	/// chat item dictionaries are left as they are.
	/// </summary>
	public void Reset()
	{
		this.messageQueue.Clear();
		this.pendingPassword = null;
		this.roomEnterBody = null;
		this.cachedRoomId = null;
	}

	/// <summary>
	/// Lottery uses GameCommand, which selects its payload with eventtype 11 rather than an Id
	/// field. The country list goes in mList.
	/// </summary>
	private void HandleLotteryCountryList(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			LotteryProto.SC_SUBS_QUERY_COUNTRYLIST sC_SUBS_QUERY_COUNTRYLIST = JsonUtility.FromJson<LotteryProto.SC_SUBS_QUERY_COUNTRYLIST>(sC_CMD_GAME_MESSAGE.body.privatedata);
			GameCommand e = new GameCommand
			{
				eventtype = 11,
				mList = sC_SUBS_QUERY_COUNTRYLIST
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Same echo pattern as HandleSakongIsOnline: only uniqueId is copied back, but it replies with
	/// sub-command 15.
	/// </summary>
	private void HandleBig2IsOnline(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			Big2Proto.SC_SUBS_IS_ONLINE sC_SUBS_IS_ONLINE = JsonUtility.FromJson<Big2Proto.SC_SUBS_IS_ONLINE>(sC_CMD_GAME_MESSAGE.body.privatedata);
			Big2Proto.SC_SUBS_IS_ONLINE sC_SUBS_IS_ONLINE2 = new Big2Proto.SC_SUBS_IS_ONLINE();
			sC_SUBS_IS_ONLINE2.uniqueId = sC_SUBS_IS_ONLINE.uniqueId;
			string data = JsonUtility.ToJson(sC_SUBS_IS_ONLINE2);
			PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, sC_CMD_GAME_MESSAGE.gameid, 15, data);
		}
	}

	/// <summary>
	/// Sends the JokerPoker jackpot query payload with Id 19 and no sequence check.
	/// </summary>
	private void HandleJokerJackpot(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			JokerPokerProto.SC_SUBS_QUERY_JACKPOT sC_SUBS_QUERY_JACKPOT = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_JACKPOT>(sC_CMD_GAME_MESSAGE.body.privatedata);
			JokerEventData eventArgs_JokerPokerBase = new JokerEventData();
			eventArgs_JokerPokerBase.Id = 19;
			eventArgs_JokerPokerBase.queryJackpot = sC_SUBS_QUERY_JACKPOT;
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, eventArgs_JokerPokerBase);
		}
	}

	/// <summary>
	/// Sends the AduQ game-start payload with Id 7. Its sequence is read through the event's
	/// gameStart field.
	/// </summary>
	private void HandleAduQGameStart(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			AduQProto.SC_SUBS_GAME_START sC_SUBS_GAME_START = JsonUtility.FromJson<AduQProto.SC_SUBS_GAME_START>(sC_CMD_GAME_MESSAGE.body.privatedata);
			AduQEvent e = new AduQEvent
			{
				Id = 7,
				gameStart = sC_SUBS_GAME_START
			};
			this.CheckLogicSeq(e.gameStart.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Logs a fixed marker, then sends the Big2 will-lobby payload with Id 7 after CheckLogicSeq.
	/// </summary>
	private void HandleBig2WillLobby(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			UnityEngine.Debug.Log("进入Standup方法");
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			Big2Proto.SC_SUBS_WILL_LOBBY sC_SUBS_WILL_LOBBY = JsonUtility.FromJson<Big2Proto.SC_SUBS_WILL_LOBBY>(sC_CMD_GAME_MESSAGE.body.privatedata);
			Big2Event e = new Big2Event
			{
				Id = 7,
				willLobby = sC_SUBS_WILL_LOBBY
			};
			this.CheckLogicSeq(sC_SUBS_WILL_LOBBY.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Logs a fixed marker, then sends the Big2 cancel-autoplay payload with Id 11 after
	/// CheckLogicSeq.
	/// </summary>
	private void HandleBig2CancelAutoPlay(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			UnityEngine.Debug.Log("自动出牌");
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			Big2Proto.SC_SUBS_CANCEL_AUTOPLAY sC_SUBS_CANCEL_AUTOPLAY = JsonUtility.FromJson<Big2Proto.SC_SUBS_CANCEL_AUTOPLAY>(sC_CMD_GAME_MESSAGE.body.privatedata);
			Big2Event e = new Big2Event
			{
				Id = 11,
				cancelAutoPlay = sC_SUBS_CANCEL_AUTOPLAY
			};
			this.CheckLogicSeq(sC_SUBS_CANCEL_AUTOPLAY.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Finds the local player's chair by scanning the stored room-enter memberlist for the
	/// logged-in account id. It returns -1 when the list is null or has no match. For example, ids
	/// [a, b] with chairs [0, 3] and account b returns 3. The room body comes from the singleton
	/// instance, not from this.
	/// </summary>
	public int GetMySeatChair()
	{
		AccountBaseInfo lastAccountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
		SC_CMD_ROOM_ENTER_body roomBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
		RoomMember[] memberlist = roomBody.memberlist;
		int result = -1;
		if (memberlist != null)
		{
			for (int i = 0; i < memberlist.Length; i++)
			{
				RoomMember roomMember = memberlist[i];
				// Stops at the first match, so if an id appeared twice, the earlier entry's chair
				// would win.
				if (roomMember.id.Equals(lastAccountInfo.id))
				{
					result = roomMember.chair;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Sends the Sicbo back-to-lobby payload with Id 12 in the SICBO_SC_SUBS_ROOM_BACKLOBBY field.
	/// </summary>
	private void HandleSicboBackLobby(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			SICBOProto.SC_SUBS_ROOM_BACKLOBBY sC_SUBS_ROOM_BACKLOBBY = JsonUtility.FromJson<SICBOProto.SC_SUBS_ROOM_BACKLOBBY>(sC_CMD_GAME_MESSAGE.body.privatedata);
			SicboEvent e = new SicboEvent
			{
				Id = 12,
				SICBO_SC_SUBS_ROOM_BACKLOBBY = sC_SUBS_ROOM_BACKLOBBY
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Returns the SelectedRoomId field unchanged.
	/// </summary>
	public int RoomStatus
	{
		get
		{
			return this.SelectedRoomId;
		}
	}

	/// <summary>
	/// Sends the Roulette bet-error payload with Id 16, without a sequence check.
	/// </summary>
	private void HandleRouletteBetError(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			RouletteProto.SC_SUBS_BET_ERROR sC_SUBS_BET_ERROR = JsonUtility.FromJson<RouletteProto.SC_SUBS_BET_ERROR>(sC_CMD_GAME_MESSAGE.body.privatedata);
			RouletteEvent e = new RouletteEvent
			{
				Id = 16,
				betError = sC_SUBS_BET_ERROR
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Sends the SuperDragon refresh-balance payload with m_iGame_MSG_ID 18.
	/// </summary>
	private void HandleSuperDragonRefreshBalance(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			SuperDragonProto.SC_SUBS_REFRESH_BALANCE body = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_REFRESH_BALANCE>(sC_CMD_GAME_MESSAGE.body.privatedata);
			SuperDragonEvent2 e = new SuperDragonEvent2
			{
				m_iGame_MSG_ID = 18,
				refreshBalance = body
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Closes the wait-tips page before the null check, which ends any wait even for an empty
	/// reply. The room list goes out as EVENT_S_JOINROOM, not GameStatusChange.
	/// </summary>
	private void HandleSuperDragonRoomList(JsonEnvelope remsg)
	{
		PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			SuperDragonProto.SC_SUBS_QUERY_ROOMLIST body = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_QUERY_ROOMLIST>(sC_CMD_GAME_MESSAGE.body.privatedata);
			RoomListPacket e = new RoomListPacket
			{
				gameroomList = body
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.EVENT_S_JOINROOM, e);
		}
	}

	/// <summary>
	/// Handles the reply to a room-enter request, such as the one EnterRoom2 sends. It closes net
	/// tips and signals the selection UI to close. On success it either refuses entry, redirects
	/// home, reconnects, or switches into the game state. On failure it shows the server's error.
	/// </summary>
	private void HandleRoomEnter(JsonEnvelope remsg)
	{
		Debug.Log("===========HandRoomEnterEvent===========");
		if (remsg != null)
		{
			Debug.LogError("TIME:" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond);
			PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.EVENT_C_CLOSESELECTEDUI, null);
			SC_CMD_ROOM_ENTER sC_CMD_ROOM_ENTER = remsg.Parse<SC_CMD_ROOM_ENTER>();
			if (sC_CMD_ROOM_ENTER.body.result)
			{
				string gameid = sC_CMD_ROOM_ENTER.body.gameid;
				// A false GetGameCriticalState result for the gameid stops entry. The wait page is
				// closed and a localized message is built, with {GAMENAME} replaced by the game
				// name and {HC} by a newline.
				if (!GameManager.GetInstance().GetGameCriticalState(gameid))
				{
					PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
					string text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_LOAD_SCENE_ERROR);
					text = text.Replace("{GAMENAME}", PlayerPrefKeys.GetLocalizedGameName(gameid));
					text = text.Replace("{HC}", "\n");
					// In the login state, the message box is shown only if the alternate message
					// box page is not already on top, which avoids stacking a second one. From any
					// other state, the text is kept as mBackLoginReason and the client switches to
					// login.
					if (StateManager.GetLastStateName() == "CStateLogin")
					{
						PageManager.ClosePopupByKey(PageManager.AnnouncementPagePrefab);
						if (PageManager.GetTopPageNameAlt() != System.IO.Path.GetFileName(PageManager.MessageBoxPageAltPath()))
						{
							GameManager.ShowErrorTips(text, GameManager.MessageBoxKind.enType_Box, string.Empty);
						}
					}
					else
					{
						LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = text;
						StateManager.SwitchState("CStateLogin", false);
					}
					return;
				}
				// Checks whether the returned gameid appears among the games GetHavedGame reports,
				// using an exact CompareTo match.
				bool flag = false;
				string[] havedGame = GameManager.GetInstance().GetHavedGame();
				for (int i = 0; i < havedGame.Length; i++)
				{
					if (havedGame[i].CompareTo(sC_CMD_ROOM_ENTER.body.gameid) == 0)
					{
						flag = true;
						break;
					}
				}
				// Game not present: the gameid is kept in cachedRoomId, the client switches to
				// home, and StatusMessage is set to the localized text for that game.
				if (!flag)
				{
					Debug.Log("have no game !");
					this.cachedRoomId = sC_CMD_ROOM_ENTER.body.gameid;
					StateManager.SwitchState("CStateHome", false);
					LMMonoSingleton<LobbyManager>.GetInstance().StatusMessage = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_STILL_AT_GAME).Replace("{GAMENAME}", PlayerPrefKeys.GetLocalizedGameName(this.cachedRoomId));
				}
				else
				{
					// Game present: the cached id is cleared, and the body is stored for
					// GetMySeatChair and other readers. The body must be stored before the state
					// switch or reconnect event below so the game side can read it.
					this.cachedRoomId = null;
					this.roomEnterBody = sC_CMD_ROOM_ENTER.body;
					// Already in the game state, only EVENT_RECONNECT is raised and the state is
					// not switched. In the login state nothing further happens. Any other state
					// switches to the game state.
					if (StateManager.GetLastStateName() == "CStateGame")
					{
						Debug.LogError("reEnter:" + remsg);
						GlobalEventNotify.GetInstance().SendEvent(GameEventType.EVENT_RECONNECT, default(RoomReenterEvent));
					}
					else if (StateManager.GetLastStateName() != "CStateLogin")
					{
						StateManager.SwitchState("CStateGame", false);
					}
				}
			}
			else
			{
				// Failed entry closes both popups and opens the tips page. A numeric errmsg is
				// treated as a LocKeys value and localized; any other text is shown as sent. For
				// example, "1203" shows GetText((LocKeys)1203), while "Room full" is shown as is.
				PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
				PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
				GameObject gameObject = PageManager.OpenPage(PageManager.TipsPagePath(), false);
				if (gameObject != null)
				{
					UITipsPage component = gameObject.GetComponent<UITipsPage>();
					if (component != null)
					{
						int num = 0;
						if (int.TryParse(sC_CMD_ROOM_ENTER.body.errmsg, out num))
						{
							component.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)num), 1f);
						}
						else
						{
							component.ShowTips(sC_CMD_ROOM_ENTER.body.errmsg, 1f);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads and writes the ServerAddress field. HandleRoomEnter uses this property to store its
	/// status text.
	/// </summary>
	public string StatusMessage
	{
		get
		{
			return this.ServerAddress;
		}
		set
		{
			this.ServerAddress = value;
		}
	}

	/// <summary>
	/// Sends the JokerPoker GM message payload with Id 16.
	/// </summary>
	private void HandleJokerGmMessage(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			JokerPokerProto.SC_SUBS_GM_MESSAGE sC_SUBS_GM_MESSAGE = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GM_MESSAGE>(sC_CMD_GAME_MESSAGE.body.privatedata);
			JokerEventData e = new JokerEventData
			{
				Id = 16,
				gmMessage = sC_SUBS_GM_MESSAGE
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Sends the Prisalix bet-clear payload with Id 4, without a sequence check.
	/// </summary>
	private void HandlePrisalixBetClear(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			PRISALIXProto.SC_SUBS_SEND_BET_CLEAR sC_SUBS_SEND_BET_CLEAR = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_SEND_BET_CLEAR>(sC_CMD_GAME_MESSAGE.body.privatedata);
			PrisalixEvent2 e = new PrisalixEvent2
			{
				Id = 4,
				SC_SUBS_SEND_BET_CLEAR = sC_SUBS_SEND_BET_CLEAR
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Loads both chat tables, then indexes their items by mID. An item with a repeated mID
	/// replaces the earlier one, and a null item list is skipped. This must run before
	/// GetChadraviVelItem and GetChatEmojItem can return anything.
	/// </summary>
	private void LoadChatResources()
	{
		LMMonoSingleton<GameRes>.GetInstance().LoadTable<ChadraviVel, ChadraviVelItem>("ChadraviVel", false, false);
		LMMonoSingleton<GameRes>.GetInstance().LoadTable<ChatEmoj, ChatEmojItem>("ChatEmoj", false, false);
		List<ChadraviVelItem> commonItems = LMMonoSingleton<GameRes>.GetInstance().GetTableItems<ChadraviVelItem>();
		if (commonItems != null)
		{
			for (int i = 0; i < commonItems.Count; i++)
			{
				this.chadraviVelItems[commonItems[i].mID] = commonItems[i];
			}
		}
		List<ChatEmojItem> emojItems = LMMonoSingleton<GameRes>.GetInstance().GetTableItems<ChatEmojItem>();
		if (emojItems != null)
		{
			for (int j = 0; j < emojItems.Count; j++)
			{
				this.chatEmojItems[emojItems[j].mID] = emojItems[j];
			}
		}
	}

	/// <summary>
	/// Only gameid "4" serializes the Texaspoker add-chips type; every other id uses the Domino
	/// type. Both send sub-command 14. For example, AddChips("4", 500) sends addToJetton 500 in the
	/// Texaspoker shape.
	/// </summary>
	public void AddChips(string gameid, long jetton)
	{
		if (gameid == "4")
		{
			string data = JsonUtility.ToJson(new TexaspokerProto.CS_SUBS_ADD_CHIPS
			{
				addToJetton = jetton
			});
			PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, gameid, 14, data);
		}
		else
		{
			string data2 = JsonUtility.ToJson(new DominoProto.CS_SUBS_ADD_CHIPS
			{
				addToJetton = jetton
			});
			PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, gameid, 14, data2);
		}
	}

	/// <summary>
	/// Sends the same command 71 request as QueryBankNameLength, including opening the wait page.
	/// </summary>
	public void RequestBankNameLength()
	{
		PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
		CS_CMD_QUERY_BANK_NAME_LENGTH msg = new CS_CMD_QUERY_BANK_NAME_LENGTH
		{
			cmd = 71
		};
		string msg2 = JsonUtility.ToJson(msg);
		SocketManager.SendRaw(msg2, false);
	}

	/// <summary>
	/// Sends the JokerPoker room game log with Id 20.
	/// </summary>
	private void HandleJokerRoomGameLog(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			JokerPokerProto.SC_SUBS_QUERY_ROOM_GAME_LOG sC_SUBS_QUERY_ROOM_GAME_LOG = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOM_GAME_LOG>(sC_CMD_GAME_MESSAGE.body.privatedata);
			JokerEventData e = new JokerEventData
			{
				Id = 20,
				roomGameLog = sC_SUBS_QUERY_ROOM_GAME_LOG
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Sends the Dadu will-same-game payload with Id 3, after CheckLogicSeq.
	/// </summary>
	private void HandleDaduWillSameGame(JsonEnvelope remsg)
	{
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			DaduProto.SC_SUBS_WILL_SAME_GAME sC_SUBS_WILL_SAME_GAME = JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_SAME_GAME>(sC_CMD_GAME_MESSAGE.body.privatedata);
			DaduEvent e = new DaduEvent
			{
				Id = 3,
				willSameGame = sC_SUBS_WILL_SAME_GAME
			};
			this.CheckLogicSeq(sC_SUBS_WILL_SAME_GAME.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
		}
	}

	/// <summary>
	/// Closes the wait-tips page before the null check and sends the Big2 room list on its own
	/// HandBig2RoomListEvent channel.
	/// </summary>
	private void HandleBig2RoomList2(JsonEnvelope remsg)
	{
		PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
		if (remsg != null)
		{
			SC_CMD_GAME_MESSAGE sC_CMD_GAME_MESSAGE = remsg.Parse<SC_CMD_GAME_MESSAGE>();
			Big2Proto.SC_SUBS_QUERY_ROOMLIST body = JsonUtility.FromJson<Big2Proto.SC_SUBS_QUERY_ROOMLIST>(sC_CMD_GAME_MESSAGE.body.privatedata);
			Big2RoomEvent e = new Big2RoomEvent
			{
				RoomList = body
			};
			GlobalEventNotify.GetInstance().SendEvent(GameEventType.HandBig2RoomListEvent, e);
		}
	}
}
