/// <summary>
/// A Prisalix (game "12") message from the game server, as LobbyManager hands it to the game
/// screen on event id 9. Id is the message's sub-id; only the field of that message is set. The
/// row history and the history detail come as RouletteProto messages.
/// </summary>
public class PrisalixEvent2
{
    /// <summary>The sub-id: 1 bet, 2 confirm, 3 undo, 4 clear, 5 same game, 6 double, 7 result,
    /// 8 game start, 9 stop bet, 10 dealing, 12 back to lobby, 13 ball list, 14 row history,
    /// 15 history detail, 16 bet error.</summary>
    public int Id;
    public PRISALIXProto.SC_SUBS_SEND_BET SC_SUBS_SEND_BET;
    public PRISALIXProto.SC_SUBS_SEND_BET_CONFIRM SC_SUBS_SEND_BET_CONFIRM;
    public PRISALIXProto.SC_SUBS_SEND_BET_UNDO SC_SUBS_SEND_BET_UNDO;
    public PRISALIXProto.SC_SUBS_SEND_BET_CLEAR SC_SUBS_SEND_BET_CLEAR;
    public PRISALIXProto.SC_SUBS_SEND_SAME_GAME SC_SUBS_SEND_SAME_GAME;
    public PRISALIXProto.SC_SUBS_SEND_BET_2X SC_SUBS_SEND_BET_2X;
    public PRISALIXProto.SC_SUBS_GAME_RESULET SC_SUBS_GAME_RESULET;
    public PRISALIXProto.SC_SUBS_GAME_START SC_SUBS_GAME_START;
    public PRISALIXProto.SC_SUBS_GAME_STOP_BET SC_SUBS_GAME_STOP_BET;
    public PRISALIXProto.SC_SUBS_GAME_DEALING SC_SUBS_GAME_DEALING;
    public PRISALIXProto.SC_SUBS_ROOM_BACKLOBBY SC_SUBS_ROOM_BACKLOBBY;
    public PRISALIXProto.SC_SUBS_QUERY_BALL_LIST SC_SUBS_QUERY_BALL_LIST;
    public RouletteProto.SC_SUBS_QUERY_ROW_HISTORY scSubsQueryRowHistory;
    public RouletteProto.SC_SUBS_QUERY_HISTORY_Detail SC_SUBS_QUERY_HISTORY_Detail;
    public PRISALIXProto.SC_SUBS_BET_ERROR SC_SUBS_BET_ERROR;
}
