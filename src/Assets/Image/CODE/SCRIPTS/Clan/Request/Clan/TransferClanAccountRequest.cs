/*
 * Declares a TRANSFER_CLAN_ACCOUNT request identified by fromId and toId strings plus a toName,
 * with no userId member unlike most requests here, and an empty response.
 */
using UnityEngine;

namespace Clan
{
    public class TransferClanAccountRequest : ClanBaseRequest
    {
        public TransferClanAccountRequest()
            : base(ClanRequestType.TRANSFER_CLAN_ACCOUNT)
        {
        }
        public string fromId { get; set; }
        public string toId { get; set; }
        public string toName { get; set; }
    }

    public class TransferClanAccountResponse : ClanBaseResponse
    {
        public TransferClanAccountResponse()
        {
        }
    }

}
