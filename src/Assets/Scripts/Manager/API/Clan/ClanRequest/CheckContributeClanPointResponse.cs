/*
 * Contribution check reply: unlike the donate check, remain is an array, plus tillNext.
 */
using GameDevWare.Serialization;

namespace Clan
{
    public class CheckContributeClanPointResponse : ClanBaseResponse
    {
        public CheckContributeClanPointResponse()
        {
        }

        public int[] remain { get; set; }

        public long tillNext { get; set; }
    }
}
