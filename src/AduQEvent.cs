/// <summary>
/// An AduQ (game "10") message from the game server, as LobbyManager hands it to the game screen
/// on event id 9. Id is the message's sub-id; only the field of that message is set.
/// </summary>
public class AduQEvent
{
    /// <summary>The sub-id: 1 hand cards, 2 bet, 3 same game, 4 to lobby, 5 stand up,
    /// 6 compared cards, 7 game start, 8 game status, 9 stop bet, 10 dealing, 11 add chips,
    /// 13 shown card.</summary>
    public int Id;
    public AduQProto.SC_SUBS_SEND_HAND_CARD sendHandCard;
    public AduQProto.SC_SUBS_SEND_BET sendBet;
    public AduQProto.SC_SUBS_WILL_SAME_GAME WillSameGame;
    public AduQProto.SC_SUBS_WILL_LOBBY willLobby;
    public AduQProto.SC_SUBS_WILL_STANDUP WillStandup;
    public AduQProto.SC_SUBS_COMP_CARDS_RES scSubsCompCardsRes;
    public AduQProto.SC_SUBS_GAME_START gameStart;
    public AduQProto.SC_SUBS_GAME_STATUS aduQStatus;
    public AduQProto.SC_SUBS_GAME_STOP_BET GameStopBet;
    public AduQProto.SC_SUBS_GAME_DEALING gameDealing;
    public AduQProto.SC_SUBS_ADD_CHIPS sendAddChips;
    public AduQProto.SC_SUBS_SHOW_CARD Msg;
}
