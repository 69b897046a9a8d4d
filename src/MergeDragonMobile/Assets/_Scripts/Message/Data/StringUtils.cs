/*
 * Builds a string of length random decimal digits; leading zeros are possible, and a length of 0
 * gives an empty string.
 */
using System.Text;

public static class StringUtils
{
    public static string RandomStringNumber(int length)
    {
        StringBuilder builder = new StringBuilder(length);
        for (int i = 0; i < length; i++)
        {
            builder.Append((char)('0' + UnityEngine.Random.Range(0, 10)));
        }
        return builder.ToString();
    }
}
