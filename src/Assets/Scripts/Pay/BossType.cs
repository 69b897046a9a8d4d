/// <summary>
/// Three boss difficulties, numbered 1 to 3, so no member is 0.
/// </summary>
public enum BossType
{
    Easy = 1,
    Medium = 2,
    Hard = 3
}
