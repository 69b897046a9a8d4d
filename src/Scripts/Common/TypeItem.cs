/// <summary>
/// Five item kinds numbered 0 to 4, apart from ItemType's numbers.
/// </summary>
public enum TypeItem
{
    POWER,
    SUPER,
    HEART,
    SHIELD,
    BOMB
}
