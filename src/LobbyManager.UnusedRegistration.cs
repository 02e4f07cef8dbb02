/*
 * Routes lobby and in-game server messages to handlers and turns their payloads into client
 * events. RegisterHandlers3 binds handlers to SocketManager in two ways: by command code, and by a
 * game group string plus a numeric sub-id. Most game handlers decode in two stages: first the
 * envelope into SC_CMD_GAME_MESSAGE, then its body.privatedata string with JsonUtility. They wrap
 * the packet in a per-game event object whose Id matches the sub-id it was registered under, and
 * broadcast it on GlobalEventNotify channel 9. Some handlers call CheckLogicSeq before
 * broadcasting. The roomEnterBody field holds the current room's member list; UpdateMemberList
 * rewrites it and FindMySeatChair reads it back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用于管理游戏在大厅的状态流程 如房间内的相关情况
/// </summary>
public partial class LobbyManager : LMMonoSingleton<LobbyManager> {

    /// <summary>
    /// 房间信息
    /// </summary>
    public ClientProto.SC_CMD_ROOM_ENTER_body RoomEnterBody {
        // Reads the roomEnterBody field, which is the same field whose memberlist UpdateMemberList
        // rewrites and sends event 6 about.
        get { return roomEnterBody; }
        // Replaces the field outright. UpdateMemberList reads memberlist.Length from it without a
        // null check, so a body assigned here needs a non-null memberlist before any member update
        // runs.
        set { roomEnterBody = value; }
    }

    /// <summary>
    /// 注册网络事件
    /// </summary>
    private void RegisterHandlers3() {
        // 查询房间列表
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_ROOMLIST, new SocketManager.MessageHandler(OnQueryRoomList));

        // 修改密码
        SocketManager.RegisterIdHandler(CommandCodes.CMD_CHANGE_PASSWD, new SocketManager.MessageHandler(OnChangePassword));

        // 修改头像
        SocketManager.RegisterIdHandler(CommandCodes.CMD_CHANGE_HEAD, new SocketManager.MessageHandler(OnChangeHead));

        // 修改昵称
        SocketManager.RegisterIdHandler(CommandCodes.CMD_CHANGE_NICKNAME, new SocketManager.MessageHandler(OnChangeNicknameResponse));

        // The jackpot push is keyed by command code like the entries around it; the handler
        // receives the raw JsonEnvelope as delivered by SocketManager.
        SocketManager.RegisterIdHandler(CommandCodes.CMD_JACKPOT_PUSH, new SocketManager.MessageHandler(OnJackpotPush));

        // 自动坐下
        SocketManager.RegisterIdHandler(CommandCodes.CMD_AUTO_SITDOWN, new SocketManager.MessageHandler(OnAutoSitdown));

        // 房间进入
        SocketManager.RegisterIdHandler(CommandCodes.CMD_ROOM_ENTER, new SocketManager.MessageHandler(HandleRoomEnter));

        // 房间成员离开
        SocketManager.RegisterIdHandler(CommandCodes.CMD_ROOM_STANDUP, new SocketManager.MessageHandler(OnRoomStandUpReply));

        // 房间成员坐下
        SocketManager.RegisterIdHandler(CommandCodes.CMD_ROOM_SITDOWN, new SocketManager.MessageHandler(OnRoomSitDown));

        // 房间倒计时
        SocketManager.RegisterIdHandler(CommandCodes.CMD_ROOM_COUNTDOWN, new SocketManager.MessageHandler(OnRoomCountdown));
        // 返回大厅
        SocketManager.RegisterIdHandler(CommandCodes.CMD_ROOM_BACKLOBBY, new SocketManager.MessageHandler(OnRoomBackLobby));
        // 查询游戏记录
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY, new SocketManager.MessageHandler(OnGameHistoryQueried));
        // 滚动广播
        SocketManager.RegisterIdHandler(CommandCodes.CMD_ROLLING_BROADMSG, new SocketManager.MessageHandler(HandleRollingBroadcast));

        // 重新连接登录
        SocketManager.RegisterIdHandler(CommandCodes.CMD_RECONNECT_LOGIN, new SocketManager.MessageHandler(HandReloginEvent));

        // 聊天
        SocketManager.RegisterIdHandler(CommandCodes.CMD_CHAT, new SocketManager.MessageHandler(HandleChat));

        // 请求获取jackpot赢得列表
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_JACKPOT_WINLIST, new SocketManager.MessageHandler(HandleJackpotWinListUpdate));

        // 查询jackpot
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_JACKPOT, new SocketManager.MessageHandler(HandleJackpotQuery));

        // 客户端强制退出，重新登录
        SocketManager.RegisterIdHandler(CommandCodes.CMD_KICK_RELOGIN, new SocketManager.MessageHandler(HandReloginKick));

        // 房间玩家数量
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_ROOMPLAYERCOUNT, new SocketManager.MessageHandler(HandleRoomPlayerCount));

        // 快速入座信息
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_QUICKSEAT_INFO, new SocketManager.MessageHandler(HandQuickSeatInfoMsgEvent));

        // 跑马灯消息
        SocketManager.RegisterIdHandler(CommandCodes.CMD_MARQUEE_MSG, new SocketManager.MessageHandler(BuildMarqueeMessage));

        // 查询银行
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK, new SocketManager.MessageHandler(OnBankQueryResult));
        // 查询存款
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK_DEPOSIT, new SocketManager.MessageHandler(HandleBankDepositQuery));
        // 查询奖励比率
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK_BONUS, new SocketManager.MessageHandler(OnQueryBankBonus));
        // 取款
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK_WITHDRAW, new SocketManager.MessageHandler(HandleBankWithdraw));
        // 银行状态
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK_STATUS, new SocketManager.MessageHandler(OnBankStatusQuery));

        // 查询银行姓名长度
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK_NAME_LENGTH, new SocketManager.MessageHandler(HandleBankNameLength));
        // 插入新银行
        SocketManager.RegisterIdHandler(CommandCodes.CMD_INSERT_BANK, new SocketManager.MessageHandler(HandleInsertBankReply));
        // 做银行存款
        SocketManager.RegisterIdHandler(CommandCodes.CMD_DOING_BANK_DEPOSIT, new SocketManager.MessageHandler(HandleDoingBankDeposit));
        // 做银行提款
        SocketManager.RegisterIdHandler(CommandCodes.CMD_DOING_BANK_WTIHDRAW, new SocketManager.MessageHandler(OnWithdrawDoing));
        // 修改密码
        SocketManager.RegisterIdHandler(CommandCodes.CMD_CHANGE_PASSWD, new SocketManager.MessageHandler(OnChangePasswordResult));
        //交易记录 所有的
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_TRANS_ALL, new SocketManager.MessageHandler(OnQueryTransAll));
        //交易记录 数字游戏
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_TRANS_ALL_NUMBERGAME, new SocketManager.MessageHandler(OnQueryTransAll2));
        //交易记录　游戏输赢
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_TRANS_WINLOSE, new SocketManager.MessageHandler(HandleQueryTransWinLose));
        //交易记录　数字游戏输赢
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_TRANS_WINLOSE_NUMBERGAME, new SocketManager.MessageHandler(HandleWinLoseQuery));
        //查余额
        SocketManager.RegisterIdHandler(CommandCodes.CMD_CHECK_BALANCE, new SocketManager.MessageHandler(OnCheckBalance));

        // Poker7游戏记录
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY_POKER7, new SocketManager.MessageHandler(HandleGameHistoryPoker7));

        // Poker7大厅消息
        SocketManager.RegisterIdHandler(CommandCodes.CMD_LOBBY_WORD_7POKER, new SocketManager.MessageHandler(HandleSevenPokerLobbyWord));

        // 大厅查询邮件是否已读
        SocketManager.RegisterIdHandler(CommandCodes.CMD_LOBBY_QUERY_MAIL_ISREAD, new SocketManager.MessageHandler(OnMailIsRead));

        // 大厅获取银行规则
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_BANK_RULES, new SocketManager.MessageHandler(OnBankRuleReceived));

        // 充值入账
        SocketManager.RegisterIdHandler(CommandCodes.CMD_ADD_CHIPS, new SocketManager.MessageHandler(OnAddChipsPurchase));

        // BandarDadu游戏记录
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY_BandarDadu, new SocketManager.MessageHandler(OnGameHistoryLoaded));

        // BandarQ游戏记录
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY_BandarQ, new SocketManager.MessageHandler(HandleGameHistory));

        // AduQ游戏记录
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY_ADUQ, new SocketManager.MessageHandler(OnQueryGameHistoryAduq));

        // SAKONG游戏记录
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY_SAKONG, new SocketManager.MessageHandler(OnQueryGameHistory));

        // Big2大厅消息
        SocketManager.RegisterIdHandler(CommandCodes.CMD_LOBBY_WORD_BIG2, new SocketManager.MessageHandler(ShowNoticeMessage));

        // 游戏大厅消息
        SocketManager.RegisterIdHandler(CommandCodes.CMD_LOBBY_WORD_GAME, new SocketManager.MessageHandler(OnLobbyWordGame));

        //摇号记录　
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_GAMEHISTORY_LOTTERY, new SocketManager.MessageHandler(HandleLotteryHistory));

        //游戏结果　－　摇号
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_WINNUMBER_LOTTERY, new SocketManager.MessageHandler(OnWinNumberLottery));

        // previous lottery winner numbers.
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_WINNUMBER_WINNER_LOTTERY, new SocketManager.MessageHandler(OnLotteryWinner));

        // lottery transaction detail.
        SocketManager.RegisterIdHandler(CommandCodes.CMD_QUERY_TRANSATION_DETAIL_LOTTERY, new SocketManager.MessageHandler(HandleLotteryTransactionDetail));

        // Texas
        string name = "4";
        // Named handlers are keyed by the group string and a sub-id. For Texas ("4"), sub-ids 1 to
        // 5, 7 to 10, 12, 14 and 15 are bound here; 6, 11 and 13 are not. Sub-id 14 goes to
        // OnAddChips below, which raises a TexasEvent with Id 14.
        SocketManager.RegisterNamedHandler(name, 1, new SocketManager.MessageHandler(OnTexasHandCardSent));
        SocketManager.RegisterNamedHandler(name, 2, new SocketManager.MessageHandler(OnTexasPublicCards));
        SocketManager.RegisterNamedHandler(name, 3, new SocketManager.MessageHandler(OnTexasNoticeBet));
        SocketManager.RegisterNamedHandler(name, 4, new SocketManager.MessageHandler(OnTexasSendBet));
        SocketManager.RegisterNamedHandler(name, 5, new SocketManager.MessageHandler(HandleCompCards));
        SocketManager.RegisterNamedHandler(name, 7, new SocketManager.MessageHandler(OnTexasGameStart));
        SocketManager.RegisterNamedHandler(name, 8, new SocketManager.MessageHandler(HandleTexasStatusUpdate));
        SocketManager.RegisterNamedHandler(name, 9, new SocketManager.MessageHandler(OnTexasPreSelection));
        SocketManager.RegisterNamedHandler(name, 10, new SocketManager.MessageHandler(OnTexasPreselectionUpdate));
        SocketManager.RegisterNamedHandler(name, 12, new SocketManager.MessageHandler(OnTexasPotList));
        SocketManager.RegisterNamedHandler(name, 14, new SocketManager.MessageHandler(OnAddChips));
        SocketManager.RegisterNamedHandler(name, 15, new SocketManager.MessageHandler(ReplyIsOnline));

        // Domino
        string name_domino = "5";
        // Domino ("5") binds the same sub-ids as Texas and adds 16 for the last card. Each handler
        // is a distinct method, so Texas and Domino messages never share a handler even when their
        // numbers match.
        SocketManager.RegisterNamedHandler(name_domino, 1, new SocketManager.MessageHandler(OnDominoSendHandCard));
        SocketManager.RegisterNamedHandler(name_domino, 2, new SocketManager.MessageHandler(HandleSendPublicCards));
        SocketManager.RegisterNamedHandler(name_domino, 3, new SocketManager.MessageHandler(OnDominoNoticeBet));
        SocketManager.RegisterNamedHandler(name_domino, 4, new SocketManager.MessageHandler(HandleSendBetResult));
        SocketManager.RegisterNamedHandler(name_domino, 5, new SocketManager.MessageHandler(HandleDominoCompCards));
        SocketManager.RegisterNamedHandler(name_domino, 7, new SocketManager.MessageHandler(HandleDominoGameStart));
        SocketManager.RegisterNamedHandler(name_domino, 8, new SocketManager.MessageHandler(HandleDominoGameStatus));
        SocketManager.RegisterNamedHandler(name_domino, 9, new SocketManager.MessageHandler(HandlePreSelection));
        SocketManager.RegisterNamedHandler(name_domino, 10, new SocketManager.MessageHandler(HandleUpdatePreselection));
        SocketManager.RegisterNamedHandler(name_domino, 12, new SocketManager.MessageHandler(HandleUpdatePotList));
        SocketManager.RegisterNamedHandler(name_domino, 14, new SocketManager.MessageHandler(OnDominoAddChips));
        SocketManager.RegisterNamedHandler(name_domino, 15, new SocketManager.MessageHandler(OnDominoOnlineChecked));
        SocketManager.RegisterNamedHandler(name_domino, 16, new SocketManager.MessageHandler(OnDominoLastCard));

        // Poker7
        string name_poker7 = "6";
        // Poker7 ("6") uses its own numbering: 9 is game start (OnGameStart below, which sets Id
        // 9), 12 the room list, 13 back to lobby and 15 balance refresh. Sub-ids 10, 11 and 14 are
        // not bound here.
        SocketManager.RegisterNamedHandler(name_poker7, 12, new SocketManager.MessageHandler(OnPoker7QueryRoomList));
        SocketManager.RegisterNamedHandler(name_poker7, 1, new SocketManager.MessageHandler(OnPoker7CallIn));
        SocketManager.RegisterNamedHandler(name_poker7, 2, new SocketManager.MessageHandler(OnPoker7CallIn2));
        SocketManager.RegisterNamedHandler(name_poker7, 3, new SocketManager.MessageHandler(HandleSetFull));
        SocketManager.RegisterNamedHandler(name_poker7, 4, new SocketManager.MessageHandler(OnPoker7SendBet));
        SocketManager.RegisterNamedHandler(name_poker7, 5, new SocketManager.MessageHandler(OnSendBetNotify));
        SocketManager.RegisterNamedHandler(name_poker7, 6, new SocketManager.MessageHandler(HandlePoker7HandCard));
        SocketManager.RegisterNamedHandler(name_poker7, 7, new SocketManager.MessageHandler(HandleCompCards2));
        SocketManager.RegisterNamedHandler(name_poker7, 9, new SocketManager.MessageHandler(OnGameStart));
        SocketManager.RegisterNamedHandler(name_poker7, 13, new SocketManager.MessageHandler(OnPoker7RoomBackLobby));
        SocketManager.RegisterNamedHandler(name_poker7, 8, new SocketManager.MessageHandler(HandlePoker7CompCards));
        SocketManager.RegisterNamedHandler(name_poker7, 15, new SocketManager.MessageHandler(OnPoker7RefreshBalance));

        // Roulette
        string name_roulette = "7";
        // "7" routes Roulette. The bet flow uses 1 send bet, 2 confirm, 3 undo, 4 clear, 5 same
        // game and 6 double; Prisalix ("12") and Sicbo ("13") use the same numbering.
        SocketManager.RegisterNamedHandler(name_roulette, 1, new SocketManager.MessageHandler(OnRouletteSendBet));
        // In Roulette, sub-id 12 is back to lobby, 11 the room list, 13 to 15 history queries and
        // 16 the bet error. These calls are listed out of numeric order.
        SocketManager.RegisterNamedHandler(name_roulette, 12, new SocketManager.MessageHandler(HandleRoomBackLobby));
        SocketManager.RegisterNamedHandler(name_roulette, 6, new SocketManager.MessageHandler(HandleRouletteSendBet2x));
        SocketManager.RegisterNamedHandler(name_roulette, 3, new SocketManager.MessageHandler(HandleRouletteBetUndo));
        SocketManager.RegisterNamedHandler(name_roulette, 5, new SocketManager.MessageHandler(HandleSameGame));
        SocketManager.RegisterNamedHandler(name_roulette, 4, new SocketManager.MessageHandler(OnRouletteBetClear));
        SocketManager.RegisterNamedHandler(name_roulette, 8, new SocketManager.MessageHandler(HandleRouletteGameStart));
        SocketManager.RegisterNamedHandler(name_roulette, 2, new SocketManager.MessageHandler(HandleRouletteBetConfirm));
        SocketManager.RegisterNamedHandler(name_roulette, 7, new SocketManager.MessageHandler(HandleRouletteGameResult));
        SocketManager.RegisterNamedHandler(name_roulette, 10, new SocketManager.MessageHandler(HandleGameDealing));
        SocketManager.RegisterNamedHandler(name_roulette, 9, new SocketManager.MessageHandler(HandleRouletteStopBet));
        SocketManager.RegisterNamedHandler(name_roulette, 13, new SocketManager.MessageHandler(OnRouletteQueryHistory));
        SocketManager.RegisterNamedHandler(name_roulette, 11, new SocketManager.MessageHandler(HandleRouletteRoomList));
        SocketManager.RegisterNamedHandler(name_roulette, 14, new SocketManager.MessageHandler(OnRouletteRowHistory));
        SocketManager.RegisterNamedHandler(name_roulette, 15, new SocketManager.MessageHandler(OnRouletteHistoryDetail2));
        SocketManager.RegisterNamedHandler(name_roulette, 16, new SocketManager.MessageHandler(HandleRouletteBetError));
        // This handler is keyed by command code, not by the "7" group, even though it sits inside
        // the Roulette block.
        SocketManager.RegisterIdHandler(CommandCodes.CMD_LEAVE_NUMBERGAME_LOBBY, new SocketManager.MessageHandler(HandleLeaveNumberGameLobby));

        // BandarDadu
        string name_dadu = "8";
        // BandarDadu ("8") uses a card-game layout: 1 hand card, 2 bet, 3 same game, 4 lobby, 5
        // stand-up, 6 card comparison, 7 start, 8 status, 9 stop bet, 10 dealing, 11 add chips and
        // 12 online check. BandarQ, AduQ and SAKONG follow the same layout.
        SocketManager.RegisterNamedHandler(name_dadu, 1, new SocketManager.MessageHandler(OnDaduSendHandCard));
        SocketManager.RegisterNamedHandler(name_dadu, 2, new SocketManager.MessageHandler(OnDaduSendBet));
        SocketManager.RegisterNamedHandler(name_dadu, 3, new SocketManager.MessageHandler(HandleDaduWillSameGame));
        SocketManager.RegisterNamedHandler(name_dadu, 4, new SocketManager.MessageHandler(OnDaduWillLobby));
        SocketManager.RegisterNamedHandler(name_dadu, 5, new SocketManager.MessageHandler(OnDaduWillStandup));
        SocketManager.RegisterNamedHandler(name_dadu, 6, new SocketManager.MessageHandler(OnDaduCompCardsRes));
        SocketManager.RegisterNamedHandler(name_dadu, 7, new SocketManager.MessageHandler(HandleGameStart));
        SocketManager.RegisterNamedHandler(name_dadu, 8, new SocketManager.MessageHandler(OnDaduGameStatus));
        SocketManager.RegisterNamedHandler(name_dadu, 9, new SocketManager.MessageHandler(HandleDaduStopBet));
        SocketManager.RegisterNamedHandler(name_dadu, 10, new SocketManager.MessageHandler(OnDaduGameDealing));
        SocketManager.RegisterNamedHandler(name_dadu, 11, new SocketManager.MessageHandler(HandleAddChips));
        SocketManager.RegisterNamedHandler(name_dadu, 12, new SocketManager.MessageHandler(HandleIsOnlineQuery));

        // BandarQ
        string name_bandarq = "9";
        // BandarQ ("9") binds sub-ids 1 to 12 in the Dadu layout and adds 13 for showing cards.
        SocketManager.RegisterNamedHandler(name_bandarq, 1, new SocketManager.MessageHandler(HandleBandarQSendHandCard));
        SocketManager.RegisterNamedHandler(name_bandarq, 2, new SocketManager.MessageHandler(OnBandarQSendBet));
        SocketManager.RegisterNamedHandler(name_bandarq, 3, new SocketManager.MessageHandler(OnBandarQWillSameGame));
        SocketManager.RegisterNamedHandler(name_bandarq, 4, new SocketManager.MessageHandler(OnBandarQWillLobby));
        SocketManager.RegisterNamedHandler(name_bandarq, 5, new SocketManager.MessageHandler(OnBandarQStandup));
        SocketManager.RegisterNamedHandler(name_bandarq, 6, new SocketManager.MessageHandler(HandleCompCardsResult));
        SocketManager.RegisterNamedHandler(name_bandarq, 7, new SocketManager.MessageHandler(HandleBandarGameStart));
        SocketManager.RegisterNamedHandler(name_bandarq, 8, new SocketManager.MessageHandler(OnBandarQGameStatus));
        SocketManager.RegisterNamedHandler(name_bandarq, 9, new SocketManager.MessageHandler(HandleGameStopBet));
        SocketManager.RegisterNamedHandler(name_bandarq, 10, new SocketManager.MessageHandler(HandleBandarQDealing));
        SocketManager.RegisterNamedHandler(name_bandarq, 11, new SocketManager.MessageHandler(HandleBandarQAddChips));
        SocketManager.RegisterNamedHandler(name_bandarq, 12, new SocketManager.MessageHandler(HandleIsOnlineQuery2));
        SocketManager.RegisterNamedHandler(name_bandarq, 13, new SocketManager.MessageHandler(HandleShowCard));

        // AduQ
        string name_aduq = "10";
        // AduQ ("10") binds 1 to 11 and 13 but not 12, so it has no online-check handler here.
        // Sub-id 1 goes to OnSendHandCard below, which raises an AduQEvent with Id 1.
        SocketManager.RegisterNamedHandler(name_aduq, 1, new SocketManager.MessageHandler(OnSendHandCard));
        SocketManager.RegisterNamedHandler(name_aduq, 2, new SocketManager.MessageHandler(HandleAduQSendBet));
        SocketManager.RegisterNamedHandler(name_aduq, 3, new SocketManager.MessageHandler(HandleAduQWillSameGame));
        SocketManager.RegisterNamedHandler(name_aduq, 4, new SocketManager.MessageHandler(HandleAduQWillLobby));
        SocketManager.RegisterNamedHandler(name_aduq, 5, new SocketManager.MessageHandler(OnAduQWillStandup));
        SocketManager.RegisterNamedHandler(name_aduq, 6, new SocketManager.MessageHandler(HandleAduCompCards));
        SocketManager.RegisterNamedHandler(name_aduq, 7, new SocketManager.MessageHandler(OnAduQGameStart));
        SocketManager.RegisterNamedHandler(name_aduq, 8, new SocketManager.MessageHandler(HandleGameStatus));
        SocketManager.RegisterNamedHandler(name_aduq, 9, new SocketManager.MessageHandler(HandleAduQStopBet));
        SocketManager.RegisterNamedHandler(name_aduq, 10, new SocketManager.MessageHandler(HandleGameDealingAdu));
        SocketManager.RegisterNamedHandler(name_aduq, 11, new SocketManager.MessageHandler(OnAddChipsNotify));
        SocketManager.RegisterNamedHandler(name_aduq, 13, new SocketManager.MessageHandler(HandleShowCard2));

        // SAKONG
        string name_sakong = "11";
        // SAKONG ("11") binds 1 to 12 in the Dadu layout, with no show-card sub-id.
        SocketManager.RegisterNamedHandler(name_sakong, 1, new SocketManager.MessageHandler(HandleSendHandCard));
        SocketManager.RegisterNamedHandler(name_sakong, 2, new SocketManager.MessageHandler(HandleSakongBet));
        SocketManager.RegisterNamedHandler(name_sakong, 3, new SocketManager.MessageHandler(HandleSakongWillSameGame));
        SocketManager.RegisterNamedHandler(name_sakong, 4, new SocketManager.MessageHandler(OnSakongWillLobby));
        SocketManager.RegisterNamedHandler(name_sakong, 5, new SocketManager.MessageHandler(OnStandupNotify));
        SocketManager.RegisterNamedHandler(name_sakong, 6, new SocketManager.MessageHandler(HandleCompCardsResult2));
        SocketManager.RegisterNamedHandler(name_sakong, 7, new SocketManager.MessageHandler(OnSakongGameStart));
        SocketManager.RegisterNamedHandler(name_sakong, 8, new SocketManager.MessageHandler(HandleSakongGameStatus));
        SocketManager.RegisterNamedHandler(name_sakong, 9, new SocketManager.MessageHandler(HandleSakongStopBetNotify));
        SocketManager.RegisterNamedHandler(name_sakong, 10, new SocketManager.MessageHandler(HandleSakongDealing));
        SocketManager.RegisterNamedHandler(name_sakong, 11, new SocketManager.MessageHandler(OnSakongAddChips));
        SocketManager.RegisterNamedHandler(name_sakong, 12, new SocketManager.MessageHandler(HandleIsOnlineSakong));

        // Prisalix
        string name_prisalix = "12";
        // "12" routes Prisalix. Sub-id 12 here is back-to-lobby, and 11 is the room list.
        SocketManager.RegisterNamedHandler(name_prisalix, 1, new SocketManager.MessageHandler(HandleSendBet));
        // Prisalix binds sub-ids 14 and 15 to different methods than Roulette does for the same
        // numbers (OnRouletteRowHistory, OnRouletteHistoryDetail2), so the two groups' history
        // replies are handled separately.
        SocketManager.RegisterNamedHandler(name_prisalix, 12, new SocketManager.MessageHandler(HandleRoomBackToLobby));
        SocketManager.RegisterNamedHandler(name_prisalix, 6, new SocketManager.MessageHandler(HandleSendBet2x));
        SocketManager.RegisterNamedHandler(name_prisalix, 3, new SocketManager.MessageHandler(OnPrisalixSendBetUndo));
        SocketManager.RegisterNamedHandler(name_prisalix, 5, new SocketManager.MessageHandler(HandleSendSameGame));
        SocketManager.RegisterNamedHandler(name_prisalix, 4, new SocketManager.MessageHandler(HandleSendBetClear));
        SocketManager.RegisterNamedHandler(name_prisalix, 8, new SocketManager.MessageHandler(OnPrisalixGameStart));
        SocketManager.RegisterNamedHandler(name_prisalix, 2, new SocketManager.MessageHandler(OnPrisalixSendBetConfirm));
        SocketManager.RegisterNamedHandler(name_prisalix, 10, new SocketManager.MessageHandler(OnPrisalixDealing));
        SocketManager.RegisterNamedHandler(name_prisalix, 9, new SocketManager.MessageHandler(OnPrisalixGameStopBet));
        SocketManager.RegisterNamedHandler(name_prisalix, 7, new SocketManager.MessageHandler(OnPrisalixGameResult));
        SocketManager.RegisterNamedHandler(name_prisalix, 13, new SocketManager.MessageHandler(OnPrisalixBallListQueried));
        SocketManager.RegisterNamedHandler(name_prisalix, 11, new SocketManager.MessageHandler(HandleQueryRoomListGame7));
        SocketManager.RegisterNamedHandler(name_prisalix, 14, new SocketManager.MessageHandler(HandleRouletteRowHistoryUpdate));
        SocketManager.RegisterNamedHandler(name_prisalix, 15, new SocketManager.MessageHandler(OnRouletteHistoryDetail));
        SocketManager.RegisterNamedHandler(name_prisalix, 16, new SocketManager.MessageHandler(OnPrisalixBetError));

        // Sicbo
        string name_sicbo = "13";
        // Sicbo ("13") departs from Roulette and Prisalix at the end: 16 is ball history and the
        // bet error is 17 instead of 16.
        SocketManager.RegisterNamedHandler(name_sicbo, 1, new SocketManager.MessageHandler(HandleSicboSendBet));
        SocketManager.RegisterNamedHandler(name_sicbo, 12, new SocketManager.MessageHandler(HandleSicboBackLobby));
        SocketManager.RegisterNamedHandler(name_sicbo, 6, new SocketManager.MessageHandler(OnSicboBet2X));
        SocketManager.RegisterNamedHandler(name_sicbo, 3, new SocketManager.MessageHandler(HandleSicboBetUndo));
        SocketManager.RegisterNamedHandler(name_sicbo, 5, new SocketManager.MessageHandler(OnSicboSameGame));
        SocketManager.RegisterNamedHandler(name_sicbo, 4, new SocketManager.MessageHandler(OnSicboBetClear));
        SocketManager.RegisterNamedHandler(name_sicbo, 8, new SocketManager.MessageHandler(OnSicboGameStart));
        SocketManager.RegisterNamedHandler(name_sicbo, 2, new SocketManager.MessageHandler(HandleSicboBetConfirm));
        SocketManager.RegisterNamedHandler(name_sicbo, 10, new SocketManager.MessageHandler(HandleSicboDealing));
        SocketManager.RegisterNamedHandler(name_sicbo, 9, new SocketManager.MessageHandler(OnSicboStopBetNotified));
        SocketManager.RegisterNamedHandler(name_sicbo, 13, new SocketManager.MessageHandler(OnSicboHistoryQuery));
        SocketManager.RegisterNamedHandler(name_sicbo, 7, new SocketManager.MessageHandler(OnSicboGameResult));
        SocketManager.RegisterNamedHandler(name_sicbo, 11, new SocketManager.MessageHandler(HandleQueryRoomList));
        SocketManager.RegisterNamedHandler(name_sicbo, 16, new SocketManager.MessageHandler(OnSicboBallHistory));
        SocketManager.RegisterNamedHandler(name_sicbo, 14, new SocketManager.MessageHandler(OnRouletteRowHistory2));
        SocketManager.RegisterNamedHandler(name_sicbo, 15, new SocketManager.MessageHandler(OnQueryHistoryDetail));
        SocketManager.RegisterNamedHandler(name_sicbo, 17, new SocketManager.MessageHandler(HandleSicboBetError));

        // big2
        string name_big2 = "14";
        // Big2 ("14") has its own numbering: 9 and 10 are room list and detail, 1 hand card, 3
        // bet, 4 card comparison, 5 start, 6 status, 7 lobby, 8 stand-up, 11 cancel autoplay and
        // 15 online check. Sub-ids 2, 12, 13 and 14 are not bound.
        SocketManager.RegisterNamedHandler(name_big2, 9, new SocketManager.MessageHandler(HandleBig2RoomList));
        SocketManager.RegisterNamedHandler(name_big2, 10, new SocketManager.MessageHandler(HandleBig2RoomDetail));
        SocketManager.RegisterNamedHandler(name_big2, 1, new SocketManager.MessageHandler(OnBig2HandCardSent));
        SocketManager.RegisterNamedHandler(name_big2, 3, new SocketManager.MessageHandler(HandleBigTwoSendBet));
        SocketManager.RegisterNamedHandler(name_big2, 5, new SocketManager.MessageHandler(OnBig2GameStart));
        SocketManager.RegisterNamedHandler(name_big2, 6, new SocketManager.MessageHandler(OnBig2GameStatus));
        SocketManager.RegisterNamedHandler(name_big2, 15, new SocketManager.MessageHandler(HandleIsOnline));
        SocketManager.RegisterNamedHandler(name_big2, 4, new SocketManager.MessageHandler(HandleCompCardsResponse));
        SocketManager.RegisterNamedHandler(name_big2, 7, new SocketManager.MessageHandler(OnBig2WillLobby));
        SocketManager.RegisterNamedHandler(name_big2, 8, new SocketManager.MessageHandler(OnWillStandup));
        SocketManager.RegisterNamedHandler(name_big2, 11, new SocketManager.MessageHandler(OnBig2CancelAutoplay));
        // RegisterHandlers runs here, after the Big2 group and before the joker and lottery
        // groups, so whatever it registers enters the sequence at this point.
        RegisterHandlers();

        // jokerpoker
        string name_joker = "30";
        // Joker poker ("30") binds 1 start, 2 hold, 7 room list, 8 leave, 9, 12 and 13 gamble
        // selection, 14 exit gamble, 16 GM message, 17 coins saved, 18 balance, 19 jackpot and 20
        // game log. Sub-ids 16 and 20 go to OnGmMessage and OnRoomGameLog below.
        SocketManager.RegisterNamedHandler(name_joker, 1, new SocketManager.MessageHandler(OnJokerGameStart));
        SocketManager.RegisterNamedHandler(name_joker, 2, new SocketManager.MessageHandler(OnJokerHoldCard));
        SocketManager.RegisterNamedHandler(name_joker, 7, new SocketManager.MessageHandler(OnJokerRoomListQueried));
        SocketManager.RegisterNamedHandler(name_joker, 9, new SocketManager.MessageHandler(OnNoOpMessage));
        SocketManager.RegisterNamedHandler(name_joker, 13, new SocketManager.MessageHandler(HandleJokerGambleSelect));
        SocketManager.RegisterNamedHandler(name_joker, 12, new SocketManager.MessageHandler(OnJokerGambleSelectReplay));
        SocketManager.RegisterNamedHandler(name_joker, 14, new SocketManager.MessageHandler(HandleExitGamble));
        SocketManager.RegisterNamedHandler(name_joker, 17, new SocketManager.MessageHandler(OnCoinsSavedNotify));
        //提示信息
        SocketManager.RegisterNamedHandler(name_joker, 16, new SocketManager.MessageHandler(OnGmMessage));
        // Sub-id 8 for leaving is registered after 16, so registration order here does not follow
        // sub-id order.
        SocketManager.RegisterNamedHandler(name_joker, 8, new SocketManager.MessageHandler(HandleJokerLeave));
        SocketManager.RegisterNamedHandler(name_joker, 18, new SocketManager.MessageHandler(HandleRefreshBalanceJoker));
        SocketManager.RegisterNamedHandler(name_joker, 19, new SocketManager.MessageHandler(HandleJokerJackpot));
        SocketManager.RegisterNamedHandler(name_joker, 20, new SocketManager.MessageHandler(OnRoomGameLog));

        // lottery
        string name_lottery = "40";
        // "40" routes the lottery. Only sub-ids 11 and 12 are handled.
        SocketManager.RegisterNamedHandler(name_lottery, 12, new SocketManager.MessageHandler(OnLobbyBackNotify));
        // Sub-id 11 delivers the lottery country list; 12 was bound just above.
        SocketManager.RegisterNamedHandler(name_lottery, 11, new SocketManager.MessageHandler(HandleLotteryCountryList));
    }

    /// <summary>
    /// 显示公告消息
    /// </summary>
    /// <param name="cmdMsg"></param>
    private void ShowNoticeMessage(JsonEnvelope cmdMsg) {
        // A null envelope is ignored and no page opens.
        if (cmdMsg != null) {
            // The envelope is parsed in one stage straight into the Poker7 lobby-word type; there
            // is no privatedata step as in the game handlers. The handler is registered for the
            // Big2 lobby word.
            ClientProto.SC_SUBS_LOBBY_WORD_7POKER recMsg = cmdMsg.Parse<ClientProto.SC_SUBS_LOBBY_WORD_7POKER>();
            // An empty or null word opens no page, so a blank notice from the server has no
            // visible effect.
            if (string.IsNullOrEmpty(recMsg.word) == false) {
                // OpenPage may return null; every later step is guarded, so a missing page or
                // component just drops the notice.
                GameObject obj = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
                if (obj != null) {
                    UIMessageBoxPage messageBoxPage = obj.GetComponent<UIMessageBoxPage>();
                    if (messageBoxPage != null) {
                        // The callback delegate is created on the first notice and cached in
                        // noticeCallback. Later notices reuse the same delegate, which points at
                        // OnPurchaseClosed.
                        if (noticeCallback == null) {
                            noticeCallback = new MessageBoxCallback(OnPurchaseClosed);
                        }
                        // Builds an OK-only box. The title is the localized KEY_NOTICE_TITLE text
                        // and the body is the server's word, shown unchanged.
                        messageBoxPage.SetMessageBox(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE), recMsg.word, noticeCallback);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    /// <param name="cmdMsg"></param>
    private void OnGameStart(JsonEnvelope cmdMsg) {
        // A null envelope is ignored, so no Poker7 start event is raised and CheckLogicSeq is not
        // called.
        if (cmdMsg != null) {
            // First stage: the envelope becomes SC_CMD_GAME_MESSAGE, whose body carries the
            // game-specific JSON in privatedata.
            ClientProto.SC_CMD_GAME_MESSAGE recvMsgBody = cmdMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // Second stage: Unity's JsonUtility deserializes the privatedata string into the
            // Poker7 start packet.
            Poker7Proto.SC_SUBS_GAME_START packet = JsonUtility.FromJson<Poker7Proto.SC_SUBS_GAME_START>(recvMsgBody.body.privatedata);

            // 构建游戏开始消息开始派发数据
            Poker7Event msgData = new Poker7Event();
            // The event's Id copies the Poker7 sub-id (9) that this handler is registered
            // under.
            msgData.Id = 9;
            // The packet is attached unchanged; listeners read the start data from gameStart.
            msgData.gameStart = packet;

            // 设置客户端是否接受下注数据
            CheckLogicSeq(packet.logicSeq);

            // Game events are broadcast on notify channel 9. Screens tell games apart by the event
            // type and its Id.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, (object)msgData);
        }
    }

    /// <summary>
    /// 添加或者移除一个玩家
    /// </summary>
    /// <param name="index"></param>
    /// <param name="roomMember"></param>
    /// <param name="outflag"></param>
    private void UpdateMemberList(int index, ClientProto.RoomMember roomMember, bool outflag) {
        // Takes memberlist.Length without a null check, so roomEnterBody and its memberlist must
        // exist before any member update.
        int length = roomEnterBody.memberlist.Length;
        // Copies the array into a List because arrays cannot grow or shrink; the result is written
        // back as a new array at the end.
        List<ClientProto.RoomMember> list = new List<ClientProto.RoomMember>();
        for (int i = 0; i < length; i++) {
            list.Add(roomEnterBody.memberlist[i]);
        }

        // When outflag is true a member is removed, otherwise roomMember is added. For removal,
        // index is matched against the member's chair, not against the array position.
        if (outflag) {
            int removeIndex = -1;
            // Only the first member whose chair matches is removed. Example: chairs [0, 2, 5] with
            // index 2 gives removeIndex 1, and the list becomes [0, 5].
            for (int i = 0; i < list.Count; i++) {
                if (list[i].chair == index) {
                    removeIndex = i;
                    break;
                }
            }

            // If no chair matches, removeIndex stays -1 and the list is unchanged, but the array
            // is still rebuilt and event 6 is still sent.
            if (removeIndex >= 0) {
                list.RemoveAt(removeIndex);
            }
        } else {
            // Appends at the end without checking for an existing chair or id. The list is not
            // kept in chair order, so repeated sit-downs for the same chair produce duplicates.
            list.Add(roomMember);
        }

        // Replaces the array reference. Any code holding the old array keeps the pre-update
        // members, which is why event 6 is sent to prompt a re-read.
        roomEnterBody.memberlist = list.ToArray();
        // 更新房间人员变动消息
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(6, null);
    }

    /// <summary>
    /// 处理余额刷新
    /// </summary>
    /// <param name="dragonMMsg"></param>
    private void OnRefreshBalance2(JsonEnvelope dragonMMsg) {
        // A null envelope is ignored, so no refresh event is raised.
        if (dragonMMsg != null) {
            ClientProto.SC_CMD_GAME_MESSAGE recvMsgBody = dragonMMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // Same two-stage decode as the other game handlers, here into the Super Dragon Deluxe
            // balance packet.
            SuperDragonDeluxeProto.SC_SUBS_REFRESH_BALANCE recMsg = JsonUtility.FromJson<SuperDragonDeluxeProto.SC_SUBS_REFRESH_BALANCE>(recvMsgBody.body.privatedata);

            // The event gets Id 18 and the balance packet. Unlike the hand-card and add-chips
            // handlers, this path does not call CheckLogicSeq.
            SuperDragonDeluxeEvent ssMsg = new SuperDragonDeluxeEvent {
                Id = 18,
                refreshBalance = recMsg
            };

            // Sent on the shared game channel 9; listeners tell it apart by the event type and Id
            // 18.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, (object)ssMsg);
        }
    }

    /// <summary>
    /// 发牌（消息返回）
    /// </summary>
    /// <param name="cardMsg"></param>
    private void OnSendHandCard(JsonEnvelope cardMsg) {
        // Bound to AduQ sub-id 1; a null envelope is ignored.
        if (cardMsg != null) {
            ClientProto.SC_CMD_GAME_MESSAGE recvMsgBody = cardMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // Second decode stage: the privatedata JSON becomes the AduQ hand-card packet, whose
            // logicSeq is checked below.
            AduQProto.SC_SUBS_SEND_HAND_CARD recMsg = JsonUtility.FromJson<AduQProto.SC_SUBS_SEND_HAND_CARD>(recvMsgBody.body.privatedata);

            // The event Id is set to 1 to match the AduQ sub-id.
            AduQEvent ssMsg = new AduQEvent();
            ssMsg.Id = 1;
            ssMsg.sendHandCard = recMsg;

            // 设置客户端是否接受下注数据
            CheckLogicSeq(recMsg.logicSeq);
            // The logic sequence check runs before this send, so its effect is already in place
            // when listeners handle the hand-card event.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, (object)ssMsg);
        }
    }

    /// <summary>
    /// 处理添加筹码　通知
    /// </summary>
    /// <param name="recvMsg"></param>
    private void OnAddChips(JsonEnvelope recvMsg) {
        // Bound to Texas sub-id 14; a null envelope is ignored.
        if (recvMsg != null) {
            ClientProto.SC_CMD_GAME_MESSAGE recvMsgBody = recvMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // Decodes privatedata into the Texas add-chips packet; its logicSeq is passed to
            // CheckLogicSeq before the event is sent.
            TexaspokerProto.SC_SUBS_ADD_CHIPS packet = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_ADD_CHIPS>(recvMsgBody.body.privatedata);

            TexasEvent msgData = new TexasEvent();
            // The event Id is 14 to match the Texas sub-id.
            msgData.Id = 14;
            msgData.addChips = packet;

            // 设置客户端是否接受下注数据
            CheckLogicSeq(packet.logicSeq);
            // Broadcast on channel 9 after the sequence check, the same order used by the other
            // logicSeq handlers here.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, (object)msgData);
        }
    }

    /// <summary>
    /// 游戏记录消息
    /// </summary>
    /// <param name="obj"></param>
    private void OnHistoryMessage(JsonEnvelope obj) {
        // The network tips popup is closed before the null check, so even a null envelope
        // dismisses it.
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);

        // Logs each arrival, including null envelopes.
        Debug.Log("接收历史消息");
        if (obj != null) {
            // 接受最近游戏记录广播
            ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG recMsg = obj.Parse<ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG>();
            // Unlike the game handlers, this parses SC_CMD_SINGLG_GAME_GLOBAL_MSG and reads the
            // nested JSON from body.subMsg, not body.privatedata.
            if (recMsg != null) {
                // Sub-message 20 is the room game log; any other sub-message id is treated as a
                // history detail.
                if (recMsg.body.subMsgId == 20) {
                    // This branch builds the same event as OnRoomGameLog: a JokerEventData with Id
                    // 20 and roomGameLog on channel 9.
                    JokerPokerProto.SC_SUBS_QUERY_ROOM_GAME_LOG recvMsg = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOM_GAME_LOG>(recMsg.body.subMsg);

                    // Id 20 matches the joker sub-id used for the game log, so listeners handle
                    // both sources alike.
                    JokerEventData histroyMsg = new JokerEventData();
                    histroyMsg.Id = 20;
                    histroyMsg.roomGameLog = recvMsg;
                    LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, (object)histroyMsg);
                } else {
                    // Every id other than 20 is deserialized as a room history detail, with no
                    // further check of subMsgId.
                    JokerPokerProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL msg = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOM_HISTROY_DETAIL>(recMsg.body.subMsg);
                    // The detail is sent on channel 11 as the bare packet, not wrapped in an event
                    // object, so its listeners cast the payload directly.
                    LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(11, msg);
                }
            }
        }
    }

    /// <summary>
    /// Returns the chair of the logged-in account in the current room's member list, or -1 when the
    /// list is null or the account is not in it.
    /// </summary>
    public int FindMySeatChair() {
        // Gets the account through the LoginManager singleton; its id is the key searched for
        // below.
        ClientProto.AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        // Reads the room body through the LobbyManager singleton, not the roomEnterBody field
        // directly, so the lookup uses whatever GetRoomEnterBody returns.
        ClientProto.SC_CMD_ROOM_ENTER_body sc = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        ClientProto.RoomMember[] memList = sc.memberlist;
        int chair = -1;
        // A null member list leaves chair at -1 rather than throwing.
        if (memList != null) {
            for (int i = 0; i < memList.Length; i++) {
                ClientProto.RoomMember member = memList[i];
                // Compares ids with Equals and stops at the first match. Example: members with
                // chairs 3 and 4 where the second has the account's id gives 4.
                if (member.id.Equals(account.id)) {
                    chair = member.chair;
                    break;
                }
            }
        }

        // -1 means not seated. Callers must check for it before using the value as a chair.
        return chair;
    }

    /// <summary>
    /// 提示信息 －　收到提示消息
    /// </summary>
    /// <param name="recvGMMsg"></param>
    private void OnGmMessage(JsonEnvelope recvGMMsg) {
        // Bound to joker sub-id 16; a null envelope is ignored.
        if (recvGMMsg != null) {
            ClientProto.SC_CMD_GAME_MESSAGE recvMsgBody = recvGMMsg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // Decodes privatedata into the joker GM message packet.
            JokerPokerProto.SC_SUBS_GM_MESSAGE recMsg = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GM_MESSAGE>(recvMsgBody.body.privatedata);
            JokerEventData gmMessage = new JokerEventData();
            // The event Id is 16 to match the joker sub-id, and the decoded packet goes in
            // gmMessage.
            gmMessage.Id = 16;
            gmMessage.gmMessage = recMsg;
            // Sent on channel 9 without a logic sequence check.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, (object)gmMessage);
        }
    }

    /// <summary>
    /// 游戏记录消息 -Poker
    /// </summary>
    /// <param name="obj"></param>
    private void OnRoomGameLog(JsonEnvelope obj) {
        // Bound to joker sub-id 20; a null envelope is ignored.
        if (obj != null) {
            ClientProto.SC_CMD_GAME_MESSAGE recvMsgBody = obj.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // Decodes privatedata into the same room game log type that OnHistoryMessage reads
            // from subMsg when its sub-message id is 20.
            JokerPokerProto.SC_SUBS_QUERY_ROOM_GAME_LOG recvMsg = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOM_GAME_LOG>(recvMsgBody.body.privatedata);

            JokerEventData histroyMsg = new JokerEventData();
            // Id 20 and roomGameLog match the event OnHistoryMessage builds, so listeners treat
            // both message paths alike.
            histroyMsg.Id = 20;
            histroyMsg.roomGameLog = recvMsg;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, (object)histroyMsg);
        }
    }

    /// <summary>
    /// 离开游戏
    /// </summary>
    /// <param name="obj"></param>
    private void OnLeaveGame(JsonEnvelope obj) {
        // A null envelope is ignored, so no leave event is raised.
        if (obj != null) {
            ClientProto.SC_CMD_GAME_MESSAGE recvMsgBody = obj.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            // Decodes privatedata into the Dragons5 leave packet.
            Dragons5Proto.SC_SUBS_LEAVE recMsg = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_LEAVE>(recvMsgBody.body.privatedata);

            Dragons5Event leaveMsg = new Dragons5Event();
            // The event Id is 8 and leaveInfo holds the packet; it is broadcast on channel 9 like
            // the other game events.
            leaveMsg.Id = 8;
            leaveMsg.leaveInfo = recMsg;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, (object)leaveMsg);
        }
    }

    /// <summary>
    /// 退出Gamble消息返回
    /// </summary>
    /// <param name="obj"></param>
    private void OnGambleExit(JsonEnvelope obj) {
        // Logs before the null check, so a null envelope is still logged but raises no event.
        Debug.Log("接收到 退出Gamble的消息");
        if (obj != null) {
            // No payload is parsed; the event carries only Id 14 to signal that Gamble has
            // ended.
            JokerEventData tyMsg = new JokerEventData();
            // The Id 14 matches the joker sub-id for exiting Gamble.
            tyMsg.Id = 14;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, (object)tyMsg);
        }
    }

    /// <summary>
    /// Gamble结束通知
    /// </summary>
    /// <param name="recv"></param>
    private void NotifyGambleEnd(JsonEnvelope recv) {
        // The argument is never read and there is no null check, so this raises the event even for
        // a null envelope.
        Dragons5Event msg = new Dragons5Event();
        // Uses Id 14 on a Dragons5Event, the same number the joker exit-Gamble event uses.
        msg.Id = 14;
        // GambleSelect is set to null explicitly, so listeners see no gamble selection with this
        // end notice.
        msg.GambleSelect = null;

        // Broadcast on channel 9 without a logic sequence check.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(9, (object)msg);
    }

    /// <summary>
    /// Unity calls OnDestroy when this component is destroyed.
    /// </summary>
    private void OnDestroy() {
        // cachedRoomId is cleared before RegisterCommandHandlers runs.
        cachedRoomId = null;
        RegisterCommandHandlers();
    }
}
