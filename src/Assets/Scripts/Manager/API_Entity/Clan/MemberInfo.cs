/*
 * Clan member record with role, join and leave times, and earned point and gold.
 */
namespace Clan
{
    public class MemberInfo
    {
        public MemberInfo()
        {

        }

        public int memberId { get; set; }

        public string userId { get; set; }

        public string name { get; set; }

        public int clanId { get; set; }

        public MemberType memberType { get; set; }

        public long joinTime { get; set; }

        public long leftTime { get; set; }

        public int point { get; set; }

        public int gold { get; set; }

        /// <summary>
        /// actTime is a public field, not a property like the rest.
        /// </summary>
        public long actTime;
    }
}
