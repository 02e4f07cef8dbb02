/// <summary>
/// The Big Two room list (game "14", sub 9) as LobbyManager relays it.
/// </summary>
public class Big2RoomEvent
{
    public Big2Proto.SC_SUBS_QUERY_ROOMLIST RoomList;
}
