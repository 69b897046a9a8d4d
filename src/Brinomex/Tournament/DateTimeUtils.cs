/*
 * Static helpers that turn tournament time strings into seconds or DateTime values, and turn
 * DateTime values back into padded date and time strings. Dates use year/month/day and times use
 * hour:minute:second. CheckAddZero does the two-digit padding for the string builders. Parsing
 * splits on '/' and ':' and throws on non-numeric parts, but ConvertTimeDuration returns zero when
 * the part count is unexpected.
 */
using System;

public class DateTimeUtils
{
    public DateTimeUtils()
    {
    }

    /// <summary>
    /// Returns seconds, for example "1:30:15" → 3600 + 1800 + 15 = 5415. A two-part string is read
    /// as hours and minutes, so "2:15" → 8100, not 135. Any other part count, including a string
    /// with no colon, gives 0. float.Parse uses the current culture and throws on non-numeric
    /// parts.
    /// </summary>
    public static float ConvertTimeDuration(string time)
    {
        var splits = time.Split(':');
        if (splits.Length == 3)
        {
            return float.Parse(splits[0]) * 3600 + float.Parse(splits[1]) * 60 + float.Parse(splits[2]);
        }
        else if (splits.Length == 2)
        {
            return float.Parse(splits[0]) * 3600 + float.Parse(splits[1]) * 60;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Subtracts field by field and borrows from the next field whenever one goes negative.
    /// Example: now 10:59:50, next 11:00:10 → sec −40+60 = 20 with min −1; min −1+0−59 = −60, +60 =
    /// 0 with hour −1; hour −1+1 = 0, giving [0, 0, 20].
    /// </summary>
    public static int[] CalculateRemainTime(DateTime now, DateTime nextTime)
    {
        var sec = nextTime.Second - now.Second;
        var min = 0;
        var hour = 0;
        if (sec < 0)
        {
            sec = sec + 60;
            min--;
        }
        min = min + nextTime.Minute - now.Minute;
        if (min < 0)
        {
            min = min + 60;
            hour--;
        }
        // Whole calendar days between the dates add 24 hours each: 23:00 to 01:00 the next day
        // gives 0+1−23+24 = 2.
        hour = hour + nextTime.Hour - now.Hour + (int)(nextTime.Date - now.Date).TotalDays * 24;
        // Only the hour is clamped, so a nextTime in the past can still return nonzero minutes and
        // seconds.
        if (hour < 0)
        {
            hour = 0;
        }
        return new int[] { hour, min, sec };
    }

    /// <summary>
    /// Expects year/month/day and hour:minute:second and marks the result UTC without converting
    /// it. Fewer than three parts throws IndexOutOfRangeException. Out-of-range values throw from
    /// the DateTime constructor.
    /// </summary>
    public static DateTime ConvertToFullDateTime(string dateStr, string timeStr)
    {
        var dateSpl = dateStr.Split('/');
        var timeSpl = timeStr.Split(':');
        return new System.DateTime(int.Parse(dateSpl[0]), int.Parse(dateSpl[1]), int.Parse(dateSpl[2]),
            int.Parse(timeSpl[0]), int.Parse(timeSpl[1]), int.Parse(timeSpl[2]), 0, System.DateTimeKind.Utc);
    }

    public static string ConvertOnlyDateString(System.DateTime dateTime)
    {
        // The year is not padded; month and day always have two digits.
        return string.Format("{0}/{1}/{2}", dateTime.Year, CheckAddZero(dateTime.Month), CheckAddZero(dateTime.Day));
    }

    public static string ConvertOnlyTimeToString(System.DateTime dateTime)
    {
        return string.Format("{0}:{1}:{2}", CheckAddZero(dateTime.Hour), CheckAddZero(dateTime.Minute), CheckAddZero(dateTime.Second));
    }

    /// <summary>
    /// Pads 0–9 to two digits: 7 → "07", 12 → "12". Values over 99 keep all their digits.
    /// </summary>
    public static string CheckAddZero(int number)
    {
        if (number < 10)
        {
            return string.Format("0{0}", number);
        }
        else
        {
            return string.Format("{0}", number);
        }
    }

    /// <summary>
    /// Adds the offsets to the full DateTime and formats only the time of day, so crossing midnight
    /// wraps: 23:30:00 plus one hour gives "00:30:00".
    /// </summary>
    public static string ConvertOnlyTimeToStringAfter(System.DateTime dateTime, int afterHours, int afterMinutes, int afterSeconds)
    {
        var after = dateTime.AddHours(afterHours).AddMinutes(afterMinutes).AddSeconds(afterSeconds);
        var hours = after.Hour;
        var mins = after.Minute;
        var secs = after.Second;
        if (secs > 59)
        {
            secs -= 60;
            mins++;
        }

        if (mins > 59)
        {
            mins -= 60;
            hours++;
        }

        return string.Format("{0}:{1}:{2}", CheckAddZero(hours), CheckAddZero(mins), CheckAddZero(secs));
    }

    /// <summary>
    /// Returns now and midnight of the following day, rolling the month and year over by hand with
    /// DaysInMonth. At 23:00 on the last day of December, day 32 becomes 1, month 13 becomes 1 and
    /// the year goes up by one.
    /// </summary>
    public static System.DateTime[] Next24hHourDateTimeFromNow(System.DateTime now)
    {
        var day = now.Day;
        var month = now.Month;
        var year = now.Year;
        // True for every hour except 0, so at hour 0 the second element is midnight of the same
        // day.
        if (now.Hour + 24 > 24)
        {
            day++;
            if (day > System.DateTime.DaysInMonth(now.Year, now.Month))
            {
                day = 1;
                month++;
                if (month > 12)
                {
                    month = 1;
                    year++;
                }
            }
        }
        return new System.DateTime[] { now, new System.DateTime(year, month, day) };
    }

    /// <summary>
    /// Same padding as CheckAddZero, done inline: (5, 7, 30) → "05:07:30".
    /// </summary>
    public static string FormatTime(int hours, int minutes, int seconds)
    {
        return (hours < 10 ? "0" + hours : (string.Empty + hours)) +
                    (minutes < 10 ? ":0" + minutes : ":" + minutes) +
                    (seconds < 10 ? ":0" + seconds : ":" + seconds);
    }
}
