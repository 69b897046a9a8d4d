/*
 * Holds one PvP ranking entry and turns a numeric PvP level or a badge name into a badge tier with
 * a star count.
 */
using UnityEngine;

[System.Serializable]
public class PvPRankUser
{
    public string id;
    public string nickname;
    public string userId;
    public int pvpPoint;
    public int stars;
    public int rank;
    public PvPBadge badge;
    public PvPRankUser()
    {

    }
    /// <summary>
    /// This constructor sets every field except rank, which keeps its default of 0.
    /// </summary>
    public PvPRankUser(string id, string nickname, string userId, int pvpPoint, int stars, PvPBadge badge)
    {
        this.id = id;
        this.nickname = nickname;
        this.userId = userId;
        this.pvpPoint = pvpPoint;
        this.stars = stars;
        this.badge = badge;
    }
}

public class PvPBadgeInfo
{
    public PvPBadge badge;
    public int stars;
    int mBadge;
    

    public PvPBadgeInfo(int badge = 1, int stars = 1)
    {
        this.mBadge = badge;
        this.stars = stars;

        this.badge = ToPvPBadgeEnum(this.mBadge);
    }

    /// <summary>
    /// Levels come in groups of three stars per badge. For level 7, badge is 6 / 3 + 1 = 3 (Gold)
    /// and star is 6 % 3 + 1 = 1. Level 0 gives badge 1 with 0 stars, because -1 / 3 truncates to 0
    /// and -1 % 3 is -1. Level 16 gives badge 6, which maps to Bronze.
    /// </summary>
    public static PvPBadgeInfo Parse(int pvpLevel)
    {
        int badge = (pvpLevel - 1) / 3 + 1;
        int star = (pvpLevel - 1) % 3 + 1;

        return new PvPBadgeInfo(badge, star);
    }

    /// <summary>
    /// Any number outside 1 to 5 falls back to Bronze.
    /// </summary>
    public static PvPBadge ToPvPBadgeEnum(int badge)
    {
        switch (badge)
        {
            case 1:
                return PvPBadge.Bronze;

            case 2:
                return PvPBadge.Silver;

            case 3:
                return PvPBadge.Gold;

            case 4:
                return PvPBadge.Platinum;

            case 5:
                return PvPBadge.Diamond;
            default:
                return PvPBadge.Bronze;
        }
    }

    /// <summary>
    /// The name "Copper" maps to Bronze. Matching is exact and case-sensitive, and any unknown name
    /// also falls back to Bronze.
    /// </summary>
    public static PvPBadge ToPvPBadgeEnum(string badge)
    {
        switch (badge)
        {
            case "Copper":
                return PvPBadge.Bronze;

            case "Silver":
                return PvPBadge.Silver;

            case "Gold":
                return PvPBadge.Gold;

            case "Platinum":
                return PvPBadge.Platinum;

            case "Diamond":
                return PvPBadge.Diamond;
            default:
                return PvPBadge.Bronze;
        }

    }
}
