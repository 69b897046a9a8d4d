/*
 * Pairs a READ_INBOX request naming a user and inbox id with an empty response; ClaimInboxResponse
 * is a second empty response declared in the same file.
 */
using UnityEngine;
using Clan;

public class ReadInboxRequest : ClanBaseRequest
{
    public string userId;
    public string ibId;
    public ReadInboxRequest()
        : base(ClanRequestType.READ_INBOX)
    {
    }
}

public class ReadInboxResponse : ClanBaseResponse
{
    public ReadInboxResponse()
    {
    }
}

public class ClaimInboxResponse : ClanBaseResponse
{
    public ClaimInboxResponse()
    {
    }
}
