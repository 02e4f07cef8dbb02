/// <summary>
/// A domino (QiuQiu) table message (game "5") as LobbyManager relays it on the game channel (9).
/// Id is the sub-id of the message; exactly the one payload that belongs to it is set.
/// </summary>
public class DominoEvent
{
    public int Id;
    /// <summary>Sub 1.</summary>
    public DominoProto.SC_SUBS_SEND_HAND_CARD sendHandCard;
    /// <summary>Sub 2.</summary>
    public DominoProto.SC_SUBS_SEND_PUBLIC_CARDS sendPublicCards;
    /// <summary>Sub 3.</summary>
    public DominoProto.SC_SUBS_NOTICE_BET noticeBet;
    /// <summary>Sub 4.</summary>
    public DominoProto.SC_SUBS_SEND_BET sendBet;
    /// <summary>Sub 5.</summary>
    public DominoProto.SC_SUBS_COMP_CARDS_RES compCardsRes;
    /// <summary>Sub 7.</summary>
    public DominoProto.SC_SUBS_GAME_START gameStart;
    /// <summary>Sub 8.</summary>
    public DominoProto.SC_SUBS_GAME_STATUS gameStatus;
    /// <summary>Sub 9.</summary>
    public DominoProto.SC_SUBS_PRE_SELECTION preSection;
    /// <summary>Sub 10.</summary>
    public DominoProto.SC_SUBS_UPDATE_PRESELECTION UpdatePreselection;
    /// <summary>Sub 12.</summary>
    public DominoProto.SC_SUBS_UPDATE_POTLIST potList;
    /// <summary>Sub 14.</summary>
    public DominoProto.SC_SUBS_ADD_CHIPS addChips;
    /// <summary>Sub 16.</summary>
    public DominoProto.SC_SUBS_SHOW_LAST_CARD lastCard;
}
