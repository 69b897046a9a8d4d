// Stand-in for Firebase's Firebase.FirebaseApp (Firebase Unity SDK): dependencies are always available.
using System;
using System.Threading.Tasks;

namespace Firebase
{
    public sealed class FirebaseApp
    {
        private static readonly object sync = new object();
        private static FirebaseApp defaultInstance;

        private readonly AppOptions options = new AppOptions();

        private FirebaseApp()
        {
        }

        public static FirebaseApp DefaultInstance
        {
            get
            {
                lock (sync)
                {
                    if (defaultInstance == null)
                    {
                        defaultInstance = new FirebaseApp();
                    }
                    return defaultInstance;
                }
            }
        }

        public AppOptions Options
        {
            get { return options; }
        }

        public static DependencyStatus CheckDependencies()
        {
            return DependencyStatus.Available;
        }

        public static Task FixDependenciesAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// This task is finished before it is returned, whereas the SDK's check can still be
        /// running when the call returns.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(CheckDependencies());
        }
    }
}
