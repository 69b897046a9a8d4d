// Stand-in for Firebase's Firebase.RemoteConfig.ConfigInfo and LastFetchStatus.
using System;

namespace Firebase.RemoteConfig
{
    /// <summary>
    /// Firebase's ConfigInfo also has LastFetchFailureReason and ThrottledEndTime; this one has
    /// neither.
    /// </summary>
    public sealed class ConfigInfo
    {
        internal ConfigInfo()
        {
            LastFetchStatus = LastFetchStatus.Pending;
        }

        public DateTime FetchTime { get; internal set; }

        public LastFetchStatus LastFetchStatus { get; internal set; }
    }

    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }
}
