/*
 * Declares a request tagged CONTRIBUTE_CLAN_POINT through the base constructor, carrying a user
 * id, a ClanPointSupply value, an integer point amount and a long timestamp, plus a response
 * adding no members.
 */
using UnityEngine;

namespace Clan
{
    public class ContributeClanPointRequest : ClanBaseRequest
    {
        public ContributeClanPointRequest()
            : base(ClanRequestType.CONTRIBUTE_CLAN_POINT)
        {
        }
        public string userId { get; set; }
        public ClanPointSupply supply { get; set; }
        public int point { get; set; }
        public long timestamp { get; set; }
    }

    public class ContributeClanPointResponse : ClanBaseResponse
    {
        public ContributeClanPointResponse()
        {
        }
    }

}
