/// <summary>
/// A Bandar Dadu (game "8") message from the game server, as LobbyManager hands it to the game
/// screen on event id 9. Id is the message's sub-id; only the field of that message is set.
/// </summary>
public class DaduEvent
{
    /// <summary>The sub-id: 1 hand cards, 2 bet, 3 same game, 4 to lobby, 5 stand up,
    /// 6 compared cards, 7 game start, 8 game status, 9 stop bet, 10 dealing, 11 add chips.</summary>
    public int Id;
    public DaduProto.SC_SUBS_SEND_HAND_CARD sendHandCard;
    public DaduProto.SC_SUBS_SEND_BET SendBet;
    public DaduProto.SC_SUBS_WILL_SAME_GAME willSameGame;
    public DaduProto.SC_SUBS_WILL_LOBBY DADU_SC_SUBS_WILL_LOBBY;
    public DaduProto.SC_SUBS_WILL_STANDUP WillStandup;
    public DaduProto.SC_SUBS_COMP_CARDS_RES CompCardsRes;
    public DaduProto.SC_SUBS_GAME_START gameStart;
    public DaduProto.SC_SUBS_GAME_STATUS GameStatus;
    public DaduProto.SC_SUBS_GAME_STOP_BET GameStopBet;
    public DaduProto.SC_SUBS_GAME_DEALING GameDealing;
    public DaduProto.SC_SUBS_ADD_CHIPS addChips;
}
