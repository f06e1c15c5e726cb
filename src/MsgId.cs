/// <summary>
/// Message ids of the chat server's data accesses.
/// </summary>
public enum MsgId
{
    CERTIFY_REQ_MSGID = 101,
    LOGIN_REQ_MSGID = 211,
    SENDMSG_REQ_MSGID = 1001
}
