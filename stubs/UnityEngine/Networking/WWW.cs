// Stand-in for Unity's UnityEngine.WWW: a GET through the UnityWebRequest stand-in that a coroutine can wait on.
using System.Text;
using System.Web;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly UnityWebRequest request;

        public WWW(string url)
        {
            request = UnityWebRequest.Get(url);
            request.SendWebRequest();
        }

        public bool isDone { get { return request.isDone; } }

        public override bool keepWaiting { get { return !isDone; } }

        public string text
        {
            get
            {
                if (!isDone || request.isNetworkError) return string.Empty;
                return request.downloadHandler.text;
            }
        }

        public string error
        {
            get
            {
                if (!isDone) return null;
                if (request.isNetworkError) return request.error;
                if (request.isHttpError) return request.error.Substring("HTTP/1.1 ".Length);
                return null;
            }
        }

        public static string EscapeURL(string s)
        {
            return EscapeURL(s, Encoding.UTF8);
        }

        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            if (s == string.Empty) return string.Empty;
            return HttpUtility.UrlEncode(s, e);
        }
    }
}
