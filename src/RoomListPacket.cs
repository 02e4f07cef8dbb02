/// <summary>
/// The Super Dragon room list (game 19, sub 7), sent on GlobalEventNotify id 40.
/// </summary>
public class RoomListPacket
{
    public SuperDragonProto.SC_SUBS_QUERY_ROOMLIST gameroomList;
}
