/// <summary>
/// Whether the mailbox has unread mail (channel 25).
/// </summary>
public class MailReadEvent
{
    public ClientProto.SC_SUBS_QUERY_MAIL_ISREAD MailIsRead;
}
