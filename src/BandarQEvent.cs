/// <summary>
/// A BandarQ (game "9") message from the game server, as LobbyManager hands it to the game screen
/// on event id 9. Id is the message's sub-id; only the field of that message is set.
/// </summary>
public class BandarQEvent
{
    /// <summary>The sub-id: 1 hand cards, 2 bet, 3 same game, 4 to lobby, 5 stand up,
    /// 6 compared cards, 7 game start, 8 game status, 9 stop bet, 10 dealing, 11 add chips,
    /// 13 shown card.</summary>
    public int Id;
    public BandarQProto.SC_SUBS_SEND_HAND_CARD SendHandCard;
    public BandarQProto.SC_SUBS_SEND_BET SendBet;
    public BandarQProto.SC_SUBS_WILL_SAME_GAME WillSameGame;
    public BandarQProto.SC_SUBS_WILL_LOBBY WillLobby;
    public BandarQProto.SC_SUBS_WILL_STANDUP BANDARQ_SC_SUBS_WILL_STANDUP;
    public BandarQProto.SC_SUBS_COMP_CARDS_RES sendCompCards;
    public BandarQProto.SC_SUBS_GAME_START GameStart;
    public BandarQProto.SC_SUBS_GAME_STATUS GameStatus;
    public BandarQProto.SC_SUBS_GAME_STOP_BET sendStopBet;
    public BandarQProto.SC_SUBS_GAME_DEALING gameDealing;
    public BandarQProto.SC_SUBS_ADD_CHIPS addChips;
    public BandarQProto.SC_SUBS_SHOW_CARD ShowCard;
}
