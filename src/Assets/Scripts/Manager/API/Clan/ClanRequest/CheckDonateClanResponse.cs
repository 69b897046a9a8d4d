/*
 * Donation check reply with a single remain count and tillNext; the attendance check reuses it.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class CheckDonateClanResponse : ClanBaseResponse
    {
        public CheckDonateClanResponse()
        {
        }

        public int remain { get; set; }

        public long tillNext { get; set; }
    }
}
