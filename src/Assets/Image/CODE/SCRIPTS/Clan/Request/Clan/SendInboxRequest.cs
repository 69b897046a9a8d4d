/*
 * Pairs a SEND_INBOX request holding one whole Inbox object with an empty response.
 */
using UnityEngine;
using Clan;

public class SendInboxRequest : ClanBaseRequest
{
    public Inbox data;
    public SendInboxRequest()
        : base(ClanRequestType.SEND_INBOX)
    {
    }
}

public class SendInboxResponse : ClanBaseResponse
{
    public SendInboxResponse()
    {
    }
}
