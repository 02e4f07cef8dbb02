/// <summary>
/// The lobby jackpot (channel 4): a pushed value, or a query's reply reshaped into a push.
/// </summary>
public class JackpotEvent
{
    public ClientProto.SC_CMD_JACKPOT_PUSH mRefershType;
}
