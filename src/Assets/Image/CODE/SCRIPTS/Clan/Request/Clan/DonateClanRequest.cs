/*
 * Declares a DONATE_CLAN request carrying a user id, a gold amount and a long timestamp; unlike
 * most responses here, its response returns a ClanInfo.
 */
using UnityEngine;

namespace Clan
{
    public class DonateClanRequest : ClanBaseRequest
    {
        public DonateClanRequest()
            : base(ClanRequestType.DONATE_CLAN)
        {
        }
        public string userId { get; set; }
        public int gold { get; set; }
        public long timestamp { get; set; }
    }

    public class DonateClanResponse : ClanBaseResponse
    {
        public DonateClanResponse()
        {
        }
        public ClanInfo clan { get; set; }
    }
}
