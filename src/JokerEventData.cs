/// <summary>
/// A Joker Poker table message (game "30") as LobbyManager relays it on the game channel (9).
/// Id is the sub-id of the message; the one payload that belongs to it is set (subs 14 and 17
/// carry none).
/// </summary>
public class JokerEventData
{
    public int Id;
    /// <summary>Sub 1.</summary>
    public JokerPokerProto.SC_SUBS_GAME_START gameStart;
    /// <summary>Sub 2.</summary>
    public JokerPokerProto.SC_SUBS_HOLD_CARD holdCard;
    /// <summary>Sub 8.</summary>
    public JokerPokerProto.SC_SUBS_LEAVE scSubsLeave;
    /// <summary>Sub 12.</summary>
    public JokerPokerProto.SC_SUBS_GAMBLE_SELECT_START gambleSelectStart;
    /// <summary>Sub 13.</summary>
    public JokerPokerProto.SC_SUBS_GAMBLE_SELECT GambleSelect;
    /// <summary>Sub 16.</summary>
    public JokerPokerProto.SC_SUBS_GM_MESSAGE gmMessage;
    /// <summary>Sub 18.</summary>
    public JokerPokerProto.SC_SUBS_REFRESH_BALANCE RefreshBalance;
    /// <summary>Sub 19.</summary>
    public JokerPokerProto.SC_SUBS_QUERY_JACKPOT queryJackpot;
    /// <summary>Sub 20.</summary>
    public JokerPokerProto.SC_SUBS_QUERY_ROOM_GAME_LOG roomGameLog;
}
