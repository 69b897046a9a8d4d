/*
 * Every frame, parses the start, end and reward-end strings as UTC and sets the shared static
 * status and seconds left. Status is 1 before start, 2 until end, 3 until reward end, and 0
 * afterwards or when start or end fails to parse. All instances write the same statics, so when
 * several are enabled the last to update wins.
 */
using System;
using System.Globalization;
using UnityEngine;

public class TimeEvent : MonoBehaviour
{
    public static int status;
    public static int seconds;

    public string startTime;
    public string endTime;
    public string rewardEndTime;

    private void OnEnable()
    {
        UpdateStatus();
    }

    private void Update()
    {
        UpdateStatus();
    }

    private void UpdateStatus()
    {
        DateTime start, end, rewardEnd;
        if (!TryParse(startTime, out start) || !TryParse(endTime, out end))
        {
            status = 0;
            seconds = 0;
            return;
        }
        // A missing reward end collapses the reward phase, so status goes from 2 straight to 0.
        if (!TryParse(rewardEndTime, out rewardEnd))
        {
            rewardEnd = end;
        }
        DateTime now = AsynDateTime.Now;
        if (now < start)
        {
            SetStatus(1, start - now);
        }
        else if (now < end)
        {
            SetStatus(2, end - now);
        }
        else if (now < rewardEnd)
        {
            SetStatus(3, rewardEnd - now);
        }
        else
        {
            SetStatus(0, TimeSpan.Zero);
        }
    }

    private static void SetStatus(int newStatus, TimeSpan remain)
    {
        status = newStatus;
        // The fraction is truncated, so 90.7 seconds left reads as 90.
        seconds = (int)remain.TotalSeconds;
    }

    private static bool TryParse(string text, out DateTime time)
    {
        return DateTime.TryParseExact(text, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture,
            DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out time);
    }
}
