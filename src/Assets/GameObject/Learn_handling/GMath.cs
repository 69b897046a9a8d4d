/// <summary>
/// Rounds down to tens from 100 and to hundreds from 1000, so 1234 becomes 1200 and 567 becomes
/// 560.
/// </summary>
public static class GMath
{
    public static int Round(int value)
    {
        if (value >= 1000)
        {
            return value / 100 * 100;
        }
        if (value >= 100)
        {
            return value / 10 * 10;
        }
        return value;
    }
}
