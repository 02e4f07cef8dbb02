/// <summary>
/// The TelriVex room list (game 18, sub 7), sent on GlobalEventNotify id 38.
/// </summary>
public class TelriVexRoomListEvent
{
    public TelriVexProto.SC_SUBS_QUERY_ROOMLIST scSubsQueryRoomList;
}
