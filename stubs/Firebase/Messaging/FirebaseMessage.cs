// Stand-in for Firebase's Firebase.Messaging.FirebaseMessage and FirebaseNotification (a push message's contents).
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public sealed class FirebaseMessage
    {
        public string From { get; set; } = string.Empty;

        public IDictionary<string, string> Data { get; set; } = new Dictionary<string, string>();

        public FirebaseNotification Notification { get; set; }
    }

    public sealed class FirebaseNotification
    {
    }
}
