// Stand-in for the Facebook SDK's Facebook.Unity.AccessToken: there is never a current token (nobody is logged in).
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class AccessToken
    {
        internal AccessToken(IEnumerable<string> permissions)
        {
            Permissions = permissions;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public IEnumerable<string> Permissions { get; private set; }
    }
}
