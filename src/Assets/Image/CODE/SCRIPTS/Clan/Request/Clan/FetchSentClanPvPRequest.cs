/*
 * Declares a FETCH_SENT_CLAN_PVP request with a user id and skip and limit counts; its response
 * inherits everything from FetchReceivedClanPvPResponse and adds nothing.
 */
using UnityEngine;

namespace Clan
{
    public class FetchSentClanPvPRequest : ClanBaseRequest
    {
        public FetchSentClanPvPRequest()
            : base(ClanRequestType.FETCH_SENT_CLAN_PVP)
        {
        }
        public string userId { get; set; }
        public int skip { get; set; }
        public int limit { get; set; }
    }

    public class FetchSentClanPvPResponse : FetchReceivedClanPvPResponse
    {
        public FetchSentClanPvPResponse()
        {
        }
    }
}
