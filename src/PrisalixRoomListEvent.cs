/// <summary>
/// The Prisalix (game "12") room list, as LobbyManager hands it on to the room page.
/// </summary>
public class PrisalixRoomListEvent
{
    public PRISALIXProto.SC_SUBS_QUERY_ROOMLIST RoomList;
}
