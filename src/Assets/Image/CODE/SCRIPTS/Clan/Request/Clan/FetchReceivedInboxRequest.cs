/*
 * Pairs a FETCH_RECEIVED_INBOX request, with a user id and skip and limit counts, and a response
 * returning Inbox records and a total.
 */
using System.Collections.Generic;
using UnityEngine;
using Clan;

public class FetchReceivedInboxRequest : ClanBaseRequest
{
    public string userId;
    public int skip;
    public int limit;
    public FetchReceivedInboxRequest()
        : base(ClanRequestType.FETCH_RECEIVED_INBOX)
    {
    }
}

public class FetchReceivedInboxResponse : ClanBaseResponse
{
    public List<Inbox> records;
    public int total;
    public FetchReceivedInboxResponse()
    {
    }
}
