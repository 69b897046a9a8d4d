// Stand-in for Google Play Games' GooglePlayGames.PlayGamesPlatform: it initialises and activates, and no user is ever
// signed in to it (sign-in itself goes through UnityEngine.Social, which reports failure).
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static readonly object sync = new object();
        private static PlayGamesPlatform instance;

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
            return Instance;
        }

        public void SignOut()
        {
            Log("SignOut");
        }

        private static void Log(string text)
        {
            if (DebugLogEnabled)
            {
                Console.WriteLine("[GooglePlayGames] " + text);
            }
        }
    }
}
