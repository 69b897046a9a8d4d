/// <summary>
/// Two chest kinds, normal and epic, with the values 0 and 1.
/// </summary>
public enum TypeChest
{
    NormalChest,
    EpicChest
}
