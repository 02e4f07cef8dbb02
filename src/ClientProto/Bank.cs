// The lobby server's JSON messages (namespace ClientProto), read and written with JsonUtility:
// public fields only. CS_* are client requests (the sender sets cmd, the wire number), SC_* the
// server's replies. Each class carries the fields the code reads or sets.
// This file: bank and transaction queries. The replies are passed on to the bank pages as they are;
// no field of them is read in this code.
using System;

namespace ClientProto
{
    /// <summary>
    /// Bank information, cmd 58.
    /// </summary>
    [Serializable] public class CS_CMD_QUERY_BANK : Request<CS_CMD_QUERY_BANK_body> { }

    [Serializable]
    public class CS_CMD_QUERY_BANK_body
    {
        public bool isLobby;
        public string tbcode;
        public int queryType;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK
    {
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_STATUS
    {
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_BONUS
    {
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_DEPOSIT
    {
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_WITHDRAW
    {
    }

    /// <summary>
    /// Allowed bank account name lengths, cmd 71.
    /// </summary>
    [Serializable]
    public class CS_CMD_QUERY_BANK_NAME_LENGTH
    {
        public int cmd;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_NAME_LENGTH
    {
    }

    [Serializable]
    public class SC_CMD_BANK_RULE
    {
    }

    /// <summary>
    /// Add a bank account, cmd 62.
    /// </summary>
    [Serializable] public class CS_CMD_INSERT_BANK : Request<CS_CMD_INSERT_BANK_body> { }

    [Serializable]
    public class CS_CMD_INSERT_BANK_body
    {
        public bankInfo bank = new bankInfo();
    }

    /// <summary>
    /// A bank account, filled by the bank page and sent as it is.
    /// </summary>
    [Serializable]
    public class bankInfo
    {
    }

    [Serializable]
    public class SC_CMD_INSERT_BANK
    {
    }

    /// <summary>
    /// Deposit, cmd 63.
    /// </summary>
    [Serializable] public class CS_CMD_DOING_BANK_DEPOSIT : Request<CS_CMD_DOING_BANK_DEPOSIT_body> { }

    [Serializable]
    public class CS_CMD_DOING_BANK_DEPOSIT_body
    {
        public long depositAmount;
        public string date;
    }

    [Serializable]
    public class SC_CMD_DOING_BANK_DEPOSIT
    {
    }

    /// <summary>
    /// Withdrawal, cmd 64.
    /// </summary>
    [Serializable] public class CS_CMD_DOING_BANK_WITHDRAW : Request<CS_CMD_DOING_BANK_WITHDRAW_body> { }

    [Serializable]
    public class CS_CMD_DOING_BANK_WITHDRAW_body
    {
        public long withdrawAmount;
    }

    [Serializable]
    public class SC_CMD_DOING_BANK_WITHDRAW
    {
    }

    /// <summary>
    /// All transactions, cmd 67 (lobby) or 88 (number games).
    /// </summary>
    [Serializable]
    public class CS_CMD_QUERY_TRANS_ALL
    {
        public int cmd;
    }

    [Serializable]
    public class SC_CMD_QUERY_TRANS_ALL
    {
    }

    /// <summary>
    /// Win/lose report of a day, cmd 70 (lobby) or 89 (number games).
    /// </summary>
    [Serializable] public class CS_CMD_QUERY_TRANS_WINLOSE : Request<CS_CMD_QUERY_TRANS_WINLOSE_body> { }

    [Serializable]
    public class CS_CMD_QUERY_TRANS_WINLOSE_body
    {
        public string queryDate;
        public int hal;
    }

    [Serializable]
    public class SC_CMD_QUERY_TRANS_WINLOSE
    {
    }
}
