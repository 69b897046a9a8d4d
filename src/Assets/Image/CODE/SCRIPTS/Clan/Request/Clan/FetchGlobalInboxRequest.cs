/*
 * Pairs a FETCH_GLOBAL_INBOX request holding a user id with skip and limit counts, and a response
 * returning Inbox records with a total.
 */
using System.Collections.Generic;
using UnityEngine;
using Clan;

public class FetchGlobalInboxRequest : ClanBaseRequest
{
    public string userId;
    public int skip;
    public int limit;
    public FetchGlobalInboxRequest()
        : base(ClanRequestType.FETCH_GLOBAL_INBOX)
    {
    }
}

public class FetchGlobalInboxResponse : ClanBaseResponse
{
    public List<Inbox> records;
    public int total;
    public FetchGlobalInboxResponse()
    {
    }
}
