/*
 * Pairs a FETCH_SPAM_INBOX request holding user id, skip and limit with a response returning Inbox
 * records and a total count.
 */
using System.Collections.Generic;
using UnityEngine;
using Clan;

public class FetchSpamInboxRequest : ClanBaseRequest
{
    public string userId;
    public int skip;
    public int limit;
    public FetchSpamInboxRequest()
        : base(ClanRequestType.FETCH_SPAM_INBOX)
    {
    }
}

public class FetchSpamInboxResponse : ClanBaseResponse
{
    public List<Inbox> records;
    public int total;
    public FetchSpamInboxResponse()
    {
    }
}
