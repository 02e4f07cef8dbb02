/// <summary>
/// A player stood up (channel 13): the chair and the stand-up reply.
/// </summary>
public class StandUpEventArgs
{
    public int chair;
    public ClientProto.SC_CMD_ROOM_STANDUP_body roomEvent;
}
