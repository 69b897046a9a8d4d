/*
 * Pairs a FETCH_SENT_INBOX request holding user id, skip and limit with a response returning Inbox
 * records and a total.
 */
using System.Collections.Generic;
using UnityEngine;
using Clan;

public class FetchSentInboxRequest : ClanBaseRequest
{
    public string userId;
    public int skip;
    public int limit;
    public FetchSentInboxRequest()
        : base(ClanRequestType.FETCH_SENT_INBOX)
    {
    }
}

public class FetchSentInboxResponse : ClanBaseResponse
{
    public List<Inbox> records;
    public int total;
    public FetchSentInboxResponse()
    {
    }
}
