/*
 * Turns server messages for the lobby and for many table games into typed events, and builds the
 * client's lobby requests. Most handlers parse the JsonEnvelope as a game message, deserialize the
 * nested body.privatedata JSON string into a game-specific proto, and wrap it in an event object
 * whose Id tells subscribers which message it is. Many of them then pass the payload's logicSeq to
 * CheckLogicSeq before publishing through GlobalEventNotify.SendEvent, mostly on channel 9.
 * Request methods fill a command object with a cmd code and a body, serialize it with JsonUtility
 * and hand the string to SocketManager.SendRaw, often after opening the wait-tips page that the
 * room-list handlers close again. GetMyChairIndex and CheckLogicSeq2 are the stateful parts,
 * reading and rewriting FallbackChair and StatusCode across calls.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
	/// <summary>
	/// Publishes an AduQEvent with Id 6. The logicSeq check runs before SendEvent, so any sequence
	/// bookkeeping is done by the time subscribers react.
	/// </summary>
	private void HandleAduCompCards(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			// Game payloads are decoded twice: the envelope gives an SC_CMD_GAME_MESSAGE, and its
			// privatedata field is itself a JSON string that JsonUtility turns into the
			// game-specific type here.
			AduQProto.SC_SUBS_COMP_CARDS_RES sC_SUBS_COMP_CARDS_RES = JsonUtility.FromJson<AduQProto.SC_SUBS_COMP_CARDS_RES>(message.body.privatedata);
			AduQEvent globalEventMsg = new AduQEvent();
			globalEventMsg.Id = 6;
			globalEventMsg.scSubsCompCardsRes = sC_SUBS_COMP_CARDS_RES;
			CheckLogicSeq(sC_SUBS_COMP_CARDS_RES.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Same two-stage decode as the AduQ handler; the Big2 send-bet payload goes out as a Big2Event
	/// with Id 3 after its logicSeq is checked.
	/// </summary>
	private void HandleBigTwoSendBet(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			Big2Proto.SC_SUBS_SEND_BET sC_SUBS_SEND_BET = JsonUtility.FromJson<Big2Proto.SC_SUBS_SEND_BET>(message.body.privatedata);
			Big2Event globalEventMsg = new Big2Event();
			globalEventMsg.Id = 3;
			globalEventMsg.scSubsSendBet = sC_SUBS_SEND_BET;
			CheckLogicSeq(sC_SUBS_SEND_BET.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Runs Reset, then handler registration, then chat loading, in that fixed order with nothing
	/// checked between the steps, so a failure in one stops the later ones.
	/// </summary>
	public void ReloadLobby()
	{
		Reset();
		RegisterLobbyHandlers();
		LoadChatResources();
	}

	/// <summary>
	/// Builds the Texas send-bet payload: area goes into betType and _lot into betCount. Unlike the
	/// Bandar and Dadu replies further down, the game id string and subcommand passed to
	/// SendGameCommandAlt are fixed literals here rather than taken from an incoming message.
	/// </summary>
	public void SendTexasBet(int area, long _lot)
	{
		TexaspokerProto.CS_SUBS_SEND_BET cS_SUBS_SEND_BET = new TexaspokerProto.CS_SUBS_SEND_BET();
		cS_SUBS_SEND_BET.betCount = _lot;
		cS_SUBS_SEND_BET.betType = area;
		PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "4", 4, JsonUtility.ToJson(cS_SUBS_SEND_BET));
	}

	/// <summary>
	/// Roulette row history is published as a PrisalixEvent2 with Id 14 and no logicSeq check.
	/// HandleRouletteRowHistoryUpdate publishes exactly the same shape, so subscribers cannot tell
	/// the two apart.
	/// </summary>
	private void HandleRouletteRowHistory(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			RouletteProto.SC_SUBS_QUERY_ROW_HISTORY sC_SUBS_QUERY_ROW_HISTORY = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROW_HISTORY>(message.body.privatedata);
			PrisalixEvent2 globalEventMsg = new PrisalixEvent2();
			globalEventMsg.Id = 14;
			globalEventMsg.scSubsQueryRowHistory = sC_SUBS_QUERY_ROW_HISTORY;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Opens the wait-tips page before sending, and nothing in this method closes it. The query
	/// type and the lobby flag with tbcode are copied into the body as given; tbcode defaults to an
	/// empty string.
	/// </summary>
	public void QueryBank(int queryType, bool isLobby = true, string tbcode = "")
	{
		PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
		ClientProto.CS_CMD_QUERY_BANK cS_CMD_QUERY_BANK = new ClientProto.CS_CMD_QUERY_BANK();
		cS_CMD_QUERY_BANK.cmd = 58;
		cS_CMD_QUERY_BANK.body = new ClientProto.CS_CMD_QUERY_BANK_body();
		cS_CMD_QUERY_BANK.body.isLobby = isLobby;
		cS_CMD_QUERY_BANK.body.tbcode = tbcode;
		cS_CMD_QUERY_BANK.body.queryType = queryType;
		string content = JsonUtility.ToJson(cS_CMD_QUERY_BANK);
		SocketManager.SendRaw(content, false);
	}

	/// <summary>
	/// Returns the local player's chair in the entered room, or a substitute index when the player
	/// is not in memberlist. It can also change the stored fallback chair as a side effect, so callers
	/// should not treat it as a pure query.
	/// </summary>
	public int GetMyChairIndex()
	{
		// The account id read here is what the member scan below compares against.
		ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
		ClientProto.SC_CMD_ROOM_ENTER_body scroomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
		// A fallback chair at or past the table's maxmember is reset to 0
		// before the member scan runs. When no chair is found and FallbackChair is still positive,
		// the reset is not undone afterwards.
		if (FallbackChair >= scroomEnterBody.roomInfo.maxmember)
		{
			SetFallbackChair(0);
		}
		// -1 marks "not found in memberlist"; the fallback logic below tests for a negative value.
		int result = -1;
		// When memberlist is null the scan is skipped entirely and result stays -1, which sends
		// control into the fallback branch just as an empty list would.
		ClientProto.RoomMember[] memberlist = scroomEnterBody.memberlist;
		if (memberlist != null)
		{
			for (int i = 0; i < memberlist.Length; i++)
			{
				ClientProto.RoomMember roomMember = memberlist[i];
				// The first member whose id equals the account id wins, and the break stops the
				// scan, so a duplicate entry further down the list is never seen.
				if (roomMember.id.Equals(accountBaseInfo.id))
				{
					result = roomMember.chair;
					break;
				}
			}
		}
		// This is the fallback order. A matching member gives their own chair. With no match and
		// a positive fallback chair, FallbackChair itself is returned as the chair index. Otherwise the
		// result is clamped to 0 and stored through SetFallbackChair. For example, no match with
		// FallbackChair 2 returns 2 and leaves the stored chair untouched.
		if (FallbackChair > 0 && result < 0)
		{
			// For example, with FallbackChair 3 and maxmember 6, a player missing from memberlist
			// gets chair 3 back, and the earlier range check has already kept it below 6.
			result = FallbackChair;
		}
		else
		{
			if (result < 0)
			{
				result = 0;
			}
			// The found chair is stored too, not only the clamped 0. With FallbackChair 2 and the
			// player listed at chair 5, the first test fails because result is 5, so this branch
			// stores 5 and returns 5.
			SetFallbackChair(result);
		}
		return result;
	}

	/// <summary>
	/// The player-count reply is a top-level command type, so it is parsed straight from the
	/// envelope with no privatedata step and published on channel 17.
	/// </summary>
	private void HandleRoomPlayerCount(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_QUERY_ROOM_PLAYER_COUNT sC_CMD_QUERY_ROOM_PLAYER_COUNT = data.Parse<ClientProto.SC_CMD_QUERY_ROOM_PLAYER_COUNT>();
			RoomPlayerCountEvent globalEventMsg = new RoomPlayerCountEvent();
			globalEventMsg.SC_CMD_QUERY_ROOM_PLAYER_COUNT = sC_CMD_QUERY_ROOM_PLAYER_COUNT;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(17, globalEventMsg);
		}
	}

	/// <summary>
	/// The property is write-only: assigning LobbyCode overwrites the accountName field, and it has
	/// no getter to read the value back.
	/// </summary>
	public string LobbyCode
	{
		set
		{
			accountName = value;
		}
	}

	/// <summary>
	/// Opens the wait page and sends only queryDate and hal in the body, under cmd 89.
	/// </summary>
	public void QueryTransWinLose(int type, string queryDate, int hal)
	{
		PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
		ClientProto.CS_CMD_QUERY_TRANS_WINLOSE cS_CMD_QUERY_TRANS_WINLOSE = new ClientProto.CS_CMD_QUERY_TRANS_WINLOSE();
		cS_CMD_QUERY_TRANS_WINLOSE.cmd = 89;
		cS_CMD_QUERY_TRANS_WINLOSE.body = new ClientProto.CS_CMD_QUERY_TRANS_WINLOSE_body();
		cS_CMD_QUERY_TRANS_WINLOSE.body.queryDate = queryDate;
		cS_CMD_QUERY_TRANS_WINLOSE.body.hal = hal;
		string content = JsonUtility.ToJson(cS_CMD_QUERY_TRANS_WINLOSE);
		SocketManager.SendRaw(content, false);
	}

	/// <summary>
	/// The whole win-list reply is wrapped and sent on channel 15. HandleJackpotWinListUpdate does
	/// the same, so both reach the same subscribers.
	/// </summary>
	private void HandleJackpotWinList(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_QUERY_JACKPOT_WINLIST sC_CMD_QUERY_JACKPOT_WINLIST = data.Parse<ClientProto.SC_CMD_QUERY_JACKPOT_WINLIST>();
			JackpotWinListEvent globalEventMsg = new JackpotWinListEvent();
			globalEventMsg.SC_CMD_QUERY_JACKPOT_WINLIST = sC_CMD_QUERY_JACKPOT_WINLIST;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(15, globalEventMsg);
		}
	}

	/// <summary>
	/// The roulette detail payload travels inside a SicboEvent with Id 15, so it reaches listeners
	/// of that event type rather than RouletteEvent listeners.
	/// </summary>
	private void HandleRouletteHistoryDetail(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			RouletteProto.SC_SUBS_QUERY_HISTORY_Detail sC_SUBS_QUERY_HISTORY_Detail = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY_Detail>(message.body.privatedata);
			SicboEvent globalEventMsg = new SicboEvent();
			globalEventMsg.Id = 15;
			globalEventMsg.scSubsQueryHistoryDetail = sC_SUBS_QUERY_HISTORY_Detail;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Domino game start becomes DominoEvent Id 7, and its logicSeq is checked before dispatch.
	/// </summary>
	private void HandleDominoGameStart(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			DominoProto.SC_SUBS_GAME_START sC_SUBS_GAME_START = JsonUtility.FromJson<DominoProto.SC_SUBS_GAME_START>(message.body.privatedata);
			DominoEvent globalEventMsg = new DominoEvent();
			globalEventMsg.Id = 7;
			globalEventMsg.gameStart = sC_SUBS_GAME_START;
			CheckLogicSeq(sC_SUBS_GAME_START.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Unlike the Domino start and compare-cards handlers, the status update is dispatched without
	/// a logicSeq check.
	/// </summary>
	private void HandleDominoGameStatus(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			DominoProto.SC_SUBS_GAME_STATUS sC_SUBS_GAME_STATUS = JsonUtility.FromJson<DominoProto.SC_SUBS_GAME_STATUS>(message.body.privatedata);
			DominoEvent globalEventMsg = new DominoEvent();
			globalEventMsg.Id = 8;
			globalEventMsg.gameStatus = sC_SUBS_GAME_STATUS;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// The RoomType enum is cast to int for the body. No wait page is opened, unlike
	/// QueryRoomList2; the SC_CMD_QUERY_ROOM_PLAYER_COUNT reply is the type HandleRoomPlayerCount
	/// parses.
	/// </summary>
	public void QueryRoomPlayerCount(string gameid, RoomType type)
	{
		ClientProto.CS_CMD_QUERY_ROOM_PLAYER_COUNT cS_CMD_QUERY_ROOM_PLAYER_COUNT = new ClientProto.CS_CMD_QUERY_ROOM_PLAYER_COUNT();
		cS_CMD_QUERY_ROOM_PLAYER_COUNT.cmd = 56;
		cS_CMD_QUERY_ROOM_PLAYER_COUNT.body = new ClientProto.CS_CMD_QUERY_ROOM_PLAYER_COUNT_body();
		cS_CMD_QUERY_ROOM_PLAYER_COUNT.body.gameid = gameid;
		cS_CMD_QUERY_ROOM_PLAYER_COUNT.body.roomtype = (int)type;
		string content = JsonUtility.ToJson(cS_CMD_QUERY_ROOM_PLAYER_COUNT);
		SocketManager.SendRaw(content, false);
	}

	/// <summary>
	/// Dadu will-same-game payload becomes DaduEvent Id 3, with its logicSeq checked first.
	/// </summary>
	private void HandleDaduWillSameGame2(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			DaduProto.SC_SUBS_WILL_SAME_GAME sC_SUBS_WILL_SAME_GAME = JsonUtility.FromJson<DaduProto.SC_SUBS_WILL_SAME_GAME>(message.body.privatedata);
			DaduEvent globalEventMsg = new DaduEvent();
			globalEventMsg.Id = 3;
			globalEventMsg.willSameGame = sC_SUBS_WILL_SAME_GAME;
			CheckLogicSeq(sC_SUBS_WILL_SAME_GAME.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Sends the chair index and the whole sitdown body together on channel 12, so subscribers do
	/// not need to look up the chair again.
	/// </summary>
	private void NotifySitdown(int curSit, ClientProto.SC_CMD_ROOM_SITDOWN_body scroomSitdownBody)
	{
		RoomSitdownEvent globalEventMsg = new RoomSitdownEvent();
		globalEventMsg.chairId = curSit;
		globalEventMsg.memberInfo = scroomSitdownBody;
		LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(12, globalEventMsg);
	}

	/// <summary>
	/// Poker7 compare-cards result becomes Poker7Event Id 8, with its logicSeq checked first.
	/// </summary>
	private void HandlePoker7CompCards(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			Poker7Proto.SC_SUBS_COMP_CARDS_RES sC_SUBS_COMP_CARDS_RES = JsonUtility.FromJson<Poker7Proto.SC_SUBS_COMP_CARDS_RES>(message.body.privatedata);
			Poker7Event globalEventMsg = new Poker7Event();
			globalEventMsg.Id = 8;
			globalEventMsg.compCardsRes = sC_SUBS_COMP_CARDS_RES;
			CheckLogicSeq(sC_SUBS_COMP_CARDS_RES.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Joker gamble selection becomes JokerEventData Id 13; no logicSeq check is made.
	/// </summary>
	private void HandleJokerGambleSelect(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			JokerPokerProto.SC_SUBS_GAMBLE_SELECT sC_SUBS_GAMBLE_SELECT = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAMBLE_SELECT>(message.body.privatedata);
			JokerEventData globalEventMsg = new JokerEventData();
			globalEventMsg.Id = 13;
			globalEventMsg.GambleSelect = sC_SUBS_GAMBLE_SELECT;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// The request object is built with only cmd set through the initializer, so its other fields
	/// go out with their default values.
	/// </summary>
	public void QueryTransAll2(int _area)
	{
		PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
		string content = JsonUtility.ToJson(new ClientProto.CS_CMD_QUERY_TRANS_ALL
		{
			cmd = 67
		});
		SocketManager.SendRaw(content, false);
	}

	/// <summary>
	/// Domino compare-cards result becomes DominoEvent Id 5, with its logicSeq checked first.
	/// </summary>
	private void HandleDominoCompCards(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			DominoProto.SC_SUBS_COMP_CARDS_RES sC_SUBS_COMP_CARDS_RES = JsonUtility.FromJson<DominoProto.SC_SUBS_COMP_CARDS_RES>(message.body.privatedata);
			DominoEvent globalEventMsg = new DominoEvent();
			globalEventMsg.Id = 5;
			globalEventMsg.compCardsRes = sC_SUBS_COMP_CARDS_RES;
			CheckLogicSeq(sC_SUBS_COMP_CARDS_RES.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// The log line runs even when data is null. No payload is decoded: a non-null envelope only
	/// triggers an empty JokerEventData with Id 14.
	/// </summary>
	private void HandleExitGamble(JsonEnvelope data)
	{
		Debug.Log("接收到 退出Gamble的消息");
		if (data != null)
		{
			JokerEventData globalEventMsg = new JokerEventData();
			globalEventMsg.Id = 14;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Sakong dealing becomes SakongEvent Id 10 with a logicSeq check. HandleSakongDealingUpdate
	/// publishes the identical event.
	/// </summary>
	private void HandleSakongDealing(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			SAKONGProto.SC_SUBS_GAME_DEALING sC_SUBS_GAME_DEALING = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_DEALING>(message.body.privatedata);
			SakongEvent globalEventMsg = new SakongEvent();
			globalEventMsg.Id = 10;
			globalEventMsg.scSubsGameDealing = sC_SUBS_GAME_DEALING;
			CheckLogicSeq(sC_SUBS_GAME_DEALING.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// This handler uses the SuperDragonDeluxe proto and event types, with Id 1 and no logicSeq
	/// check; HandleSuperDragonChangeBet uses a different pair of types.
	/// </summary>
	private void HandleSuperDragonGameStart(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			SuperDragonDeluxeProto.SC_SUBS_GAME_START sC_SUBS_GAME_START = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_GAME_START>(message.body.privatedata);
			SuperDragonDeluxeEvent globalEventMsg = new SuperDragonDeluxeEvent();
			globalEventMsg.Id = 1;
			globalEventMsg.gameBegin = sC_SUBS_GAME_START;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// The logicSeq is read back from the event's gameStart field rather than from a local
	/// variable, but it is the same deserialized object.
	/// </summary>
	private void HandleJokerGameStart(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			JokerPokerProto.SC_SUBS_GAME_START sC_SUBS_GAME_START = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAME_START>(message.body.privatedata);
			JokerEventData globalEventMsg = new JokerEventData();
			globalEventMsg.Id = 1;
			globalEventMsg.gameStart = sC_SUBS_GAME_START;
			CheckLogicSeq(globalEventMsg.gameStart.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Answers the server instead of raising an event. Only uniqueId is copied into a fresh object,
	/// so any other fields go out as defaults, and the reply is sent as subcommand 12 under the
	/// gameid the message came with.
	/// </summary>
	private void HandleBandarIsOnline(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			BandarQProto.SC_SUBS_IS_ONLINE sC_SUBS_IS_ONLINE = JsonUtility.FromJson<BandarQProto.SC_SUBS_IS_ONLINE>(message.body.privatedata);
			string content = JsonUtility.ToJson(new BandarQProto.SC_SUBS_IS_ONLINE
			{
				uniqueId = sC_SUBS_IS_ONLINE.uniqueId
			});
			PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, message.gameid, 12, content);
		}
	}

	/// <summary>
	/// The payload is deserialized straight into the event's GameStart field, and CheckLogicSeq
	/// reads logicSeq from there before Id 7 is dispatched.
	/// </summary>
	private void HandleTexasGameStart(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			TexasEvent globalEventMsg = new TexasEvent();
			globalEventMsg.Id = 7;
			globalEventMsg.GameStart = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_GAME_START>(message.body.privatedata);
			CheckLogicSeq(globalEventMsg.GameStart.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Roulette send-bet becomes RouletteEvent Id 1. None of the roulette handlers here call
	/// CheckLogicSeq.
	/// </summary>
	private void HandleRouletteSendBet(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			RouletteEvent globalEventMsg = new RouletteEvent();
			globalEventMsg.Id = 1;
			globalEventMsg.scSubsSendBet = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET>(message.body.privatedata);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// The TelriVex small-game start is stored in TELRIVEX_SC_GAME_SMALLGAME_START under Id 2
	/// without a logicSeq check.
	/// </summary>
	private void HandleSmallGameStart2(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			TelriVexProto.SC_SUBS_GAME_SMALLGAME_START sC_SUBS_GAME_SMALLGAME_START = JsonUtility.FromJson<TelriVexProto.SC_SUBS_GAME_SMALLGAME_START>(message.body.privatedata);
			TelriVexEvent globalEventMsg = new TelriVexEvent();
			globalEventMsg.Id = 2;
			globalEventMsg.TELRIVEX_SC_GAME_SMALLGAME_START = sC_SUBS_GAME_SMALLGAME_START;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Identical to HandleRouletteRowHistory in both Id and payload type, so whichever handler
	/// receives the message, subscribers see the same event.
	/// </summary>
	private void HandleRouletteRowHistoryUpdate(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			RouletteProto.SC_SUBS_QUERY_ROW_HISTORY hist = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROW_HISTORY>(message.body.privatedata);
			PrisalixEvent2 globalEventMsg = new PrisalixEvent2();
			globalEventMsg.Id = 14;
			globalEventMsg.scSubsQueryRowHistory = hist;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Bandar dealing becomes BandarQEvent Id 10, with its logicSeq checked first.
	/// </summary>
	private void HandleBandarDealing(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			BandarQProto.SC_SUBS_GAME_DEALING sC_SUBS_GAME_DEALING = JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_DEALING>(message.body.privatedata);
			BandarQEvent globalEventMsg = new BandarQEvent();
			globalEventMsg.Id = 10;
			globalEventMsg.gameDealing = sC_SUBS_GAME_DEALING;
			CheckLogicSeq(sC_SUBS_GAME_DEALING.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// The wait popup is closed before the null check, so it is dismissed even when no data
	/// arrived. The room list is published on channel 38 rather than the game channel 9.
	/// </summary>
	private void HandleTelriVexRoomList(JsonEnvelope data)
	{
		PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			TelriVexProto.SC_SUBS_QUERY_ROOMLIST sC_SUBS_QUERY_ROOMLIST = JsonUtility.FromJson<TelriVexProto.SC_SUBS_QUERY_ROOMLIST>(message.body.privatedata);
			TelriVexRoomListEvent globalEventMsg = new TelriVexRoomListEvent();
			globalEventMsg.scSubsQueryRoomList = sC_SUBS_QUERY_ROOMLIST;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(38, globalEventMsg);
		}
	}

	/// <summary>
	/// Opens the wait page and logs roomType at error level on every call; fast is passed through
	/// unchanged as the isFast int.
	/// </summary>
	public void AutoSitdown(string gameid, int roomType, int playerCount, int fast)
	{
		PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
		Debug.LogError("AutoSeat:" + roomType);
		ClientProto.CS_CMD_AUTO_SITDOWN cS_CMD_AUTO_SITDOWN = new ClientProto.CS_CMD_AUTO_SITDOWN();
		cS_CMD_AUTO_SITDOWN.cmd = 45;
		cS_CMD_AUTO_SITDOWN.body = new ClientProto.CS_CMD_AUTO_SITDOWN_body();
		cS_CMD_AUTO_SITDOWN.body.roomType = roomType;
		cS_CMD_AUTO_SITDOWN.body.gameid = gameid;
		cS_CMD_AUTO_SITDOWN.body.playerCount = playerCount;
		cS_CMD_AUTO_SITDOWN.body.isFast = fast;
		string content = JsonUtility.ToJson(cS_CMD_AUTO_SITDOWN);
		SocketManager.SendRaw(content, false);
	}

	/// <summary>
	/// The local variable is named body but holds the whole game message; body.body.privatedata is
	/// the nested payload string.
	/// </summary>
	private void HandleBandarGameStart(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE body = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			BandarQProto.SC_SUBS_GAME_START sC_SUBS_GAME_START = JsonUtility.FromJson<BandarQProto.SC_SUBS_GAME_START>(body.body.privatedata);
			BandarQEvent globalEventMsg = new BandarQEvent();
			globalEventMsg.Id = 7;
			globalEventMsg.GameStart = sC_SUBS_GAME_START;
			CheckLogicSeq(globalEventMsg.GameStart.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Joker leave becomes JokerEventData Id 8; no logicSeq check is made.
	/// </summary>
	private void HandleJokerLeave(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			JokerPokerProto.SC_SUBS_LEAVE sC_SUBS_LEAVE = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_LEAVE>(message.body.privatedata);
			JokerEventData globalEventMsg = new JokerEventData();
			globalEventMsg.Id = 8;
			globalEventMsg.scSubsLeave = sC_SUBS_LEAVE;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Same reply pattern as HandleBandarIsOnline: only uniqueId is echoed, under subcommand 12 and
	/// the incoming gameid.
	/// </summary>
	private void HandleDaduIsOnline(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			DaduProto.SC_SUBS_IS_ONLINE sC_SUBS_IS_ONLINE = JsonUtility.FromJson<DaduProto.SC_SUBS_IS_ONLINE>(message.body.privatedata);
			string content = JsonUtility.ToJson(new DaduProto.SC_SUBS_IS_ONLINE
			{
				uniqueId = sC_SUBS_IS_ONLINE.uniqueId
			});
			PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, message.gameid, 12, content);
		}
	}

	/// <summary>
	/// The wait page opened here is the same key that the TelriVex and roulette room-list handlers
	/// close when a list arrives.
	/// </summary>
	public void QueryRoomList2(string gameid, int roomtype)
	{
		PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
		ClientProto.CS_CMD_QUERY_ROOMLIST cS_CMD_QUERY_ROOMLIST = new ClientProto.CS_CMD_QUERY_ROOMLIST();
		cS_CMD_QUERY_ROOMLIST.cmd = 28;
		cS_CMD_QUERY_ROOMLIST.body = new ClientProto.CS_CMD_QUERY_ROOMLIST_body();
		cS_CMD_QUERY_ROOMLIST.body.gameid = gameid;
		cS_CMD_QUERY_ROOMLIST.body.roomtype = roomtype;
		string content = JsonUtility.ToJson(cS_CMD_QUERY_ROOMLIST);
		SocketManager.SendRaw(content, false);
	}

	/// <summary>
	/// Roulette bet confirmation becomes RouletteEvent Id 2.
	/// </summary>
	private void HandleRouletteBetConfirm(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			RouletteProto.SC_SUBS_SEND_BET_CONFIRM sC_SUBS_SEND_BET_CONFIRM = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_CONFIRM>(message.body.privatedata);
			RouletteEvent globalEventMsg = new RouletteEvent();
			globalEventMsg.Id = 2;
			globalEventMsg.scSubsSendBetConfirm = sC_SUBS_SEND_BET_CONFIRM;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Roulette result becomes RouletteEvent Id 7; HandleRouletteGameResultUpdate produces the same
	/// event.
	/// </summary>
	private void HandleRouletteGameResult(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			RouletteProto.SC_SUBS_GAME_RESULET sC_SUBS_GAME_RESULET = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_RESULET>(message.body.privatedata);
			RouletteEvent globalEventMsg = new RouletteEvent();
			globalEventMsg.Id = 7;
			globalEventMsg.scSubsGameResult = sC_SUBS_GAME_RESULET;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// The parse result is thrown away, and subscribers on channel 16 receive a null message
	/// object, so they must not dereference it.
	/// </summary>
	private void HandleJackpotBuyFalse(JsonEnvelope data)
	{
		if (data != null)
		{
			data.Parse<ClientProto.SC_CMD_JACKPOT_BUY_FALSE>();
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(16, null);
		}
	}

	/// <summary>
	/// Roulette stop-bet becomes RouletteEvent Id 9.
	/// </summary>
	private void HandleRouletteStopBet(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			RouletteProto.SC_SUBS_GAME_STOP_BET sC_SUBS_GAME_STOP_BET = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_STOP_BET>(message.body.privatedata);
			RouletteEvent globalEventMsg = new RouletteEvent();
			globalEventMsg.Id = 9;
			globalEventMsg.scSubsGameStopBet = sC_SUBS_GAME_STOP_BET;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Same as HandleSakongDealing: SakongEvent Id 10 with a logicSeq check, so subscribers cannot
	/// distinguish the two.
	/// </summary>
	private void HandleSakongDealingUpdate(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			SAKONGProto.SC_SUBS_GAME_DEALING sC_SUBS_GAME_DEALING = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_DEALING>(message.body.privatedata);
			SakongEvent globalEventMsg = new SakongEvent();
			globalEventMsg.Id = 10;
			globalEventMsg.scSubsGameDealing = sC_SUBS_GAME_DEALING;
			CheckLogicSeq(sC_SUBS_GAME_DEALING.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Closes the wait popup before the null check, then publishes the roulette room list on
	/// channel 29.
	/// </summary>
	private void HandleRouletteRoomList(JsonEnvelope data)
	{
		PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			RouletteProto.SC_SUBS_QUERY_ROOMLIST sC_SUBS_QUERY_ROOMLIST = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROOMLIST>(message.body.privatedata);
			RouletteRoomListEvent globalEventMsg = new RouletteRoomListEvent();
			globalEventMsg.scSubsQueryRoomList = sC_SUBS_QUERY_ROOMLIST;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(29, globalEventMsg);
		}
	}

	/// <summary>
	/// Bandar show-card becomes BandarQEvent Id 13 with no logicSeq check, unlike the Bandar start
	/// and dealing handlers.
	/// </summary>
	private void HandleBandarShowCard(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			BandarQProto.SC_SUBS_SHOW_CARD sC_SUBS_SHOW_CARD = JsonUtility.FromJson<BandarQProto.SC_SUBS_SHOW_CARD>(message.body.privatedata);
			BandarQEvent globalEventMsg = new BandarQEvent();
			globalEventMsg.Id = 13;
			globalEventMsg.ShowCard = sC_SUBS_SHOW_CARD;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Expects every sequence to be exactly StatusCode + 2, but a mismatch is only logged and
	/// StatusCode is overwritten anyway. For example, with StatusCode 10, receiving 12 matches and
	/// stores 12; then receiving 15 logs the mismatch, stores 15, and the next expected value
	/// becomes 17. The first log line fires on every call.
	/// </summary>
	private void CheckLogicSeq2(int logicSeq)
	{
		Debug.LogError("LogicSeq:" + logicSeq + ":" + StatusCode);
		if (logicSeq != StatusCode + 2)
		{
			Debug.LogError("===========:" + logicSeq + ":" + StatusCode);
		}
		StatusCode = logicSeq;
	}

	/// <summary>
	/// AduQ will-standup becomes AduQEvent Id 5, with its logicSeq checked first.
	/// </summary>
	private void HandleStandup(JsonEnvelope data)
	{
		if (data != null)
		{
			Debug.Log("进入Standup方法");
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			AduQProto.SC_SUBS_WILL_STANDUP sC_SUBS_WILL_STANDUP = JsonUtility.FromJson<AduQProto.SC_SUBS_WILL_STANDUP>(message.body.privatedata);
			AduQEvent globalEventMsg = new AduQEvent();
			globalEventMsg.Id = 5;
			globalEventMsg.WillStandup = sC_SUBS_WILL_STANDUP;
			CheckLogicSeq(sC_SUBS_WILL_STANDUP.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Identical to HandleRouletteGameResult: the same result type goes out as RouletteEvent Id 7.
	/// </summary>
	private void HandleRouletteGameResultUpdate(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			RouletteProto.SC_SUBS_GAME_RESULET sC_SUBS_GAME_RESULET = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_RESULET>(message.body.privatedata);
			RouletteEvent globalEventMsg = new RouletteEvent();
			globalEventMsg.Id = 7;
			globalEventMsg.scSubsGameResult = sC_SUBS_GAME_RESULET;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Poker7 set-full becomes Poker7Event Id 3, with its logicSeq checked first.
	/// </summary>
	private void HandlePoker7SetFull(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			Poker7Proto.SC_SUBS_SET_FULL sC_SUBS_SET_FULL = JsonUtility.FromJson<Poker7Proto.SC_SUBS_SET_FULL>(message.body.privatedata);
			Poker7Event globalEventMsg = new Poker7Event();
			globalEventMsg.Id = 3;
			globalEventMsg.scSubsSetFull = sC_SUBS_SET_FULL;
			CheckLogicSeq(sC_SUBS_SET_FULL.logicSeq);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Roulette bet undo becomes RouletteEvent Id 3.
	/// </summary>
	private void HandleRouletteBetUndo(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			RouletteProto.SC_SUBS_SEND_BET_UNDO sC_SUBS_SEND_BET_UNDO = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_UNDO>(message.body.privatedata);
			RouletteEvent globalEventMsg = new RouletteEvent();
			globalEventMsg.Id = 3;
			globalEventMsg.scSubsSendBetUndo = sC_SUBS_SEND_BET_UNDO;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// This event type carries its message id in m_iGame_MSG_ID rather than Id, set to 10 here, and
	/// it uses the SuperDragonProto payload rather than the Deluxe one.
	/// </summary>
	private void HandleSuperDragonChangeBet(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET sC_SUBS_BROAD_CHANGE_BET = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET>(message.body.privatedata);
			SuperDragonEvent2 globalEventMsg = new SuperDragonEvent2();
			globalEventMsg.m_iGame_MSG_ID = 10;
			globalEventMsg.changeBet = sC_SUBS_BROAD_CHANGE_BET;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Same parse and channel 15 as HandleJackpotWinList, so an update replaces the list in the
	/// same way an initial query does.
	/// </summary>
	private void HandleJackpotWinListUpdate(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_QUERY_JACKPOT_WINLIST sC_CMD_QUERY_JACKPOT_WINLIST = data.Parse<ClientProto.SC_CMD_QUERY_JACKPOT_WINLIST>();
			JackpotWinListEvent globalEventMsg = new JackpotWinListEvent();
			globalEventMsg.SC_CMD_QUERY_JACKPOT_WINLIST = sC_CMD_QUERY_JACKPOT_WINLIST;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(15, globalEventMsg);
		}
	}

	/// <summary>
	/// Prisalix bet clear becomes PrisalixEvent2 Id 4, decoded directly into
	/// SC_SUBS_SEND_BET_CLEAR.
	/// </summary>
	private void HandleSendBetClear(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			PrisalixEvent2 globalEventMsg = new PrisalixEvent2();
			globalEventMsg.Id = 4;
			globalEventMsg.SC_SUBS_SEND_BET_CLEAR = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_SEND_BET_CLEAR>(message.body.privatedata);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Sicbo bet clear becomes SicboEvent Id 4; its payload type is the SICBO variant of the clear
	/// message.
	/// </summary>
	private void OnSicboBetClear(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			SicboEvent globalEventMsg = new SicboEvent();
			globalEventMsg.Id = 4;
			globalEventMsg.betClear = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_BET_CLEAR>(message.body.privatedata);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Read-only access to the stored quick-seat body; there is no setter, so it changes only
	/// through the quickSeatInfo field.
	/// </summary>
	public ClientProto.SC_CMD_QUICKSEAT_INFO_body QuickSeatInfo
	{
		get
		{
			return quickSeatInfo;
		}
	}

	/// <summary>
	/// The balance is written into LoginManager before channel 18 fires with a null message, so
	/// subscribers have to read the new amount from LoginManager rather than from the event.
	/// </summary>
	private void HandleCheckBalance(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_CHECK_BALANCE sC_CMD_CHECK_BALANCE = data.Parse<ClientProto.SC_CMD_CHECK_BALANCE>();
			LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(sC_CMD_CHECK_BALANCE.body.balance);
			Debug.LogError("balanceGet:" + sC_CMD_CHECK_BALANCE.body.balance);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(18, null);
		}
	}

	/// <summary>
	/// Reshapes a jackpot query reply into the push message shape, with cmd 44 and the jackpot
	/// copied into coin along with name. Listeners on channel 4 can then handle query replies and
	/// pushes with one code path.
	/// </summary>
	private void HandleJackpotPush2(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_QUERY_JACKPOT sC_CMD_QUERY_JACKPOT = data.Parse<ClientProto.SC_CMD_QUERY_JACKPOT>();
			JackpotEvent globalEventMsg = new JackpotEvent();
			globalEventMsg.mRefershType = new ClientProto.SC_CMD_JACKPOT_PUSH();
			globalEventMsg.mRefershType.cmd = 44;
			globalEventMsg.mRefershType.body = new ClientProto.SC_CMD_JACKPOT_PUSH_body();
			globalEventMsg.mRefershType.body.coin = sC_CMD_QUERY_JACKPOT.body.jackpot;
			globalEventMsg.mRefershType.body.name = sC_CMD_QUERY_JACKPOT.body.name;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(4, globalEventMsg);
		}
	}

	/// <summary>
	/// Prisalix same-game becomes PrisalixEvent2 Id 5, decoded into SC_SUBS_SEND_SAME_GAME.
	/// </summary>
	private void HandleSendSameGame(JsonEnvelope data)
	{
		if (data != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			PrisalixEvent2 globalEventMsg = new PrisalixEvent2();
			globalEventMsg.Id = 5;
			globalEventMsg.SC_SUBS_SEND_SAME_GAME = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_SEND_SAME_GAME>(message.body.privatedata);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, globalEventMsg);
		}
	}

	/// <summary>
	/// Sends only the cmd 82 envelope. No wait page is opened and no local state is cleared in this
	/// method.
	/// </summary>
	public void Logout()
	{
		ClientProto.CS_CMD_LOGIN_OUT cS_CMD_LOGIN_OUT = new ClientProto.CS_CMD_LOGIN_OUT();
		cS_CMD_LOGIN_OUT.cmd = 82;
		string content = JsonUtility.ToJson(cS_CMD_LOGIN_OUT);
		SocketManager.SendRaw(content, false);
	}

	/// <summary>
	/// Closes the net-tips popup rather than the wait-tips one, and does so before the null checks.
	/// The Clear on the freshly created list has no effect; each history string is then copied in
	/// order and sent on channel 11.
	/// </summary>
	private void HandleGameHistory4(JsonEnvelope data)
	{
		PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
		if (data != null)
		{
			ClientProto.SC_CMD_QUERY_GAMEHISTORY body = data.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
			if (body != null)
			{
				List<string> hisList = new List<string>();
				GameHistoryEvent globalEventMsg = new GameHistoryEvent();
				globalEventMsg.msgHistory = hisList;
				globalEventMsg.msgHistory.Clear();
				for (int i = 0; i < body.body.hisList.Length; i++)
				{
					globalEventMsg.msgHistory.Add(body.body.hisList[i]);
				}
				LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(11, globalEventMsg);
			}
		}
	}

	/// <summary>
	/// Shares channel 11 with HandleGameHistory4, so subscribers tell the two apart by event type.
	/// The status fields countryType, error, isBetList and isOK are copied over first, then every
	/// betList entry is added in order.
	/// </summary>
	private void HandleLotteryHistory(JsonEnvelope data)
	{
		PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
		if (data != null)
		{
			ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY body = data.Parse<ClientProto.SC_SUBS_QUERY_LOTTERY_HISTORY>();
			if (body != null)
			{
				List<ClientProto.oneMoveListHistory_Lottery> betList = new List<ClientProto.oneMoveListHistory_Lottery>();
				LotteryHistoryEvent globalEventMsg = new LotteryHistoryEvent();
				globalEventMsg.his = betList;
				globalEventMsg.his.Clear();
				globalEventMsg.countryType = body.countryType;
				globalEventMsg.error = body.error;
				globalEventMsg.isBetList = body.isBetList;
				globalEventMsg.isOK = body.isOK;
				for (int i = 0; i < body.betList.Length; i++)
				{
					globalEventMsg.his.Add(body.betList[i]);
				}
				LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(11, globalEventMsg);
			}
		}
	}
}
