/*
 * Pairs a DELETE_INBOX request, naming the user and the inbox entry by ibId, with an empty
 * response.
 */
using Clan;
using UnityEngine;

public class DeleteInboxRequest : ClanBaseRequest
{
    public string userId;
    public string ibId;
    public DeleteInboxRequest()
        : base(ClanRequestType.DELETE_INBOX)
    {
    }
}

public class DeleteInboxResponse : ClanBaseResponse
{
    public DeleteInboxResponse()
    {
    }
}
