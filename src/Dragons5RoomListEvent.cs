/// <summary>
/// The Five Dragons room list (game 17, sub 7), sent on GlobalEventNotify id 37.
/// </summary>
public class Dragons5RoomListEvent
{
    public Dragons5Proto.SC_SUBS_QUERY_ROOMLIST RoomList;
}
