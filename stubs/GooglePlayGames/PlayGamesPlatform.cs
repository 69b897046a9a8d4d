// Stand-in for Google Play Games' GooglePlayGames.PlayGamesPlatform: it initialises, and activating it makes it the
// social platform (UnityEngine.Social.Active), as the plug-in does; its local user signs in as the device's local player
// (the same id and name the Facebook stand-in logs in with) and stays signed in until SignOut (kept in PlayerPrefs, as
// the plug-in keeps its sign-in on the device).
using System;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static readonly object sync = new object();
        private static PlayGamesPlatform instance;
        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        private PlayGamesPlatform()
        {
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                lock (sync)
                {
                    if (instance == null)
                    {
                        instance = new PlayGamesPlatform();
                    }
                    return instance;
                }
            }
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            lock (sync)
            {
                instance = new PlayGamesPlatform();
            }
            Log("InitializeInstance");
        }

        public static PlayGamesPlatform Activate()
        {
            Log("Activate");
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public void SignOut()
        {
            user.authenticated = false;
            Log("SignOut");
        }

        private static void Log(string text)
        {
            if (DebugLogEnabled)
            {
                Console.WriteLine("[GooglePlayGames] " + text);
            }
        }

        private sealed class PlayGamesLocalUser : ILocalUser
        {
            public string userName
            {
                get { return authenticated ? Facebook.Unity.DevicePlayer.Name : string.Empty; }
            }

            public string id
            {
                get { return authenticated ? Facebook.Unity.DevicePlayer.Id : string.Empty; }
            }

            public bool authenticated
            {
                get { return UnityEngine.PlayerPrefs.GetInt("PlayGamesStandInSignedIn", 0) == 1; }
                set { UnityEngine.PlayerPrefs.SetInt("PlayGamesStandInSignedIn", value ? 1 : 0); }
            }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                if (callback != null)
                {
                    callback(true);
                }
            }
        }
    }
}
