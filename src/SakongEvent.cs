/// <summary>
/// A Sakong (game "11") message from the game server, as LobbyManager hands it to the game screen
/// on event id 9. Id is the message's sub-id; only the field of that message is set.
/// </summary>
public class SakongEvent
{
    /// <summary>The sub-id: 1 hand cards, 2 bet, 3 same game, 4 to lobby, 5 stand up,
    /// 6 compared cards, 7 game start, 8 game status, 9 stop bet, 10 dealing, 11 add chips.</summary>
    public int Id;
    public SAKONGProto.SC_SUBS_SEND_HAND_CARD sendHandCard;
    public SAKONGProto.SC_SUBS_SEND_BET betResult;
    public SAKONGProto.SC_SUBS_WILL_SAME_GAME WillSameGame;
    public SAKONGProto.SC_SUBS_WILL_LOBBY WillLobby;
    public SAKONGProto.SC_SUBS_WILL_STANDUP willStandup;
    public SAKONGProto.SC_SUBS_COMP_CARDS_RES CompCardsRes;
    public SAKONGProto.SC_SUBS_GAME_START GameStart;
    public SAKONGProto.SC_SUBS_GAME_STATUS GameStatus;
    public SAKONGProto.SC_SUBS_GAME_STOP_BET stopBet;
    public SAKONGProto.SC_SUBS_GAME_DEALING scSubsGameDealing;
    public SAKONGProto.SC_SUBS_ADD_CHIPS AddChips;
}
