/*
 * Lazily created singleton clock. It returns a stored UTC base plus the Stopwatch time elapsed
 * since that base was set, so later changes to the device clock do not move it.
 */
using System;
using System.Diagnostics;

public class AsynDateTime
{
    private static AsynDateTime instance;

    private DateTime syncedUtc = DateTime.UtcNow;
    private readonly Stopwatch sinceSync = Stopwatch.StartNew();

    public static AsynDateTime Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AsynDateTime();
            }
            return instance;
        }
    }

    public static DateTime Now
    {
        get { return Instance.now; }
    }

    public DateTime now
    {
        get { return syncedUtc + sinceSync.Elapsed; }
    }

    /// <summary>
    /// Rebases the clock on the device's current UTC time and restarts the elapsed counter.
    /// </summary>
    public void AsynInternetTime()
    {
        syncedUtc = DateTime.UtcNow;
        sinceSync.Restart();
        UnityEngine.Debug.Log("AsynDateTime: synced time " + syncedUtc.ToString("yyyy-MM-dd HH:mm:ss") + " UTC");
    }
}
