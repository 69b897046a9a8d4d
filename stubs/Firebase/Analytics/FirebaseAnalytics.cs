// Stand-in for Firebase's Firebase.Analytics.FirebaseAnalytics: every call is written to standard output.
using System;
using System.Linq;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics
    {
        public const string ParameterValue = "value";

        private static readonly object sync = new object();

        private FirebaseAnalytics()
        {
        }

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            Write("SetAnalyticsCollectionEnabled " + enabled);
        }

        public static void SetUserId(string userId)
        {
            Write("SetUserId " + userId);
        }

        public static void SetUserProperty(string name, string property)
        {
            Write("SetUserProperty " + name + "=" + property);
        }

        /// <summary>
        /// Event names pass unchecked here, whereas Firebase Analytics rejects names over 40
        /// characters or not made of letters, digits and underscores starting with a letter.
        /// </summary>
        public static void LogEvent(string name)
        {
            Write("LogEvent " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, double parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            string text = parameters == null ? string.Empty : string.Join(", ", parameters.Where(p => p != null).Select(p => p.ToString()));
            Write("LogEvent " + name + " {" + text + "}");
        }

        private static void Write(string line)
        {
            lock (sync)
            {
                Console.WriteLine("[Firebase.Analytics] " + line);
            }
        }
    }
}
