/*
 * One reward: its RewardType and a float amount.
 */
namespace BraroTo.Data
{
    public class Reward
    {
        public Reward() { }

        public RewardType rewardType { get; set; }
        public float amount { get; set; }
    }
}
