/// <summary>
/// The bank's withdrawal rules (channel 28).
/// </summary>
public class BankRuleEvent
{
    public ClientProto.SC_CMD_BANK_RULE mInfo;
}
