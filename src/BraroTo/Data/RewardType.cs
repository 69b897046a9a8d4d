/*
 * Reward kinds numbered 0 to 4; a different type from the global RewardType.
 */
namespace BraroTo.Data
{
    public enum RewardType
    {
        NORMAL_CHEST,
        EPIC_CHEST,
        CRYSTAL,
        PERCENT_GOLD,
        SCORE
    }
}
