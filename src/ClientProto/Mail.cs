// The lobby server's JSON messages (namespace ClientProto), read and written with JsonUtility:
// public fields only. CS_* are client requests (the sender sets cmd, the wire number), SC_* the
// server's replies. Each class carries the fields the code reads or sets.
// This file: the mailbox.
using System;

namespace ClientProto
{
    /// <summary>
    /// The mails of the inbox (isInBox) or of the sent box, cmd 39.
    /// </summary>
    [Serializable] public class CS_CMD_QUERY_MAILBOX : Request<CS_CMD_QUERY_MAILBOX_body> { }

    [Serializable]
    public class CS_CMD_QUERY_MAILBOX_body
    {
        public bool isInBox;
    }

    [Serializable] public class SC_CMD_QUERY_MAILBOX : Reply<SC_CMD_QUERY_MAILBOX_body> { }

    [Serializable]
    public class SC_CMD_QUERY_MAILBOX_body
    {
        public MailItem[] mailList;
        public bool isInBox;
    }

    [Serializable]
    public class MailItem
    {
        public string mailid;
        public string title;
        public string information;
        public string date;
        public bool isReaded;
    }

    /// <summary>
    /// Mark a mail read (isRead true) or delete it (isRead false), cmd 40.
    /// </summary>
    [Serializable] public class CS_CMD_READ_MAIL : Request<CS_CMD_READ_MAIL_body> { }

    [Serializable]
    public class CS_CMD_READ_MAIL_body
    {
        public string mailId;
        public bool isRead;
    }

    [Serializable] public class SC_CMD_READ_MAIL : Reply<SC_CMD_READ_MAIL_body> { }

    [Serializable]
    public class SC_CMD_READ_MAIL_body
    {
        public bool result;
        public string mailId;
        public bool isRead;
        public string errmsg;
    }

    /// <summary>
    /// Send a mail to the service, cmd 42.
    /// </summary>
    [Serializable] public class CS_CMD_SEND_MAIL : Request<CS_CMD_SEND_MAIL_body> { }

    [Serializable]
    public class CS_CMD_SEND_MAIL_body
    {
        public string title;
        public string message;
    }

    [Serializable] public class SC_CMD_SEND_MAIL : Reply<SC_CMD_SEND_MAIL_body> { }

    [Serializable]
    public class SC_CMD_SEND_MAIL_body
    {
        public bool result;
        public string errmsg;
    }

    /// <summary>
    /// Unread-mail notice; passed on to the listeners as it is.
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_MAIL_ISREAD
    {
    }
}
