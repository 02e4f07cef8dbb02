/// <summary>
/// A transaction list reply: all transactions or the win/lose list, whichever came.
/// </summary>
public class TransAllEvent
{
    public ClientProto.SC_CMD_QUERY_TRANS_ALL TransAll;
    public ClientProto.SC_CMD_QUERY_TRANS_WINLOSE TransWinLose;
}
