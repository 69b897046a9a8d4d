/*
 * Pairs a MARK_AS_SPAM_INBOX request, carrying user id, inbox id and a spam flag, with an empty
 * response; BlockUserSpamInboxResponse is a second empty response declared alongside.
 */
using UnityEngine;
using Clan;

public class MarkAsSpamInboxRequest : ClanBaseRequest
{
    public string userId;
    public string ibId;
    public bool spam;
    public MarkAsSpamInboxRequest()
        : base(ClanRequestType.MARK_AS_SPAM_INBOX)
    {
    }
}

public class MarkAsSpamInboxResponse : ClanBaseResponse
{
    public MarkAsSpamInboxResponse()
    {
    }
}

public class BlockUserSpamInboxResponse : ClanBaseResponse
{
    public BlockUserSpamInboxResponse()
    {
    }
}
