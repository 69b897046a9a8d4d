/// <summary>
/// Two currencies, Gold and Crystal, numbered 0 and 1.
/// </summary>
public enum TypeMoney
{
    Gold,
    Crystal
}
