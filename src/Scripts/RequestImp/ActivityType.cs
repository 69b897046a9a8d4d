/// <summary>
/// An enum that declares no members, so only its zero default exists.
/// </summary>
public enum ActivityType
{
}
