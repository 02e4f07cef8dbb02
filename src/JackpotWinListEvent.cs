/// <summary>
/// The jackpot winners' list (channel 15).
/// </summary>
public class JackpotWinListEvent
{
    public ClientProto.SC_CMD_QUERY_JACKPOT_WINLIST SC_CMD_QUERY_JACKPOT_WINLIST;
}
