/*
 * Reward history entry for a clan: point score, rank, gold, prize and totalGold, stamped with
 * time.
 */
namespace Clan
{
    public class ClanRewardHistory
    {
        public ClanRewardHistory() {

        }

        public int clanId { get; set; }

        public string name { get; set; }

        public int point { get; set; }

        public int rank { get; set; }

        public int gold { get; set; }

        public int prize { get; set; }

        public int totalGold { get; set; }

        public long time { get; set; }
    }
}
