// Stand-in for the Facebook SDK's Facebook.Unity.AccessToken: there is never a current token (nobody is logged in).
using System.Collections.Generic;

namespace Facebook.Unity
{
    public class AccessToken
    {
        private AccessToken()
        {
        }

        public static AccessToken CurrentAccessToken
        {
            get { return null; }
        }

        public IEnumerable<string> Permissions { get; private set; }
    }
}
