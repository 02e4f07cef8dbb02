/*
 * Turns incoming server messages into client-side events and marquee text, and sends a few lobby
 * requests. Each handler takes a JsonEnvelope and parses it into a client protocol type. Many
 * handlers then decode a second, game-specific JSON string from body.privatedata, wrap it in a
 * game event with a numeric Id and broadcast it through GlobalEventNotify on a numeric channel,
 * usually channel 9. Several handlers pass the message's logicSeq to CheckLogicSeq before
 * broadcasting. RegisterHandlers binds these handlers to SocketManager, and BuildMarqueeMessage
 * fills the queue that MarqueeQueue exposes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
	/// <summary>
	/// A null envelope is ignored. Otherwise the bet result becomes a SakongEvent with Id 2, and
	/// its logicSeq goes to CheckLogicSeq before the event is broadcast on channel 9.
	/// </summary>
	void HandleSakongBet(JsonEnvelope a)
	{
		if (a != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = a.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			// privatedata is itself a JSON string inside the outer message, so it needs a second
			// JsonUtility pass to reach the game-specific fields.
			SAKONGProto.SC_SUBS_SEND_BET mMessageInfo = JsonUtility.FromJson<SAKONGProto.SC_SUBS_SEND_BET>(message.body.privatedata);
			SakongEvent msg = new SakongEvent();
			msg.Id = 2;
			msg.betResult = mMessageInfo;
			CheckLogicSeq(mMessageInfo.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(9, msg);
		}
	}

	/// <summary>
	/// The net-tips popup is closed before the null check, so it closes even for a null envelope.
	/// The parsed lottery message is broadcast as is on channel 42, with no event wrapper, and only
	/// when parsing returns non-null.
	/// </summary>
	void HandleWinNumberLottery(JsonEnvelope a)
	{
		PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
		if (a != null)
		{
			ClientProto.SC_WIN_NUMBER_LOTTERY loterryMessage = a.Parse<ClientProto.SC_WIN_NUMBER_LOTTERY>();
			if (loterryMessage != null)
			{
				GlobalEventNotify.GetInstance().SendEvent(42, loterryMessage);
			}
		}
	}

	/// <summary>
	/// Follows the same two-stage decode as the bet handler: the add-chips payload becomes a
	/// DaduEvent with Id 11, and its logicSeq is checked before the channel 9 broadcast.
	/// </summary>
	void HandleAddChips(JsonEnvelope a)
	{
		if (a != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = a.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			DaduProto.SC_SUBS_ADD_CHIPS addChip = JsonUtility.FromJson<DaduProto.SC_SUBS_ADD_CHIPS>(message.body.privatedata);
			DaduEvent msg = new DaduEvent();
			msg.Id = 11;
			msg.addChips = addChip;
			CheckLogicSeq(addChip.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(9, msg);
		}
	}

	/// <summary>
	/// The pending go-to-login flag is cleared first, whatever the envelope holds. The net-tips
	/// popup closes only when the last state is CStateGame. On a successful reconnect the client
	/// stays where it is, unless isBindServer is false while in CStateGame, which sends it to
	/// CStateHome. On a failed reconnect the client switches to CStateLogin unless it is already
	/// there.
	/// </summary>
	private void HandReloginEvent(JsonEnvelope a)
	{
		SocketManager.ClearGoToLoginPending();
		if (StateManager.GetLastStateName() == "CStateGame")
		{
			PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
		}
		Debug.LogError("HandReloginEvent");
		if (a != null)
		{
			ClientProto.SC_CMD_RECONNECT_LOGIN loterryMessage = a.Parse<ClientProto.SC_CMD_RECONNECT_LOGIN>();
			if (loterryMessage != null)
			{
				if (loterryMessage.body.result)
				{
					if(!loterryMessage.body.isBindServer)
					{
						if(StateManager.GetLastStateName() == "CStateGame")
						{
							StateManager.SwitchState("CStateHome", false);	
						}
					}
				}
				else {
					if(StateManager.GetLastStateName() != "CStateLogin")
					{
						StateManager.SwitchState("CStateLogin", false);	
					}
				}
			}
		}
	}
	/// <summary>
	/// This handler calls no CheckLogicSeq: the auto-times payload goes straight into a
	/// SuperDragonDeluxeEvent with Id 15 on channel 9.
	/// </summary>
	void  HandleAutoTimes(JsonEnvelope a)
	{
		if (a != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = a.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			SuperDragonDeluxeProto.SC_SUBS_SET_AUTO_TIMES mMessageInfo = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_SET_AUTO_TIMES>(message.body.privatedata);
			SuperDragonDeluxeEvent msg = new SuperDragonDeluxeEvent();
			msg.Id = 15;
			msg.autoTimes = mMessageInfo;
			GlobalEventNotify.GetInstance().SendEvent(9, msg);
		}
	}

	/// <summary>
	/// Only stores the value in fallbackChair; nothing else reads or checks it here.
	/// </summary>
	public void StoreFallbackChair(int value)
	{
		this.fallbackChair = value;
	}
	/// <summary>
	/// The whole parsed win/lose reply is wrapped in a TransAllEvent and sent on channel 23; no
	/// event Id is set.
	/// </summary>
	void HandleWinLoseQuery(JsonEnvelope a)
	{
		if (a != null)
		{
			ClientProto.SC_CMD_QUERY_TRANS_WINLOSE transDetailMessage = a.Parse<ClientProto.SC_CMD_QUERY_TRANS_WINLOSE>();
			TransAllEvent msg = new TransAllEvent();
			msg.TransWinLose = transDetailMessage;
			GlobalEventNotify.GetInstance().SendEvent(23, msg);
		}
	}

	//----------------------------------查询游戏战绩------------------------------------
	void HandleGameHistory2(JsonEnvelope a)
	{
		// Closes the net-tips popup before the null check. It then copies each hisList entry, in
		// order, into a fresh list on a GameHistoryEvent sent on channel 11.
		PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
		if (a != null)
			{
				ClientProto.SC_CMD_QUERY_GAMEHISTORY loterryMessage = a.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
				if (loterryMessage != null)
			{
				GameHistoryEvent msg = new GameHistoryEvent ();
				msg.msgHistory = new List<string>();
				msg.msgHistory.Clear();
				for (int i = 0; i < loterryMessage.body.hisList.Length; i++) {
					msg.msgHistory.Add(loterryMessage.body.hisList[i]);
				}
				GlobalEventNotify.GetInstance().SendEvent(11, msg);
			}
		}
	}

	/// <summary>
	/// Closes the wait-tips popup rather than the net-tips one. The room list decoded from
	/// privatedata goes out on channel 38 with no event Id.
	/// </summary>
	void HandleRoomList(JsonEnvelope a)
	{
		PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
		if (a != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = a.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			TelriVexProto.SC_SUBS_QUERY_ROOMLIST mMessageInfo = JsonUtility.FromJson<TelriVexProto.SC_SUBS_QUERY_ROOMLIST>(message.body.privatedata);
			TelriVexRoomListEvent msg = new TelriVexRoomListEvent();
			msg.scSubsQueryRoomList = mMessageInfo;
			GlobalEventNotify.GetInstance().SendEvent(38, msg);
		}
	}
	//--------------格式化喜钱跑马灯---------------------
	void BuildMarqueeMessage(JsonEnvelope a)
	{
		// Builds one marquee string from a message and enqueues it only when a text was produced.
		// The text is the game id, then the filled template, then the suffix held in body. The
		// tmpId picks the path: 209 and 208 fill localized templates, a negative tmpId uses the
		// given text verbatim, and any other tmpId adds nothing to the queue.
		if(a != null)
		{
			// The caret always starts the suffix. For game "6" the fifth parameter is added after
			// it. For example, params [A,1,500,x,Flush] give "6" + text + "^Flush", while other
			// games end with a bare "^".
			string body = "^";
			ClientProto.SC_CMD_MARQUEE_MSG message = a.Parse<ClientProto.SC_CMD_MARQUEE_MSG>();
			String wordDescription = null;
			// For tmpId 209 the template is first chosen by game id, and only when more than two
			// params exist. Games other than "6" and "30" use the LocKeys template. Games "6" and
			// "30" use the Game6TextKey template; for "30", MONEY comes from the fifth param, or
			// empty when there are fewer than five.
			if(message.body.tmpId == 209)//jackpot信息
			{
				if(message.body.szParamList.Length > 2)
				{
					if(message.body.gameid != "6" && message.body.gameid != "30")
					{
						wordDescription = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_MARQUEE_MSG_JACKPOT);
						wordDescription = wordDescription.Replace("{NAME}",message.body.szParamList[0]);
						wordDescription = wordDescription.Replace("{ROOMID}",message.body.szParamList[1]);
						wordDescription = wordDescription.Replace("{MONEY}",message.body.szParamList[2]);

					}
					else if(message.body.gameid == "30")
					{
						wordDescription = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_MARQUEE_MSG_JACKPOT);
						wordDescription = wordDescription.Replace("{NAME}",message.body.szParamList[0]);
						wordDescription = wordDescription.Replace("{ROOMID}",message.body.szParamList[1]);
						wordDescription = wordDescription.Replace("{MONEY}",message.body.szParamList.Length > 4 ? message.body.szParamList[4] : string.Empty);

					}
					else
					{
						wordDescription = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_MARQUEE_MSG_JACKPOT);
						wordDescription = wordDescription.Replace("{NAME}",message.body.szParamList[0]);
						wordDescription = wordDescription.Replace("{ROOMID}",message.body.szParamList[1]);
						wordDescription = wordDescription.Replace("{MONEY}",message.body.szParamList[2]);
						
					}
					
				}

				// The second step fills {CARDTYPE} in the template picked above, with a rule that
				// depends on the game id.
				if(message.body.gameid == "4")
				{ 	
					if(message.body.szParamList.Length > 3)
					{
						int cardTypeId = 0;
						if(int.TryParse(message.body.szParamList[3],out cardTypeId))
						{
							// Card type 11 is remapped to 2 and 12 to 3 before the offset. For
							// example, raw 12 becomes 3, so the key is 153 + 3 - 1 = 155. A value
							// of 0 or below fails the check and removes the placeholder instead.
							int cardTypeResKey = 153;
							if(cardTypeId == 11)
							{
								cardTypeId = 2;
							}
							else if(cardTypeId == 12)
							{
								cardTypeId = 3;
							}
							cardTypeResKey = 153 + cardTypeId - 1;
							if(cardTypeId - 1 < 0)
							{
								Debug.LogError("Wrong!!! no cardType:" + cardTypeId);
								wordDescription = wordDescription.Replace("{CARDTYPE}",string.Empty);
							}
							else
							{
								wordDescription = wordDescription.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)cardTypeResKey));
							}
						}
					}
				}
				else if(message.body.gameid == "5")
				{
					if(message.body.szParamList.Length > 3)
					{
						int cardTypeKey = 0;
						if(int.TryParse(message.body.szParamList[3],out cardTypeKey))
						{
							// Raw values 2, 5, 3 and 4 are remapped to keys 78, 76, 79 and 77. Any
							// result outside 76 to 79 clears the placeholder. For example, raw 1
							// stays 1 and is cleared, while a raw 77 passes through unchanged.
							if(cardTypeKey == 2)
							{
								cardTypeKey = 78;
							}
							else if(cardTypeKey == 5)
							{
								cardTypeKey = 76;
							}
							else if(cardTypeKey == 3)
							{
								cardTypeKey = 79;
							}
							else if(cardTypeKey == 4)
							{
								cardTypeKey = 77;
							}
							if(cardTypeKey > 79 || cardTypeKey < 76)
							{
								Debug.LogError("Wrong!!! no cardType:" + cardTypeKey);
								wordDescription = wordDescription.Replace("{CARDTYPE}",string.Empty);
							}
							else
							{
								wordDescription = wordDescription.Replace("{CARDTYPE}",LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys2)cardTypeKey));
							}
						}
					}
				}
				else if(message.body.gameid == "6")
				{
					if(message.body.szParamList.Length > 4)
					{
						// Game "6" puts the fifth parameter text directly into the template and
						// also appends it to the caret suffix.
						wordDescription = wordDescription.Replace("{CARDTYPE}",message.body.szParamList[4]);
						body += message.body.szParamList[4];

					}
					else
					{
						wordDescription = wordDescription.Replace("{CARDTYPE}",string.Empty);
					}
				}
				else if(message.body.gameid == "17")
				{
					if(message.body.szParamList.Length > 3)
					{
						int cardTypeKey = 0;
						if(int.TryParse(message.body.szParamList[3],out cardTypeKey))
						{
							// Values above 4 clear the placeholder. Otherwise the key is 34 + n -
							// 1, so n = 3 gives Game17TextKey 36.
							if(cardTypeKey > 4)
							{
								Debug.LogError("Wrong!!! no cardType:" + cardTypeKey);
								wordDescription = wordDescription.Replace("{CARDTYPE}",string.Empty);
							}
							else
							{
								wordDescription = wordDescription.Replace("{CARDTYPE}",LMMonoSingleton<LocManager>.GetInstance().GetText((Game17TextKey)(34 + cardTypeKey - 1 )));
							}
							// When the named player is not the logged-in account, the card type
							// number and a backtick are put in front of the text. This happens
							// even when the card type was rejected. For example, n = 2 gives
							// "2`…", which becomes "172`…" after the game id prefix.
							if(!message.body.szParamList[0].Equals(LoginManager.GetInstance().mAccountBaseInfo.name))
							{
								wordDescription = cardTypeKey + "`" + wordDescription;
							}

						}
					}
				}
				else if(message.body.gameid == "30")
				{
					if(message.body.szParamList.Length > 3)
					{
						Debug.Log("接收到5JOKer消息111111111111111");
						// int.Parse throws on a non-numeric fourth parameter, unlike the TryParse
						// used by the other games. The room id is set before RoomStatus is read.
						set_SelectedRoomId(int.Parse(message.body.szParamList[3]));
						int KeyName =0;
						// RoomStatus 11 maps to key 35 and 12 maps to 34. Any other status is used
						// directly as the GameStrings key.
						if(RoomStatus == 11)
						{
							KeyName = 35;
						}
						else if(RoomStatus == 12)
						{
							KeyName = 34;
						}
						else {
							KeyName = RoomStatus;
						}
						wordDescription = wordDescription.Replace("{CARDTYPE}",LMMonoSingleton<LocManager>.GetInstance().GetText((GameStrings)KeyName));
					}
					else
					{
						wordDescription = wordDescription.Replace("{CARDTYPE}",string.Empty);
					}
				}
			}
			else if(message.body.tmpId == 208)//大师喜钱格式化滚动信息
			{
				if(message.body.szParamList.Length > 2)
				{
					wordDescription = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_MARQUEE_MSG_WINBIG);
					wordDescription = wordDescription.Replace("{NAME}",message.body.szParamList[0]);
					wordDescription = wordDescription.Replace("{ROOMID}",message.body.szParamList[1]);
					wordDescription = wordDescription.Replace("{MONEY}",message.body.szParamList[2]);
				}

				Debug.LogError("gameMessage.body.szParamList.Length" + message.body.szParamList.Length);
				// Each gameid branch below checks its own parameter count before reading the card
				// type.
				if(message.body.gameid == "4")
				{
					if(message.body.szParamList.Length > 3)
					{ 	
						Debug.LogError("gameMessage.body.szParamList3" + message.body.szParamList[3]);
						int cardTypeId = 0;
						if(int.TryParse(message.body.szParamList[3],out cardTypeId))
						{
							int cardTypeResKey = 153;
							if(cardTypeId == 11)
							{
								cardTypeId = 2;
							}
							else if(cardTypeId == 12)
							{
								cardTypeId = 3;
							}
							cardTypeResKey = 153 + cardTypeId - 1;
							if(cardTypeId - 1 < 0)
							{
								Debug.LogError("Wrong!!! no cardType:" + cardTypeId);
								wordDescription = wordDescription.Replace("{CARDTYPE}",string.Empty);
							}
							else
							{
								wordDescription = wordDescription.Replace("{CARDTYPE}", LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)cardTypeResKey));
							}
						}
						else
						{
							// Unlike the 209 path, game "4" here also clears the placeholder when
							// the card type is not an integer or there are too few params.
							wordDescription = wordDescription.Replace("{CARDTYPE}",string.Empty);
						}
					}
					else
					{
						wordDescription = wordDescription.Replace("{CARDTYPE}",string.Empty);
					}
				}
				else if(message.body.gameid == "5")
				{
					if(message.body.szParamList.Length > 3)
					{
						int cardTypeKey = 0;
						if(int.TryParse(message.body.szParamList[3],out cardTypeKey))
						{
							if(cardTypeKey == 2)
							{
								cardTypeKey = 78;
							}
							else if(cardTypeKey == 5)
							{
								cardTypeKey = 76;
							}
							else if(cardTypeKey == 3)
							{
								cardTypeKey = 79;
							}
							else if(cardTypeKey == 4)
							{
								cardTypeKey = 77;
							}
							if(cardTypeKey > 79 || cardTypeKey < 76)
							{
								Debug.LogError("Wrong!!! no cardType:" + cardTypeKey);
								wordDescription = wordDescription.Replace("{CARDTYPE}",string.Empty);
							}
							else
							{
								wordDescription = wordDescription.Replace("{CARDTYPE}",LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys2)cardTypeKey));
							}
						}
					}
				}
				else if(message.body.gameid == "6")
				{
					if(message.body.szParamList.Length > 4)
					{
						wordDescription = wordDescription.Replace("{CARDTYPE}",message.body.szParamList[4]);
						body += message.body.szParamList[4];
					}
					else
					{
						wordDescription = wordDescription.Replace("{CARDTYPE}",string.Empty);
					}
				}
				else if(message.body.gameid == "30")
				{
					if(message.body.szParamList.Length > 3)
					{
						// Same room-status lookup as the 209 path: the selected room id is set
						// from the fourth param, then RoomStatus picks the GameStrings key.
						set_SelectedRoomId(int.Parse(message.body.szParamList[3]));
						Debug.Log("接收到5JOKer消息22222222222222");
						int KeyName =0;
						if(RoomStatus == 11)
						{
							KeyName = 35;
						}
						else if(RoomStatus == 12)
						{
							KeyName = 34;
						}
						else {
							KeyName = RoomStatus;
						}
						wordDescription = wordDescription.Replace("{CARDTYPE}",LMMonoSingleton<LocManager>.GetInstance().GetText((GameStrings)KeyName));

					}
					else
					{
						wordDescription = wordDescription.Replace("{CARDTYPE}",string.Empty);
					}
				}
				else{
					wordDescription = wordDescription.Replace("{CARDTYPE}",string.Empty);
				}

			}
			//自定义跑马灯
			else if(message.body.tmpId < 0 && message.body.szParamList.Length > 0)
			{
				// A negative tmpId marks custom text: the first parameter is used verbatim as the
				// message.
				wordDescription = message.body.szParamList[0];
				if(message.body.gameid == "7")
				{
					// For game "7", a second parameter of "0", "24", "36" or "50" puts a
					// two-character code in front, with "0" written as "00". Any other value adds
					// no code.
					if(message.body.szParamList[1] == "0")
					{
						wordDescription = "00" + wordDescription;
					}
					else if(message.body.szParamList[1] == "24")
					{
						wordDescription = "24" + wordDescription;
					}
					else if(message.body.szParamList[1] == "36")
					{
						wordDescription = "36" + wordDescription;
					}
					else if(message.body.szParamList[1] == "50")
					{
						wordDescription = "50" + wordDescription;
					}
				}
			}

			// A null description means nothing matched, so nothing is queued. A null game id is
			// written as "0", so every queued entry starts with a game id.
			if(wordDescription != null)
			{
				wordDescription = (message.body.gameid ?? "0") +  wordDescription;
				wordDescription += body;
				MarqueeQueue().Enqueue(wordDescription);
			}
		}
	}
	
	/// <summary>
	/// One handler is bound per command code, and named handlers are bound by game-id string plus
	/// sub-command number. The same sub-command numbers (7, 1, 8, 10, 15, 18) repeat across games
	/// "17" to "20" and are told apart only by the game id. The inner braces just scope a separate
	/// gameIDstr local for each game.
	/// </summary>
	void RegisterHandlers()
	{
			SocketManager.RegisterIdHandler(CommandCodes.CMD_SINGLG_GAME_GLOBAL_MSG, HandleGlobalGameMessage);
		{
			string gameIDstr = "17";
			SocketManager.RegisterNamedHandler(gameIDstr, 7, OnDragons5QueryRoomList);
			SocketManager.RegisterNamedHandler(gameIDstr, 1, OnDragonsGameStart);
			SocketManager.RegisterNamedHandler(gameIDstr, 2, OnDragonsSmallGameStart);
			SocketManager.RegisterNamedHandler(gameIDstr, 3, HandleJackpotPool);
			SocketManager.RegisterNamedHandler(gameIDstr, 4, OnDragons5GameStartJackpot);
			SocketManager.RegisterNamedHandler(gameIDstr, 5, OnDragonsJackpotTurnover);
			SocketManager.RegisterNamedHandler(gameIDstr, 6, OnDragonsSmallGameSelect);
			SocketManager.RegisterNamedHandler(gameIDstr, 8, OnDragonsLeave);
			SocketManager.RegisterNamedHandler(gameIDstr, 10, OnDragons5ChangeBetBroadcast);
			SocketManager.RegisterNamedHandler(gameIDstr, 12, OnDragons5GambleSelectStart);
			SocketManager.RegisterNamedHandler(gameIDstr, 13, HandleGambleSelect);
			SocketManager.RegisterNamedHandler(gameIDstr, 14, NotifyGambleEnd);
			SocketManager.RegisterNamedHandler(gameIDstr, 15, HandleSetAutoTimesDragons);
			SocketManager.RegisterNamedHandler(gameIDstr, 18, HandleRefreshBalance);
			SocketManager.RegisterNamedHandler(gameIDstr, 19, NotifyEventNineteen);
		}

		SocketManager.RegisterIdHandler(CommandCodes.CMD_LOBBY_QUERY_SOLTINFO, HandleSlotInfo);

		SocketManager.RegisterIdHandler(CommandCodes.CMD_LOBBY_WORD_DRAGONS5, ShowNoticeMessage);
		{
			string gameIDstr = "18";
			SocketManager.RegisterNamedHandler(gameIDstr, 7, HandleTelriVexRoomList);
			SocketManager.RegisterNamedHandler(gameIDstr, 1, HandleTelriVexGameStart);
			SocketManager.RegisterNamedHandler(gameIDstr, 2, OnTelriVexSmallGameStart);
			SocketManager.RegisterNamedHandler(gameIDstr, 8, OnTelriVexLeave);
			SocketManager.RegisterNamedHandler(gameIDstr, 10, OnTelriVexChangeBet);
			SocketManager.RegisterNamedHandler(gameIDstr, 15, HandleSetAutoTimes);
			SocketManager.RegisterNamedHandler(gameIDstr, 17, HandleRefreshBalance2);
			SocketManager.RegisterNamedHandler(gameIDstr, 18, OnTelriVexReset);
		}

		{
			string gameIDstr = "19";
			SocketManager.RegisterNamedHandler(gameIDstr, 7, HandleRoomListQuery);
			SocketManager.RegisterNamedHandler(gameIDstr, 1, OnSuperDragonGameStart);
			SocketManager.RegisterNamedHandler(gameIDstr, 8, HandleSuperDragonLeave);
			SocketManager.RegisterNamedHandler(gameIDstr, 10, HandleSuperDragonChangeBet);
			SocketManager.RegisterNamedHandler(gameIDstr, 15, HandleSuperDragonAutoTimes);
			SocketManager.RegisterNamedHandler(gameIDstr, 18, HandleRefreshBalance3);
			SocketManager.RegisterNamedHandler(gameIDstr, 19, OnSuperDragonHoldReel);
		}

		{
			string gameIDstr = "20";
			SocketManager.RegisterNamedHandler(gameIDstr, 7, OnSuperDragonRoomList);
			SocketManager.RegisterNamedHandler(gameIDstr, 1, OnSuperDragonGameStart2);
			SocketManager.RegisterNamedHandler(gameIDstr, 8, OnSuperDragonDeluxeLeave);
			SocketManager.RegisterNamedHandler(gameIDstr, 10, HandleSuperDragonDeluxeChangeBet);
			SocketManager.RegisterNamedHandler(gameIDstr, 15, OnSuperDragonSetAutoTimes);
			SocketManager.RegisterNamedHandler(gameIDstr, 18, OnSuperDragonRefreshBalance);
			SocketManager.RegisterNamedHandler(gameIDstr, 19, HandleHoldReel);

		}
	}

	//--------------------------已开始游戏中---------------------------
	void HandleGameStart(JsonEnvelope a)
	{
		// Decodes a Dadu game start into a DaduEvent with Id 7. The logicSeq is read back through
		// the event before the channel 9 broadcast.
		if (a != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = a.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			DaduProto.SC_SUBS_GAME_START gameMessage = JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_START>(message.body.privatedata);
			DaduEvent msg = new DaduEvent();
			msg.Id = 7;
			msg.gameStart = gameMessage;
			CheckLogicSeq(msg.gameStart.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(9, msg);
		}
	}
	/// <summary>
	/// The bet payload goes into PrisalixEvent2 with Id 1 and is sent on channel 9 without a
	/// logicSeq check.
	/// </summary>
	void HandlePrisalixBet(JsonEnvelope a)
	{
		if (a != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE message = a.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			PRISALIXProto.SC_SUBS_SEND_BET gameMessage = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_SEND_BET>(message.body.privatedata);
			PrisalixEvent2 msg = new PrisalixEvent2();
			msg.Id = 1;
			msg.SC_SUBS_SEND_BET = gameMessage;
			GlobalEventNotify.GetInstance().SendEvent(9, msg);
		}
	}
	/// <summary>
	/// Returns null for an index with no entry instead of throwing.
	/// </summary>
	public FenbeNex.ChatEmojItem GetChatEmoji(int Index)
	{
		if (chatEmojItems.ContainsKey(Index))
		{
			return chatEmojItems[Index];
		}
		return null;
	}
	/// <summary>
	/// Returns the shared queue instance itself, so items dequeued by callers are the same ones
	/// BuildMarqueeMessage enqueues.
	/// </summary>
	public Queue<string> MarqueeQueue()
	{
		return this.messageQueue;
	}
	
	/// <summary>
	/// The comparison result becomes a TexasEvent with Id 5, and its logicSeq is checked before
	/// broadcasting on channel 9.
	/// </summary>
	void HandleCompCards(JsonEnvelope a)
	{
		if (a != null) {
			ClientProto.SC_CMD_GAME_MESSAGE message = a.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			TexaspokerProto.SC_SUBS_COMP_CARDS_RES gameMessage = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_COMP_CARDS_RES>(message.body.privatedata);

			TexasEvent msg = new TexasEvent();
			msg.Id = 5;
			msg.compareCards = gameMessage;
			CheckLogicSeq(gameMessage.logicSeq);
			GlobalEventNotify.GetInstance().SendEvent(9, msg);

		}
	}
	/// <summary>
	/// Bound to game "17", sub-command 3. Each pool update is sent as a Dragons5Event with Id 3 and
	/// has no logicSeq check.
	/// </summary>
	void HandleJackpotPool(JsonEnvelope a)
	{
		if (a != null) {
			ClientProto.SC_CMD_GAME_MESSAGE message = a.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL gameMesage = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL>(message.body.privatedata);

			Dragons5Event msg = new Dragons5Event();
			msg.Id = 3;
			msg.message3 = gameMesage;
			GlobalEventNotify.GetInstance().SendEvent(9, msg);
		}
	}

	//----------------------------------加入房间------------------------------------
	void HandleRoomSitDown(JsonEnvelope a)
	{
		// On success the chair and body go to NotifyRoomSitdown after the logicSeq check. On
		// failure it gets -1 and null. Channel 8 is signalled with a null payload every time, even
		// when the envelope is null.
		PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
		if (a != null)
		{
			ClientProto.SC_CMD_ROOM_SITDOWN requestMessage = a.Parse<ClientProto.SC_CMD_ROOM_SITDOWN>();
			if (requestMessage.body.result)
			{
				int chair = requestMessage.body.chair;
				CheckLogicSeq(requestMessage.body.logicSeq);
				NotifyRoomSitdown(chair, requestMessage.body);
			}
			else {
				NotifyRoomSitdown(-1, null);
			}
		}
		GlobalEventNotify.GetInstance().SendEvent(8, null);
	}
	//-------------------------------邮件功能--------------------------
	public void SendMail2(string title, string message)
	{
		// The wait page is opened before the request is serialized and sent with command 42.
		PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);//锁界面
		ClientProto.CS_CMD_SEND_MAIL requestMessage = new ClientProto.CS_CMD_SEND_MAIL();
		requestMessage.cmd = 42;
		requestMessage.body = new ClientProto.CS_CMD_SEND_MAIL_body();
		requestMessage.body.title = title;
		requestMessage.body.message = message;
		string dataStr = JsonUtility.ToJson(requestMessage);
		SocketManager.SendRaw(dataStr, false);
	}
	//------------------------转账查询------------------------------
	public void QueryWinLose(int trans, string queryDate, int hal)
	{
		// Opens the wait page, then sends command 70 with the query date. The reply type
		// SC_CMD_QUERY_TRANS_WINLOSE is the one HandleWinLoseQuery parses.
		PageManager.OpenPage (PageManager.WaitTipsPagePrefab, false);
		ClientProto.CS_CMD_QUERY_TRANS_WINLOSE transDetailRequest = new ClientProto.CS_CMD_QUERY_TRANS_WINLOSE();
		transDetailRequest.cmd = 70;
		transDetailRequest.body = new ClientProto.CS_CMD_QUERY_TRANS_WINLOSE_body();
		transDetailRequest.body.queryDate = queryDate;
		// trans is not sent; hal is forwarded as the body's hal field.
		transDetailRequest.body.hal = hal;
		string dataStr = JsonUtility.ToJson (transDetailRequest);
		SocketManager.SendRaw (dataStr, false);
	}
	//------------------------获取房间ID-----------------------------
	internal string RoomTitle()
	{
		// Returns the cachedRoomId field as is; no title is built here.
		return cachedRoomId;
	}
	public int RetryCount()
	{
		// Returns the StatusCode field directly; no counting happens in this method.
		return StatusCode;
	}
}
