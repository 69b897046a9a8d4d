// Stand-in for Firebase's Firebase.Messaging.FirebaseMessaging: no push message or token ever arrives by itself.
using System;

namespace Firebase.Messaging
{
    public sealed class FirebaseMessaging
    {
        private FirebaseMessaging()
        {
        }

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
    }
}
