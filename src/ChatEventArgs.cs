/// <summary>
/// The table's ready countdown (channel 10), as SC_CMD_ROOM_COUNTDOWN carries it.
/// </summary>
public class ChatEventArgs
{
    public bool _isCancel;
    public int _time;
    public int logicSeq;
}
