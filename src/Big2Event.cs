/// <summary>
/// A Big Two table message (game "14") as LobbyManager relays it on the game channel (9).
/// Id is the sub-id of the message; exactly the one payload that belongs to it is set.
/// </summary>
public class Big2Event
{
    public int Id;
    /// <summary>Sub 1.</summary>
    public Big2Proto.SC_SUBS_SEND_HAND_CARD BIG2_SC_SUBS_SEND_HAND_CARD;
    /// <summary>Sub 3.</summary>
    public Big2Proto.SC_SUBS_SEND_BET scSubsSendBet;
    /// <summary>Sub 4.</summary>
    public Big2Proto.SC_SUBS_COMP_CARDS_RES finalRes;
    /// <summary>Sub 5.</summary>
    public Big2Proto.SC_SUBS_GAME_START gameStart;
    /// <summary>Sub 6.</summary>
    public Big2Proto.SC_SUBS_GAME_STATUS gameStatus;
    /// <summary>Sub 7.</summary>
    public Big2Proto.SC_SUBS_WILL_LOBBY willLobby;
    /// <summary>Sub 8.</summary>
    public Big2Proto.SC_SUBS_WILL_STANDUP willStandUp;
    /// <summary>Sub 11.</summary>
    public Big2Proto.SC_SUBS_CANCEL_AUTOPLAY cancelAutoPlay;
}
