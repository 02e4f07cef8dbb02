/// <summary>
/// The Sicbo (game "13") room list, as LobbyManager hands it on to the room page.
/// </summary>
public class RoomListEventData
{
    public SICBOProto.SC_SUBS_QUERY_ROOMLIST RoomList;
}
