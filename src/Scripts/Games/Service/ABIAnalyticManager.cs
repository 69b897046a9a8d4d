/*
 * Sends analytics events to a server through four request components that Awake attaches to this
 * same object. Start caches the country code, the device id and a fixed OS string, and every
 * report method forwards those cached values, so a report made before Start carries null fields.
 * Each report is skipped when the device has no network route. First-open is sent once per install
 * through a PlayerPrefs flag, session start is delayed ten seconds by a coroutine, and retention
 * and activity reports are sent at once with empty callbacks.
 */
using System.Collections;
using UnityEngine;
using ABIPlugins;

public class ABIAnalyticManager : TSingleton<ABIAnalyticManager>
{
    public UserActivityBehaviour UserActivityBehaviour;
    public UserRetentionBehaviour UserRetentionBehaviour;
    public FirstOpenBehaviour FirstOpenBehaviour;
    public SessionStartBehaviour SessionStartBehaviour;
    string os, country, id;

    void Awake()
    {
        UserRetentionBehaviour = gameObject.AddComponent<UserRetentionBehaviour>();
        UserActivityBehaviour = gameObject.AddComponent<UserActivityBehaviour>();

        FirstOpenBehaviour = gameObject.AddComponent<FirstOpenBehaviour>();
        SessionStartBehaviour = gameObject.AddComponent<SessionStartBehaviour>();
    }

    void Start()
    {
        GetCommonValue();
    }

    /// <summary>
    /// First Open Report 
    /// </summary>
    public void FirstOpenReport()
    {
        // The flag defaults to 1, so a fresh install passes. It is cleared before sending, so a
        // failed send is not repeated on later launches.
        if (IsNetworkAvailable && PlayerPrefs.GetInt("abifisrtOpen", 1) == 1)
        {
            PlayerPrefs.SetInt("abifisrtOpen", 0);
            FirstOpenBehaviour.Send(id, os, country, null, null);
        }
    }

    /// <summary>
    /// 10S Open 
    /// </summary>
    public void SessionStart()
    {       
            // Reachability is checked only when the coroutine is scheduled, not when it sends
            // after the delay.
            if (IsNetworkAvailable)
            {
                StartCoroutine(ISessionStart(10.0f));
            }
    }

    IEnumerator ISessionStart(float delay)
    {
        yield return new WaitForSeconds(delay);
        SessionStartBehaviour.Send(id, os, country, null, null);
    }

    /// <summary>
    /// Retention Report
    /// </summary>
    public void RetentionReport(string campaign = "")
    {
        if (IsNetworkAvailable)
        {
            UserRetentionBehaviour.Send(id, os, country, campaign, r => { });
        }
    }

    /// <summary>
    /// LTV Report
    /// </summary>
    public void LTVReport(ActivityType activityType, string network = null, float amount = 1, string currency = null)
    {
        if (IsNetworkAvailable)
        {
            string campaign = null;
            int cycle = 0;

            UserActivityBehaviour.Send(id, os, country, network, cycle, activityType, amount, r => { });
        }
    }

    public static bool IsNetworkAvailable
    {
        get
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }

    void GetCommonValue()
    {
        country = FlagManager.Instance.GetMyContryCode();
        id = SyncUtils.GetDeviceId();
        os = "Android";
    }

}
