/*
 * Routes incoming server packets to LobbyManager handler methods and builds a few outgoing
 * requests. Handlers are bound in two ways: by a CommandCodes value through
 * SocketManager.RegisterIdHandler, and by a string game key plus an integer sub-id through
 * RegisterNamedHandler. Most game handlers parse the envelope as SC_CMD_GAME_MESSAGE, then parse
 * the JSON string in body.privatedata into a game-specific type. They wrap it in an event whose Id
 * matches its sub-id and broadcast it through the GlobalEventNotify singleton. Request methods
 * fill a request whose cmd is the same CommandCodes value used in the handler table, serialize it
 * with JsonUtility and send it with SocketManager.SendRaw.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;


public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{


	/// <summary>
	/// Fills SocketManager's dispatch tables for the lobby and the table games. Lobby, bank,
	/// transaction and history replies are bound by CommandCodes value. In-game messages are bound
	/// by game key and sub-id, so the same sub-id number, for example 1 or 12, reaches different
	/// handlers under different keys. One handler can serve several codes: ShowNoticeMessage is
	/// bound to both CMD_LOBBY_WORD_7POKER and CMD_LOBBY_WORD_BIG2. Within a key, calls do not
	/// follow sub-id order, so check every call in a block before concluding a sub-id is unbound.
	/// </summary>
	private void RegisterLobbyHandlers()
	{
		//查询列表
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_ROOMLIST, new SocketManager.MessageHandler(OnQueryRoomList));
		//修改头像
		SocketManager.RegisterIdHandler(CommandCodes.CMD_CHANGE_HEAD, new SocketManager.MessageHandler(OnChangeHead));
		//修改nicknamne
		SocketManager.RegisterIdHandler(CommandCodes.CMD_CHANGE_NICKNAME, new SocketManager.MessageHandler(OnChangeNicknameResponse));
		//大厅 jackpot廣播
		SocketManager.RegisterIdHandler(CommandCodes.CMD_JACKPOT_PUSH, new SocketManager.MessageHandler(OnJackpotPush));
		//快速座位
		SocketManager.RegisterIdHandler(CommandCodes.CMD_AUTO_SITDOWN, new SocketManager.MessageHandler(OnAutoSitdown));
		//进入房间
		SocketManager.RegisterIdHandler(CommandCodes.CMD_ROOM_ENTER, new SocketManager.MessageHandler(HandleRoomEnter));
		//拉起玩家状态
		SocketManager.RegisterIdHandler(CommandCodes.CMD_ROOM_STANDUP, new SocketManager.MessageHandler(OnRoomStandUpReply));
		//拉起玩家坐下
		SocketManager.RegisterIdHandler(CommandCodes.CMD_ROOM_SITDOWN, new SocketManager.MessageHandler(OnRoomSitDown));
		//准备中玩家倒计时
		SocketManager.RegisterIdHandler(CommandCodes.CMD_ROOM_COUNTDOWN, new SocketManager.MessageHandler(OnRoomCountdown));
		//退出房间返回大厅
		SocketManager.RegisterIdHandler(CommandCodes.CMD_ROOM_BACKLOBBY, new SocketManager.MessageHandler(OnRoomBackLobby));
		//大厅请求走势图
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY, new SocketManager.MessageHandler(OnGameHistoryQueried));
		//跑马灯
		SocketManager.RegisterIdHandler(CommandCodes.CMD_ROLLING_BROADMSG, new SocketManager.MessageHandler(HandleRollingBroadcast));
		//重連登陸
		SocketManager.RegisterIdHandler(CommandCodes.CMD_RECONNECT_LOGIN, new SocketManager.MessageHandler(HandReloginEvent));
		//聊天
		SocketManager.RegisterIdHandler(CommandCodes.CMD_CHAT, new SocketManager.MessageHandler(HandleChat));
		//大廳 jackpot贏得記錄
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_JACKPOT_WINLIST, new SocketManager.MessageHandler(HandleJackpotWinListUpdate));
		//大厅 jackpot 請求
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_JACKPOT, new SocketManager.MessageHandler(HandleJackpotQuery));
		//踢下線
		SocketManager.RegisterIdHandler(CommandCodes.CMD_KICK_RELOGIN, new SocketManager.MessageHandler(HandReloginKick));
		//查询人数
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_ROOMPLAYERCOUNT, new SocketManager.MessageHandler(HandleRoomPlayerCount));
		//查詢QuickSeat
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_QUICKSEAT_INFO, new SocketManager.MessageHandler(HandQuickSeatInfoMsgEvent));
		//浮动窗口的
		SocketManager.RegisterIdHandler(CommandCodes.CMD_MARQUEE_MSG, new SocketManager.MessageHandler(HandleMarqueeMessage));
		//查询余额
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK, new SocketManager.MessageHandler(OnBankQueryResult));
		//查询存款余额
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK_DEPOSIT, new SocketManager.MessageHandler(HandleBankDepositQuery));
		//查询bonus余额
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK_BONUS, new SocketManager.MessageHandler(OnQueryBankBonus));
		//查询提款余额
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK_WITHDRAW, new SocketManager.MessageHandler(HandleBankWithdraw));
		//查询银行账号信息
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK_STATUS, new SocketManager.MessageHandler(OnBankStatusQuery));
		//查询银行账户名有效位数
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK_NAME_LENGTH, new SocketManager.MessageHandler(HandleBankNameLength));
		// CMD_INSERT_BANK sits with the bank codes above it. Its reply goes to
		// HandleInsertBankReply, separate from the status and name-length queries bound just
		// before it.
		SocketManager.RegisterIdHandler(CommandCodes.CMD_INSERT_BANK, new SocketManager.MessageHandler(HandleInsertBankReply));
		//存储
		SocketManager.RegisterIdHandler(CommandCodes.CMD_DOING_BANK_DEPOSIT, new SocketManager.MessageHandler(HandleDoingBankDeposit));
		// RequestDoingWithdraw below sends under this same CMD_DOING_BANK_WTIHDRAW member, so the
		// request and this reply binding use one enum value. Renaming it means changing both
		// places together.
		SocketManager.RegisterIdHandler(CommandCodes.CMD_DOING_BANK_WTIHDRAW, new SocketManager.MessageHandler(OnWithdrawDoing));
		//修改密码
		SocketManager.RegisterIdHandler(CommandCodes.CMD_CHANGE_PASSWD, new SocketManager.MessageHandler(OnChangePasswordResult));

		// Transaction queries come in pairs: a general code and a _NUMBERGAME variant, each with
		// its own handler. The two variants are independent entries, and changing one leaves the
		// other's binding untouched.
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_TRANS_ALL, new SocketManager.MessageHandler(OnQueryTransAll));
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_TRANS_ALL_NUMBERGAME, new SocketManager.MessageHandler(OnQueryTransAll2));
		// RequestQueryTransWinlose below sends CMD_QUERY_TRANS_WINLOSE, so its answer lands in
		// HandleQueryTransWinLose, not in the _NUMBERGAME handler bound next.
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_TRANS_WINLOSE, new SocketManager.MessageHandler(HandleQueryTransWinLose));
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_TRANS_WINLOSE_NUMBERGAME, new SocketManager.MessageHandler(HandleWinLoseQuery));
		// OnCheckBalance, defined below, stores the received balance in LoginManager before
		// broadcasting ASK_QUERY_BALANCE with a null payload.
		SocketManager.RegisterIdHandler(CommandCodes.CMD_CHECK_BALANCE, new SocketManager.MessageHandler(OnCheckBalance));
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY_POKER7, new SocketManager.MessageHandler(HandleGameHistoryPoker7));
		// ShowNoticeMessage is bound here and again for CMD_LOBBY_WORD_BIG2. It is also passed to
		// ClearHandlerById for CMD_LOBBY_WORD_DRAGONS5 in RegisterSingleGameHandlers, so a change
		// to its body affects notices under every one of these codes.
		SocketManager.RegisterIdHandler(CommandCodes.CMD_LOBBY_WORD_7POKER, new SocketManager.MessageHandler(ShowNoticeMessage));
		//查看邮件是否已读
		SocketManager.RegisterIdHandler(CommandCodes.CMD_LOBBY_QUERY_MAIL_ISREAD, new SocketManager.MessageHandler(OnMailIsRead));
		//提款规则
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK_RULES, new SocketManager.MessageHandler(OnBankRuleReceived));
		//充值
		SocketManager.RegisterIdHandler(CommandCodes.CMD_ADD_CHIPS, new SocketManager.MessageHandler(OnAddChipsPurchase));
		// Each per-game history code has a distinct handler. OnQueryGameHistoryAduq, defined
		// below, is the one bound to CMD_QUERY_GAMEHISTORY_ADUQ and copies hisList into an
		// UpdateGameResult event.
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY_BandarDadu, new SocketManager.MessageHandler(OnGameHistoryLoaded));
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY_BandarQ, new SocketManager.MessageHandler(HandleGameHistory));
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY_ADUQ, new SocketManager.MessageHandler(OnQueryGameHistoryAduq));
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY_SAKONG, new SocketManager.MessageHandler(OnQueryGameHistory));
		SocketManager.RegisterIdHandler(CommandCodes.CMD_LOBBY_WORD_BIG2, new SocketManager.MessageHandler(ShowNoticeMessage));
		SocketManager.RegisterIdHandler(CommandCodes.CMD_LOBBY_WORD_GAME, new SocketManager.MessageHandler(OnLobbyWordGame));
		// The lottery codes for history, winning numbers, winners and transaction detail each get
		// their own reply handler. Key "40" near the end of this method carries the named lottery
		// messages.
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY_LOTTERY, new SocketManager.MessageHandler(HandleLotteryHistory));
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_WINNUMBER_LOTTERY, new SocketManager.MessageHandler(OnWinNumberLottery));
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_WINNUMBER_WINNER_LOTTERY, new SocketManager.MessageHandler(OnLotteryWinner));
		SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_TRANSATION_DETAIL_LOTTERY, new SocketManager.MessageHandler(HandleLotteryTransactionDetail));

		// Named registrations start here. Keys are strings, not ints, and sub-ids are scoped to
		// their key, so sub-id 1 under "4" and sub-id 1 under "5" reach different handlers.
		string gameKey4 = "4";
		// Key "4" binds sub-ids 1–5, 7–10, 12, 14 and 15; nothing here is bound to 6, 11 or 13.
		// OnTexasPotList below shows the tagging convention: it is bound under 12 and sets its
		// event Id to 12.
		SocketManager.RegisterNamedHandler(gameKey4, 1, new SocketManager.MessageHandler(OnTexasHandCardSent));
		SocketManager.RegisterNamedHandler(gameKey4, 2, new SocketManager.MessageHandler(OnTexasPublicCards));
		SocketManager.RegisterNamedHandler(gameKey4, 3, new SocketManager.MessageHandler(OnTexasNoticeBet));
		SocketManager.RegisterNamedHandler(gameKey4, 4, new SocketManager.MessageHandler(OnTexasSendBet));
		SocketManager.RegisterNamedHandler(gameKey4, 5, new SocketManager.MessageHandler(HandleCompCards));
		SocketManager.RegisterNamedHandler(gameKey4, 7, new SocketManager.MessageHandler(OnTexasGameStart));
		SocketManager.RegisterNamedHandler(gameKey4, 8, new SocketManager.MessageHandler(HandleTexasStatusUpdate));
		SocketManager.RegisterNamedHandler(gameKey4, 9, new SocketManager.MessageHandler(OnTexasPreSelection));
		SocketManager.RegisterNamedHandler(gameKey4, 10, new SocketManager.MessageHandler(OnTexasPreselectionUpdate));
		SocketManager.RegisterNamedHandler(gameKey4, 12, new SocketManager.MessageHandler(OnTexasPotList));
		SocketManager.RegisterNamedHandler(gameKey4, 14, new SocketManager.MessageHandler(OnAddChips));
		SocketManager.RegisterNamedHandler(gameKey4, 15, new SocketManager.MessageHandler(ReplyIsOnline));

		// Key "5" uses the same sub-id set as key "4", handler for handler by name, and adds
		// sub-id 16. OnDominoAddChips, bound under 14, tags its event 14.
		string gameKey5 = "5";
		SocketManager.RegisterNamedHandler(gameKey5, 1, new SocketManager.MessageHandler(OnDominoSendHandCard));
		SocketManager.RegisterNamedHandler(gameKey5, 2, new SocketManager.MessageHandler(HandleSendPublicCards));
		SocketManager.RegisterNamedHandler(gameKey5, 3, new SocketManager.MessageHandler(OnDominoNoticeBet));
		SocketManager.RegisterNamedHandler(gameKey5, 4, new SocketManager.MessageHandler(HandleSendBetResult));
		SocketManager.RegisterNamedHandler(gameKey5, 5, new SocketManager.MessageHandler(HandleDominoCompCards));
		SocketManager.RegisterNamedHandler(gameKey5, 7, new SocketManager.MessageHandler(HandleDominoGameStart));
		SocketManager.RegisterNamedHandler(gameKey5, 8, new SocketManager.MessageHandler(HandleDominoGameStatus));
		SocketManager.RegisterNamedHandler(gameKey5, 9, new SocketManager.MessageHandler(HandlePreSelection));
		SocketManager.RegisterNamedHandler(gameKey5, 10, new SocketManager.MessageHandler(HandleUpdatePreselection));
		SocketManager.RegisterNamedHandler(gameKey5, 12, new SocketManager.MessageHandler(HandleUpdatePotList));
		SocketManager.RegisterNamedHandler(gameKey5, 14, new SocketManager.MessageHandler(OnDominoAddChips));
		SocketManager.RegisterNamedHandler(gameKey5, 15, new SocketManager.MessageHandler(OnDominoOnlineChecked));
		// Sub-id 16 is bound only under key "5" among the keys "4" and "5".
		SocketManager.RegisterNamedHandler(gameKey5, 16, new SocketManager.MessageHandler(OnDominoLastCard));

		// Key "6" lists its sub-ids out of numeric order: 12 first, and 8 after 13. The full set
		// is 1–9, 12, 13 and 15, with nothing bound to 10, 11 or 14.
		string gameKey6 = "6";
		SocketManager.RegisterNamedHandler(gameKey6, 12, new SocketManager.MessageHandler(OnPoker7QueryRoomList));
		SocketManager.RegisterNamedHandler(gameKey6, 1, new SocketManager.MessageHandler(OnPoker7CallIn));
		SocketManager.RegisterNamedHandler(gameKey6, 2, new SocketManager.MessageHandler(OnPoker7CallIn2));
		SocketManager.RegisterNamedHandler(gameKey6, 3, new SocketManager.MessageHandler(HandleSetFull));
		SocketManager.RegisterNamedHandler(gameKey6, 4, new SocketManager.MessageHandler(OnPoker7SendBet));
		SocketManager.RegisterNamedHandler(gameKey6, 5, new SocketManager.MessageHandler(OnSendBetNotify));
		SocketManager.RegisterNamedHandler(gameKey6, 6, new SocketManager.MessageHandler(HandlePoker7HandCard));
		SocketManager.RegisterNamedHandler(gameKey6, 7, new SocketManager.MessageHandler(HandleCompCards2));
		SocketManager.RegisterNamedHandler(gameKey6, 9, new SocketManager.MessageHandler(OnGameStart));
		SocketManager.RegisterNamedHandler(gameKey6, 13, new SocketManager.MessageHandler(OnPoker7RoomBackLobby));
		SocketManager.RegisterNamedHandler(gameKey6, 8, new SocketManager.MessageHandler(HandlePoker7CompCards));
		SocketManager.RegisterNamedHandler(gameKey6, 15, new SocketManager.MessageHandler(OnPoker7RefreshBalance));

		#region 轮盘
		// Key "7" binds every sub-id from 1 to 16, out of numeric order. By handler name, keys
		// "12" and "13" below use the same numbering: 1 bet, 2 confirm, 3 undo, 4 clear, 5 same
		// game, 6 double, 7 result, 8 start, 9 stop bet, 10 dealing, 11 room list, 12 back to
		// lobby, 13 history, 14 row history and 15 detail.
		string gameKey7 = "7";
		SocketManager.RegisterNamedHandler(gameKey7, 1, new SocketManager.MessageHandler(OnRouletteSendBet));
		SocketManager.RegisterNamedHandler(gameKey7, 12, new SocketManager.MessageHandler(HandleRoomBackLobby));
		SocketManager.RegisterNamedHandler(gameKey7, 6, new SocketManager.MessageHandler(HandleRouletteSendBet2x));
		SocketManager.RegisterNamedHandler(gameKey7, 3, new SocketManager.MessageHandler(HandleRouletteBetUndo));
		SocketManager.RegisterNamedHandler(gameKey7, 5, new SocketManager.MessageHandler(HandleSameGame));
		SocketManager.RegisterNamedHandler(gameKey7, 4, new SocketManager.MessageHandler(OnRouletteBetClear));
		SocketManager.RegisterNamedHandler(gameKey7, 8, new SocketManager.MessageHandler(HandleRouletteGameStart));
		SocketManager.RegisterNamedHandler(gameKey7, 2, new SocketManager.MessageHandler(HandleRouletteBetConfirm));
		SocketManager.RegisterNamedHandler(gameKey7, 7, new SocketManager.MessageHandler(HandleRouletteGameResult));
		SocketManager.RegisterNamedHandler(gameKey7, 10, new SocketManager.MessageHandler(HandleGameDealing));
		SocketManager.RegisterNamedHandler(gameKey7, 9, new SocketManager.MessageHandler(HandleRouletteStopBet));
		SocketManager.RegisterNamedHandler(gameKey7, 13, new SocketManager.MessageHandler(OnRouletteQueryHistory));
		SocketManager.RegisterNamedHandler(gameKey7, 11, new SocketManager.MessageHandler(HandleRouletteRoomList));
		SocketManager.RegisterNamedHandler(gameKey7, 14, new SocketManager.MessageHandler(OnRouletteRowHistory));
		SocketManager.RegisterNamedHandler(gameKey7, 15, new SocketManager.MessageHandler(OnRouletteHistoryDetail2));
		// Under keys "7" and "12", the bet-error handler is sub-id 16. Key "13" shifts it to 17
		// and uses 16 for ball history.
		SocketManager.RegisterNamedHandler(gameKey7, 16, new SocketManager.MessageHandler(HandleRouletteBetError));
		#endregion

		// This id-based binding sits between named blocks, but its key is the CommandCodes value
		// alone. Moving it within the method does not change which messages it receives.
		SocketManager.RegisterIdHandler(CommandCodes.CMD_LEAVE_NUMBERGAME_LOBBY, new SocketManager.MessageHandler(HandleLeaveNumberGameLobby));

		// Keys "8", "9", "10" and "11" share one numbering by handler name: 1 hand card, 2 bet, 3
		// same game, 4 lobby, 5 stand-up, 6 compare, 7 start, 8 status, 9 stop bet, 10 dealing, 11
		// add chips, 12 online check. Key "8" binds exactly 1–12.
		string gameKey8 = "8";
		SocketManager.RegisterNamedHandler(gameKey8, 1, new SocketManager.MessageHandler(OnDaduSendHandCard));
		SocketManager.RegisterNamedHandler(gameKey8, 2, new SocketManager.MessageHandler(OnDaduSendBet));
		SocketManager.RegisterNamedHandler(gameKey8, 3, new SocketManager.MessageHandler(HandleDaduWillSameGame));
		SocketManager.RegisterNamedHandler(gameKey8, 4, new SocketManager.MessageHandler(OnDaduWillLobby));
		SocketManager.RegisterNamedHandler(gameKey8, 5, new SocketManager.MessageHandler(OnDaduWillStandup));
		SocketManager.RegisterNamedHandler(gameKey8, 6, new SocketManager.MessageHandler(OnDaduCompCardsRes));
		SocketManager.RegisterNamedHandler(gameKey8, 7, new SocketManager.MessageHandler(HandleGameStart));
		SocketManager.RegisterNamedHandler(gameKey8, 8, new SocketManager.MessageHandler(OnDaduGameStatus));
		SocketManager.RegisterNamedHandler(gameKey8, 9, new SocketManager.MessageHandler(HandleDaduStopBet));
		SocketManager.RegisterNamedHandler(gameKey8, 10, new SocketManager.MessageHandler(OnDaduGameDealing));
		SocketManager.RegisterNamedHandler(gameKey8, 11, new SocketManager.MessageHandler(HandleAddChips));
		SocketManager.RegisterNamedHandler(gameKey8, 12, new SocketManager.MessageHandler(HandleIsOnlineQuery));

		// Key "9" binds 1–13. OnBandarQSendBet and OnBandarQWillSameGame, defined below, are bound
		// under 2 and 3 and tag their events with those same Ids.
		string gameKey9 = "9";
		SocketManager.RegisterNamedHandler(gameKey9, 1, new SocketManager.MessageHandler(HandleBandarQSendHandCard));
		SocketManager.RegisterNamedHandler(gameKey9, 2, new SocketManager.MessageHandler(OnBandarQSendBet));
		SocketManager.RegisterNamedHandler(gameKey9, 3, new SocketManager.MessageHandler(OnBandarQWillSameGame));
		SocketManager.RegisterNamedHandler(gameKey9, 4, new SocketManager.MessageHandler(OnBandarQWillLobby));
		SocketManager.RegisterNamedHandler(gameKey9, 5, new SocketManager.MessageHandler(OnBandarQStandup));
		SocketManager.RegisterNamedHandler(gameKey9, 6, new SocketManager.MessageHandler(HandleCompCardsResult));
		SocketManager.RegisterNamedHandler(gameKey9, 7, new SocketManager.MessageHandler(HandleBandarGameStart));
		SocketManager.RegisterNamedHandler(gameKey9, 8, new SocketManager.MessageHandler(OnBandarQGameStatus));
		SocketManager.RegisterNamedHandler(gameKey9, 9, new SocketManager.MessageHandler(HandleGameStopBet));
		SocketManager.RegisterNamedHandler(gameKey9, 10, new SocketManager.MessageHandler(HandleBandarQDealing));
		SocketManager.RegisterNamedHandler(gameKey9, 11, new SocketManager.MessageHandler(HandleBandarQAddChips));
		SocketManager.RegisterNamedHandler(gameKey9, 12, new SocketManager.MessageHandler(HandleIsOnlineQuery2));
		SocketManager.RegisterNamedHandler(gameKey9, 13, new SocketManager.MessageHandler(HandleShowCard));

		// Key "10" binds 1–11 and 13 but not 12, so no online-check handler is registered under
		// this key.
		string gameKey10 = "10";
		SocketManager.RegisterNamedHandler(gameKey10, 1, new SocketManager.MessageHandler(OnSendHandCard));
		SocketManager.RegisterNamedHandler(gameKey10, 2, new SocketManager.MessageHandler(HandleAduQSendBet));
		SocketManager.RegisterNamedHandler(gameKey10, 3, new SocketManager.MessageHandler(HandleAduQWillSameGame));
		SocketManager.RegisterNamedHandler(gameKey10, 4, new SocketManager.MessageHandler(HandleAduQWillLobby));
		SocketManager.RegisterNamedHandler(gameKey10, 5, new SocketManager.MessageHandler(OnAduQWillStandup));
		SocketManager.RegisterNamedHandler(gameKey10, 6, new SocketManager.MessageHandler(HandleAduCompCards));
		SocketManager.RegisterNamedHandler(gameKey10, 7, new SocketManager.MessageHandler(OnAduQGameStart));
		SocketManager.RegisterNamedHandler(gameKey10, 8, new SocketManager.MessageHandler(HandleGameStatus));
		SocketManager.RegisterNamedHandler(gameKey10, 9, new SocketManager.MessageHandler(HandleAduQStopBet));
		SocketManager.RegisterNamedHandler(gameKey10, 10, new SocketManager.MessageHandler(HandleGameDealingAdu));
		SocketManager.RegisterNamedHandler(gameKey10, 11, new SocketManager.MessageHandler(OnAddChipsNotify));
		SocketManager.RegisterNamedHandler(gameKey10, 13, new SocketManager.MessageHandler(HandleShowCard2));

		// Key "11" binds 1–12 in the shared numbering. OnSakongWillLobby2 and OnSakongGameStart2
		// below tag their events 4 and 7, matching the lobby and start sub-ids here.
		string gameKey11 = "11";
		SocketManager.RegisterNamedHandler(gameKey11, 1, new SocketManager.MessageHandler(HandleSendHandCard));
		SocketManager.RegisterNamedHandler(gameKey11, 2, new SocketManager.MessageHandler(HandleSakongBet));
		SocketManager.RegisterNamedHandler(gameKey11, 3, new SocketManager.MessageHandler(HandleSakongWillSameGame));
		SocketManager.RegisterNamedHandler(gameKey11, 4, new SocketManager.MessageHandler(OnSakongWillLobby));
		SocketManager.RegisterNamedHandler(gameKey11, 5, new SocketManager.MessageHandler(OnStandupNotify));
		SocketManager.RegisterNamedHandler(gameKey11, 6, new SocketManager.MessageHandler(HandleCompCardsResult2));
		SocketManager.RegisterNamedHandler(gameKey11, 7, new SocketManager.MessageHandler(OnSakongGameStart));
		SocketManager.RegisterNamedHandler(gameKey11, 8, new SocketManager.MessageHandler(HandleSakongGameStatus));
		SocketManager.RegisterNamedHandler(gameKey11, 9, new SocketManager.MessageHandler(HandleSakongStopBetNotify));
		SocketManager.RegisterNamedHandler(gameKey11, 10, new SocketManager.MessageHandler(HandleSakongDealing));
		SocketManager.RegisterNamedHandler(gameKey11, 11, new SocketManager.MessageHandler(OnSakongAddChips));
		SocketManager.RegisterNamedHandler(gameKey11, 12, new SocketManager.MessageHandler(HandleIsOnlineSakong));

		string gameKey12 = "12";
		SocketManager.RegisterNamedHandler(gameKey12, 1, new SocketManager.MessageHandler(HandleSendBet));
		SocketManager.RegisterNamedHandler(gameKey12, 12, new SocketManager.MessageHandler(HandleRoomBackToLobby));
		SocketManager.RegisterNamedHandler(gameKey12, 6, new SocketManager.MessageHandler(HandleSendBet2x));
		SocketManager.RegisterNamedHandler(gameKey12, 3, new SocketManager.MessageHandler(OnPrisalixSendBetUndo));
		SocketManager.RegisterNamedHandler(gameKey12, 5, new SocketManager.MessageHandler(HandleSendSameGame));
		SocketManager.RegisterNamedHandler(gameKey12, 4, new SocketManager.MessageHandler(HandleSendBetClear));
		SocketManager.RegisterNamedHandler(gameKey12, 8, new SocketManager.MessageHandler(OnPrisalixGameStart));
		SocketManager.RegisterNamedHandler(gameKey12, 2, new SocketManager.MessageHandler(OnPrisalixSendBetConfirm));
		SocketManager.RegisterNamedHandler(gameKey12, 10, new SocketManager.MessageHandler(OnPrisalixDealing));
		SocketManager.RegisterNamedHandler(gameKey12, 9, new SocketManager.MessageHandler(OnPrisalixGameStopBet));
		SocketManager.RegisterNamedHandler(gameKey12, 7, new SocketManager.MessageHandler(OnPrisalixGameResult));
		SocketManager.RegisterNamedHandler(gameKey12, 13, new SocketManager.MessageHandler(OnPrisalixBallListQueried));
		// Handler names are reused across keys. Under key "12", sub-id 11 goes to a handler named
		// for Game7, and sub-ids 14 and 15 go to handlers named for Roulette.
		SocketManager.RegisterNamedHandler(gameKey12, 11, new SocketManager.MessageHandler(HandleQueryRoomListGame7));
		SocketManager.RegisterNamedHandler(gameKey12, 14, new SocketManager.MessageHandler(HandleRouletteRowHistoryUpdate));
		SocketManager.RegisterNamedHandler(gameKey12, 15, new SocketManager.MessageHandler(OnRouletteHistoryDetail));
		SocketManager.RegisterNamedHandler(gameKey12, 16, new SocketManager.MessageHandler(OnPrisalixBetError));

		string gameKey13 = "13";
		SocketManager.RegisterNamedHandler(gameKey13, 1, new SocketManager.MessageHandler(HandleSicboSendBet));
		SocketManager.RegisterNamedHandler(gameKey13, 12, new SocketManager.MessageHandler(HandleSicboBackLobby));
		SocketManager.RegisterNamedHandler(gameKey13, 6, new SocketManager.MessageHandler(OnSicboBet2X));
		SocketManager.RegisterNamedHandler(gameKey13, 3, new SocketManager.MessageHandler(HandleSicboBetUndo));
		SocketManager.RegisterNamedHandler(gameKey13, 5, new SocketManager.MessageHandler(OnSicboSameGame));
		SocketManager.RegisterNamedHandler(gameKey13, 4, new SocketManager.MessageHandler(OnSicboBetClear));
		SocketManager.RegisterNamedHandler(gameKey13, 8, new SocketManager.MessageHandler(OnSicboGameStart));
		SocketManager.RegisterNamedHandler(gameKey13, 2, new SocketManager.MessageHandler(HandleSicboBetConfirm));
		SocketManager.RegisterNamedHandler(gameKey13, 10, new SocketManager.MessageHandler(HandleSicboDealing));
		SocketManager.RegisterNamedHandler(gameKey13, 9, new SocketManager.MessageHandler(OnSicboStopBetNotified));
		SocketManager.RegisterNamedHandler(gameKey13, 13, new SocketManager.MessageHandler(OnSicboHistoryQuery));
		SocketManager.RegisterNamedHandler(gameKey13, 7, new SocketManager.MessageHandler(OnSicboGameResult));
		SocketManager.RegisterNamedHandler(gameKey13, 11, new SocketManager.MessageHandler(HandleQueryRoomList));
		// Under key "13", sub-id 16 goes to OnSicboBallHistory rather than a bet-error handler.
		// Bet error moves to 17 below.
		SocketManager.RegisterNamedHandler(gameKey13, 16, new SocketManager.MessageHandler(OnSicboBallHistory));
		SocketManager.RegisterNamedHandler(gameKey13, 14, new SocketManager.MessageHandler(OnRouletteRowHistory2));
		SocketManager.RegisterNamedHandler(gameKey13, 15, new SocketManager.MessageHandler(OnQueryHistoryDetail));
		SocketManager.RegisterNamedHandler(gameKey13, 17, new SocketManager.MessageHandler(HandleSicboBetError));

		// Key "14" numbers its sub-ids differently from the other card keys: start is 5, status 6
		// and room list 9. Sub-ids 2, 12, 13 and 14 are unbound. OnBig2GameStatus below is bound
		// under 6 and tags its event Id 6.
		string gameKey14 = "14";
		SocketManager.RegisterNamedHandler(gameKey14, 9, new SocketManager.MessageHandler(HandleBig2RoomList));
		SocketManager.RegisterNamedHandler(gameKey14, 10, new SocketManager.MessageHandler(HandleBig2RoomDetail));
		SocketManager.RegisterNamedHandler(gameKey14, 1, new SocketManager.MessageHandler(OnBig2HandCardSent));
		SocketManager.RegisterNamedHandler(gameKey14, 3, new SocketManager.MessageHandler(HandleBigTwoSendBet));
		SocketManager.RegisterNamedHandler(gameKey14, 5, new SocketManager.MessageHandler(OnBig2GameStart));
		SocketManager.RegisterNamedHandler(gameKey14, 6, new SocketManager.MessageHandler(OnBig2GameStatus));
		SocketManager.RegisterNamedHandler(gameKey14, 15, new SocketManager.MessageHandler(HandleIsOnline));
		SocketManager.RegisterNamedHandler(gameKey14, 4, new SocketManager.MessageHandler(HandleCompCardsResponse));
		SocketManager.RegisterNamedHandler(gameKey14, 7, new SocketManager.MessageHandler(OnBig2WillLobby));
		SocketManager.RegisterNamedHandler(gameKey14, 8, new SocketManager.MessageHandler(OnWillStandup));
		SocketManager.RegisterNamedHandler(gameKey14, 11, new SocketManager.MessageHandler(OnBig2CancelAutoplay));

		// RegisterHandlers runs inside this method, after the key "14" block and before key "30".
		// Whatever it binds is in place once RegisterLobbyHandlers returns.
		RegisterHandlers();

		// Key "30" binds 1, 2, 7, 8, 9, 12, 13, 14 and 16 through 20. Sub-id 9 is bound to
		// OnNoOpMessage.
		string gameKey30 = "30";
		SocketManager.RegisterNamedHandler(gameKey30, 1, new SocketManager.MessageHandler(OnJokerGameStart));
		SocketManager.RegisterNamedHandler(gameKey30, 2, new SocketManager.MessageHandler(OnJokerHoldCard));
		SocketManager.RegisterNamedHandler(gameKey30, 7, new SocketManager.MessageHandler(OnJokerRoomListQueried));
		SocketManager.RegisterNamedHandler(gameKey30, 9, new SocketManager.MessageHandler(OnNoOpMessage));
		SocketManager.RegisterNamedHandler(gameKey30, 13, new SocketManager.MessageHandler(HandleJokerGambleSelect));
		SocketManager.RegisterNamedHandler(gameKey30, 12, new SocketManager.MessageHandler(OnJokerGambleSelectReplay));
		SocketManager.RegisterNamedHandler(gameKey30, 14, new SocketManager.MessageHandler(HandleExitGamble));
		SocketManager.RegisterNamedHandler(gameKey30, 17, new SocketManager.MessageHandler(OnCoinsSavedNotify));
		SocketManager.RegisterNamedHandler(gameKey30, 16, new SocketManager.MessageHandler(OnGmMessage));
		SocketManager.RegisterNamedHandler(gameKey30, 8, new SocketManager.MessageHandler(HandleJokerLeave));
		SocketManager.RegisterNamedHandler(gameKey30, 18, new SocketManager.MessageHandler(HandleRefreshBalanceJoker));
		SocketManager.RegisterNamedHandler(gameKey30, 19, new SocketManager.MessageHandler(HandleJokerJackpot));
		SocketManager.RegisterNamedHandler(gameKey30, 20, new SocketManager.MessageHandler(OnRoomGameLog));

		// Key "40" has only three sub-ids: 1 for lottery messages, 11 for the country list and 12
		// for returning to the lobby.
		string gameKey40 = "40";
		SocketManager.RegisterNamedHandler(gameKey40, 1, new SocketManager.MessageHandler(OnLotteryMessage));
		SocketManager.RegisterNamedHandler(gameKey40, 12, new SocketManager.MessageHandler(OnLobbyBackNotify));
		SocketManager.RegisterNamedHandler(gameKey40, 11, new SocketManager.MessageHandler(HandleLotteryCountryList));

	}

	/// <summary>
	/// Passes the slot-game handlers to SocketManager's ClearHandlerById and ClearNamedHandler, not
	/// to the Register methods used above. It makes one id-based call for
	/// CMD_SINGLG_GAME_GLOBAL_MSG, then the key "17" to "20" blocks. Two more id-based lobby codes
	/// follow key "17". Each call pairs a key and sub-id with a newly built delegate, in the same
	/// form as registration.
	/// </summary>
	private void RegisterSingleGameHandlers()
	{
		SocketManager.ClearHandlerById(CommandCodes.CMD_SINGLG_GAME_GLOBAL_MSG, new SocketManager.MessageHandler(HandleGlobalGameMessage));
		// gameKey is reused for keys "17", "18", "19" and "20". Each block reassigns it before its
		// own calls, so adding calls above a reassignment files them under the previous key.
		string gameKey = "17";
		// By handler name, keys "17" to "20" share some meanings: 7 room list, 1 game start, 8
		// leave, 10 change bet and 15 auto times.
		SocketManager.ClearNamedHandler(gameKey, 7, new SocketManager.MessageHandler(OnDragons5QueryRoomList));
		SocketManager.ClearNamedHandler(gameKey, 1, new SocketManager.MessageHandler(OnDragonsGameStart));
		SocketManager.ClearNamedHandler(gameKey, 2, new SocketManager.MessageHandler(OnDragonsSmallGameStart));
		SocketManager.ClearNamedHandler(gameKey, 3, new SocketManager.MessageHandler(HandleJackpotPool));
		SocketManager.ClearNamedHandler(gameKey, 4, new SocketManager.MessageHandler(OnDragons5GameStartJackpot));
		SocketManager.ClearNamedHandler(gameKey, 5, new SocketManager.MessageHandler(OnDragonsJackpotTurnover));
		SocketManager.ClearNamedHandler(gameKey, 6, new SocketManager.MessageHandler(OnDragonsSmallGameSelect));
		SocketManager.ClearNamedHandler(gameKey, 8, new SocketManager.MessageHandler(OnDragonsLeave));
		SocketManager.ClearNamedHandler(gameKey, 10, new SocketManager.MessageHandler(OnDragons5ChangeBetBroadcast));
		SocketManager.ClearNamedHandler(gameKey, 12, new SocketManager.MessageHandler(OnDragons5GambleSelectStart));
		SocketManager.ClearNamedHandler(gameKey, 13, new SocketManager.MessageHandler(HandleGambleSelect));
		SocketManager.ClearNamedHandler(gameKey, 14, new SocketManager.MessageHandler(NotifyGambleEnd));
		SocketManager.ClearNamedHandler(gameKey, 15, new SocketManager.MessageHandler(HandleSetAutoTimesDragons));
		// Balance refresh is sub-id 18 under keys "17", "19" and "20", but 17 under key "18",
		// where 18 goes to OnTelriVexReset.
		SocketManager.ClearNamedHandler(gameKey, 18, new SocketManager.MessageHandler(HandleRefreshBalance));
		SocketManager.ClearNamedHandler(gameKey, 19, new SocketManager.MessageHandler(NotifyEventNineteen));
		// These two id-based codes sit after the key "17" block, but gameKey has no bearing on
		// them; they are keyed only by CommandCodes value.
		SocketManager.ClearHandlerById(CommandCodes.CMD_LOBBY_QUERY_SOLTINFO, new SocketManager.MessageHandler(HandleSlotInfo));
		SocketManager.ClearHandlerById(CommandCodes.CMD_LOBBY_WORD_DRAGONS5, new SocketManager.MessageHandler(ShowNoticeMessage));
		gameKey = "18";
		SocketManager.ClearNamedHandler(gameKey, 7, new SocketManager.MessageHandler(HandleTelriVexRoomList));
		SocketManager.ClearNamedHandler(gameKey, 1, new SocketManager.MessageHandler(HandleTelriVexGameStart));
		SocketManager.ClearNamedHandler(gameKey, 2, new SocketManager.MessageHandler(OnTelriVexSmallGameStart));
		SocketManager.ClearNamedHandler(gameKey, 8, new SocketManager.MessageHandler(OnTelriVexLeave));
		SocketManager.ClearNamedHandler(gameKey, 10, new SocketManager.MessageHandler(OnTelriVexChangeBet));
		SocketManager.ClearNamedHandler(gameKey, 15, new SocketManager.MessageHandler(HandleSetAutoTimes));
		SocketManager.ClearNamedHandler(gameKey, 17, new SocketManager.MessageHandler(HandleRefreshBalance2));
		SocketManager.ClearNamedHandler(gameKey, 18, new SocketManager.MessageHandler(OnTelriVexReset));
		gameKey = "19";
		SocketManager.ClearNamedHandler(gameKey, 7, new SocketManager.MessageHandler(HandleRoomListQuery));
		SocketManager.ClearNamedHandler(gameKey, 1, new SocketManager.MessageHandler(OnSuperDragonGameStart));
		SocketManager.ClearNamedHandler(gameKey, 8, new SocketManager.MessageHandler(HandleSuperDragonLeave));
		SocketManager.ClearNamedHandler(gameKey, 10, new SocketManager.MessageHandler(OnSuperDragonChangeBet));
		SocketManager.ClearNamedHandler(gameKey, 15, new SocketManager.MessageHandler(HandleSuperDragonAutoTimes));
		SocketManager.ClearNamedHandler(gameKey, 18, new SocketManager.MessageHandler(HandleRefreshBalance3));
		// Sub-id 19 is hold-reel under both key "19" and key "20". OnSuperDragonHoldReel below
		// tags its SuperDragonEvent2 with 19 to match.
		SocketManager.ClearNamedHandler(gameKey, 19, new SocketManager.MessageHandler(OnSuperDragonHoldReel));
		gameKey = "20";
		SocketManager.ClearNamedHandler(gameKey, 7, new SocketManager.MessageHandler(OnSuperDragonRoomList));
		SocketManager.ClearNamedHandler(gameKey, 1, new SocketManager.MessageHandler(OnSuperDragonGameStart2));
		SocketManager.ClearNamedHandler(gameKey, 8, new SocketManager.MessageHandler(OnSuperDragonDeluxeLeave));
		SocketManager.ClearNamedHandler(gameKey, 10, new SocketManager.MessageHandler(HandleSuperDragonDeluxeChangeBet));
		SocketManager.ClearNamedHandler(gameKey, 15, new SocketManager.MessageHandler(OnSuperDragonSetAutoTimes));
		SocketManager.ClearNamedHandler(gameKey, 18, new SocketManager.MessageHandler(OnSuperDragonRefreshBalance));
		SocketManager.ClearNamedHandler(gameKey, 19, new SocketManager.MessageHandler(HandleHoldReel));
	}

	/// <summary>
	/// 设置QuickSeat
	/// </summary>
	/// <param name="a"></param>
	public void SetQuickSeatInfoBody(ClientProto.SC_CMD_QUICKSEAT_INFO_body a)
	{
		// Overwrites quickSeatInfo with the given body. OnQuickSeatInfo calls this before raising
		// EventType_GameRoomRefresh, whose payload is null, so listeners must read this field for
		// the new data.
		quickSeatInfo = a;
	}


	#region 轮盘
	/// <summary>
	/// Wraps a roulette row-history payload in a SicboEvent rather than a roulette event. Its Id of
	/// 14 matches the row-history sub-id under keys "7", "12" and "13". Listeners tell it apart
	/// only by event type and Id, and no logicSeq check runs.
	/// </summary>
	private void OnRouletteRowHistory3(JsonEnvelope packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			// privatedata is a JSON string nested inside the already-parsed envelope, so it is
			// parsed a second time into the game-specific type.
			RouletteProto.SC_SUBS_QUERY_ROW_HISTORY row = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROW_HISTORY>(ret.body.privatedata);

			SicboEvent result = new SicboEvent();
			result.Id = 14;
			result.rowHistory = row;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}

	}
	#endregion

	/// <summary>
	/// 修改nickname
	/// </summary>
	public void RequestChangeNickname(string Name)
	{
		// The wait page opens before the request is built and sent, so it is already up when
		// SendRaw is called.
		PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
		ClientProto.CS_CMD_CHANGE_NICKNAME request = new ClientProto.CS_CMD_CHANGE_NICKNAME();
		// Replies come back through the handler bound to CMD_CHANGE_NICKNAME.
		request.cmd = (int)CommandCodes.CMD_CHANGE_NICKNAME;
		request.body = new ClientProto.CS_CMD_CHANGE_NICKNAME_body();
		request.body.nickName = Name;
		// JsonUtility.ToJson writes only fields Unity can serialize. The request and body types
		// must therefore be serializable for cmd and nickName to appear in the outgoing JSON.
		string json = JsonUtility.ToJson(request);
		SocketManager.SendRaw(json, false);
	}

	private void OnDragons5RoomList(JsonEnvelope packet)
	{
		// The wait page is closed before the null check, so it closes even when packet is null and
		// no event is sent.
		PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
		print("HandQueryRoomListEvent_Game7 ok");
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			Dragons5Proto.SC_SUBS_QUERY_ROOMLIST row = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_QUERY_ROOMLIST>(ret.body.privatedata);
			Dragons5RoomListEvent result = new Dragons5RoomListEvent();
			result.RoomList = row;
			// Unlike the other game handlers in this file, the parsed room list goes out as
			// SC_OPEN_ALL_ROOM rather than GameStatusChange, and no Id is set. It corresponds to
			// room-list sub-id 7 under key "17".
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.SC_OPEN_ALL_ROOM, result);
		}
	}

	void OnBandarQWillSameGame(JsonEnvelope packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			BandarQProto.SC_SUBS_WILL_SAME_GAME row = JsonUtility.FromJson<BandarQProto.SC_SUBS_WILL_SAME_GAME>(ret.body.privatedata);
			BandarQEvent result = new BandarQEvent();
			// Id 3 equals the sub-id this handler is bound to under key "9", the same-game slot in
			// the shared numbering.
			result.Id = 3;
			result.WillSameGame = row;

			// CheckLogicSeq gets the parsed logicSeq before listeners receive the event. In this
			// file, the key "4", "5", "8", "9" and "11" handlers make this call, while the slot,
			// Big2, Sicbo and room-list handlers do not.
			CheckLogicSeq(row.logicSeq);

			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}
	}

	private void OnQuickSeatInfo(JsonEnvelope packet)
	{
		Debug.LogError("HandQuickSeatInfoMsgEvent");
		if (packet != null)
		{
			ClientProto.SC_CMD_QUICKSEAT_INFO ret = packet.Parse<ClientProto.SC_CMD_QUICKSEAT_INFO>();
			// The refresh event fires only when Parse returns a non-null result. The new data
			// travels through quickSeatInfo, not through the event.
			if (ret != null)
			{
				SetQuickSeatInfoBody(ret.body);
				LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.EventType_GameRoomRefresh, null);
			}
		}
	}

	void NotifyRoomSitdown(int wTableNo,ClientProto.SC_CMD_ROOM_SITDOWN_body a)
	{
		// Packs wTableNo into chairId and the member body into a RoomSitdownEvent, then broadcasts
		// it as LET_UPDATE_ROOM_SIT_DOWN_EVENT. Neither argument is checked.
		RoomSitdownEvent result = new RoomSitdownEvent();
		result.chairId = wTableNo;
		result.memberInfo = a;

		LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.LET_UPDATE_ROOM_SIT_DOWN_EVENT, result);
	}

	/// <summary>
	/// 修改头像
	/// </summary>
	private void OnChangeHead(JsonEnvelope packet)
	{

		// NetTipsPagePrefab is closed before the null check, so it closes even for a null packet.
		// The request builders in this file open WaitTipsPagePrefab instead.
		PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
		if(packet !=null){
			ClientProto.SC_CMD_CHANGE_HEAD ret = packet.Parse<ClientProto.SC_CMD_CHANGE_HEAD>();
			ClientProto.AccountBaseInfo info = LoginManager.GetInstance().GetAccountInfo();
			// The new headicon is written into the icon field of the object GetAccountInfo
			// returns, and only then is HandHeadIconChanged sent. The event carries no payload, so
			// listeners read the icon from LoginManager.
			info.icon = ret.body.headicon;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.HandHeadIconChanged, null);

		}
	}

	void OnDaduGameDealing(JsonEnvelope packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			DaduProto.SC_SUBS_GAME_DEALING row = JsonUtility.FromJson<DaduProto.SC_SUBS_GAME_DEALING>(ret.body.privatedata);
			DaduEvent result = new DaduEvent();
			// Id 10 equals the dealing sub-id this handler is bound to under key "8".
			result.Id = 10;
			result.GameDealing = row;

			CheckLogicSeq(row.logicSeq);

			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);

		}
	}

	void OnSakongGameStart2(JsonEnvelope packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			SAKONGProto.SC_SUBS_GAME_START row = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_START>(ret.body.privatedata);
			SakongEvent result = new SakongEvent();
			// Id 7 is the game-start sub-id in the shared numbering of keys "8" to "11".
			result.Id = 7;
			result.GameStart = row;

			// logicSeq is read through result.GameStart, which was just set to row, so it is the
			// same value the other handlers read from row.
			CheckLogicSeq(result.GameStart.logicSeq);

			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}
	}

	private void OnQueryGameHistoryAduq(JsonEnvelope packet)
	{
		// The popup closes before any parsing, whether or not the packet or its parsed result is
		// null.
		PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
		if (packet != null)
		{
			ClientProto.SC_CMD_QUERY_GAMEHISTORY recv = packet.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
			if (recv != null)
			{
				GameHistoryEvent result = new GameHistoryEvent();
				result.msgHistory = new List<string>();
				result.msgHistory.Clear();
				// Copies hisList into the new list in order: a two-entry hisList becomes a
				// two-entry msgHistory in the same order. An empty hisList still sends
				// UpdateGameResult, with an empty list.
				for (int i = 0; i < recv.body.hisList.Length; i++)
				{
					result.msgHistory.Add(recv.body.hisList[i]);
				}
				LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.UpdateGameResult, result);
			}

		}

	}

	/// <summary>
	/// 提款
	/// </summary>
	/// <param name="withdraw"></param>
	public void RequestDoingWithdraw(long withdraw)
	{
		Debug.LogError("SendDoingWithdraw:"+withdraw);
		// The reply to this request arrives through OnWithdrawDoing, the handler bound to
		// CMD_DOING_BANK_WTIHDRAW in RegisterLobbyHandlers.
		PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
		ClientProto.CS_CMD_DOING_BANK_WITHDRAW request = new ClientProto.CS_CMD_DOING_BANK_WITHDRAW();
		// The amount is sent as a long in the currency units the server expects.
		request.cmd = (int)CommandCodes.CMD_DOING_BANK_WTIHDRAW;
		request.body = new ClientProto.CS_CMD_DOING_BANK_WITHDRAW_body();
		request.body.withdrawAmount = withdraw;
		string json = JsonUtility.ToJson(request);
		SocketManager.SendRaw(json, false);
	}

	/// <summary>
	/// 离开游戏   TelriVexCoin
	/// </summary>
	/// <param name="packet"></param>
	void OnTelriVexLeave2(JsonEnvelope  packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			TelriVexProto.SC_SUBS_LEAVE row = JsonUtility.FromJson<TelriVexProto.SC_SUBS_LEAVE>(ret.body.privatedata);
			TelriVexEvent result = new TelriVexEvent();
			// Id 8 matches the leave sub-id used for the TelriVex key in the slot tables.
			result.Id = 8;
			result.leave = row;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}


	}

	void OnTelriVexRefreshBalance(JsonEnvelope packet)
	{
		if (packet != null)
		{
			// This handles the TelriVex balance refresh. Id 17 matches the sub-id used for it in
			// the slot tables.
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			TelriVexProto.SC_SUBS_REFRESH_BALANCE row = JsonUtility.FromJson<TelriVexProto.SC_SUBS_REFRESH_BALANCE>(ret.body.privatedata);
			TelriVexEvent result = new TelriVexEvent();
			result.Id = 17;
			result.RefreshBalance = row;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}
	}

	/// <summary>
	/// 查询转账记录:贏輸
	/// </summary>
	/// <param name="trans"></param>
	/// <param name="date"></param>
	/// <param name="hcal"></param>
	public void RequestQueryTransWinlose(int trans, string date, int hcal)
	{
		// date goes into the body as queryDate and hcal as hal. The reply comes back under
		// CMD_QUERY_TRANS_WINLOSE to HandleQueryTransWinLose.
		PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
		ClientProto.CS_CMD_QUERY_TRANS_WINLOSE request = new ClientProto.CS_CMD_QUERY_TRANS_WINLOSE();
		request.cmd = (int)CommandCodes.CMD_QUERY_TRANS_WINLOSE;
		request.body = new ClientProto.CS_CMD_QUERY_TRANS_WINLOSE_body();
		request.body.queryDate = date;
		request.body.hal = hcal;

		string json = JsonUtility.ToJson(request);
		SocketManager.SendRaw(json, false);

	}

	/// <summary>
	/// 回应账户余额
	/// </summary>
	/// <param name="packet"></param>
	private void OnCheckBalance(JsonEnvelope packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_CHECK_BALANCE ret = packet.Parse<ClientProto.SC_CMD_CHECK_BALANCE>();
			// The balance is stored before ASK_QUERY_BALANCE is raised, so listeners reading
			// LoginManager see the new amount. The event itself carries nothing.
			LoginManager.GetInstance().SetCoinAmount(ret.body.balance);
			Debug.LogError("balanceGet:"+ret.body.balance);
			//帳戶餘額回复
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.ASK_QUERY_BALANCE, null);
		}
	}

	void OnSakongWillLobby2(JsonEnvelope packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			SAKONGProto.SC_SUBS_WILL_LOBBY row = JsonUtility.FromJson<SAKONGProto.SC_SUBS_WILL_LOBBY>(ret.body.privatedata);
			SakongEvent result = new SakongEvent();
			// Id 4 is the lobby sub-id in the shared numbering of keys "8" to "11".
			result.Id = 4;
			result.WillLobby = row;

			CheckLogicSeq(row.logicSeq);

			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}
	}

	void OnTexasPotList(JsonEnvelope packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			TexaspokerProto.SC_SUBS_UPDATE_POTLIST row = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_UPDATE_POTLIST>(ret.body.privatedata);
			TexasEvent result = new TexasEvent();
			// Id 12 matches the pot-list sub-id under key "4", so listeners switch on the same
			// number the dispatch table uses.
			result.Id = 12;
			result.PotList = row;

			CheckLogicSeq(row.logicSeq);

			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}
	}

	void OnSuperDragonGameStart(JsonEnvelope packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			SuperDragonProto.SC_SUBS_GAME_START row = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_GAME_START>(ret.body.privatedata);
			SuperDragonEvent2 result = new SuperDragonEvent2();
			// SuperDragonEvent2 carries its tag in m_iGame_MSG_ID rather than Id. The value 1 is
			// the game-start sub-id under keys "19" and "20".
			result.m_iGame_MSG_ID = 1;
			result.gameStart = row;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}
	}

	void OnSuperDragonHoldReel(JsonEnvelope packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			SuperDragonProto.SC_SUBS_HOLD_REEL row = JsonUtility.FromJson<SuperDragonProto.SC_SUBS_HOLD_REEL>(ret.body.privatedata);
			SuperDragonEvent2 result = new SuperDragonEvent2();
			result.m_iGame_MSG_ID = 19;
			result.holdReel = row;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}
	}


	void OnDominoSendPublicCards(JsonEnvelope  packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			DominoProto.SC_SUBS_SEND_PUBLIC_CARDS row = JsonUtility.FromJson<DominoProto.SC_SUBS_SEND_PUBLIC_CARDS>(ret.body.privatedata);
			DominoEvent result = new DominoEvent();
			// Id 2 matches the public-cards sub-id under key "5", which is also sub-id 2 under key
			// "4".
			result.Id = 2;
			result.sendPublicCards = row;

			CheckLogicSeq(row.logicSeq);

			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}
	}

	void OnDominoAddChips(JsonEnvelope packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			DominoProto.SC_SUBS_ADD_CHIPS row = JsonUtility.FromJson<DominoProto.SC_SUBS_ADD_CHIPS>(ret.body.privatedata);
			DominoEvent result = new DominoEvent();
			// Id 14 matches the add-chips sub-id under key "5". In keys "8" to "11", add chips
			// uses 11 instead.
			result.Id = 14;
			result.addChips = row;

			CheckLogicSeq(row.logicSeq);

			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}
	}


	void OnBig2GameStatus(JsonEnvelope packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			Big2Proto.SC_SUBS_GAME_STATUS row = JsonUtility.FromJson<Big2Proto.SC_SUBS_GAME_STATUS>(ret.body.privatedata);
			Big2Event result = new Big2Event();
			// Id 6 is the status sub-id under key "14", whose numbering differs from the other
			// card keys. No logicSeq check is made here.
			result.Id = 6;
			result.gameStatus = row;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}
	}


	void OnSicboGameResult2(JsonEnvelope  packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			SICBOProto.SC_SUBS_GAME_RESULET row = JsonUtility.FromJson<SICBOProto.SC_SUBS_GAME_RESULET>(ret.body.privatedata);
			SicboEvent result = new SicboEvent();
			// Id 7 is the result sub-id under key "13", the same number keys "7" and "12" use for
			// their result handlers.
			result.Id = 7;
			result.GameResult = row;
			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}
	}


	void OnBandarQSendBet(JsonEnvelope  packet)
	{
		if (packet != null)
		{
			ClientProto.SC_CMD_GAME_MESSAGE ret = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
			BandarQProto.SC_SUBS_SEND_BET row = JsonUtility.FromJson<BandarQProto.SC_SUBS_SEND_BET>(ret.body.privatedata);
			BandarQEvent  result = new BandarQEvent();
			// Id 2 is the bet sub-id under key "9". As in the other BandarQ handler above,
			// logicSeq is checked before the event goes to listeners.
			result.Id = 2;
			result.SendBet = row;

			CheckLogicSeq(row.logicSeq);

			LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, result);
		}
	}
}
