// Stand-in for Firebase's Firebase.AppOptions (the app's settings; only the database URL is kept).
using System;

namespace Firebase
{
    public sealed class AppOptions
    {
        public Uri DatabaseUrl { get; set; }
    }
}
