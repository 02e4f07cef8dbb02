/// <summary>
/// The player counts of a game's rooms (channel 17).
/// </summary>
public class RoomPlayerCountEvent
{
    public ClientProto.SC_CMD_QUERY_ROOM_PLAYER_COUNT SC_CMD_QUERY_ROOM_PLAYER_COUNT;
}
