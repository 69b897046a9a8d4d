// Stand-in for the Facebook SDK's Facebook.Unity.FB: initialisation succeeds, the user is never logged in,
// log-in, share and invite calls come back cancelled and Graph API calls come back with an error.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public sealed class FB
    {
        private const string NotLoggedIn = "not logged in";

        private FB()
        {
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return false; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            Log("Init");
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            Log("ActivateApp");
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Log("LogAppEvent " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : string.Empty));
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Log("LogInWithReadPermissions: cancelled");
            if (callback != null)
            {
                callback(FacebookResult.Cancelled());
            }
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Log("LogInWithPublishPermissions: cancelled");
            if (callback != null)
            {
                callback(FacebookResult.Cancelled());
            }
        }

        public static void LogOut()
        {
            Log("LogOut");
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Log("API " + method + " " + query + ": " + NotLoggedIn);
            if (callback != null)
            {
                callback(FacebookResult.Failed(NotLoggedIn));
            }
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, UnityEngine.WWWForm formData)
        {
            API(query, method, callback, (IDictionary<string, string>)null);
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Log("AppRequest: cancelled");
            if (callback != null)
            {
                callback(FacebookResult.Cancelled());
            }
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Log("ShareLink: cancelled");
            if (callback != null)
            {
                callback(FacebookResult.Cancelled());
            }
        }

        private static void Log(string text)
        {
            Console.WriteLine("[Facebook] " + text);
        }
    }

    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
