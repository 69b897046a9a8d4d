// Stand-in for the Facebook SDK's Facebook.Unity.FB: initialisation succeeds; log-in succeeds as the device's local
// player (an id made from the device id, the player's own name) and holds until log-out; the "me" query answers that
// player with no friends and a picture request a blank texture (answers come on the next frame, as the SDK's do); other
// Graph API calls come back with an error, share and invite calls cancelled.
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
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            Log("Init");
            // The callback runs before Init returns, whereas the SDK calls it later, once
            // initialisation has finished.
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
            // The parameters dictionary is neither logged nor kept, whereas the SDK sends it with
            // the event.
            Log("LogAppEvent " + logEvent + (valueToSum.HasValue ? " " + valueToSum.Value : string.Empty));
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            AccessToken.CurrentAccessToken = new AccessToken(DevicePlayer.Id, permissions);
            Log("LogIn: " + DevicePlayer.Id);
            if (callback != null)
            {
                FacebookCallbacks.Later(() => callback(FacebookResult.Succeeded(new Dictionary<string, object> { { "user_id", DevicePlayer.Id } }, null)));
            }
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Log("LogOut");
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            FacebookResult answer = IsLoggedIn && method == HttpMethod.GET ? Answer(query) : null;
            if (answer != null)
            {
                Log("API " + method + " " + query);
                if (callback != null)
                {
                    FacebookCallbacks.Later(() => callback(answer));
                }
                return;
            }
            Log("API " + method + " " + query + ": " + NotLoggedIn);
            if (callback != null)
            {
                // This failure reaches the callback at once, inside the call, unlike the successes
                // above and unlike the SDK, whose Graph answers arrive after the call returns.
                callback(FacebookResult.Failed(NotLoggedIn));
            }
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, UnityEngine.WWWForm formData)
        {
            // The form is dropped rather than sent, whereas the SDK posts its fields with the
            // request.
            API(query, method, callback, (IDictionary<string, string>)null);
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Log("AppRequest: cancelled");
            if (callback != null)
            {
                // The callback is cancelled at once without any dialog, whereas the SDK answers
                // only after its request dialog closes.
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

        // "me" answers the local player with no friends; a picture request answers a blank texture.
        static FacebookResult Answer(string query)
        {
            string path = query.TrimStart('/');
            if (path.StartsWith("me?") || path == "me")
            {
                var me = new Dictionary<string, object>
                {
                    { "id", DevicePlayer.Id }, { "name", DevicePlayer.Name },
                    { "friends", new Dictionary<string, object> { { "data", new List<object>() } } }
                };
                return FacebookResult.Succeeded(me, null);
            }
            if (path.Contains("/picture"))
            {
                return FacebookResult.Succeeded(new Dictionary<string, object>(), new UnityEngine.Texture2D(100, 100));
            }
            return null;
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
