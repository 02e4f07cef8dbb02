/// <summary>
/// A Texas Hold'em table message (game "4") as LobbyManager relays it on the game channel (9).
/// Id is the sub-id of the message; exactly the one payload that belongs to it is set.
/// </summary>
public class TexasEvent
{
    public int Id;
    /// <summary>Sub 1.</summary>
    public TexaspokerProto.SC_SUBS_SEND_HAND_CARD handCard;
    /// <summary>Sub 2.</summary>
    public TexaspokerProto.SC_SUBS_SEND_PUBLIC_CARDS publicCards;
    /// <summary>Sub 3.</summary>
    public TexaspokerProto.SC_SUBS_NOTICE_BET noticeBet;
    /// <summary>Sub 4.</summary>
    public TexaspokerProto.SC_SUBS_SEND_BET sendBet;
    /// <summary>Sub 5.</summary>
    public TexaspokerProto.SC_SUBS_COMP_CARDS_RES compareCards;
    /// <summary>Sub 7.</summary>
    public TexaspokerProto.SC_SUBS_GAME_START GameStart;
    /// <summary>Sub 8.</summary>
    public TexaspokerProto.SC_SUBS_GAME_STATUS GameStatus;
    /// <summary>Sub 9.</summary>
    public TexaspokerProto.SC_SUBS_PRE_SELECTION preSelection;
    /// <summary>Sub 10.</summary>
    public TexaspokerProto.SC_SUBS_UPDATE_PRESELECTION updatePreselection;
    /// <summary>Sub 12.</summary>
    public TexaspokerProto.SC_SUBS_UPDATE_POTLIST PotList;
    /// <summary>Sub 14.</summary>
    public TexaspokerProto.SC_SUBS_ADD_CHIPS addChips;
}
