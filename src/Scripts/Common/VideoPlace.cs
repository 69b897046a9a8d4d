/// <summary>
/// Enum with no members; only its zero default value exists.
/// </summary>
public enum VideoPlace
{
}
