// Stand-in for the Facebook SDK's Facebook.Unity.AccessToken: while the device's local player is logged in, the current
// token is theirs (their user id, the permissions asked at log-in); after log-out there is none. As the SDK keeps its
// token in the device's storage, the stand-in keeps it in PlayerPrefs.
using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// Holds only a user id and permissions. The SDK's token also carries a token string and an
    /// expiry time.
    /// </summary>
    public class AccessToken
    {
        internal AccessToken(string userId, IEnumerable<string> permissions)
        {
            UserId = userId;
            Permissions = new List<string>(permissions ?? new string[0]);
        }

        const string Key = "FacebookStandInPermissions";

        public static AccessToken CurrentAccessToken
        {
            get
            {
                if (!UnityEngine.PlayerPrefs.HasKey(Key)) return null;
                return new AccessToken(DevicePlayer.Id, UnityEngine.PlayerPrefs.GetString(Key).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries));
            }
            internal set
            {
                if (value == null) UnityEngine.PlayerPrefs.DeleteKey(Key);
                else UnityEngine.PlayerPrefs.SetString(Key, string.Join(",", value.Permissions));
            }
        }

        public string UserId { get; private set; }

        public IEnumerable<string> Permissions { get; private set; }
    }
}
