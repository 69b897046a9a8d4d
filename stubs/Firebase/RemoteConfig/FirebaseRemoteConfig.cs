// Stand-in for Firebase's Firebase.RemoteConfig.FirebaseRemoteConfig (the old static API): values are the defaults the
// game sets; a fetch succeeds at once and brings no new values.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public sealed class FirebaseRemoteConfig
    {
        private static readonly object sync = new object();
        private static readonly Dictionary<string, object> defaults = new Dictionary<string, object>();
        private static bool fetchedNotActivated;

        public static readonly TimeSpan DefaultCacheExpiration = TimeSpan.FromHours(12);

        private FirebaseRemoteConfig()
        {
        }

        public static ConfigInfo Info { get; } = new ConfigInfo();

        public static void SetDefaults(IDictionary<string, object> values)
        {
            lock (sync)
            {
                defaults.Clear();
                if (values != null)
                {
                    foreach (KeyValuePair<string, object> pair in values)
                    {
                        defaults[pair.Key] = pair.Value;
                    }
                }
            }
        }

        /// <summary>
        /// cacheExpiration is ignored, so every call counts as a fresh successful fetch, while
        /// Firebase answers from its cache without a request while values fetched within that span
        /// are still fresh.
        /// </summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            lock (sync)
            {
                Info.LastFetchStatus = LastFetchStatus.Success;
                Info.FetchTime = DateTime.Now;
                fetchedNotActivated = true;
            }
            return Task.CompletedTask;
        }

        public static bool ActivateFetched()
        {
            lock (sync)
            {
                bool activated = fetchedNotActivated;
                fetchedNotActivated = false;
                return activated;
            }
        }

        public static ConfigValue GetValue(string key)
        {
            lock (sync)
            {
                object value;
                if (key != null && defaults.TryGetValue(key, out value))
                {
                    return new ConfigValue(value);
                }
                return new ConfigValue(null);
            }
        }
    }
}
