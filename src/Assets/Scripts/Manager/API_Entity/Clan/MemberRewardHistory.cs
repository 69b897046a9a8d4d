/*
 * Reward history entry for one member in a clan: point, rank, a float rate, prize and time.
 */
namespace Clan
{
    public class MemberRewardHistory
    {
        public MemberRewardHistory()
        {

        }

        public int memberId { get; set; }

        public string userId { get; set; }

        public string name { get; set; }

        public int clanId { get; set; }

        public string clanName { get; set; }

        public int point { get; set; }

        public int rank { get; set; }

        /// <summary>
        /// rate is the only floating-point field here.
        /// </summary>
        public float rate { get; set; }

        public int prize { get; set; }

        public long time { get; set; }
    }
}
