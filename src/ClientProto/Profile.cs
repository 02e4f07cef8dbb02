// The lobby server's JSON messages (namespace ClientProto), read and written with JsonUtility:
// public fields only. CS_* are client requests (the sender sets cmd, the wire number), SC_* the
// server's replies. Each class carries the fields the code reads or sets.
// This file: the player's head icon, nickname, password and balance.
using System;

namespace ClientProto
{
    /// <summary>
    /// Change head icon, cmd 35.
    /// </summary>
    [Serializable] public class CS_CMD_CHANGE_HEAD : Request<CS_CMD_CHANGE_HEAD_body> { }

    [Serializable]
    public class CS_CMD_CHANGE_HEAD_body
    {
        public string headicon;
    }

    [Serializable] public class SC_CMD_CHANGE_HEAD : Reply<SC_CMD_CHANGE_HEAD_body> { }

    [Serializable]
    public class SC_CMD_CHANGE_HEAD_body
    {
        public string headicon;
    }

    /// <summary>
    /// Change nickname, cmd 37.
    /// </summary>
    [Serializable] public class CS_CMD_CHANGE_NICKNAME : Request<CS_CMD_CHANGE_NICKNAME_body> { }

    [Serializable]
    public class CS_CMD_CHANGE_NICKNAME_body
    {
        public string nickName;
    }

    [Serializable] public class SC_CMD_CHANGE_NICKNAME : Reply<SC_CMD_CHANGE_NICKNAME_body> { }

    [Serializable]
    public class SC_CMD_CHANGE_NICKNAME_body
    {
        public bool result;
        public string nickName;
    }

    /// <summary>
    /// Change password, cmd 36.
    /// </summary>
    [Serializable] public class CS_CMD_CHANGE_PASSWD : Request<CS_CMD_CHANGE_PASSWD_body> { }

    [Serializable]
    public class CS_CMD_CHANGE_PASSWD_body
    {
        public string oldpasswd;
        public string newpasswd;
    }

    [Serializable] public class SC_CMD_CHANGE_PASSWD : Reply<SC_CMD_CHANGE_PASSWD_body> { }

    [Serializable]
    public class SC_CMD_CHANGE_PASSWD_body
    {
        public bool result;
        public string errmsg;
    }

    /// <summary>
    /// Ask for the balance, cmd 81.
    /// </summary>
    [Serializable]
    public class CS_CMD_CHECK_BALANCE
    {
        public int cmd;
    }

    [Serializable] public class SC_CMD_CHECK_BALANCE : Reply<SC_CMD_CHECK_BALANCE_body> { }

    [Serializable]
    public class SC_CMD_CHECK_BALANCE_body
    {
        public long balance;
    }

    /// <summary>
    /// A completed purchase of coin: the new balance and the amount added.
    /// </summary>
    [Serializable]
    public class SC_SUBS_ADD_CHIPS
    {
        public long balance;
        public long addMoney;
    }
}
