/// <summary>
/// A game's room list for the lobby (channel 1).
/// </summary>
public class RoomListData
{
    public ClientProto.SC_CMD_QUERY_ROOMLIST packet;
}
