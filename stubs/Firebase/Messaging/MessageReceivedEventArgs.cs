// Stand-in for Firebase's Firebase.Messaging.MessageReceivedEventArgs and TokenReceivedEventArgs.
using System;

namespace Firebase.Messaging
{
    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; set; }
    }

    /// <summary>
    /// Firebase's version carries the new registration Token; this one is empty.
    /// </summary>
    public sealed class TokenReceivedEventArgs : EventArgs
    {
    }
}
