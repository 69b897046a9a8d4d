/// <summary>
/// Item kinds with fixed, non-contiguous values: 3 to 7, then 24 and 25.
/// </summary>
public enum ItemType
{
    Power = 3,
    Super = 4,
    Shield = 5,
    Life = 6,
    Bomb = 7,
    NormalChest = 24,
    EpicChest = 25
}
