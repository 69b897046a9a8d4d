/// <summary>
/// Combat-power bands numbered one to five; zero has no named member.
/// </summary>
public enum CPRange
{
    Range_1 = 1,
    Range_2 = 2,
    Range_3 = 3,
    Range_4 = 4,
    Range_5 = 5
}
