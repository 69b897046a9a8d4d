/*
 * Thin Unity singleton over AsynDateTime that gives the current time and stores timestamps in
 * PlayerPrefs in DateTime binary form.
 */
using System;
using UnityEngine;

public class TimeFromToGoogle : Singleton<TimeFromToGoogle>
{
    public DateTime TimeGoogle()
    {
        return UtcNow();
    }

    public DateTime Now()
    {
        return AsynDateTime.Now.ToLocalTime();
    }

    public DateTime UtcNow()
    {
        return AsynDateTime.Now;
    }

    public void WriteTimeStamp(string key, DateTime time)
    {
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }

    /// <summary>
    /// Missing, unparsable or zero entries return the default; any other entry is restored from
    /// binary, keeping its kind.
    /// </summary>
    public DateTime ReadTimeStamp(string key, DateTime defaultValue)
    {
        long stamp;
        if (!long.TryParse(PlayerPrefs.GetString(key, "0"), out stamp) || stamp == 0)
        {
            return defaultValue;
        }
        return DateTime.FromBinary(stamp);
    }
}
