// Stand-in for Firebase's Firebase.Messaging.MessageReceivedEventArgs and TokenReceivedEventArgs.
using System;

namespace Firebase.Messaging
{
    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage msg)
        {
            Message = msg;
        }

        public FirebaseMessage Message { get; set; }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token)
        {
            Token = token;
        }

        public string Token { get; set; }
    }
}
