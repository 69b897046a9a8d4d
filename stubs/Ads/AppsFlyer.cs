// Stand-in for the AppsFlyer SDK's AppsFlyer (the old static tracking API): every call is written to standard output.
using System;
using System.Collections.Generic;
using System.Linq;

public class AppsFlyer
{
    private AppsFlyer()
    {
    }

    public static void setAppsFlyerKey(string key)
    {
        Log("setAppsFlyerKey " + key);
    }

    public static void setAppID(string appleAppId)
    {
        Log("setAppID " + appleAppId);
    }

    public static void setCollectIMEI(bool shouldCollect)
    {
        Log("setCollectIMEI " + shouldCollect);
    }

    public static void init(string devKey)
    {
        Log("init " + devKey);
    }

    public static void trackAppLaunch()
    {
        Log("trackAppLaunch");
    }

    /// <summary>
    /// Only logs the event; nothing is sent to AppsFlyer, unlike the SDK, which reports the event.
    /// </summary>
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        string values = eventValues == null ? string.Empty : string.Join(", ", eventValues.Select(p => p.Key + "=" + p.Value));
        Log("trackRichEvent " + eventName + " {" + values + "}");
    }

    private static void Log(string text)
    {
        Console.WriteLine("[AppsFlyer] " + text);
    }
}
