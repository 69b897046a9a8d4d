/// <summary>
/// Two origins, with System at zero and User at one.
/// </summary>
public enum typeIb
{
    System,
    User
}
