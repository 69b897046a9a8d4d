/// <summary>
/// Named int codes for reward kinds; the numbers are fixed and not consecutive.
/// </summary>
public static class TypeReward
{
    public const int GOLD = 1;
    public const int CRYSTAL = 2;
    public const int NORMALCHEST = 24;
    public const int EPICCHEST = 25;
    public const int MINI_SHIP_TICKET = 34;
}
