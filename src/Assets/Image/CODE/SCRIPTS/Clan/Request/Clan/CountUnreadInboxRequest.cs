/*
 * Outside the Clan namespace, pairs a COUNT_UNREAD_INBOX request holding a user id with a response
 * holding two unread counts, inbox and global.
 */
using UnityEngine;
using Clan;

public class CountUnreadInboxRequest : ClanBaseRequest
{
    public string userId;
    public CountUnreadInboxRequest()
        : base(ClanRequestType.COUNT_UNREAD_INBOX)
    {
    }
}

public class CountUnreadInboxResponse : ClanBaseResponse
{
    public int unreadInbox;
    public int unreadGlobal;

    public CountUnreadInboxResponse()
    {
    }
}
