/*
 * Maps server command codes and per-game sub-ids to LobbyManager handler methods. It also holds a
 * set of those handlers and a few request senders. Incoming packets arrive as a JsonEnvelope. Game
 * handlers unwrap an SC_CMD_GAME_MESSAGE, deserialize its body.privatedata string with JsonUtility
 * into a game-specific proto type, wrap it in a game event with a numeric Id, and raise it through
 * the GlobalEventNotify singleton, mostly as GameEventType.GameStatusChange. Senders build a
 * ClientProto or game proto object, serialize it with JsonUtility, and pass it to
 * SocketManager.SendRaw or PageManager.SendGameCommandAlt. Several senders open the wait-tips
 * page, and some handlers close a tips popup before reading the packet.
 */
using Big2Proto;
using ClientProto;
using DominoProto;
using PRISALIXProto;
using RouletteProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    /// <summary>
    /// Pairs every message this lobby handles with its handler. Lobby-wide messages go through
    /// SocketManager.ClearHandlerById, keyed by a CommandCodes value. Per-game messages go through
    /// SocketManager.ClearNamedHandler, keyed by a string game id plus an integer sub-id. Each call
    /// builds a fresh MessageHandler delegate over an instance method of this object. The sub-id,
    /// not the order of the lines, ties a handler to a message. That is why roulette can list 12
    /// before 6. To add a message, give its code or game id and sub-id one line here, and add a
    /// handler with the JsonEnvelope signature.
    /// </summary>
    private void RegisterCommandHandlers()
    {
        // These lobby-level entries cover room lists, profile changes, jackpot pushes, seating,
        // history, bank, mail and lottery queries. Each one is keyed only by its CommandCodes
        // constant, with no game id.
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_ROOMLIST, new SocketManager.MessageHandler(OnQueryRoomList));
        SocketManager.ClearHandlerById(CommandCodes.CMD_CHANGE_PASSWD, new SocketManager.MessageHandler(OnChangePassword));
        SocketManager.ClearHandlerById(CommandCodes.CMD_CHANGE_HEAD, new SocketManager.MessageHandler(OnChangeHead));
        SocketManager.ClearHandlerById(CommandCodes.CMD_CHANGE_NICKNAME, new SocketManager.MessageHandler(OnChangeNicknameResponse));
        SocketManager.ClearHandlerById(CommandCodes.CMD_JACKPOT_PUSH, new SocketManager.MessageHandler(OnJackpotPush));
        SocketManager.ClearHandlerById(CommandCodes.CMD_AUTO_SITDOWN, new SocketManager.MessageHandler(OnAutoSitdown));
        SocketManager.ClearHandlerById(CommandCodes.CMD_ROOM_ENTER, new SocketManager.MessageHandler(HandleRoomEnter));
        SocketManager.ClearHandlerById(CommandCodes.CMD_ROOM_STANDUP, new SocketManager.MessageHandler(OnRoomStandUpReply));
        SocketManager.ClearHandlerById(CommandCodes.CMD_ROOM_SITDOWN, new SocketManager.MessageHandler(OnRoomSitDown));
        SocketManager.ClearHandlerById(CommandCodes.CMD_ROOM_COUNTDOWN, new SocketManager.MessageHandler(OnRoomCountdown));
        SocketManager.ClearHandlerById(CommandCodes.CMD_ROOM_BACKLOBBY, new SocketManager.MessageHandler(OnRoomBackLobby));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_GAMEHISTORY, new SocketManager.MessageHandler(OnGameHistoryQueried));
        SocketManager.ClearHandlerById(CommandCodes.CMD_ROLLING_BROADMSG, new SocketManager.MessageHandler(HandleRollingBroadcast));
        SocketManager.ClearHandlerById(CommandCodes.CMD_RECONNECT_LOGIN, new SocketManager.MessageHandler(HandReloginEvent));
        SocketManager.ClearHandlerById(CommandCodes.CMD_CHAT, new SocketManager.MessageHandler(HandleChat));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_JACKPOT_WINLIST, new SocketManager.MessageHandler(HandleJackpotWinListUpdate));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_JACKPOT, new SocketManager.MessageHandler(HandleJackpotQuery));
        SocketManager.ClearHandlerById(CommandCodes.CMD_KICK_RELOGIN, new SocketManager.MessageHandler(HandReloginKick));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_ROOMPLAYERCOUNT, new SocketManager.MessageHandler(HandleRoomPlayerCount));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_QUICKSEAT_INFO, new SocketManager.MessageHandler(HandQuickSeatInfoMsgEvent));
        SocketManager.ClearHandlerById(CommandCodes.CMD_MARQUEE_MSG, new SocketManager.MessageHandler(BuildMarqueeMessage));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK, new SocketManager.MessageHandler(OnBankQueryResult));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK_DEPOSIT, new SocketManager.MessageHandler(HandleBankDepositQuery));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK_BONUS, new SocketManager.MessageHandler(OnQueryBankBonus));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK_WITHDRAW, new SocketManager.MessageHandler(HandleBankWithdraw));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK_STATUS, new SocketManager.MessageHandler(OnBankStatusQuery));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK_NAME_LENGTH, new SocketManager.MessageHandler(HandleBankNameLength));
        SocketManager.ClearHandlerById(CommandCodes.CMD_INSERT_BANK, new SocketManager.MessageHandler(HandleInsertBankReply));
        SocketManager.ClearHandlerById(CommandCodes.CMD_DOING_BANK_DEPOSIT, new SocketManager.MessageHandler(HandleDoingBankDeposit));
        SocketManager.ClearHandlerById(CommandCodes.CMD_DOING_BANK_WTIHDRAW, new SocketManager.MessageHandler(OnWithdrawDoing));
        SocketManager.ClearHandlerById(CommandCodes.CMD_CHANGE_PASSWD, new SocketManager.MessageHandler(OnChangePasswordResult));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_TRANS_ALL, new SocketManager.MessageHandler(OnQueryTransAll));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_TRANS_ALL_NUMBERGAME, new SocketManager.MessageHandler(OnQueryTransAll2));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_TRANS_WINLOSE, new SocketManager.MessageHandler(HandleQueryTransWinLose));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_TRANS_WINLOSE_NUMBERGAME, new SocketManager.MessageHandler(HandleWinLoseQuery));
        SocketManager.ClearHandlerById(CommandCodes.CMD_CHECK_BALANCE, new SocketManager.MessageHandler(OnCheckBalance));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_GAMEHISTORY_POKER7, new SocketManager.MessageHandler(HandleGameHistoryPoker7));
        SocketManager.ClearHandlerById(CommandCodes.CMD_LOBBY_WORD_7POKER, new SocketManager.MessageHandler(HandleSevenPokerLobbyWord));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_GAMEHISTORY_BandarDadu, new SocketManager.MessageHandler(OnGameHistoryLoaded));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_GAMEHISTORY_BandarQ, new SocketManager.MessageHandler(HandleGameHistory));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_GAMEHISTORY_ADUQ, new SocketManager.MessageHandler(OnQueryGameHistoryAduq));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_GAMEHISTORY_SAKONG, new SocketManager.MessageHandler(OnQueryGameHistory));
        SocketManager.ClearHandlerById(CommandCodes.CMD_LOBBY_WORD_BIG2, new SocketManager.MessageHandler(ShowNoticeMessage));
        SocketManager.ClearHandlerById(CommandCodes.CMD_LOBBY_WORD_GAME, new SocketManager.MessageHandler(OnLobbyWordGame));
        SocketManager.ClearHandlerById(CommandCodes.CMD_LOBBY_QUERY_MAIL_ISREAD, new SocketManager.MessageHandler(OnMailIsRead));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK_RULES, new SocketManager.MessageHandler(OnBankRuleReceived));
        SocketManager.ClearHandlerById(CommandCodes.CMD_ADD_CHIPS, new SocketManager.MessageHandler(OnAddChipsPurchase));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_GAMEHISTORY_LOTTERY, new SocketManager.MessageHandler(HandleLotteryHistory));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_WINNUMBER_LOTTERY, new SocketManager.MessageHandler(OnWinNumberLottery));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_WINNUMBER_WINNER_LOTTERY, new SocketManager.MessageHandler(OnLotteryWinner));
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_TRANSATION_DETAIL_LOTTERY, new SocketManager.MessageHandler(HandleLotteryTransactionDetail));

        // Game ids are strings, not ints. They are the same string a game message carries back in
        // SC_CMD_GAME_MESSAGE.gameid. HandleIsOnline, for example, replies under netcmd.gameid.
        // Texas binds sub-ids 1 to 5, 7 to 10, 12, 14 and 15, so 6, 11 and 13 have no handler in
        // this list.
        string texasGameId = "4";
        SocketManager.ClearNamedHandler(texasGameId, 1, new SocketManager.MessageHandler(OnTexasHandCardSent));
        SocketManager.ClearNamedHandler(texasGameId, 2, new SocketManager.MessageHandler(OnTexasPublicCards));
        SocketManager.ClearNamedHandler(texasGameId, 3, new SocketManager.MessageHandler(OnTexasNoticeBet));
        SocketManager.ClearNamedHandler(texasGameId, 4, new SocketManager.MessageHandler(OnTexasSendBet));
        SocketManager.ClearNamedHandler(texasGameId, 5, new SocketManager.MessageHandler(HandleCompCards));
        SocketManager.ClearNamedHandler(texasGameId, 7, new SocketManager.MessageHandler(OnTexasGameStart));
        SocketManager.ClearNamedHandler(texasGameId, 8, new SocketManager.MessageHandler(HandleTexasStatusUpdate));
        SocketManager.ClearNamedHandler(texasGameId, 9, new SocketManager.MessageHandler(OnTexasPreSelection));
        SocketManager.ClearNamedHandler(texasGameId, 10, new SocketManager.MessageHandler(OnTexasPreselectionUpdate));
        SocketManager.ClearNamedHandler(texasGameId, 12, new SocketManager.MessageHandler(OnTexasPotList));
        SocketManager.ClearNamedHandler(texasGameId, 14, new SocketManager.MessageHandler(OnAddChips));
        SocketManager.ClearNamedHandler(texasGameId, 15, new SocketManager.MessageHandler(ReplyIsOnline));

        // Domino follows the Texas numbering for 1 to 5, 7 to 10, 12, 14 and 15, and adds 16 for
        // the last card. Sub-id 4 is the bet result. SendBet below sends its bet on game "5" with
        // that same sub-id 4.
        string dominoGameId = "5";
        SocketManager.ClearNamedHandler(dominoGameId, 1, new SocketManager.MessageHandler(OnDominoSendHandCard));
        SocketManager.ClearNamedHandler(dominoGameId, 2, new SocketManager.MessageHandler(HandleSendPublicCards));
        SocketManager.ClearNamedHandler(dominoGameId, 3, new SocketManager.MessageHandler(OnDominoNoticeBet));
        SocketManager.ClearNamedHandler(dominoGameId, 4, new SocketManager.MessageHandler(HandleSendBetResult));
        SocketManager.ClearNamedHandler(dominoGameId, 5, new SocketManager.MessageHandler(HandleDominoCompCards));
        SocketManager.ClearNamedHandler(dominoGameId, 7, new SocketManager.MessageHandler(HandleDominoGameStart));
        SocketManager.ClearNamedHandler(dominoGameId, 8, new SocketManager.MessageHandler(HandleDominoGameStatus));
        SocketManager.ClearNamedHandler(dominoGameId, 9, new SocketManager.MessageHandler(HandlePreSelection));
        SocketManager.ClearNamedHandler(dominoGameId, 10, new SocketManager.MessageHandler(HandleUpdatePreselection));
        SocketManager.ClearNamedHandler(dominoGameId, 12, new SocketManager.MessageHandler(HandleUpdatePotList));
        SocketManager.ClearNamedHandler(dominoGameId, 14, new SocketManager.MessageHandler(OnDominoAddChips));
        SocketManager.ClearNamedHandler(dominoGameId, 15, new SocketManager.MessageHandler(OnDominoOnlineChecked));
        SocketManager.ClearNamedHandler(dominoGameId, 16, new SocketManager.MessageHandler(OnDominoLastCard));

        // Poker7 numbers its messages differently from Texas and Domino. Here 12 is the room list,
        // 13 is back to lobby and 15 is a balance refresh. 10, 11 and 14 are not bound.
        string poker7GameId = "6";
        SocketManager.ClearNamedHandler(poker7GameId, 12, new SocketManager.MessageHandler(OnPoker7QueryRoomList));
        SocketManager.ClearNamedHandler(poker7GameId, 1, new SocketManager.MessageHandler(OnPoker7CallIn));
        SocketManager.ClearNamedHandler(poker7GameId, 2, new SocketManager.MessageHandler(OnPoker7CallIn2));
        SocketManager.ClearNamedHandler(poker7GameId, 3, new SocketManager.MessageHandler(HandleSetFull));
        SocketManager.ClearNamedHandler(poker7GameId, 4, new SocketManager.MessageHandler(OnPoker7SendBet));
        SocketManager.ClearNamedHandler(poker7GameId, 5, new SocketManager.MessageHandler(OnSendBetNotify));
        SocketManager.ClearNamedHandler(poker7GameId, 6, new SocketManager.MessageHandler(HandlePoker7HandCard));
        SocketManager.ClearNamedHandler(poker7GameId, 7, new SocketManager.MessageHandler(HandleCompCards2));
        SocketManager.ClearNamedHandler(poker7GameId, 9, new SocketManager.MessageHandler(OnGameStart));
        SocketManager.ClearNamedHandler(poker7GameId, 13, new SocketManager.MessageHandler(OnPoker7RoomBackLobby));
        SocketManager.ClearNamedHandler(poker7GameId, 8, new SocketManager.MessageHandler(HandlePoker7CompCards));
        SocketManager.ClearNamedHandler(poker7GameId, 15, new SocketManager.MessageHandler(OnPoker7RefreshBalance));

        // Roulette, Prisalix ("12") and Sicbo ("13") share one layout: 1 to send a bet, 2 to confirm,
        // 3 to undo, 4 to clear, 5 for same game, 6 for a doubled bet, 7 for the result, 8 to
        // start, 9 to stop betting and 10 for dealing. Keep them aligned when adding a number.
        string rouletteGameId = "7";
        // Besides the shared 1 to 10 layout, roulette uses 11 for the room list, 12 for back to
        // lobby, 13 to 15 for history queries and details, and 16 for a bet error.
        SocketManager.ClearNamedHandler(rouletteGameId, 1, new SocketManager.MessageHandler(OnRouletteSendBet));
        SocketManager.ClearNamedHandler(rouletteGameId, 12, new SocketManager.MessageHandler(HandleRoomBackLobby));
        SocketManager.ClearNamedHandler(rouletteGameId, 6, new SocketManager.MessageHandler(HandleRouletteSendBet2x));
        SocketManager.ClearNamedHandler(rouletteGameId, 3, new SocketManager.MessageHandler(HandleRouletteBetUndo));
        SocketManager.ClearNamedHandler(rouletteGameId, 5, new SocketManager.MessageHandler(HandleSameGame));
        SocketManager.ClearNamedHandler(rouletteGameId, 4, new SocketManager.MessageHandler(OnRouletteBetClear));
        SocketManager.ClearNamedHandler(rouletteGameId, 8, new SocketManager.MessageHandler(HandleRouletteGameStart));
        SocketManager.ClearNamedHandler(rouletteGameId, 2, new SocketManager.MessageHandler(HandleRouletteBetConfirm));
        SocketManager.ClearNamedHandler(rouletteGameId, 7, new SocketManager.MessageHandler(HandleRouletteGameResult));
        SocketManager.ClearNamedHandler(rouletteGameId, 10, new SocketManager.MessageHandler(HandleGameDealing));
        SocketManager.ClearNamedHandler(rouletteGameId, 9, new SocketManager.MessageHandler(HandleRouletteStopBet));
        SocketManager.ClearNamedHandler(rouletteGameId, 13, new SocketManager.MessageHandler(OnRouletteQueryHistory));
        SocketManager.ClearNamedHandler(rouletteGameId, 11, new SocketManager.MessageHandler(HandleRouletteRoomList));
        SocketManager.ClearNamedHandler(rouletteGameId, 14, new SocketManager.MessageHandler(OnRouletteRowHistory));
        SocketManager.ClearNamedHandler(rouletteGameId, 15, new SocketManager.MessageHandler(HandleRouletteHistoryDetail));
        SocketManager.ClearNamedHandler(rouletteGameId, 16, new SocketManager.MessageHandler(HandleRouletteBetError));
        // This is a lobby-level command code, keyed by CommandCodes and not by the roulette game
        // id, even though it sits inside the roulette block.
        SocketManager.ClearHandlerById(CommandCodes.CMD_LEAVE_NUMBERGAME_LOBBY, new SocketManager.MessageHandler(HandleLeaveNumberGameLobby));

        // Dadu, BandarQ, AduQ and Sakong share one layout. It runs 1 hand card, 2 bet, 3 same
        // game, 4 lobby, 5 standup, 6 compare result, 7 start, 8 status, 9 stop bet, 10 dealing
        // and 11 add chips. Sub-id 12 is the online check for Dadu, BandarQ and Sakong, and 13 is
        // show card for BandarQ and AduQ. AduQ binds no 12.
        string daduGameId = "8";
        SocketManager.ClearNamedHandler(daduGameId, 1, new SocketManager.MessageHandler(OnDaduSendHandCard));
        SocketManager.ClearNamedHandler(daduGameId, 2, new SocketManager.MessageHandler(OnDaduSendBet));
        SocketManager.ClearNamedHandler(daduGameId, 3, new SocketManager.MessageHandler(HandleDaduWillSameGame));
        SocketManager.ClearNamedHandler(daduGameId, 4, new SocketManager.MessageHandler(OnDaduWillLobby));
        SocketManager.ClearNamedHandler(daduGameId, 5, new SocketManager.MessageHandler(OnDaduWillStandup));
        SocketManager.ClearNamedHandler(daduGameId, 6, new SocketManager.MessageHandler(OnDaduCompCardsRes));
        SocketManager.ClearNamedHandler(daduGameId, 7, new SocketManager.MessageHandler(HandleGameStart));
        SocketManager.ClearNamedHandler(daduGameId, 8, new SocketManager.MessageHandler(OnDaduGameStatus));
        SocketManager.ClearNamedHandler(daduGameId, 9, new SocketManager.MessageHandler(HandleDaduStopBet));
        SocketManager.ClearNamedHandler(daduGameId, 10, new SocketManager.MessageHandler(OnDaduGameDealing));
        SocketManager.ClearNamedHandler(daduGameId, 11, new SocketManager.MessageHandler(HandleAddChips));
        SocketManager.ClearNamedHandler(daduGameId, 12, new SocketManager.MessageHandler(HandleIsOnlineQuery));

        string bandarQGameId = "9";
        SocketManager.ClearNamedHandler(bandarQGameId, 1, new SocketManager.MessageHandler(HandleBandarQSendHandCard));
        SocketManager.ClearNamedHandler(bandarQGameId, 2, new SocketManager.MessageHandler(OnBandarQSendBet));
        SocketManager.ClearNamedHandler(bandarQGameId, 3, new SocketManager.MessageHandler(OnBandarQWillSameGame));
        SocketManager.ClearNamedHandler(bandarQGameId, 4, new SocketManager.MessageHandler(OnBandarQWillLobby));
        SocketManager.ClearNamedHandler(bandarQGameId, 5, new SocketManager.MessageHandler(OnBandarQStandup));
        SocketManager.ClearNamedHandler(bandarQGameId, 6, new SocketManager.MessageHandler(HandleCompCardsResult));
        SocketManager.ClearNamedHandler(bandarQGameId, 7, new SocketManager.MessageHandler(HandleBandarGameStart));
        SocketManager.ClearNamedHandler(bandarQGameId, 8, new SocketManager.MessageHandler(OnBandarQGameStatus));
        SocketManager.ClearNamedHandler(bandarQGameId, 9, new SocketManager.MessageHandler(HandleGameStopBet));
        SocketManager.ClearNamedHandler(bandarQGameId, 10, new SocketManager.MessageHandler(HandleBandarQDealing));
        SocketManager.ClearNamedHandler(bandarQGameId, 11, new SocketManager.MessageHandler(HandleBandarQAddChips));
        SocketManager.ClearNamedHandler(bandarQGameId, 12, new SocketManager.MessageHandler(HandleIsOnlineQuery2));
        SocketManager.ClearNamedHandler(bandarQGameId, 13, new SocketManager.MessageHandler(HandleShowCard));

        // AduQ skips 12 and binds 13 to HandleShowCard2. That handler raises the shown card under
        // the AduQ deal state.
        string aduQGameId = "10";
        SocketManager.ClearNamedHandler(aduQGameId, 1, new SocketManager.MessageHandler(OnSendHandCard));
        SocketManager.ClearNamedHandler(aduQGameId, 2, new SocketManager.MessageHandler(HandleAduQSendBet));
        SocketManager.ClearNamedHandler(aduQGameId, 3, new SocketManager.MessageHandler(HandleAduQWillSameGame));
        SocketManager.ClearNamedHandler(aduQGameId, 4, new SocketManager.MessageHandler(HandleAduQWillLobby));
        SocketManager.ClearNamedHandler(aduQGameId, 5, new SocketManager.MessageHandler(OnAduQWillStandup));
        SocketManager.ClearNamedHandler(aduQGameId, 6, new SocketManager.MessageHandler(HandleAduCompCards));
        SocketManager.ClearNamedHandler(aduQGameId, 7, new SocketManager.MessageHandler(OnAduQGameStart));
        SocketManager.ClearNamedHandler(aduQGameId, 8, new SocketManager.MessageHandler(HandleGameStatus));
        SocketManager.ClearNamedHandler(aduQGameId, 9, new SocketManager.MessageHandler(HandleAduQStopBet));
        SocketManager.ClearNamedHandler(aduQGameId, 10, new SocketManager.MessageHandler(HandleGameDealingAdu));
        SocketManager.ClearNamedHandler(aduQGameId, 11, new SocketManager.MessageHandler(OnAddChipsNotify));
        SocketManager.ClearNamedHandler(aduQGameId, 13, new SocketManager.MessageHandler(HandleShowCard2));

        string sakongGameId = "11";
        SocketManager.ClearNamedHandler(sakongGameId, 1, new SocketManager.MessageHandler(HandleSendHandCard));
        SocketManager.ClearNamedHandler(sakongGameId, 2, new SocketManager.MessageHandler(HandleSakongBet));
        SocketManager.ClearNamedHandler(sakongGameId, 3, new SocketManager.MessageHandler(HandleSakongWillSameGame));
        SocketManager.ClearNamedHandler(sakongGameId, 4, new SocketManager.MessageHandler(OnSakongWillLobby));
        SocketManager.ClearNamedHandler(sakongGameId, 5, new SocketManager.MessageHandler(OnStandupNotify));
        SocketManager.ClearNamedHandler(sakongGameId, 6, new SocketManager.MessageHandler(HandleCompCardsResult2));
        SocketManager.ClearNamedHandler(sakongGameId, 7, new SocketManager.MessageHandler(OnSakongGameStart));
        SocketManager.ClearNamedHandler(sakongGameId, 8, new SocketManager.MessageHandler(HandleSakongGameStatus));
        SocketManager.ClearNamedHandler(sakongGameId, 9, new SocketManager.MessageHandler(HandleSakongStopBetNotify));
        SocketManager.ClearNamedHandler(sakongGameId, 10, new SocketManager.MessageHandler(HandleSakongDealing));
        SocketManager.ClearNamedHandler(sakongGameId, 11, new SocketManager.MessageHandler(OnSakongAddChips));
        SocketManager.ClearNamedHandler(sakongGameId, 12, new SocketManager.MessageHandler(HandleIsOnlineSakong));

        // Prisalix uses the roulette-style layout. Its 11 goes to HandleQueryRoomListGame7, and 14
        // and 15 go to handlers with roulette names. Those handlers are separate delegates from
        // the ones bound under game "7" for the same sub-ids.
        string prisalixGameId = "12";
        SocketManager.ClearNamedHandler(prisalixGameId, 1, new SocketManager.MessageHandler(HandleSendBet));
        SocketManager.ClearNamedHandler(prisalixGameId, 12, new SocketManager.MessageHandler(HandleRoomBackToLobby));
        SocketManager.ClearNamedHandler(prisalixGameId, 6, new SocketManager.MessageHandler(HandleSendBet2x));
        SocketManager.ClearNamedHandler(prisalixGameId, 3, new SocketManager.MessageHandler(OnPrisalixSendBetUndo));
        SocketManager.ClearNamedHandler(prisalixGameId, 5, new SocketManager.MessageHandler(HandleSendSameGame));
        SocketManager.ClearNamedHandler(prisalixGameId, 4, new SocketManager.MessageHandler(HandleSendBetClear));
        SocketManager.ClearNamedHandler(prisalixGameId, 8, new SocketManager.MessageHandler(OnPrisalixGameStart));
        SocketManager.ClearNamedHandler(prisalixGameId, 2, new SocketManager.MessageHandler(OnPrisalixSendBetConfirm));
        SocketManager.ClearNamedHandler(prisalixGameId, 10, new SocketManager.MessageHandler(OnPrisalixDealing));
        SocketManager.ClearNamedHandler(prisalixGameId, 9, new SocketManager.MessageHandler(OnPrisalixGameStopBet));
        SocketManager.ClearNamedHandler(prisalixGameId, 13, new SocketManager.MessageHandler(OnPrisalixBallListQueried));
        SocketManager.ClearNamedHandler(prisalixGameId, 7, new SocketManager.MessageHandler(OnPrisalixGameResult));
        SocketManager.ClearNamedHandler(prisalixGameId, 11, new SocketManager.MessageHandler(HandleQueryRoomListGame7));
        SocketManager.ClearNamedHandler(prisalixGameId, 14, new SocketManager.MessageHandler(HandleRouletteRowHistoryUpdate));
        SocketManager.ClearNamedHandler(prisalixGameId, 15, new SocketManager.MessageHandler(OnRouletteHistoryDetail));
        SocketManager.ClearNamedHandler(prisalixGameId, 16, new SocketManager.MessageHandler(OnPrisalixBetError));

        string sicboGameId = "13";
        SocketManager.ClearNamedHandler(sicboGameId, 1, new SocketManager.MessageHandler(HandleSicboSendBet));
        SocketManager.ClearNamedHandler(sicboGameId, 12, new SocketManager.MessageHandler(HandleSicboBackLobby));
        SocketManager.ClearNamedHandler(sicboGameId, 6, new SocketManager.MessageHandler(OnSicboBet2X));
        SocketManager.ClearNamedHandler(sicboGameId, 3, new SocketManager.MessageHandler(HandleSicboBetUndo));
        SocketManager.ClearNamedHandler(sicboGameId, 5, new SocketManager.MessageHandler(OnSicboSameGame));
        SocketManager.ClearNamedHandler(sicboGameId, 4, new SocketManager.MessageHandler(OnSicboBetClear));
        SocketManager.ClearNamedHandler(sicboGameId, 8, new SocketManager.MessageHandler(OnSicboGameStart));
        SocketManager.ClearNamedHandler(sicboGameId, 2, new SocketManager.MessageHandler(HandleSicboBetConfirm));
        SocketManager.ClearNamedHandler(sicboGameId, 10, new SocketManager.MessageHandler(HandleSicboDealing));
        SocketManager.ClearNamedHandler(sicboGameId, 9, new SocketManager.MessageHandler(OnSicboStopBetNotified));
        SocketManager.ClearNamedHandler(sicboGameId, 13, new SocketManager.MessageHandler(OnSicboHistoryQuery));
        SocketManager.ClearNamedHandler(sicboGameId, 7, new SocketManager.MessageHandler(OnSicboGameResult));
        SocketManager.ClearNamedHandler(sicboGameId, 11, new SocketManager.MessageHandler(HandleQueryRoomList));
        // For Sicbo, 16 is the ball history and the bet error moves to 17. This differs from
        // roulette and Prisalix, where 16 is the bet error.
        SocketManager.ClearNamedHandler(sicboGameId, 16, new SocketManager.MessageHandler(OnSicboBallHistory));
        SocketManager.ClearNamedHandler(sicboGameId, 14, new SocketManager.MessageHandler(OnRouletteRowHistory2));
        SocketManager.ClearNamedHandler(sicboGameId, 15, new SocketManager.MessageHandler(OnQueryHistoryDetail));
        SocketManager.ClearNamedHandler(sicboGameId, 17, new SocketManager.MessageHandler(HandleSicboBetError));

        // Big2 binds 1, 3 to 11 and 15. Sub-id 15 is HandleIsOnline, which answers the server on
        // the same sub-id. Sub-id 4 is the compare-cards result, which runs a logic-sequence check
        // before it is raised.
        string big2GameId = "14";
        SocketManager.ClearNamedHandler(big2GameId, 9, new SocketManager.MessageHandler(HandleBig2RoomList));
        SocketManager.ClearNamedHandler(big2GameId, 10, new SocketManager.MessageHandler(HandleBig2RoomDetail));
        SocketManager.ClearNamedHandler(big2GameId, 1, new SocketManager.MessageHandler(OnBig2HandCardSent));
        SocketManager.ClearNamedHandler(big2GameId, 3, new SocketManager.MessageHandler(HandleBigTwoSendBet));
        SocketManager.ClearNamedHandler(big2GameId, 5, new SocketManager.MessageHandler(OnBig2GameStart));
        SocketManager.ClearNamedHandler(big2GameId, 6, new SocketManager.MessageHandler(OnBig2GameStatus));
        SocketManager.ClearNamedHandler(big2GameId, 15, new SocketManager.MessageHandler(HandleIsOnline));
        SocketManager.ClearNamedHandler(big2GameId, 4, new SocketManager.MessageHandler(HandleCompCardsResponse));
        SocketManager.ClearNamedHandler(big2GameId, 7, new SocketManager.MessageHandler(OnBig2WillLobby));
        SocketManager.ClearNamedHandler(big2GameId, 8, new SocketManager.MessageHandler(OnWillStandup));
        SocketManager.ClearNamedHandler(big2GameId, 11, new SocketManager.MessageHandler(OnBig2CancelAutoplay));
        // RegisterHandlers2 runs after Big2's entries and before Joker's and Lottery's. Anything
        // it binds is in place before those later calls.
        RegisterHandlers2();

        // Joker numbers from 1 (start) and 2 (hold) up to 20 (room game log). 3 to 6, 10, 11 and
        // 15 are not bound here, and 9 goes to a handler named OnNoOpMessage.
        string jokerGameId = "30";
        SocketManager.ClearNamedHandler(jokerGameId, 1, new SocketManager.MessageHandler(OnJokerGameStart));
        SocketManager.ClearNamedHandler(jokerGameId, 2, new SocketManager.MessageHandler(OnJokerHoldCard));
        SocketManager.ClearNamedHandler(jokerGameId, 7, new SocketManager.MessageHandler(OnJokerRoomListQueried));
        SocketManager.ClearNamedHandler(jokerGameId, 9, new SocketManager.MessageHandler(OnNoOpMessage));
        SocketManager.ClearNamedHandler(jokerGameId, 13, new SocketManager.MessageHandler(HandleJokerGambleSelect));
        SocketManager.ClearNamedHandler(jokerGameId, 12, new SocketManager.MessageHandler(OnJokerGambleSelectReplay));
        SocketManager.ClearNamedHandler(jokerGameId, 14, new SocketManager.MessageHandler(HandleExitGamble));
        SocketManager.ClearNamedHandler(jokerGameId, 17, new SocketManager.MessageHandler(OnCoinsSavedNotify));
        SocketManager.ClearNamedHandler(jokerGameId, 16, new SocketManager.MessageHandler(OnGmMessage));
        SocketManager.ClearNamedHandler(jokerGameId, 8, new SocketManager.MessageHandler(HandleJokerLeave));
        SocketManager.ClearNamedHandler(jokerGameId, 18, new SocketManager.MessageHandler(HandleRefreshBalanceJoker));
        SocketManager.ClearNamedHandler(jokerGameId, 19, new SocketManager.MessageHandler(HandleJokerJackpot));
        SocketManager.ClearNamedHandler(jokerGameId, 20, new SocketManager.MessageHandler(OnRoomGameLog));

        // Lottery, game "40", binds only 1 for its general message, 11 for the country list and 12
        // for back to lobby.
        string lotteryGameId = "40";
        SocketManager.ClearNamedHandler(lotteryGameId, 1, new SocketManager.MessageHandler(OnLotteryMessage));
        SocketManager.ClearNamedHandler(lotteryGameId, 12, new SocketManager.MessageHandler(OnLobbyBackNotify));
        SocketManager.ClearNamedHandler(lotteryGameId, 11, new SocketManager.MessageHandler(HandleLotteryCountryList));
    }

    /// <summary>
    /// Turns a TelriVex change-bet broadcast into a TelriVexEvent with Id 10 and raises it as
    /// GameStatusChange. A null packet does nothing. Listeners tell this broadcast apart from other
    /// TelriVex states by that fixed Id.
    /// </summary>
    private void HandleChangeBetBroadcast(JsonEnvelope packet)
    {
        if (packet != null)
        {
            SC_CMD_GAME_MESSAGE scPush = packet.Parse<SC_CMD_GAME_MESSAGE>();
            // The game payload is a JSON string nested inside the outer message. So it is parsed a
            // second time, here into the TelriVex change-bet type.
            TelriVexProto.SC_SUBS_BROAD_CHANGE_BET dataMsg = JsonUtility.FromJson<TelriVexProto.SC_SUBS_BROAD_CHANGE_BET>(scPush.body.privatedata);
            TelriVexEvent info = new TelriVexEvent
            {
                Id = 10,
                msg = dataMsg
            };
            GlobalEventNotify eventNotify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
            eventNotify.SendEvent((int)GameEventType.GameStatusChange, info);
        }
    }
    /// <summary>
    /// Handles the room list bound at Prisalix sub-id 11. The wait-tips popup is closed first,
    /// outside the null check, so it goes away even when the packet is null. The room list is
    /// wrapped in a PrisalixRoomListEvent and raised as HandPrisalixRoomListEvent, not
    /// GameStatusChange.
    /// </summary>
    private void HandleQueryRoomListGame7(JsonEnvelope packet)
    {
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        // print writes this fixed marker to the Unity console on every call, including calls with
        // a null packet.
        print("HandQueryRoomListEvent_Game7 ok");
        if (packet != null)
        {
            SC_CMD_GAME_MESSAGE scBalance = packet.Parse<SC_CMD_GAME_MESSAGE>();

            // Even though it is bound under Prisalix's game id, this handler reads the payload as
            // Prisalix's room-list type and raises the OG room-list event.
            PRISALIXProto.SC_SUBS_QUERY_ROOMLIST dataMsg = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_QUERY_ROOMLIST>(scBalance.body.privatedata);
            PrisalixRoomListEvent info = new PrisalixRoomListEvent
            {
                RoomList = dataMsg
            };

            GlobalEventNotify eventNotify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
            eventNotify.SendEvent((int)GameEventType.HandPrisalixRoomListEvent, info);
        }

    }

    /// <summary>
    /// 快速进入的
    /// </summary>
    /// <param name="packet"></param>
    private void HandQuickSeatInfoMsgEvent(JsonEnvelope packet)
    {
        // Debug.LogError runs on every call, before the null check, so each quick-seat reply shows
        // up at error level in the log. A null packet, or a body that parses to null, raises
        // nothing.
        Debug.LogError("HandQuickSeatInfoMsgEvent"); if (packet != null)
        {
            SC_CMD_QUICKSEAT_INFO RoomMsg = packet.Parse<SC_CMD_QUICKSEAT_INFO>();
            if (RoomMsg != null)
            {
                // The quick-seat body must be stored before the refresh event goes out. The event
                // carries a null payload, so listeners can only read the new seat info from what
                // this call stored.
                SetQuickSeatInfoBody(RoomMsg.body);
                GlobalEventNotify eventNotify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
                eventNotify.SendEvent((int)GameEventType.EventType_GameRoomRefresh, null);
            }
        }
    }
    /// <summary>
    /// Handles the Big2 compare-cards result at sub-id 4. The result is wrapped in a Big2Event with
    /// Id 4 and finalRes set.
    /// </summary>
    private void HandleCompCardsResponse(JsonEnvelope packet)
    {
        if (packet != null)
        {
            SC_CMD_GAME_MESSAGE scPush = packet.Parse<SC_CMD_GAME_MESSAGE>();
            Big2Proto.SC_SUBS_COMP_CARDS_RES comCardData = JsonUtility.FromJson<Big2Proto.SC_SUBS_COMP_CARDS_RES>(scPush.body.privatedata);

            Big2Event info = new Big2Event();
            info.Id = 4;
            info.finalRes = comCardData;

            // The logic sequence from the result is checked before the event is raised. Whatever
            // CheckLogicSeq does with that number therefore takes effect before any listener
            // reacts to the final result.
            CheckLogicSeq(comCardData.logicSeq);
            GlobalEventNotify eventNotify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
            eventNotify.SendEvent((int)GameEventType.GameStatusChange, info);
        }
    }
    /// <summary>
    /// Raises a Sicbo bet error as a SicboEvent carrying the parsed SC_SUBS_BET_ERROR in BetError.
    /// The event goes out as GameStatusChange, so Sicbo listeners tell it apart only by its Id.
    /// </summary>
    private void HandleBetError2(JsonEnvelope packet)
    {
        if (packet != null)
        {
            SC_CMD_GAME_MESSAGE scPush = packet.Parse<SC_CMD_GAME_MESSAGE>();
            SICBOProto.SC_SUBS_BET_ERROR errMsgData = JsonUtility.FromJson<SICBOProto.SC_SUBS_BET_ERROR>(scPush.body.privatedata);

            SicboEvent info = new SicboEvent();
            // The Sicbo bet error is reported through the Sdb state enum. The receiver has to
            // check that enum, not the roulette or Prisalix one.
            info.Id = (int)SdbGameState.Sdb_BetErr;
            info.BetError = errMsgData;

            GlobalEventNotify eventNotify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
            eventNotify.SendEvent((int)GameEventType.GameStatusChange, info);
        }
    }

    /// <summary>
    /// Parses an AduQ show-card payload and raises it as an AduQEvent with the payload in Msg. A
    /// null packet raises nothing.
    /// </summary>
    private void HandleShowCard2(JsonEnvelope packet)
    {
        if (packet != null)
        {
            SC_CMD_GAME_MESSAGE scPush = packet.Parse<SC_CMD_GAME_MESSAGE>();
            AduQProto.SC_SUBS_SHOW_CARD pushData2 = JsonUtility.FromJson<AduQProto.SC_SUBS_SHOW_CARD>(scPush.body.privatedata);

            AduQEvent info = new AduQEvent();
            // The shown card goes out under ADU_Q_DEAL, the AduQ show-card sub-id (13).
            info.Id = (int)GameOfAdu_Q_State.ADU_Q_DEAL;
            info.Msg = pushData2;
            GlobalEventNotify eventNotify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
            eventNotify.SendEvent((int)GameEventType.GameStatusChange, info);
        }
    }
    /// <summary>
    /// Asks the server to change the nickname. The wait-tips page opens first and stays open until
    /// something else closes it. The request is built as a typed object with the command number set
    /// by hand to 37, and JsonUtility turns it into the JSON string that SendRaw puts on the
    /// socket.
    /// </summary>
    public void SendChangeNickname(string nickName)
    {
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        ClientProto.CS_CMD_CHANGE_NICKNAME msgChangeNickname = new ClientProto.CS_CMD_CHANGE_NICKNAME();
        // The command number is written as a literal here, not taken from CommandCodes. The reply
        // arrives on whatever handler CMD_CHANGE_NICKNAME is bound to in RegisterCommandHandlers.
        msgChangeNickname.cmd = 37;
        msgChangeNickname.body = new ClientProto.CS_CMD_CHANGE_NICKNAME_body();
        msgChangeNickname.body.nickName = nickName;

        var jsonStr = JsonUtility.ToJson(msgChangeNickname);
        SocketManager.SendRaw(jsonStr, false);
    }
    /// <summary>
    /// Sends command 56 to ask for the player count of one room type in one game. The RoomType enum
    /// is cast to its int value for the roomtype field. gameId is passed through as the same string
    /// the per-game bindings use, such as "7". No wait page is opened, so the call does not block
    /// the UI.
    /// </summary>
    public void SendQueryRoomPlayerCount(string gameId, RoomType roomType)
    {
        CS_CMD_QUERY_ROOM_PLAYER_COUNT msgClient = new CS_CMD_QUERY_ROOM_PLAYER_COUNT();
        msgClient.cmd = 56;
        msgClient.body = new CS_CMD_QUERY_ROOM_PLAYER_COUNT_body
        {
            gameid = gameId,
            roomtype = (int)roomType,
        };
        var jsonStr = JsonUtility.ToJson(msgClient);
        SocketManager.SendRaw(jsonStr, false);
    }
    #region 轮盘的历史记录

    /// <summary>
    /// Parses a roulette row-history payload into RouletteEvent.rowHistoryMsg and raises it under
    /// the CS_QUERY_ROW_HISTORY state.
    /// </summary>
    private void HandleRowHistory(JsonEnvelope packet)
    {
        if (packet != null)
        {
            SC_CMD_GAME_MESSAGE scPush = packet.Parse<SC_CMD_GAME_MESSAGE>();
            RouletteProto.SC_SUBS_QUERY_ROW_HISTORY pushData2 = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROW_HISTORY>(scPush.body.privatedata);

            RouletteEvent info = new RouletteEvent();
            info.Id = (int)BasicNewRoulette_PushState.CS_QUERY_ROW_HISTORY;
            info.rowHistoryMsg = pushData2;

            GlobalEventNotify eventNotify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
            eventNotify.SendEvent((int)GameEventType.GameStatusChange, info);
        }
    }
    #endregion

    #region 轮盘类

    /// <summary>
    /// Bound at roulette sub-id 10, the dealing message. The payload is parsed with the roulette
    /// proto type and raised as a RouletteEvent in the CS_GAME_DEALING state. A null packet does
    /// nothing.
    /// </summary>
    private void HandleGameDealing(JsonEnvelope packet)
    {
        if (packet != null)
        {
            SC_CMD_GAME_MESSAGE scPush = packet.Parse<SC_CMD_GAME_MESSAGE>();
            // Dealing data is carried in Roulette_SC_SUBS_GAME_DEALING. Roulette listeners read the field that
            // matches the state, so the state and the filled field have to agree.
            RouletteProto.SC_SUBS_GAME_DEALING DealngMsg = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_DEALING>(scPush.body.privatedata);

            RouletteEvent info = new RouletteEvent();
            info.Id = (int)BasicNewRoulette_PushState.CS_GAME_DEALING;
            info.Roulette_SC_SUBS_GAME_DEALING = DealngMsg;

            GlobalEventNotify eventNotify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
            eventNotify.SendEvent((int)GameEventType.GameStatusChange, info);
        }
    }
    #endregion
    #region 多夺宝相关事件

    /// <summary>
    /// Parses a Dragons5 balance refresh and raises it as a Dragons5Event in the CS_REFRESH_BALANCE
    /// state, with the data in refreshBalance. The flow is the same as the other game handlers,
    /// only with the Dragons5 proto and event types.
    /// </summary>
    private void HandleRefreshBalance(JsonEnvelope packet)
    {
        if (packet != null)
        {
            SC_CMD_GAME_MESSAGE scPush = packet.Parse<SC_CMD_GAME_MESSAGE>();
            Dragons5Proto.SC_SUBS_REFRESH_BALANCE pushData2 = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_REFRESH_BALANCE>(scPush.body.privatedata);

            Dragons5Event info = new Dragons5Event
            {
                Id = (int)GameState_Dragons5.CS_REFRESH_BALANCE,
                refreshBalance = pushData2,
            };

            GlobalEventNotify eventNotify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
            eventNotify.SendEvent((int)GameEventType.GameStatusChange, info);
        }
    }
    /// <summary>
    /// Sends a Domino bet on game "5", sub-id 4, the same sub-id that Domino's bet-result handler
    /// is bound to. type fills betType and offset fills betCount unchanged. For example, SendBet(2,
    /// 500) sends a bet of type 2 with a count of 500. There is no wait page and no local check of
    /// the amount.
    /// </summary>
    public void SendBet(int type, long offset)
    {
        DominoProto.CS_SUBS_SEND_BET msg = new DominoProto.CS_SUBS_SEND_BET();
        msg.betType = type;
        msg.betCount = offset;
        var pushStr = JsonUtility.ToJson(msg);

        // The bet travels inside a CMD_GAME_MESSAGE envelope. The serialized Domino body is its
        // payload, and the game id and sub-id route it on the server.
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "5", 4, pushStr);

    }
    /// <summary>
    /// Stores the caller's queue by reference, because Queue is a reference type. Messages the
    /// caller adds or removes later are seen through messageQueue, and the reverse is also true.
    /// Passing null sets the field to null.
    /// </summary>
    public void SetMessageQueue(Queue<string> queue)
    {
        messageQueue = queue;
    }

    #endregion

    #region 历史数据
    /// <summary>
    /// Builds the Poker7 game history list. The net-tips popup is closed before the null check, so
    /// it also closes on a null packet. Unlike the game handlers, the whole packet is parsed as the
    /// history command, with no nested privatedata.
    /// </summary>
    private void HandleGameHistoryPoker7(JsonEnvelope packet)
    {
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (packet != null)
        {
            ClientProto.SC_CMD_QUERY_GAMEHISTORY pushData = packet.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
            if (pushData != null)
            {
                GameHistoryEvent QueryGameHistoryEventPust = new GameHistoryEvent()
                {
                    msgHistory = new List<string>()
                };
                QueryGameHistoryEventPust.msgHistory.Clear();
                // Copies each history string in order. A hisList of three entries gives msgHistory
                // three entries in the same order. An empty array still raises the event, with an
                // empty list.
                for (int i = 0; i < pushData.body.hisList.Length; i++)
                {
                    QueryGameHistoryEventPust.msgHistory.Add(pushData.body.hisList[i]);
                }
                GlobalEventNotify eventNotify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
                // The history goes out as UpdateGameResult, not GameStatusChange, so only result
                // listeners receive it.
                eventNotify.SendEvent((int)GameEventType.UpdateGameResult, QueryGameHistoryEventPust);
            }
        }
    }

    #endregion
    #region 在线查询

    /// <summary>
    /// 在线查询包
    /// </summary>
    private void HandleIsOnline(JsonEnvelope packet)
    {
        // Answers the server's online check. The uniqueId received is copied into a new
        // SC_SUBS_IS_ONLINE and sent back on sub-id 15. Only uniqueId is echoed, and the game id
        // is taken from the incoming message. A check that arrives under another game's id is
        // therefore answered under that game's id.
        if (packet != null)
        {
            SC_CMD_GAME_MESSAGE netcmd = packet.Parse<SC_CMD_GAME_MESSAGE>();
            Big2Proto.SC_SUBS_IS_ONLINE _scBankerJoinData = JsonUtility.FromJson<Big2Proto.SC_SUBS_IS_ONLINE>(netcmd.body.privatedata);
            Big2Proto.SC_SUBS_IS_ONLINE msgOnline = new Big2Proto.SC_SUBS_IS_ONLINE();
            msgOnline.uniqueId = _scBankerJoinData.uniqueId;
            var pushStr = JsonUtility.ToJson(msgOnline);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, netcmd.gameid, 15, pushStr);
        }
    }

    #endregion
    /// <summary>
    /// Parses a Prisalix bet confirmation and raises it as GameStatusChange. A null packet does
    /// nothing. Its Id comes from PRISALIX_State.CS_SEND_BET_CONFIRM, so it is told apart from the
    /// other Prisalix states by that value.
    /// </summary>
    private void HandleBetConfirm(JsonEnvelope packet)
    {
        if (packet != null)
        {
            SC_CMD_GAME_MESSAGE netcmd = packet.Parse<SC_CMD_GAME_MESSAGE>();
            PRISALIXProto.SC_SUBS_SEND_BET_CONFIRM _scBankerJoinData = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_SEND_BET_CONFIRM>(netcmd.body.privatedata);
            // The Prisalix confirmation is raised with PrisalixEvent2 and SC_SUBS_SEND_BET_CONFIRM. Listeners for Prisalix
            // bet confirmations must use that class.
            PrisalixEvent2 info = new PrisalixEvent2
            {
                Id = (int)PRISALIX_State.CS_SEND_BET_CONFIRM,
                SC_SUBS_SEND_BET_CONFIRM = _scBankerJoinData,
            };
            GlobalEventNotify eventNotify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
            eventNotify.SendEvent((int)GameEventType.GameStatusChange, info);
        }
    }


    #region 邮件
    /// <summary>
    /// 请求发送邮件
    /// </summary>
    public void SendMail(string title, string message)
    {
        // The wait-tips page opens before the mail is sent and is left open. The reply to command
        // 42 is the expected point where it gets closed.
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        ClientProto.CS_CMD_SEND_MAIL msgSendMail = new ClientProto.CS_CMD_SEND_MAIL();
        // Command 42 is set as a literal, the same way as 37 and 56 in the other senders. title
        // and message are copied into the body as given, with no length or empty check.
        msgSendMail.cmd = 42;
        msgSendMail.body = new ClientProto.CS_CMD_SEND_MAIL_body();
        msgSendMail.body.title = title;
        msgSendMail.body.message = message;

        var jsonStr = JsonUtility.ToJson(msgSendMail);
        SocketManager.SendRaw(jsonStr, false);
    }
    #endregion

    #region 取得银行 规定
    /// <summary>
    /// Bank rules arrive as a whole command, not as nested game data, so the packet is parsed
    /// straight into SC_CMD_BANK_RULE. The result is raised as EventType_LobbyDetail inside a
    /// BankRuleEvent, so lobby listeners receive it rather than game-state listeners.
    /// </summary>
    private void HandleBankRule(JsonEnvelope packet)
    {
        if (packet != null)
        {
            ClientProto.SC_CMD_BANK_RULE _scBankerInfor = packet.Parse<ClientProto.SC_CMD_BANK_RULE>();
            BankRuleEvent info = new BankRuleEvent { mInfo = _scBankerInfor };
            GlobalEventNotify eventNotify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
            eventNotify.SendEvent((int)GameEventType.EventType_LobbyDetail, info);

        }
    }
    #endregion

}
