/// <summary>
/// The Super Dragon Deluxe room list (game 20, sub 7), sent on GlobalEventNotify id 40.
/// </summary>
public class RoomListEvent
{
    public SuperDragonDeluxeProto.SC_SUBS_QUERY_ROOMLIST roomList;
}
