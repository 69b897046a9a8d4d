/// <summary>
/// Data record for a ship bonus: id, two percentage values and whether it is owned.
/// </summary>
public class BonusShipInfo
{
    public int id;
    public float percentBonus;
    public float percent;
    public bool isOwned;
}
