/*
 * Pairs a FETCH_BLOCKED_USER_INBOX request holding a user id and skip and limit counts with a
 * response returning plain string records and a total.
 */
using System.Collections.Generic;
using UnityEngine;
using Clan;

public class FetchBlockedUserInboxRequest : ClanBaseRequest
{
    public string userId;
    public int skip;
    public int limit;
    public FetchBlockedUserInboxRequest()
        : base(ClanRequestType.FETCH_BLOCKED_USER_INBOX)
    {
    }
}

public class FetchBlockedUserInboxResponse : ClanBaseResponse
{
    public List<string> records;
    public int total;
    public FetchBlockedUserInboxResponse()
    {
    }
}
