/*
 * Sends game events to Firebase Analytics on Android and iOS only, through one shared component
 * instance. Awake and the Instance getter hold that instance, and the getter creates a persistent
 * GameObject carrying the component when none exists in the scene. On mobile, Start checks
 * Firebase dependencies, repairs them asynchronously when needed, and then applies the collection
 * flag and user id. The flag set by Init takes effect only if Init runs before that step. The
 * static LogEvent overloads do nothing on other platforms.
 */
using Firebase;
using Firebase.Analytics;
using UnityEngine;

public class AlriRelAnalytic : MonoBehaviour
{
    private string mAnalyticUserId;
    private bool enableLog = false;

    private static AlriRelAnalytic mInstance = null;
    void Awake()
    {
        // Each Awake overwrites the cached field, so the most recently awakened instance is the
        // one Instance returns.
        mInstance = this;
    }
    public static AlriRelAnalytic Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Lookup order is the cached field, then any instance already in the scene, then a
                // new one; only the newly created object is marked to survive scene loads.
                mInstance = FindObjectOfType<AlriRelAnalytic>();
                if (mInstance == null)
                {
                    GameObject singletonObject = new GameObject("[AlriRelAnalytic]");
                    DontDestroyOnLoad(singletonObject);
                    mInstance = singletonObject.AddComponent<AlriRelAnalytic>();
                }
            }
            return mInstance;
        }
    }

    public static bool IsMobilePlatform
    {
        get
        {
            return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (IsMobilePlatform)
        {
            Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
            dependencyStatus = FirebaseApp.CheckDependencies();
            if (dependencyStatus != DependencyStatus.Available)
            {
                // On this path the status is checked again inside the continuation. Initialization
                // happens only if that second check reports Available; otherwise an error is
                // logged and Firebase is left uninitialised.
                FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
                {
                    dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
                    if (dependencyStatus == Firebase.DependencyStatus.Available)
                    {
                        InitializeFirebase();
                    }
                    else
                    {
                        Debug.LogError("Could not resolve all Firebase dependencies: " + dependencyStatus);
                        // Firebase Unity SDK is not safe to use here.
                    }
                });
            }
            else
            {
                InitializeFirebase();
            }
        }
    }

    public void Init(bool enableLog)
    {
        this.enableLog = enableLog;
    }

    void InitializeFirebase()
    {
        // Collection is switched on or off by the flag passed to Init, which is false unless Init
        // set it.
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(enableLog);
        FirebaseAnalytics.SetUserId(mAnalyticUserId);
    }

    public static void LogEvent(GameEvent name)
    {
        if (AlriRelAnalytic.IsMobilePlatform)
        {
            FirebaseAnalytics.LogEvent(name.ToString());
        }
    }
    public static void LogEvent(GameEvent name, string value)
    {
        if (AlriRelAnalytic.IsMobilePlatform)
        {
            FirebaseAnalytics.LogEvent(name.ToString(), FirebaseAnalytics.ParameterValue, value);
        }
    }
    public static void LogEvent(GameEvent name, float value)
    {
        if (AlriRelAnalytic.IsMobilePlatform)
        {
            // The float is widened to double for the parameter; like the string overload, it sends
            // the value under Firebase's standard value parameter name.
            FirebaseAnalytics.LogEvent(name.ToString(), FirebaseAnalytics.ParameterValue, (double)value);
        }
    }
}
