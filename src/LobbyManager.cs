/*
 * Turns server JSON envelopes into client events and sends a few outgoing commands. Most game
 * handlers follow one path: parse the envelope as SC_CMD_GAME_MESSAGE, run a second JsonUtility
 * pass on its body.privatedata string to get a game-specific payload, wrap that payload in that
 * game's event object with an Id, and send it on GlobalEventNotify event 9. Some handlers also
 * pass the payload's logicSeq to CheckLogicSeq before sending. Other handlers parse a top-level
 * response and send it on other event numbers, update the coin balance, or switch back to the
 * login state. The class fields used here are cachedRoomId, purchaseCallback, fallbackChair,
 * chadraviVelItems and roomEnterBody.
 */
using UnityEngine;
using UnityEngine.UI;
using FenbeNex;
using ClientProto;
using SAKONGProto;
using DaduProto;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    /// <summary>
    /// Handles a Dadu hand-card message and sends it as a DaduEvent with Id 1 on event 9. A null
    /// message is ignored.
    /// </summary>
    void OnDaduHandCard(JsonEnvelope message)
    {
        if (message != null)
        {
            // 包含牌局内下注以外的一些命令
            ClientProto.SC_CMD_GAME_MESSAGE scgamemsg = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // privatedata is itself a JSON string inside the parsed body, so it needs a separate
            // FromJson call with the game's own type after Parse has run.
            DaduProto.SC_SUBS_SEND_HAND_CARD cbet = JsonUtility.FromJson<DaduProto.SC_SUBS_SEND_HAND_CARD>(scgamemsg.body.privatedata);

            // Id values repeat across wrapper types: 5 is used for Sakong, Big2, Poker7 and
            // Dragons5 events in this class. On event 9, a listener therefore needs both the
            // wrapper type and the Id to identify a message.
            DaduEvent resgamestart = new DaduEvent();
            resgamestart.Id = 1;
            resgamestart.sendHandCard = cbet;

            // CheckLogicSeq runs before SendEvent, so any sequence handling it does finishes
            // before listeners receive the event.
            CheckLogicSeq(cbet.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Sends the client back to the login state after a kick or relogin notice. Before switching,
    /// it stores a reason text on LoginManager if the message supplies one.
    /// </summary>
    void HandReloginKick(JsonEnvelope a)
    {
        Debug.LogError("HandReloginKick");
		//在登陆界面就不跳转
        if(StateManager.GetLastStateName() == "CStateLogin")
        {
            return;
        }
		ClientProto.SC_CMD_KICK_RELOGIN resp = a.Parse<ClientProto.SC_CMD_KICK_RELOGIN>();
		// A positive numeric reason takes priority and is cast to LocKeys for localization.
		// Otherwise a non-empty reasonStr is converted through GameManager. If reason is 0 and
		// reasonStr is null or "", mBackLoginReason keeps its previous value, but the state switch
		// still happens.
		if(resp.reason > 0)
		{
			LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)resp.reason);
		}
		else if(resp.reasonStr != null && resp.reasonStr.Length > 0)
		{
			LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = GameManager.GetServerLocTextByContent(resp.reasonStr);
		}
        StateManager.SwitchState("CStateLogin",false);

    }
    /// <summary>
    /// Handles a Sakong will-standup payload. It checks the logicSeq and sends a SakongEvent with
    /// Id 5.
    /// </summary>
    void OnStandupNotify(JsonEnvelope message)
    {
        if (message != null)
        {
            Debug.Log("进入Standup方法");
            // 包含牌局内下注以外的一些命令
            ClientProto.SC_CMD_GAME_MESSAGE scgamemsg = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SAKONGProto.SC_SUBS_WILL_STANDUP cbet = JsonUtility.FromJson<SAKONGProto.SC_SUBS_WILL_STANDUP>(scgamemsg.body.privatedata);

            SakongEvent resgamestart = new SakongEvent();
            resgamestart.Id = 5;
            resgamestart.willStandup = cbet;

            CheckLogicSeq(cbet.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }
    /// <summary>
    /// Handles a Poker7 call-in payload. It checks the logicSeq and sends a Poker7Event with Id 2.
    /// </summary>
    void OnCallInNotify(JsonEnvelope message)
    {
        if (message != null)
        {

            // 包含牌局内下注以外的一些命令
            ClientProto.SC_CMD_GAME_MESSAGE scgamemsg = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_CALL_IN cbet = JsonUtility.FromJson<Poker7Proto.SC_SUBS_CALL_IN>(scgamemsg.body.privatedata);

            Poker7Event resgamestart = new Poker7Event();
            resgamestart.Id = 2;
            resgamestart.callIn = cbet;

            CheckLogicSeq(cbet.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Handles a Big2 game start and sends a Big2Event with Id 5.
    /// </summary>
    void OnBig2GameStart(JsonEnvelope message)
    {
        if (message != null)
        {
            // 大老2大二开局
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Big2Proto.SC_SUBS_GAME_START startcardsvalue = JsonUtility.FromJson<Big2Proto.SC_SUBS_GAME_START>(scgamemessage.body.privatedata);
            Big2Event resgamestart = new Big2Event();
            resgamestart.Id = 5;
            resgamestart.gameStart = startcardsvalue;

            // logicSeq is read back through the event object. This works because gameStart was
            // just assigned the same deserialized payload.
            CheckLogicSeq(resgamestart.gameStart.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Handles a TelriVex game start and sends a TelriVexEvent with Id 1.
    /// </summary>
    void OnTelriVexGameStart(JsonEnvelope message)
    {
        if (message != null)
        {
            // 包含牌局内下注以外的一些命令
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            TelriVexProto.SC_SUBS_GAME_START startcardsvalue = JsonUtility.FromJson<TelriVexProto.SC_SUBS_GAME_START>(scgamemessage.body.privatedata);

            // Telrivex start fires without a logic sequence check.
            TelriVexEvent resgamestart = new TelriVexEvent()
            {
                Id = 1,
                GameStart = startcardsvalue
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Handles a Joker gamble-select start and sends Id 12. OnJokerGambleSelectReplay builds an
    /// identical event from the same payload type, so listeners cannot tell the two apart.
    /// </summary>
    void OnJokerGambleSelectStart(JsonEnvelope message)
    {
        if (message != null)
        {
            // 包含牌局内下注以外的一些命令
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START startcardsvalue = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START>(scgamemessage.body.privatedata);

            JokerEventData resgamestart = new JokerEventData()
            {
                Id = 12,
                gambleSelectStart = startcardsvalue
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

	/// <summary>
	/// Handles a Prisalix game start and sends a PrisalixEvent2 with Id 8, without a logicSeq
	/// check.
	/// </summary>
	void OnPrisalixGameStart(JsonEnvelope message)
	{
		if (message != null)
		{
			// 包含牌局内下注以外的一些命令
			ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

			PRISALIXProto.SC_SUBS_GAME_START startcardsvalue = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_GAME_START>(scgamemessage.body.privatedata);

			PrisalixEvent2 resgamestart = new PrisalixEvent2
			{
				Id =8,
				SC_SUBS_GAME_START = startcardsvalue
			};

			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
		}
	}

		    /// <summary>
		    /// Handles a Sicbo history query result and sends a SicboEvent with Id 13, without a
		    /// logicSeq check.
		    /// </summary>
		    void OnSicboHistoryQuery(JsonEnvelope message)
    {
        if (message != null)
        {
            // 包含牌局内下注以外的一些命令
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_QUERY_HISTORY startcardsvalue = JsonUtility.FromJson<SICBOProto.SC_SUBS_QUERY_HISTORY>(scgamemessage.body.privatedata);

            SicboEvent resgamestart = new SicboEvent
            {
                Id = 13,
                SICBO_SC_SUBS_QUERY_HISTORY = startcardsvalue
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Handles a Sicbo game start and sends a SicboEvent with Id 8. The payload goes into gameStart
    /// rather than a history field.
    /// </summary>
    void OnSicboGameStart2(JsonEnvelope message)
    {
        if (message != null)
        {
            // 包含牌局内下注以外的一些命令
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SICBOProto.SC_SUBS_GAME_START startcardsvalue = JsonUtility.FromJson<SICBOProto.SC_SUBS_GAME_START>(scgamemessage.body.privatedata);

            SicboEvent resgamestart = new SicboEvent
            {
                Id = 8,
                gameStart = startcardsvalue
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

   /// <summary>
   /// Clears cachedRoomId first and then calls RegisterCommandHandlers, so handler registration
   /// always runs with no pending room id set.
   /// </summary>
   void ClearPendingRoom()
    {

        cachedRoomId = null;
        RegisterCommandHandlers();
    }

    /// <summary>
    /// Handles a Roulette bet-clear payload and sends a RouletteEvent with Id 4, without a logicSeq
    /// check.
    /// </summary>
    void OnRouletteBetClear(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            RouletteProto.SC_SUBS_SEND_BET_CLEAR startcardsvalue = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_CLEAR>(scgamemessage.body.privatedata);

            RouletteEvent resgamestart = new RouletteEvent
            {
                Id = 4,
                betClear = startcardsvalue
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Handles a Joker game start. It checks the logicSeq through the event's gameStart and sends
    /// Id 1.
    /// </summary>
    void OnJokerGameStart(JsonEnvelope message)
    {
        if (message != null)
        {
            // 包含牌局内下注以外的一些命令
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            JokerPokerProto.SC_SUBS_GAME_START startcardsvalue = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAME_START>(scgamemessage.body.privatedata);

            JokerEventData resgamestart = new JokerEventData()
            {
                Id = 1,
                gameStart = startcardsvalue
            };
            CheckLogicSeq(resgamestart.gameStart.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Handles a Domino game start. The payload is deserialized inside the object initializer, and
    /// its logicSeq is then checked through the event's gameStart.
    /// </summary>
    void OnDominoGameStart(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            DominoEvent resgamestart = new DominoEvent()
            {
                Id = 7,
                gameStart = JsonUtility.FromJson<DominoProto.SC_SUBS_GAME_START>(scgamemessage.body.privatedata)
            };
            CheckLogicSeq(resgamestart.gameStart.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }
    /// <summary>
    /// Handles a completed chip purchase. Unlike the game handlers, it parses SC_SUBS_ADD_CHIPS
    /// directly from the envelope, with no inner privatedata step.
    /// </summary>
    void OnAddChipsPurchase(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_SUBS_ADD_CHIPS resp = message.Parse<ClientProto.SC_SUBS_ADD_CHIPS>();
            // The balance is written before any UI work, so the coin amount updates even if the
            // message box page fails to open.
            LMMonoSingleton<LoginManager>.GetInstance().SetCoinAmount(resp.balance);
            // 如果是充值便
            GameObject confirmTips = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
            // The store popup is closed only when the message box page opened. If opening fails,
            // the store stays up and no confirmation is shown.
            if(confirmTips)
            {
                PageManager.ClosePopupByKey(PageManager.StorePageAltPath());
                UIMessageBoxPage confirmpage = confirmTips.GetComponent<UIMessageBoxPage>();
                
                if (confirmpage != null)
                {
                    UIMessageBoxPage tipdiaolog = confirmpage;
                    // The value 1 is cast to MessageBoxType to choose the box style passed to
                    // SetMessageBox.
                    int contenttype = 1;
                    string title = "Purchase Success";
                    
                    // The purchased amount is formatted with CoinFormatter.MoneyMinus before it is
                    // placed in the English reminder text.
                    string reminder = string.Format("Purchase {0} success."  ,
                        CoinFormatter.MoneyMinus(resp.addMoney));
                    // The callback delegate is created on first use and kept in purchaseCallback,
                    // so later purchases reuse the same delegate instance.
                    if (purchaseCallback == null)
                    {
                        purchaseCallback = new MessageBoxCallback(OnPurchaseConfirmed);
                    }
                    tipdiaolog.SetMessageBox((MessageBoxType)contenttype, title, reminder, purchaseCallback);
                }

            }
      }
    }

    /// <summary>
    /// Runs when the purchase message box reports a result. It sends event 18 with a null payload
    /// and then closes the message box popup.
    /// </summary>
    static void OnPurchaseConfirmed(MessageBoxResult a)
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(18,null);
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
        
    }

    /// <summary>
    /// Closes the message box popup without sending any event, unlike OnPurchaseConfirmed.
    /// </summary>
    static void OnPurchaseClosed(MessageBoxResult a)
    {
        PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
    }

    /// <summary>
    /// Wraps a top-level transaction query response in a TransAllEvent and sends it on event 23.
    /// </summary>
    void OnQueryTransAll2(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_QUERY_TRANS_ALL resp = message.Parse<ClientProto.SC_CMD_QUERY_TRANS_ALL>();
            TransAllEvent v1 = new TransAllEvent
            {
                TransAll = resp
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(23, v1);

        }
    }
    /// <summary>
    /// Ignores its argument and does nothing.
    /// </summary>
    void OnNoOpMessage(JsonEnvelope a)
    {

    }

    /// <summary>
    /// Handles a Poker7 send-bet payload. It checks the logicSeq and sends a Poker7Event with Id 5.
    /// </summary>
    void OnSendBetNotify(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_SEND_BET startcardsvalue = JsonUtility.FromJson<Poker7Proto.SC_SUBS_SEND_BET>(scgamemessage.body.privatedata);

            Poker7Event resgamestart = new Poker7Event
            {
                Id =5,
                sendBet = startcardsvalue
            };

            CheckLogicSeq(startcardsvalue.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    // 德州下注处理

	public void SendBetRequest(int betType,long betCount)
	{
		// Serializes a Texas poker bet request holding betType and betCount. It then sends the
		// request as a CMD_GAME_MESSAGE through PageManager.SendGameCommandAlt, passing the fixed
		// arguments "4" and 4.
		string tempsendstring = JsonUtility.ToJson(new TexaspokerProto.CS_SUBS_SEND_BET
		{
			betCount = betCount,
			betType = betType
		});

		PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "4", 4, tempsendstring);
	}

    /// <summary>
    /// Handles a Dragons5 jackpot-turnover payload and sends a Dragons5Event with Id 5, with the
    /// payload in message5.
    /// </summary>
    void OnDragonsJackpotTurnover(JsonEnvelope message)
    {
        if (message != null)
        {
            // 包含牌局内下注以外的一些命令
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON startcardsvalue = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(scgamemessage.body.privatedata);

            Dragons5Event resgamestart = new Dragons5Event
            {
                Id = 5,
                message5 = startcardsvalue
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Needs no payload. For any non-null message, it sends a JokerEventData with only Id 17 set.
    /// The log line runs even when the message is null.
    /// </summary>
    void OnCoinsSavedNotify(JsonEnvelope a)
    {

        Debug.Log("接收到 保存钱币的消息");
        if (a != null)
        {
            JokerEventData resgamestart = new JokerEventData(){Id = 17};
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }
    /// <summary>
    /// Handles a Texas preselection update and sends a TexasEvent with Id 10, without a logicSeq
    /// check.
    /// </summary>
    void OnTexasPreselectionUpdate(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            TexaspokerProto.SC_SUBS_UPDATE_PRESELECTION startcardsvalue = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_UPDATE_PRESELECTION>(scgamemessage.body.privatedata);

            TexasEvent resgamestart = new TexasEvent
            {
                Id =10,
                updatePreselection = startcardsvalue
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Handles a Roulette row-history result and sends a RouletteEvent with Id 14, with the payload
    /// in rowHistoryMsg.
    /// </summary>
    void OnRouletteRowHistory(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_QUERY_ROW_HISTORY startcardsvalue = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROW_HISTORY>(scgamemessage.body.privatedata);
            RouletteEvent resgamestart = new RouletteEvent
            {
                Id =14,
                rowHistoryMsg = startcardsvalue
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Builds the same Id 12 event from the same payload type as OnJokerGambleSelectStart.
    /// </summary>
    void OnJokerGambleSelectReplay(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START startcardsvalue = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START>(scgamemessage.body.privatedata);

            JokerEventData resgamestart = new JokerEventData
            {
                Id = 12,
                gambleSelectStart = startcardsvalue
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Handles a Dragons5 game start and sends a Dragons5Event with Id 1, with the payload in
    /// scStart.
    /// </summary>
    void OnDragonsGameStart2(JsonEnvelope message)
    {
        if (message != null)
        {
            // 包含牌局内下注以外的一些命令
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_GAME_START startcardsvalue = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START>(scgamemessage.body.privatedata);

            Dragons5Event resgamestart = new Dragons5Event
            {
                Id =1,
                scStart = startcardsvalue
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Handles a Domino last-card payload. It prints a marker line and sends a DominoEvent with Id
    /// 16.
    /// </summary>
    void OnDominoLastCard(JsonEnvelope message)
    {
        if (message != null)
        {
            // 包含牌局内下注以外的一些命令
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            DominoProto.SC_SUBS_SHOW_LAST_CARD startcardsvalue = JsonUtility.FromJson<DominoProto.SC_SUBS_SHOW_LAST_CARD>(scgamemessage.body.privatedata);

            MonoBehaviour.print("--------get from message last card------------");

            DominoEvent resgamestart = new DominoEvent
            {
                Id = 16,
                lastCard = startcardsvalue
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Sends a top-level bank status response on event 20. OnBankQueryResult also uses event 20 and
    /// BankStatusEvent but fills cmd_query_bank_param, so listeners must check which field is set.
    /// </summary>
    void OnBankStatusQuery(JsonEnvelope a)
    {
        if (a != null)
        {
            ClientProto.SC_CMD_QUERY_BANK_STATUS resp = a.Parse<ClientProto.SC_CMD_QUERY_BANK_STATUS>();
            BankStatusEvent v1 = new BankStatusEvent
            {
                cmd_query_bank_param_comprehensive = resp
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(20, v1);
        }
    }
    /// <summary>
    /// The wait tips popup is closed before the null check, so it closes even when the message is
    /// null.
    /// </summary>
    void OnRoomListQuery(JsonEnvelope message)
    {
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // The room list is read as a SuperDragonDeluxe payload from privatedata and sent on
            // event 40 inside a RoomListEvent.
            SuperDragonDeluxeProto.SC_SUBS_QUERY_ROOMLIST query_roomlist = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_QUERY_ROOMLIST>(scgamemessage.body.privatedata);
            RoomListEvent v1 = new RoomListEvent
            {
                roomList = query_roomlist
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(40, v1);
        }
    }

    /// <summary>
    /// Handles a Texas hand-card payload. It checks the logicSeq and sends a TexasEvent with Id 1.
    /// </summary>
    void OnTexasHandCard(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            TexaspokerProto.SC_SUBS_SEND_HAND_CARD cbet = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_SEND_HAND_CARD>(scgamemessage.body.privatedata);

            TexasEvent resgamestart = new TexasEvent();
            resgamestart.Id = 1;
            resgamestart.handCard = cbet;
            CheckLogicSeq(cbet.logicSeq);

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

        /// <summary>
        /// Handles a Dragons5 gamble-select start and sends a Dragons5Event with Id 12, with the
        /// payload in message12.
        /// </summary>
        void OnDragonsGambleSelectStart(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_GAMBLE_SELECT_START startcardsvalue = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAMBLE_SELECT_START>(scgamemessage.body.privatedata);

            Dragons5Event resgamestart = new Dragons5Event
            {
                Id =12,
                message12 = startcardsvalue
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

     /// <summary>
     /// Handles a Sicbo 2x bet payload and sends a SicboEvent with Id 6, with the payload in bet2X.
     /// </summary>
     void OnSicboSendBet2x(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

           SICBOProto.SC_SUBS_SEND_BET_2X startcardsvalue = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_BET_2X>(scgamemessage.body.privatedata);

            SicboEvent resgamestart = new SicboEvent
            {
                Id = 6,
                bet2X = startcardsvalue
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Closes the net tips popup before the null check, so it closes even when the message is null.
    /// </summary>
    void OnLotteryWinner(JsonEnvelope message)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (message != null)
        {

            ClientProto.SC_WIN_WINNER_LOTTERY resp = message.Parse<ClientProto.SC_WIN_WINNER_LOTTERY>();
            // The parsed response is sent on event 43 as it is, with no wrapper object, and only
            // when Parse returns a non-null result.
            if (resp != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(43, resp);
            }
        }
    }

    /// <summary>
    /// Handles a SuperDragonDeluxe hold-reel payload and sends a SuperDragonDeluxeEvent with Id 19.
    /// </summary>
    void OnHoldReelNotify(JsonEnvelope message)
    {

        if (message != null)
        {
            // 包含牌局内下注以外的一些命令
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            SuperDragonDeluxeProto.SC_SUBS_HOLD_REEL startcardsvalue = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_HOLD_REEL>(scgamemessage.body.privatedata);

            SuperDragonDeluxeEvent resgamestart = new SuperDragonDeluxeEvent
            {

                Id =19,
                HoldReel = startcardsvalue

            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }

    }


    /// <summary>
    /// Serializes a balance-check request with cmd 81 and sends the raw JSON over the socket. This
    /// method does not handle the reply.
    /// </summary>
    public void RequestBalance()
    {
        string sc = JsonUtility.ToJson(new ClientProto.CS_CMD_CHECK_BALANCE
        {
            cmd = 81
        });
        
        SocketManager.SendRaw(sc, false);
    }

    /// <summary>
    /// Stores the local player's fallback chair (-1 when unset). It does not write cachedRoomId.
    /// </summary>
    public void SetFallbackChair(int value)
    {
        fallbackChair = value;
    }

    /// <summary>
    /// Returns null for an unknown loc_id instead of throwing. It looks up the key twice, once for
    /// the check and once for the read.
    /// </summary>
    public FenbeNex.ChadraviVelItem GetChatItem(int loc_id)
    {
        
        if (chadraviVelItems.ContainsKey(loc_id))
        {
            return chadraviVelItems[loc_id];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Handles an AduQ add-chips payload nested in privatedata. This is separate from
    /// OnAddChipsPurchase, which parses a top-level ClientProto message. It checks the logicSeq and
    /// sends an AduQEvent with Id 11.
    /// </summary>
    void OnAddChipsNotify(JsonEnvelope message)
    {
        if (message != null)
        {
            // 包含牌局内下注以外的一些命令
            ClientProto.SC_CMD_GAME_MESSAGE scgamemsg = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            AduQProto.SC_SUBS_ADD_CHIPS cbet = JsonUtility.FromJson<AduQProto.SC_SUBS_ADD_CHIPS>(scgamemsg.body.privatedata);


            AduQEvent resgamestart = new AduQEvent
            {
                Id = 11,
                sendAddChips = cbet
            };

            CheckLogicSeq(cbet.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }
    /// <summary>
    /// Serializes a logout request with cmd 82 and sends it raw over the socket. This method does
    /// not change any local state.
    /// </summary>
    public void RequestLogout()
    {
        string sc = JsonUtility.ToJson(new ClientProto.CS_CMD_LOGIN_OUT
        {
            cmd = 82
        });

        SocketManager.SendRaw(sc, false);
    }

    public ClientProto.SC_CMD_ROOM_ENTER_body GetRoomEnterBody()
    {
        return roomEnterBody;
    }

    /// <summary>
    /// Handles a Dragons5 small-game start and sends a Dragons5Event with Id 2, with the payload in
    /// scSmallStart.
    /// </summary>
    void OnDragonsSmallGameStart(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START startcardsvalue = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START>(scgamemessage.body.privatedata);

            Dragons5Event resgamestart = new Dragons5Event
            {
                Id = 2,
                scSmallStart = startcardsvalue
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestart);
        }
    }

    /// <summary>
    /// Serializes a jackpot query with cmd 38 and sends it raw over the socket.
    /// </summary>
    public void RequestJackpot()
    {
        string sc = JsonUtility.ToJson(new ClientProto.CS_CMD_QUERY_JACKPOT
        {
            cmd = 38
        });


        SocketManager.SendRaw(sc, false);
    }

    /// <summary>
    /// Sends a bank query response on event 20 with cmd_query_bank_param set.
    /// </summary>
    void OnBankQueryResult(JsonEnvelope a)
    {
        if (a != null)
        {
            ClientProto.SC_CMD_QUERY_BANK resp = a.Parse<ClientProto.SC_CMD_QUERY_BANK>();
            BankStatusEvent v1 = new BankStatusEvent
            {
                cmd_query_bank_param = resp
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(20, v1);

        }
    }

    /// <summary>
    /// Handles a lottery back-to-lobby payload. It wraps the payload in a GameCommand, which is
    /// tagged through eventtype 12 rather than an Id field, and sends it on event 9.
    /// </summary>
    void OnLobbyBackNotify(JsonEnvelope message)
    {
        if (message != null)
        {
            ClientProto.SC_CMD_GAME_MESSAGE scgamemessage = message.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            LotteryProto.SC_SUBS_ROOM_BACKLOBBY resgamestart = JsonUtility.FromJson<LotteryProto.SC_SUBS_ROOM_BACKLOBBY>(scgamemessage.body.privatedata);

            GameCommand resgamestartlottery = new GameCommand
            {
                eventtype =12,
                backLobby = resgamestart
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, resgamestartlottery);
        }
    }
}
