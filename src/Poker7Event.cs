/// <summary>
/// A Seven Poker table message (game "6") as LobbyManager relays it on the game channel (9).
/// Id is the sub-id of the message; exactly the one payload that belongs to it is set.
/// </summary>
public class Poker7Event
{
    public int Id;
    /// <summary>Subs 1 and 2.</summary>
    public Poker7Proto.SC_SUBS_CALL_IN callIn;
    /// <summary>Sub 3.</summary>
    public Poker7Proto.SC_SUBS_SET_FULL scSubsSetFull;
    /// <summary>Subs 4 and 5.</summary>
    public Poker7Proto.SC_SUBS_SEND_BET sendBet;
    /// <summary>Sub 6.</summary>
    public Poker7Proto.SC_SUBS_SEND_HAND_CARD SendHandCard;
    /// <summary>Subs 7 and 8.</summary>
    public Poker7Proto.SC_SUBS_COMP_CARDS_RES compCardsRes;
    /// <summary>Sub 9.</summary>
    public Poker7Proto.SC_SUBS_GAME_START gameStart;
    /// <summary>Sub 10; the table screen reads it, but no lobby handler sends it.</summary>
    public Poker7Proto.SC_SUBS_GAME_STATUS gameStatus;
    /// <summary>Sub 13.</summary>
    public Poker7Proto.SC_SUBS_ROOM_BACKLOBBY roomBackLobby;
    /// <summary>Sub 15.</summary>
    public Poker7Proto.SC_SUBS_REFRESH_BALANCE refreshBalance;
}
