/// <summary>
/// A player sat down at the table: the chair and the sit-down reply.
/// </summary>
public class RoomSitdownEvent
{
    public int chairId;
    public ClientProto.SC_CMD_ROOM_SITDOWN_body memberInfo;
}
