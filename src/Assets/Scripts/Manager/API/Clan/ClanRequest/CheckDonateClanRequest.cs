/*
 * Payload querying the user's donation state, sending userId and a timestamp.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class CheckDonateClanRequest : ClanBaseRequest
    {
        public CheckDonateClanRequest()
            : base(ClanRequestType.CHECK_DONATE_CLAN)
        {
        }

        public string userId { get; set; }
        public long timestamp { get; set; }
    }
}
