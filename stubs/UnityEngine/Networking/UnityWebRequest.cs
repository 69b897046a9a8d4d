// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient, finished on the main thread when polled.
using System;
using System.Collections.Generic;
using System.Web;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        WebTransfer transfer;
        UnityWebRequestAsyncOperation operation;
        bool done;
        bool disposed;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        /// <summary>
        /// Reading isDone drives the transfer here. While the transfer runs, it can wait up to one
        /// frame's time, once per frame. Unity's isDone only reports state that the engine updates.
        /// </summary>
        public bool isDone
        {
            get
            {
                if (!done) Poll();
                return done;
            }
        }

        public float downloadProgress
        {
            get
            {
                if (isDone) return 1f;
                return transfer == null ? 0f : transfer.Progress;
            }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        public static UnityWebRequest Post(string uri, string postData)
        {
            var request = new UnityWebRequest(uri, "POST")
            {
                uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes(HttpUtility.UrlEncode(postData ?? string.Empty))),
                downloadHandler = new DownloadHandlerBuffer()
            };
            request.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            return request;
        }

        public static UnityWebRequest GetAssetBundle(string uri)
        {
            return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerAssetBundle() };
        }

        /// <summary>
        /// The hash and crc are ignored, so this stub does no cache lookup and no CRC check. Unity
        /// uses them for both.
        /// </summary>
        public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc)
        {
            return GetAssetBundle(uri);
        }

        public void SetRequestHeader(string name, string value)
        {
            if (transfer != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its request headers cannot be modified");
            headers.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (disposed) throw new ObjectDisposedException(nameof(UnityWebRequest));
            if (transfer != null) throw new InvalidOperationException("UnityWebRequest has already been sent. You cannot send it again");
            operation = new UnityWebRequestAsyncOperation(this);
            transfer = WebTransfer.Start(url, method, uploadHandler?.data, headers, timeout);
            return operation;
        }

        [Obsolete("Use SendWebRequest. It returns a UnityWebRequestAsyncOperation which contains a reference to the WebRequest object.")]
        public AsyncOperation Send()
        {
            return SendWebRequest();
        }

        internal void Poll()
        {
            if (done || transfer == null) return;
            WebTransfer.Outcome outcome = transfer.Pace();
            if (outcome == null) return;
            done = true;
            responseCode = outcome.code;
            if (outcome.networkError)
            {
                isNetworkError = true;
                error = outcome.error;
            }
            else
            {
                downloadHandler?.Receive(outcome.body);
                if (responseCode >= 400)
                {
                    isHttpError = true;
                    error = "HTTP/1.1 " + responseCode + " " + outcome.reason;
                }
                else if (downloadHandler != null && downloadHandler.failure != null)
                {
                    isNetworkError = true;
                    error = downloadHandler.failure;
                }
            }
            operation.Complete();
        }

        /// <summary>
        /// This only aborts an unfinished transfer. By default, Unity's Dispose also disposes the
        /// upload and download handlers, which this stub leaves alone.
        /// </summary>
        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            if (transfer != null && !done) transfer.Abort();
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly UnityWebRequest request;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { this.request = request; }

        internal override void Poll() { request.Poll(); }
    }
}
