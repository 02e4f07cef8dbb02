/*
 * Calls SocketManager.ClearHandlerById and ClearNamedHandler for lobby command codes and per-game
 * message numbers. It also holds a mixed set of handlers and request senders for the lobby.
 * Incoming handlers follow one path: a JsonEnvelope is parsed into a typed server message. Game
 * messages are then parsed a second time, from body.privatedata into the game's own proto type.
 * Some of them check a logicSeq, and the result is wrapped in an event sent through the
 * GlobalEventNotify singleton. Request senders build a ClientProto command with a fixed cmd
 * number, serialize it with JsonUtility and pass the string to SocketManager.SendRaw, often after
 * opening a tips popup.
 */
using ClientProto;
using UnityEngine;
using System.Collections.Generic;

public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    /// <summary>
    /// Goes through the lobby command codes first, then through each game's string id with
    /// ClearNamedHandler. There the number identifies a message within that game only, and several
    /// handlers below copy that same number into their event Id so listeners can switch on it.
    /// </summary>
    private void RegisterCommandHandlers2()
    {
        // Each lobby call pairs a CommandCodes value with the handler method of this class that
        // serves that code.
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_ROOMLIST, OnQueryRoomList);

        // CMD_CHANGE_PASSWD is named again further down together with OnChangePasswordResult, so
        // two different delegates are passed for this one code.
        SocketManager.ClearHandlerById(CommandCodes.CMD_CHANGE_PASSWD, OnChangePassword);

        SocketManager.ClearHandlerById(CommandCodes.CMD_CHANGE_HEAD, OnChangeHead);

        SocketManager.ClearHandlerById(CommandCodes.CMD_CHANGE_NICKNAME, OnChangeNicknameResponse);

        SocketManager.ClearHandlerById(CommandCodes.CMD_JACKPOT_PUSH, OnJackpotPush);

        SocketManager.ClearHandlerById(CommandCodes.CMD_AUTO_SITDOWN, OnAutoSitdown);

        SocketManager.ClearHandlerById(CommandCodes.CMD_ROOM_ENTER, HandleRoomEnter);

        SocketManager.ClearHandlerById(CommandCodes.CMD_ROOM_STANDUP, OnRoomStandUpReply);

        SocketManager.ClearHandlerById(CommandCodes.CMD_ROOM_SITDOWN, OnRoomSitDown);

        SocketManager.ClearHandlerById(CommandCodes.CMD_ROOM_COUNTDOWN, OnRoomCountdown);

        SocketManager.ClearHandlerById(CommandCodes.CMD_ROOM_BACKLOBBY, OnRoomBackLobby);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_GAMEHISTORY, OnGameHistoryQueried);

        SocketManager.ClearHandlerById(CommandCodes.CMD_ROLLING_BROADMSG, HandleRollingBroadcast);

        SocketManager.ClearHandlerById(CommandCodes.CMD_RECONNECT_LOGIN, HandReloginEvent);

        SocketManager.ClearHandlerById(CommandCodes.CMD_CHAT, HandleChat);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_JACKPOT_WINLIST, HandleJackpotWinListUpdate);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_JACKPOT, HandleJackpotQuery);

        SocketManager.ClearHandlerById(CommandCodes.CMD_KICK_RELOGIN, HandReloginKick);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_ROOMPLAYERCOUNT, HandleRoomPlayerCount);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_QUICKSEAT_INFO, HandQuickSeatInfoMsgEvent);

        SocketManager.ClearHandlerById(CommandCodes.CMD_MARQUEE_MSG, BuildMarqueeMessage);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK, OnBankQueryResult);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK_DEPOSIT, HandleBankDepositQuery);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK_BONUS, OnQueryBankBonus);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK_WITHDRAW, HandleBankWithdraw);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK_STATUS, OnBankStatusQuery);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK_NAME_LENGTH, HandleBankNameLength);

        SocketManager.ClearHandlerById(CommandCodes.CMD_INSERT_BANK, HandleInsertBankReply);
        SocketManager.ClearHandlerById(CommandCodes.CMD_DOING_BANK_DEPOSIT, HandleDoingBankDeposit);

        SocketManager.ClearHandlerById(CommandCodes.CMD_DOING_BANK_WTIHDRAW, OnWithdrawDoing);

        SocketManager.ClearHandlerById(CommandCodes.CMD_CHANGE_PASSWD, OnChangePasswordResult);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_TRANS_ALL, OnQueryTransAll);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_TRANS_ALL_NUMBERGAME, OnQueryTransAll2);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_TRANS_WINLOSE, HandleQueryTransWinLose);

        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_TRANS_WINLOSE_NUMBERGAME, HandleWinLoseQuery);

        SocketManager.ClearHandlerById(CommandCodes.CMD_CHECK_BALANCE, OnCheckBalance);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_GAMEHISTORY_POKER7, HandleGameHistoryPoker7);
        SocketManager.ClearHandlerById(CommandCodes.CMD_LOBBY_WORD_7POKER, HandleSevenPokerLobbyWord);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_GAMEHISTORY_BandarDadu, OnGameHistoryLoaded);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_GAMEHISTORY_BandarQ, HandleGameHistory);

        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_GAMEHISTORY_SAKONG, OnQueryGameHistory);

        SocketManager.ClearHandlerById(CommandCodes.CMD_LOBBY_WORD_BIG2, ShowNoticeMessage);
        SocketManager.ClearHandlerById(CommandCodes.CMD_LOBBY_WORD_GAME, OnLobbyWordGame);
        SocketManager.ClearHandlerById(CommandCodes.CMD_LOBBY_QUERY_MAIL_ISREAD, OnMailIsRead);
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_BANK_RULES, OnBankRuleReceived);
        SocketManager.ClearHandlerById(CommandCodes.CMD_ADD_CHIPS, OnAddChipsPurchase);
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_GAMEHISTORY_LOTTERY, HandleLotteryHistory);
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_WINNUMBER_LOTTERY, OnWinNumberLottery);
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_WINNUMBER_WINNER_LOTTERY, OnLotteryWinner);
        SocketManager.ClearHandlerById(CommandCodes.CMD_QUERY_TRANSATION_DETAIL_LOTTERY, HandleLotteryTransactionDetail);

        // Game ids are strings, and a message number means something only inside one game: 12 is
        // the pot list for texas, the room list for poker7 and back-to-lobby for the roulette
        // group. Texas leaves 6, 11 and 13 unnamed.
        string texasGame = "4";
        SocketManager.ClearNamedHandler(texasGame, 1, OnTexasHandCardSent);
        SocketManager.ClearNamedHandler(texasGame, 2, OnTexasPublicCards);
        SocketManager.ClearNamedHandler(texasGame, 3, OnTexasNoticeBet);
        SocketManager.ClearNamedHandler(texasGame, 4, OnTexasSendBet);
        SocketManager.ClearNamedHandler(texasGame, 5, HandleCompCards);
        SocketManager.ClearNamedHandler(texasGame, 7, OnTexasGameStart);
        SocketManager.ClearNamedHandler(texasGame, 8, HandleTexasStatusUpdate);
        SocketManager.ClearNamedHandler(texasGame, 9, OnTexasPreSelection);
        SocketManager.ClearNamedHandler(texasGame, 10, OnTexasPreselectionUpdate);
        SocketManager.ClearNamedHandler(texasGame, 12, OnTexasPotList);
        SocketManager.ClearNamedHandler(texasGame, 14, OnAddChips);
        SocketManager.ClearNamedHandler(texasGame, 15, ReplyIsOnline);

        // Domino uses the texas numbering slot for slot, 1 to 15 with 6, 11 and 13 skipped, and
        // adds 16 for the last card.
        string dominoGame = "5";
        SocketManager.ClearNamedHandler(dominoGame, 1, OnDominoSendHandCard);
        SocketManager.ClearNamedHandler(dominoGame, 2, HandleSendPublicCards);
        SocketManager.ClearNamedHandler(dominoGame, 3, OnDominoNoticeBet);
        SocketManager.ClearNamedHandler(dominoGame, 4, HandleSendBetResult);
        SocketManager.ClearNamedHandler(dominoGame, 5, HandleDominoCompCards);
        SocketManager.ClearNamedHandler(dominoGame, 7, HandleDominoGameStart);
        SocketManager.ClearNamedHandler(dominoGame, 8, HandleDominoGameStatus);
        SocketManager.ClearNamedHandler(dominoGame, 9, HandlePreSelection);
        SocketManager.ClearNamedHandler(dominoGame, 10, HandleUpdatePreselection);
        SocketManager.ClearNamedHandler(dominoGame, 12, HandleUpdatePotList);
        SocketManager.ClearNamedHandler(dominoGame, 14, OnDominoAddChips);
        SocketManager.ClearNamedHandler(dominoGame, 15, OnDominoOnlineChecked);
        SocketManager.ClearNamedHandler(dominoGame, 16, OnDominoLastCard);

        // Poker7 has its own numbering: hand cards at 6, compare results at 7 and 8, game start at
        // 9 and the room list at 12. The calls are not in number order, and 10, 11 and 14 are not
        // named.
        string poker7Game = "6";
        SocketManager.ClearNamedHandler(poker7Game, 12, OnPoker7QueryRoomList);
        SocketManager.ClearNamedHandler(poker7Game, 1, OnPoker7CallIn);
        SocketManager.ClearNamedHandler(poker7Game, 2, OnPoker7CallIn2);
        SocketManager.ClearNamedHandler(poker7Game, 3, HandleSetFull);
        SocketManager.ClearNamedHandler(poker7Game, 4, OnPoker7SendBet);
        SocketManager.ClearNamedHandler(poker7Game, 5, OnSendBetNotify);
        SocketManager.ClearNamedHandler(poker7Game, 6, HandlePoker7HandCard);
        SocketManager.ClearNamedHandler(poker7Game, 7, HandleCompCards2);
        SocketManager.ClearNamedHandler(poker7Game, 9, OnGameStart);
        SocketManager.ClearNamedHandler(poker7Game, 13, OnPoker7RoomBackLobby);
        SocketManager.ClearNamedHandler(poker7Game, 8, HandlePoker7CompCards);
        SocketManager.ClearNamedHandler(poker7Game, 15, OnPoker7RefreshBalance);

        // Roulette, prisalix ("12") and sicbo ("13") share one layout: 1 bet, 2 confirm, 3 undo, 4
        // clear, 5 same game, 6 double, 7 result, 8 start, 9 stop bet. Sicbo shifts its error code
        // to 17 and uses 16 for ball history.
        string rouletteGame = "7";
        // Beyond the shared 1 to 9 layout, roulette uses 10 dealing, 11 room list, 12 back to
        // lobby, 13 history query, 14 row history, 15 history detail and 16 bet error. Prisalix
        // below gives the same numbers the same roles.
        SocketManager.ClearNamedHandler(rouletteGame, 1, OnRouletteSendBet);
        SocketManager.ClearNamedHandler(rouletteGame, 12, HandleRoomBackLobby);
        SocketManager.ClearNamedHandler(rouletteGame, 6, HandleRouletteSendBet2x);
        SocketManager.ClearNamedHandler(rouletteGame, 3, HandleRouletteBetUndo);
        SocketManager.ClearNamedHandler(rouletteGame, 5, HandleSameGame);
        SocketManager.ClearNamedHandler(rouletteGame, 4, OnRouletteBetClear);
        SocketManager.ClearNamedHandler(rouletteGame, 8, HandleRouletteGameStart);
        SocketManager.ClearNamedHandler(rouletteGame, 2, HandleRouletteBetConfirm);
        SocketManager.ClearNamedHandler(rouletteGame, 7, HandleRouletteGameResult);
        SocketManager.ClearNamedHandler(rouletteGame, 10, HandleGameDealing);
        SocketManager.ClearNamedHandler(rouletteGame, 9, HandleRouletteStopBet);
        SocketManager.ClearNamedHandler(rouletteGame, 13, OnRouletteQueryHistory);
        SocketManager.ClearNamedHandler(rouletteGame, 11, HandleRouletteRoomList);
        SocketManager.ClearNamedHandler(rouletteGame, 14, OnRouletteRowHistory);
        SocketManager.ClearNamedHandler(rouletteGame, 15, HandleRouletteHistoryDetail);
        SocketManager.ClearNamedHandler(rouletteGame, 16, HandleRouletteBetError);
        // CMD_LEAVE_NUMBERGAME_LOBBY is a lobby-level command code passed to ClearHandlerById, not
        // a roulette message number, although it sits in this group.
        SocketManager.ClearHandlerById(CommandCodes.CMD_LEAVE_NUMBERGAME_LOBBY, HandleLeaveNumberGameLobby);

        // Dadu, bandarQ, aduQ and sakong share one layout: 1 hand card, 2 bet, 3 same game, 4
        // lobby, 5 stand up, 6 compare result, 7 start, 8 status, 9 stop bet, 10 dealing, 11 add
        // chips, 12 online check. BandarQ and aduQ add 13 for showing cards, and aduQ names no 12.
        string daduGame = "8";
        SocketManager.ClearNamedHandler(daduGame, 1, OnDaduSendHandCard);
        SocketManager.ClearNamedHandler(daduGame, 2, OnDaduSendBet);
        SocketManager.ClearNamedHandler(daduGame, 3, HandleDaduWillSameGame);
        SocketManager.ClearNamedHandler(daduGame, 4, OnDaduWillLobby);
        SocketManager.ClearNamedHandler(daduGame, 5, OnDaduWillStandup);
        SocketManager.ClearNamedHandler(daduGame, 6, OnDaduCompCardsRes);
        SocketManager.ClearNamedHandler(daduGame, 7, HandleGameStart);
        SocketManager.ClearNamedHandler(daduGame, 8, OnDaduGameStatus);
        SocketManager.ClearNamedHandler(daduGame, 9, HandleDaduStopBet);
        SocketManager.ClearNamedHandler(daduGame, 10, OnDaduGameDealing);
        SocketManager.ClearNamedHandler(daduGame, 11, HandleAddChips);
        // HandleIsOnlineQuery answers by sending a reply under message 12 with the gameid copied
        // from the incoming message, which ties this slot number to the reply it sends.
        SocketManager.ClearNamedHandler(daduGame, 12, HandleIsOnlineQuery);

        string bandarQGame = "9";
        SocketManager.ClearNamedHandler(bandarQGame, 1, HandleBandarQSendHandCard);
        SocketManager.ClearNamedHandler(bandarQGame, 2, OnBandarQSendBet);
        SocketManager.ClearNamedHandler(bandarQGame, 3, OnBandarQWillSameGame);
        SocketManager.ClearNamedHandler(bandarQGame, 4, OnBandarQWillLobby);
        SocketManager.ClearNamedHandler(bandarQGame, 5, OnBandarQStandup);
        SocketManager.ClearNamedHandler(bandarQGame, 6, HandleCompCardsResult);
        SocketManager.ClearNamedHandler(bandarQGame, 7, HandleBandarGameStart);
        SocketManager.ClearNamedHandler(bandarQGame, 8, OnBandarQGameStatus);
        SocketManager.ClearNamedHandler(bandarQGame, 9, HandleGameStopBet);
        SocketManager.ClearNamedHandler(bandarQGame, 10, HandleBandarQDealing);
        SocketManager.ClearNamedHandler(bandarQGame, 11, HandleBandarQAddChips);
        SocketManager.ClearNamedHandler(bandarQGame, 12, HandleIsOnlineQuery2);
        SocketManager.ClearNamedHandler(bandarQGame, 13, HandleShowCard);

        string aduQGame = "10";
        SocketManager.ClearNamedHandler(aduQGame, 1, OnSendHandCard);
        SocketManager.ClearNamedHandler(aduQGame, 2, HandleAduQSendBet);
        SocketManager.ClearNamedHandler(aduQGame, 3, HandleAduQWillSameGame);
        SocketManager.ClearNamedHandler(aduQGame, 4, HandleAduQWillLobby);
        SocketManager.ClearNamedHandler(aduQGame, 5, OnAduQWillStandup);
        SocketManager.ClearNamedHandler(aduQGame, 6, HandleAduCompCards);
        SocketManager.ClearNamedHandler(aduQGame, 7, OnAduQGameStart);
        SocketManager.ClearNamedHandler(aduQGame, 8, HandleGameStatus);
        SocketManager.ClearNamedHandler(aduQGame, 9, HandleAduQStopBet);
        SocketManager.ClearNamedHandler(aduQGame, 10, HandleGameDealingAdu);
        SocketManager.ClearNamedHandler(aduQGame, 11, OnAddChipsNotify);
        SocketManager.ClearNamedHandler(aduQGame, 13, HandleShowCard2);

        string sakongGame = "11";
        SocketManager.ClearNamedHandler(sakongGame, 1, HandleSendHandCard);
        SocketManager.ClearNamedHandler(sakongGame, 2, HandleSakongBet);
        SocketManager.ClearNamedHandler(sakongGame, 3, HandleSakongWillSameGame);
        SocketManager.ClearNamedHandler(sakongGame, 4, OnSakongWillLobby);
        SocketManager.ClearNamedHandler(sakongGame, 5, OnStandupNotify);
        SocketManager.ClearNamedHandler(sakongGame, 6, HandleCompCardsResult2);
        SocketManager.ClearNamedHandler(sakongGame, 7, OnSakongGameStart);
        SocketManager.ClearNamedHandler(sakongGame, 8, HandleSakongGameStatus);
        SocketManager.ClearNamedHandler(sakongGame, 9, HandleSakongStopBetNotify);
        SocketManager.ClearNamedHandler(sakongGame, 10, HandleSakongDealing);
        SocketManager.ClearNamedHandler(sakongGame, 11, OnSakongAddChips);
        SocketManager.ClearNamedHandler(sakongGame, 12, HandleIsOnlineSakong);

        string prisalixGame = "12";
        SocketManager.ClearNamedHandler(prisalixGame, 1, HandleSendBet);
        SocketManager.ClearNamedHandler(prisalixGame, 12, HandleRoomBackToLobby);
        SocketManager.ClearNamedHandler(prisalixGame, 6, HandleSendBet2x);
        SocketManager.ClearNamedHandler(prisalixGame, 3, OnPrisalixSendBetUndo);
        SocketManager.ClearNamedHandler(prisalixGame, 5, HandleSendSameGame);
        SocketManager.ClearNamedHandler(prisalixGame, 4, HandleSendBetClear);
        SocketManager.ClearNamedHandler(prisalixGame, 8, OnPrisalixGameStart);
        SocketManager.ClearNamedHandler(prisalixGame, 2, OnPrisalixSendBetConfirm);
        SocketManager.ClearNamedHandler(prisalixGame, 10, OnPrisalixDealing);
        SocketManager.ClearNamedHandler(prisalixGame, 9, OnPrisalixGameStopBet);
        SocketManager.ClearNamedHandler(prisalixGame, 13, OnPrisalixBallListQueried);
        SocketManager.ClearNamedHandler(prisalixGame, 7, OnPrisalixGameResult);
        SocketManager.ClearNamedHandler(prisalixGame, 11, HandleQueryRoomListGame7);
        SocketManager.ClearNamedHandler(prisalixGame, 14, HandleRouletteRowHistoryUpdate);
        SocketManager.ClearNamedHandler(prisalixGame, 15, OnRouletteHistoryDetail);
        SocketManager.ClearNamedHandler(prisalixGame, 16, OnPrisalixBetError);

        string sicboGame = "13";
        SocketManager.ClearNamedHandler(sicboGame, 1, HandleSicboSendBet);
        SocketManager.ClearNamedHandler(sicboGame, 12, HandleSicboBackLobby);
        SocketManager.ClearNamedHandler(sicboGame, 6, OnSicboBet2X);
        SocketManager.ClearNamedHandler(sicboGame, 3, HandleSicboBetUndo);
        SocketManager.ClearNamedHandler(sicboGame, 5, OnSicboSameGame);
        SocketManager.ClearNamedHandler(sicboGame, 4, OnSicboBetClear);
        SocketManager.ClearNamedHandler(sicboGame, 8, OnSicboGameStart);
        SocketManager.ClearNamedHandler(sicboGame, 2, HandleSicboBetConfirm);
        SocketManager.ClearNamedHandler(sicboGame, 10, HandleSicboDealing);
        SocketManager.ClearNamedHandler(sicboGame, 9, OnSicboStopBetNotified);
        SocketManager.ClearNamedHandler(sicboGame, 13, OnSicboHistoryQuery);
        SocketManager.ClearNamedHandler(sicboGame, 7, OnSicboGameResult);
        SocketManager.ClearNamedHandler(sicboGame, 11, HandleQueryRoomList);
        SocketManager.ClearNamedHandler(sicboGame, 16, OnSicboBallHistory);
        SocketManager.ClearNamedHandler(sicboGame, 14, OnRouletteRowHistory2);
        SocketManager.ClearNamedHandler(sicboGame, 15, OnQueryHistoryDetail);
        SocketManager.ClearNamedHandler(sicboGame, 17, HandleSicboBetError);

        // Big2 has yet another numbering: 1 hand cards, 3 bet, 4 compare, 5 start, 6 status, 7
        // lobby, 8 stand up, 9 room list, 10 room detail, 11 cancel autoplay, 15 online check.
        string big2Game = "14";
        SocketManager.ClearNamedHandler(big2Game, 9, HandleBig2RoomList);
        SocketManager.ClearNamedHandler(big2Game, 10, HandleBig2RoomDetail);
        SocketManager.ClearNamedHandler(big2Game, 1, OnBig2HandCardSent);
        SocketManager.ClearNamedHandler(big2Game, 3, HandleBigTwoSendBet);
        SocketManager.ClearNamedHandler(big2Game, 5, OnBig2GameStart);
        SocketManager.ClearNamedHandler(big2Game, 6, OnBig2GameStatus);
        SocketManager.ClearNamedHandler(big2Game, 15, HandleIsOnline);
        SocketManager.ClearNamedHandler(big2Game, 4, HandleCompCardsResponse);
        SocketManager.ClearNamedHandler(big2Game, 7, OnBig2WillLobby);
        SocketManager.ClearNamedHandler(big2Game, 8, OnWillStandup);
        SocketManager.ClearNamedHandler(big2Game, 11, OnBig2CancelAutoplay);
        // RegisterHandlers2 runs here, between the big2 and joker groups, so whatever it does
        // happens after every call above and before the joker and game 40 calls.
        RegisterHandlers2();

        // Joker, id 30, numbers its messages from 1 to 20 with gaps at 3 to 6, 10, 11 and 15. Slot
        // 9 is paired with OnNoOpMessage.
        string jokerGame = "30";
        SocketManager.ClearNamedHandler(jokerGame, 1, OnJokerGameStart);
        SocketManager.ClearNamedHandler(jokerGame, 2, OnJokerHoldCard);
        SocketManager.ClearNamedHandler(jokerGame, 7, OnJokerRoomListQueried);
        SocketManager.ClearNamedHandler(jokerGame, 9, OnNoOpMessage);
        SocketManager.ClearNamedHandler(jokerGame, 13, HandleJokerGambleSelect);
        SocketManager.ClearNamedHandler(jokerGame, 12, OnJokerGambleSelectReplay);
        SocketManager.ClearNamedHandler(jokerGame, 14, HandleExitGamble);
        SocketManager.ClearNamedHandler(jokerGame, 17, OnCoinsSavedNotify);
        SocketManager.ClearNamedHandler(jokerGame, 16, OnGmMessage);
        SocketManager.ClearNamedHandler(jokerGame, 8, HandleJokerLeave);
        SocketManager.ClearNamedHandler(jokerGame, 18, HandleRefreshBalanceJoker);
        SocketManager.ClearNamedHandler(jokerGame, 19, HandleJokerJackpot);
        SocketManager.ClearNamedHandler(jokerGame, 20, OnRoomGameLog);

        // Game "40" registers back-to-lobby and lottery country list only.
        string game40 = "40";
        // 12 and 11 are the same slots the roulette group gives to back-to-lobby and the room
        // list.
        SocketManager.ClearNamedHandler(game40, 12, OnLobbyBackNotify);
        SocketManager.ClearNamedHandler(game40, 11, HandleLotteryCountryList);
    }

    private void OnNoOpMessage2(JsonEnvelope packet)
    {
    }

    /// <summary>
    /// Prisalix bet reply. The game payload is a JSON string nested in body.privatedata, so it is
    /// parsed twice: once for the envelope and once for the game-specific type. Id 1 on the
    /// event lets listeners of the shared HandPrivateGameMsg channel tell which message this is.
    /// </summary>
    private void HandleSendBet(JsonEnvelope packet)
    {
        // A null packet ends the method with no event raised.
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // privatedata is a JSON string inside the already parsed envelope, so JsonUtility
            // reads it a second time into the prisalix type. Fields that the string does not carry
            // stay at their default values.
            PRISALIXProto.SC_SUBS_SEND_BET sc_send_game_data = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_SEND_BET>(sc_game_message.body.privatedata);
            // Only SC_SUBS_SEND_BET is set on the event, which is raised under
            // GameEventType.GameStatusChange. Id 1 equals the prisalix message number this method
            // is paired with in RegisterCommandHandlers2.
            PrisalixEvent2 e = new PrisalixEvent2()
            {
                Id = 1,
                SC_SUBS_SEND_BET = sc_send_game_data
            };
            // All game handlers share the HandPrivateGameMsg event. Listeners distinguish them by
            // the event's runtime type and Id.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    /// <summary>
    /// Domino preselection update: the nested privatedata becomes a
    /// DominoProto.SC_SUBS_UPDATE_PRESELECTION, which is raised as a DominoEvent under
    /// GameStatusChange without a logicSeq check.
    /// </summary>
    private void HandleUpdatePreselection(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            DominoProto.SC_SUBS_UPDATE_PRESELECTION sc_send_game_data = JsonUtility.FromJson<DominoProto.SC_SUBS_UPDATE_PRESELECTION>(sc_game_message.body.privatedata);
            DominoEvent e = new DominoEvent();
            // Id mirrors the domino registration number 10, so a listener switching on Id
            // sees the same value the server used.
            e.Id = 10;
            e.UpdatePreselection = sc_send_game_data;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    /// <summary>
    /// 获取游戏走马灯列表
    /// </summary>
    /// <param name="gameid">根据gameid获取</param>
    /// <returns></returns>
    public List<FenbeNex.ChadraviVelItem> GetItemsByGameId(string gameid)
    {
        List<FenbeNex.ChadraviVelItem> resultList = new List<FenbeNex.ChadraviVelItem>();
        // int.Parse throws on a null or non-numeric gameid, so callers must pass the numeric id as
        // text, for example "7".
        int gameidInt = int.Parse(gameid);
        // Every entry is visited and its value is kept when mGameID equals the parsed id. For
        // gameid "7" and items with mGameID 7, 9 and 7, the list gets the two items with 7, in the
        // dictionary's enumeration order.
        foreach (KeyValuePair<int, FenbeNex.ChadraviVelItem> kv in chadraviVelItems)
        {
            if (kv.Value.mGameID == gameidInt)
            {
                resultList.Add(kv.Value);
            }
        }
        // An id with no matching items yields a new empty list, not null.
        return resultList;
    }

    /// <summary>
    /// Bank transaction win/lose reply: the whole envelope is parsed as SC_CMD_QUERY_TRANS_WINLOSE,
    /// with no nested privatedata step. It is delivered as a TransAllEvent under
    /// HandQueryBankTransWinLoseEvent.
    /// </summary>
    private void HandleQueryTransWinLose(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_QUERY_TRANS_WINLOSE sc_query_trans = packet.Parse<ClientProto.SC_CMD_QUERY_TRANS_WINLOSE>();
            TransAllEvent e = new TransAllEvent();
            e.TransWinLose = sc_query_trans;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.HandQueryBankTransWinLoseEvent, e);
        }
    }

    /// <summary>
    /// Sakong status message, raised with Id 8 to match sakong message 8. No logicSeq check is made
    /// before the event is sent.
    /// </summary>
    private void HandleSakongGameStatus(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SAKONGProto.SC_SUBS_GAME_STATUS sc_send_game_data = JsonUtility.FromJson<SAKONGProto.SC_SUBS_GAME_STATUS>(sc_game_message.body.privatedata);
            SakongEvent e = new SakongEvent();
            e.Id = 8;
            e.GameStatus = sc_send_game_data;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    private void HandleBig2RoomDetail(JsonEnvelope packet)
    {
        // The wait popup is closed before the null check, so it goes away even when the packet is
        // null and nothing else happens.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (null == packet)
        {
            return;
        }
        ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        Big2Proto.SC_SUBS_QUERY_ROOM_DETAIL sc_room_detail = JsonUtility.FromJson<Big2Proto.SC_SUBS_QUERY_ROOM_DETAIL>(sc_game_message.body.privatedata);
        Big2RoomDetailData e = new Big2RoomDetailData()
        {
            RoomDetail = sc_room_detail,
        };
        // Room details go out under HandExternalGameMsg rather than GameStatusChange, wrapped in a
        // Big2RoomDetailData.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.HandExternalGameMsg, e);
    }

    /// <summary>
    /// Domino compare-cards result carrying Id 5, the slot number domino uses for comparing cards.
    /// </summary>
    private void HandleDominoCompCards2(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            DominoProto.SC_SUBS_COMP_CARDS_RES sc_send_game_data = JsonUtility.FromJson<DominoProto.SC_SUBS_COMP_CARDS_RES>(sc_game_message.body.privatedata);
            DominoEvent e = new DominoEvent();
            e.Id = 5;
            e.compCardsRes = sc_send_game_data;
            // CheckLogicSeq runs on the received logicSeq before SendEvent, so any effect of that
            // check is complete before listeners receive the result.
            CheckLogicSeq(sc_send_game_data.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    public int GetFallbackChair()
    {
        return fallbackChair;
    }

    /// <summary>
    /// Sicbo bet undo, sub-command 3, using the same layout as roulette and prisalix undo.
    /// </summary>
    private void HandleSicboBetUndo(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            SICBOProto.SC_SUBS_SEND_BET_UNDO sc_send_game_data = JsonUtility.FromJson<SICBOProto.SC_SUBS_SEND_BET_UNDO>(sc_game_message.body.privatedata);
            SicboEvent e = new SicboEvent()
            {
                Id = 3,
                SendBetUndo = sc_send_game_data
            };
            // Only SendBetUndo is set on the SicboEvent, and it is raised under GameStatusChange
            // like the other game handlers.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    /// <summary>
    /// Prisalix double bet, sub-command 6.
    /// </summary>
    private void HandleSendBet2x(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            PRISALIXProto.SC_SUBS_SEND_BET_2X sc_send_game_data = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_SEND_BET_2X>(sc_game_message.body.privatedata);
            // Id 6 equals the prisalix message number this method is paired with in
            // RegisterCommandHandlers2.
            PrisalixEvent2 e = new PrisalixEvent2()
            {
                Id = 6,
                SC_SUBS_SEND_BET_2X = sc_send_game_data
            };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    /// <summary>
    /// Builds chat command 17. content.type is 3 when isEmotion is true and 2 otherwise, and the
    /// text itself goes into the field named tent.
    /// </summary>
    public void SendChatMessage(bool isEmotion, string content)
    {
        ClientProto.CS_CMD_CHAT cs_chat = new ClientProto.CS_CMD_CHAT();
        cs_chat.cmd = 17;
        cs_chat.body = new ClientProto.CS_CMD_CHAT_body();
        cs_chat.body.content = new ClientProto.chatContent();
        cs_chat.body.content.type = isEmotion ? 3 : 2;
        cs_chat.body.content.tent = content;
        string jsonString = JsonUtility.ToJson(cs_chat);
        // The serialized JSON goes straight to SendRaw. No popup is opened here, unlike the head
        // icon and bank requests.
        SocketManager.SendRaw(jsonString, false);
    }

    /// <summary>
    /// BandarQ show-card message. Id 13 matches bandarQ message 13, and unlike the bandarQ
    /// hand-card handlers there is no logicSeq check.
    /// </summary>
    private void HandleShowCard(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_SHOW_CARD sc_send_game_data = JsonUtility.FromJson<BandarQProto.SC_SUBS_SHOW_CARD>(sc_game_message.body.privatedata);
            BandarQEvent e = new BandarQEvent();
            e.Id = 13;
            e.ShowCard = sc_send_game_data;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    /// <summary>
    /// Opens the network tips page, then sends cmd 35 with the new head icon.
    /// HandleChangeHeadResponse closes the same NetTipsPagePrefab when it runs.
    /// RequestHeadIconUpdate builds the identical command.
    /// </summary>
    public void RequestHeadIconChange(string headIcon)
    {
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        ClientProto.CS_CMD_CHANGE_HEAD cs_change_head = new ClientProto.CS_CMD_CHANGE_HEAD();
        cs_change_head.cmd = 35;
        cs_change_head.body = new ClientProto.CS_CMD_CHANGE_HEAD_body();
        cs_change_head.body.headicon = headIcon;
        string jsonString = JsonUtility.ToJson(cs_change_head);
        SocketManager.SendRaw(jsonString, false);
    }

    /// <summary>
    /// Bank query reply raised under BankQueryRet. HandleQueryBankWithdraw uses the same event type
    /// and BankStatusEvent class but fills BankWithdraw instead of cmd_query_bank_param. Listeners
    /// therefore tell the two apart by which field carries data.
    /// </summary>
    private void HandleQueryBank(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_QUERY_BANK sc_query_bank = packet.Parse<ClientProto.SC_CMD_QUERY_BANK>();
            BankStatusEvent e = new BankStatusEvent();
            e.cmd_query_bank_param = sc_query_bank;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.BankQueryRet, e);
        }
    }

    /// <summary>
    /// Dadu bet reply, raised with Id 2, the dadu bet slot.
    /// </summary>
    private void HandleDaduSendBet(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            DaduProto.SC_SUBS_SEND_BET sc_send_game_data = JsonUtility.FromJson<DaduProto.SC_SUBS_SEND_BET>(sc_game_message.body.privatedata);
            DaduEvent e = new DaduEvent();
            e.Id = 2;
            e.SendBet = sc_send_game_data;
            // The sequence is checked before dispatch, as in the other handlers that carry a
            // logicSeq. Handlers without the call, such as the sicbo and prisalix bet handlers, pass
            // their payload on unchecked.
            CheckLogicSeq(sc_send_game_data.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    /// <summary>
    /// Same steps as HandleBandarQSendHandCard: bandarQ hand cards with Id 1 and a logicSeq check
    /// before dispatch.
    /// </summary>
    private void HandleSendHandCard2(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_SEND_HAND_CARD sc_send_game_data = JsonUtility.FromJson<BandarQProto.SC_SUBS_SEND_HAND_CARD>(sc_game_message.body.privatedata);
            BandarQEvent e = new BandarQEvent();
            e.Id = 1;
            e.SendHandCard = sc_send_game_data;
            CheckLogicSeq(sc_send_game_data.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    private void HandleQueryBankWithdraw(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_QUERY_BANK_WITHDRAW sc_query_withdraw = packet.Parse<ClientProto.SC_CMD_QUERY_BANK_WITHDRAW>();
            BankStatusEvent e = new BankStatusEvent();
            // Only BankWithdraw is filled on this BankStatusEvent.
            e.BankWithdraw = sc_query_withdraw;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.BankQueryRet, e);
        }
    }

    /// <summary>
    /// Answers an online check rather than raising an event: the request is parsed, and a reply is
    /// sent back through PageManager.SendGameCommandAlt.
    /// </summary>
    private void HandleIsOnlineQuery(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            DaduProto.SC_SUBS_IS_ONLINE sc_is_online = JsonUtility.FromJson<DaduProto.SC_SUBS_IS_ONLINE>(sc_game_message.body.privatedata);
            // The reply is a fresh SC_SUBS_IS_ONLINE with only uniqueId copied from the request.
            // Every other field is left at its default.
            string reply = JsonUtility.ToJson(new DaduProto.SC_SUBS_IS_ONLINE() { uniqueId = sc_is_online.uniqueId });
            // The gameid comes from the incoming envelope rather than being fixed to "8", so the
            // reply goes back under whichever game sent the check, as CMD_GAME_MESSAGE message 12.
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, sc_game_message.gameid, 12, reply);
        }
    }

    /// <summary>
    /// Poker7 compare result with Id 8, the poker7 slot for comparing cards. The logicSeq is
    /// checked before dispatch.
    /// </summary>
    private void HandlePoker7CompCards2(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Poker7Proto.SC_SUBS_COMP_CARDS_RES sc_send_game_data = JsonUtility.FromJson<Poker7Proto.SC_SUBS_COMP_CARDS_RES>(sc_game_message.body.privatedata);
            Poker7Event e = new Poker7Event();
            e.Id = 8;
            e.compCardsRes = sc_send_game_data;
            CheckLogicSeq(sc_send_game_data.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    /// <summary>
    /// Opens the wait popup and sends deposit command 63. depositAmount and the date string are
    /// copied into the body without checks.
    /// </summary>
    public void RequestDoingBankDeposit(long depositAmount, string date)
    {
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        ClientProto.CS_CMD_DOING_BANK_DEPOSIT cs_deposit = new ClientProto.CS_CMD_DOING_BANK_DEPOSIT();
        cs_deposit.cmd = 63;
        cs_deposit.body = new ClientProto.CS_CMD_DOING_BANK_DEPOSIT_body();
        cs_deposit.body.depositAmount = depositAmount;
        cs_deposit.body.date = date;
        string jsonString = JsonUtility.ToJson(cs_deposit);
        SocketManager.SendRaw(jsonString, false);
    }

    /// <summary>
    /// Slot info reply: body.soltList is passed straight into SlotInfoData and raised as
    /// HandSlotInfoEvent, with no nested privatedata parse.
    /// </summary>
    private void HandleSlotInfo(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_LOBBY_QUERY_SOLTINFO sc_slot_info = packet.Parse<ClientProto.SC_CMD_LOBBY_QUERY_SOLTINFO>();
            SlotInfoData e = new SlotInfoData() { SlotList = sc_slot_info.body.soltList };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.HandSlotInfoEvent, e);
        }
    }

    private void HandleBig2RoomList(JsonEnvelope packet)
    {
        // Closing the wait popup before the null check means a null packet still clears it.
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            Big2Proto.SC_SUBS_QUERY_ROOMLIST sc_room_list = JsonUtility.FromJson<Big2Proto.SC_SUBS_QUERY_ROOMLIST>(sc_game_message.body.privatedata);
            Big2RoomEvent e = new Big2RoomEvent() { RoomList = sc_room_list };
            // Room lists go out under the dedicated HandBig2RoomListEvent rather than
            // GameStatusChange.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.HandBig2RoomListEvent, e);
        }
    }

    public void RequestQueryTransAll(int page)
    {
        PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
        // Only cmd 88 is set on the command, after the wait popup is opened.
        string jsonString = JsonUtility.ToJson(new ClientProto.CS_CMD_QUERY_TRANS_ALL() { cmd = 88 });
        SocketManager.SendRaw(jsonString, false);
    }

    private void HandleChangeHeadResponse(JsonEnvelope packet)
    {
        // Closes the network tips popup opened by RequestHeadIconChange or RequestHeadIconUpdate
        // before the null check, so it closes even when the packet is null.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        if (null != packet)
        {
            ClientProto.SC_CMD_CHANGE_HEAD sc_change_head = packet.Parse<ClientProto.SC_CMD_CHANGE_HEAD>();
            ClientProto.AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
            // The new icon is written onto the AccountBaseInfo returned by LoginManager. The
            // HandHeadIconChanged event carries null, so the icon is not in the event, only on the
            // account info.
            accountInfo.icon = sc_change_head.body.headicon;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.HandHeadIconChanged, null);
        }
    }

    /// <summary>
    /// BandarQ hand cards, paired with bandarQ message 1 in RegisterCommandHandlers2. The Id 1 and
    /// the logicSeq check match HandleSendHandCard2.
    /// </summary>
    private void HandleBandarQSendHandCard(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            BandarQProto.SC_SUBS_SEND_HAND_CARD sc_send_game_data = JsonUtility.FromJson<BandarQProto.SC_SUBS_SEND_HAND_CARD>(sc_game_message.body.privatedata);
            BandarQEvent e = new BandarQEvent();
            e.Id = 1;
            e.SendHandCard = sc_send_game_data;
            CheckLogicSeq(sc_send_game_data.logicSeq);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    /// <summary>
    /// Prisalix room list: the wait popup is closed and a console line is printed before the null
    /// check. It then raises the dedicated HandPrisalixRoomListEvent.
    /// </summary>
    private void HandlePrisalixRoomList(JsonEnvelope packet)
    {
        PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
        MonoBehaviour.print("HandQueryRoomListEvent_Game7 ok");
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            PRISALIXProto.SC_SUBS_QUERY_ROOMLIST sc_room_list = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_QUERY_ROOMLIST>(sc_game_message.body.privatedata);
            PrisalixRoomListEvent e = new PrisalixRoomListEvent() { RoomList = sc_room_list };
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.HandPrisalixRoomListEvent, e);
        }
    }

    /// <summary>
    /// Same command as RequestHeadIconChange: cmd 35 with the head icon, sent after the network
    /// tips popup opens.
    /// </summary>
    public void RequestHeadIconUpdate(string headIcon)
    {
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        ClientProto.CS_CMD_CHANGE_HEAD cs_change_head = new ClientProto.CS_CMD_CHANGE_HEAD();
        cs_change_head.cmd = 35;
        cs_change_head.body = new ClientProto.CS_CMD_CHANGE_HEAD_body();
        cs_change_head.body.headicon = headIcon;
        string jsonString = JsonUtility.ToJson(cs_change_head);
        SocketManager.SendRaw(jsonString, false);
    }

    /// <summary>
    /// Prisalix repeat-last-game bet, sub-command 5.
    /// </summary>
    private void HandleSameGameSend(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            PRISALIXProto.SC_SUBS_SEND_SAME_GAME sc_send_game_data = JsonUtility.FromJson<PRISALIXProto.SC_SUBS_SEND_SAME_GAME>(sc_game_message.body.privatedata);

            // Id 5 matches the prisalix same-game slot. No logicSeq check is made.
            PrisalixEvent2 e = new PrisalixEvent2()
            {
                Id = 5,
                SC_SUBS_SEND_SAME_GAME = sc_send_game_data
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }

    /// <summary>
    /// Roulette double bet, sub-command 6. Same shape as the prisalix and sicbo variants, but with
    /// RouletteProto types and a RouletteEvent.
    /// </summary>
    private void HandleRouletteSendBet2x(JsonEnvelope packet)
    {
        if (null != packet)
        {
            ClientProto.SC_CMD_GAME_MESSAGE sc_game_message = packet.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();

            RouletteProto.SC_SUBS_SEND_BET_2X sc_send_game_data = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_2X>(sc_game_message.body.privatedata);

            // Id 6 equals the roulette message number this method is paired with in
            // RegisterCommandHandlers2.
            RouletteEvent e = new RouletteEvent()
            {
                Id = 6,
                SendBet2x = sc_send_game_data
            };

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(GameEventType.GameStatusChange, e);
        }
    }
}
