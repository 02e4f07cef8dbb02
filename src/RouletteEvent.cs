/// <summary>
/// A roulette (game "7") message from the game server, as LobbyManager hands it to the game screen
/// on event id 9. Id is the message's sub-id; only the field of that message is set.
/// </summary>
public class RouletteEvent
{
    /// <summary>The sub-id: 1 bet, 2 confirm, 3 undo, 4 clear, 5 same game, 6 double, 7 result,
    /// 8 game start, 9 stop bet, 10 dealing, 12 back to lobby, 13 history, 14 row history,
    /// 15 history detail, 16 bet error.</summary>
    public int Id;
    public RouletteProto.SC_SUBS_SEND_BET scSubsSendBet;
    public RouletteProto.SC_SUBS_SEND_BET_CONFIRM scSubsSendBetConfirm;
    public RouletteProto.SC_SUBS_SEND_BET_UNDO scSubsSendBetUndo;
    public RouletteProto.SC_SUBS_SEND_BET_CLEAR betClear;
    public RouletteProto.SC_SUBS_SEND_SAME_GAME sendSameGame;
    public RouletteProto.SC_SUBS_SEND_BET_2X SendBet2x;
    public RouletteProto.SC_SUBS_GAME_RESULET scSubsGameResult;
    public RouletteProto.SC_SUBS_GAME_START gameStart;
    public RouletteProto.SC_SUBS_GAME_STOP_BET scSubsGameStopBet;
    public RouletteProto.SC_SUBS_GAME_DEALING Roulette_SC_SUBS_GAME_DEALING;
    public RouletteProto.SC_SUBS_ROOM_BACKLOBBY BackLobby;
    public RouletteProto.SC_SUBS_QUERY_HISTORY QueryHistory;
    public RouletteProto.SC_SUBS_QUERY_ROW_HISTORY rowHistoryMsg;
    public RouletteProto.SC_SUBS_QUERY_HISTORY_Detail scSubsQueryHistoryDetail;
    public RouletteProto.SC_SUBS_BET_ERROR betError;
}
