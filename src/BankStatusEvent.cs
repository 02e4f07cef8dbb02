/// <summary>
/// A bank query's reply (channel 20); the field of the reply that came is set, the others are null.
/// </summary>
public class BankStatusEvent
{
    public ClientProto.SC_CMD_QUERY_BANK cmd_query_bank_param;
    public ClientProto.SC_CMD_QUERY_BANK_STATUS cmd_query_bank_param_comprehensive;
    public ClientProto.SC_CMD_QUERY_BANK_BONUS BankBonus;
    public ClientProto.SC_CMD_QUERY_BANK_NAME_LENGTH BankNameLength;
    public ClientProto.SC_CMD_QUERY_BANK_WITHDRAW BankWithdraw;
    public ClientProto.SC_CMD_QUERY_BANK_DEPOSIT m_recvData;
}
