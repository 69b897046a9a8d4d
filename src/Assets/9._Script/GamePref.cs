/*
 * Keeps the gold total in memory at six times its real value. Awake loads it from PlayerPrefs, and
 * OnDestroy writes the real value back. AddGold adds the scaled amount, and RealGold divides by
 * six to read it.
 */
using UnityEngine;

public enum PrefKey
{
    Gold,
    Crystal,
    Level,
}

public class GamePref : MonoBehaviour
{
    public int protectedGold;
    protected void Awake()
    {
        // encode
        protectedGold = GetInt(PrefKey.Gold);
    }

    protected void OnDestroy()
    {
        // decode
        SetInt(PrefKey.Gold, protectedGold);
    }

    public void AddGold(int value)
    {
        int code = EncodeInt(value);
        this.protectedGold += code;
    }

    public int RealGold
    {
        get
        {
            return DecodeInt(protectedGold);
        }
    }

    public static void SetInt(PrefKey key, int defaultValue)
    {
        PlayerPrefs.SetInt(key.ToString(), DecodeInt(defaultValue));
    }

    public static int GetInt(PrefKey key)
    {
        return EncodeInt(PlayerPrefs.GetInt(key.ToString()));
    }

    private static int EncodeInt(int value)
    {
        return value * 2 * 3;
    }

    /// <summary>
    /// Integer division truncates, so a value that isn't a multiple of six returns -1. For example,
    /// 18 gives temp 3, and 3 times 6 is 18, so the result is 3. For 19, temp is also 3, but 18
    /// differs from 19, so the result is -1.
    /// </summary>
    private static int DecodeInt(int value)
    {
        int temp = value / 2 / 3;
        int temp2 = temp * 2 * 3;
        if (temp2 != value)
        {
            return -1;
        }
        return temp;
    }
}
