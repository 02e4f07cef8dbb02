/// <summary>
/// The Seven Poker room list (game "6", sub 12) as LobbyManager relays it.
/// </summary>
public class Poker7RoomListEvent
{
    public Poker7Proto.SC_SUBS_QUERY_ROOMLIST RoomList;
}
