/*
 * Payload querying the user's clan point contribution state, sending userId and a timestamp.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class CheckContributeClanPointRequest : ClanBaseRequest
    {
        public CheckContributeClanPointRequest()
            : base(ClanRequestType.CHECK_CONTRIBUTE_CLAN_POINT)
        {
        }

        public string userId { get; set; }
        public long timestamp { get; set; }
    }
}
