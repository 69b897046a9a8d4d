/*
 * Declares a SEND_CLAN_PVP request carrying the acting user id and an opClanId integer, plus a
 * response that adds no members.
 */
using UnityEngine;

namespace Clan
{
    public class SendClanPvPRequest : ClanBaseRequest
    {
        public SendClanPvPRequest()
            : base(ClanRequestType.SEND_CLAN_PVP)
        {
        }
        public string userId { get; set; }
        public int opClanId { get; set; }
    }

    public class SendClanPvPResponse : ClanBaseResponse
    {
        public SendClanPvPResponse()
        {
        }
    }
}
