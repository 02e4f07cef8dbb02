/// <summary>
/// A bank operation's reply (channel 21); the field of the reply that came is set.
/// </summary>
public class BankEventData
{
    public ClientProto.SC_CMD_INSERT_BANK InsertBank;
    public ClientProto.SC_CMD_DOING_BANK_DEPOSIT m_recvData;
    public ClientProto.SC_CMD_DOING_BANK_WITHDRAW mInfo;
}
