/// <summary>
/// The number-game lobby was left (channel 30).
/// </summary>
public class LeaveEventData
{
    public ClientProto.SC_SUBS_LEAVE_NUMBERGAME_LOBBY LeaveLobby;
}
