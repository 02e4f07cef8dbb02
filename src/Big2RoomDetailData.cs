/// <summary>
/// The details of one Big Two room (game "14", sub 10) as LobbyManager relays them.
/// </summary>
public class Big2RoomDetailData
{
    public Big2Proto.SC_SUBS_QUERY_ROOM_DETAIL RoomDetail;
}
