/// <summary>
/// The roulette (game "7") room list, as LobbyManager hands it on with event id 29.
/// </summary>
public class RouletteRoomListEvent
{
    public RouletteProto.SC_SUBS_QUERY_ROOMLIST scSubsQueryRoomList;
}
