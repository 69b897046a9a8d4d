/// <summary>
/// Pickup category set by BonusController.SetType: SUPER for code 11, SHIP for 0 to 9, POWER for
/// every other code, and BOSS when the tutorial has a boss present.
/// </summary>
public enum eBonusType
{
    SHIP,
    POWER,
    SUPER,
    BOSS
}
