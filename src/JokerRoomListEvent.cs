/// <summary>
/// The Joker Poker room list (game "30", sub 7) as LobbyManager relays it.
/// </summary>
public class JokerRoomListEvent
{
    public JokerPokerProto.SC_SUBS_QUERY_ROOMLIST scSubsQueryroomlist;
}
