/*
 * Item type codes in the Global namespace, with sparse explicit values.
 */
namespace Global
{
    public enum ItemType
    {
        Gold = 1,
        CrystalWoFund = 2,
        Chest_JunkBox = 24
    }
}
