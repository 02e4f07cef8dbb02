/// <summary>
/// A Sicbo (game "13") message from the game server, as LobbyManager hands it to the game screen
/// on event id 9. Id is the message's sub-id; only the field of that message is set. The row
/// history and the history detail come as RouletteProto messages.
/// </summary>
public class SicboEvent
{
    /// <summary>The sub-id: 1 bet, 2 confirm, 3 undo, 4 clear, 5 same game, 6 double, 7 result,
    /// 8 game start, 9 stop bet, 10 dealing, 12 back to lobby, 13 road map, 14 row history,
    /// 15 history detail, 16 ball history, 17 bet error.</summary>
    public int Id;
    public SICBOProto.SC_SUBS_SEND_BET sendBet;
    public SICBOProto.SC_SUBS_SEND_BET_CONFIRM sendBetConfirm;
    public SICBOProto.SC_SUBS_SEND_BET_UNDO SendBetUndo;
    public SICBOProto.SC_SUBS_SEND_BET_CLEAR betClear;
    public SICBOProto.SC_SUBS_SEND_SAME_GAME sameGame;
    public SICBOProto.SC_SUBS_SEND_BET_2X bet2X;
    public SICBOProto.SC_SUBS_GAME_RESULET GameResult;
    public SICBOProto.SC_SUBS_GAME_START gameStart;
    public SICBOProto.SC_SUBS_GAME_STOP_BET SICBO_SC_SUBS_GAME_STOP_BET;
    public SICBOProto.SC_SUBS_GAME_DEALING gameDealing;
    public SICBOProto.SC_SUBS_ROOM_BACKLOBBY SICBO_SC_SUBS_ROOM_BACKLOBBY;
    public SICBOProto.SC_SUBS_QUERY_HISTORY SICBO_SC_SUBS_QUERY_HISTORY;
    public RouletteProto.SC_SUBS_QUERY_ROW_HISTORY rowHistory;
    public RouletteProto.SC_SUBS_QUERY_HISTORY_Detail scSubsQueryHistoryDetail;
    public SICBOProto.SC_SUBS_QUERY_BALL_HISTORY SICBO_SC_SUBS_QUERY_BALL_HISTORY;
    public SICBOProto.SC_SUBS_BET_ERROR BetError;
}
