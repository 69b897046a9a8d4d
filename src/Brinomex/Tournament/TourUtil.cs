/*
 * Reads typed values out of a string-to-object dictionary without throwing. A null dictionary,
 * missing key or null value yields an empty string, 0 or null, depending on the method. Strings
 * come from ToString. Integers are parsed from that text. Bytes accept a byte array as-is, a
 * Base64 string, or any other sequence of items parsed one by one.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class TourUtil
{
    public static string TryGetDictString(Dictionary<string, object> dict, string key)
    {
        object value;
        if (dict != null && dict.TryGetValue(key, out value) && value != null)
        {
            return value.ToString();
        }
        return string.Empty;
    }

    public static int TryGetDictInt(Dictionary<string, object> dict, string key)
    {
        object value;
        int result = 0;
        if (dict != null && dict.TryGetValue(key, out value) && value != null)
        {
            // A failed parse leaves result at 0, so "3.5" or "abc" returns 0.
            int.TryParse(value.ToString(), out result);
        }
        return result;
    }

    public static byte[] TryGetDictBytes(Dictionary<string, object> dict, string key)
    {
        object value;
        if (dict == null || !dict.TryGetValue(key, out value) || value == null)
        {
            return null;
        }
        byte[] bytes = value as byte[];
        if (bytes != null)
        {
            return bytes;
        }
        string text = value as string;
        if (text != null)
        {
            try
            {
                // A string is handled here, before the generic sequence case, which would
                // otherwise treat its characters as items; bad Base64 returns null.
                return Convert.FromBase64String(text);
            }
            catch (FormatException)
            {
                return null;
            }
        }
        IEnumerable items = value as IEnumerable;
        if (items == null)
        {
            return null;
        }
        // Each item is parsed as a byte; null, non-numeric or out-of-range items become 0, so [1,
        // "x", 300] gives [1, 0, 0].
        List<byte> list = new List<byte>();
        foreach (object item in items)
        {
            byte b;
            byte.TryParse(item != null ? item.ToString() : string.Empty, out b);
            list.Add(b);
        }
        return list.ToArray();
    }
}
