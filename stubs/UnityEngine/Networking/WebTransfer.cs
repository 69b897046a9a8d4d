// Stand-in for the native HTTP transport behind Unity's UnityWebRequest and WWW: one shared HttpClient, the game's own servers sent to GAME_SERVER when it is set;
// while a request is in flight a polled frame lasts at least one frame of real time, as frames do in the player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    internal sealed class WebTransfer
    {
        internal sealed class Outcome
        {
            internal long code;
            internal string reason;
            internal byte[] body;
            internal bool networkError;
            internal string error;
        }

        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseCookies = false }) { Timeout = Timeout.InfiniteTimeSpan };
        static readonly string[] gameServerDomains = { "game-server.example", "test-server.example" };

        static int pacedFrame = -1;

        readonly CancellationTokenSource abort = new CancellationTokenSource();
        readonly ManualResetEventSlim finished = new ManualResetEventSlim();
        volatile Outcome result;
        long received;
        long length = -1;

        internal Outcome Pace()
        {
            if (result != null || Time.frameCount == pacedFrame) return result;
            pacedFrame = Time.frameCount;
            finished.Wait(TimeSpan.FromSeconds(EngineLoop.FrameTime));
            return result;
        }

        internal float Progress
        {
            get
            {
                long total = Interlocked.Read(ref length);
                return total > 0 ? Mathf.Clamp01((float)Interlocked.Read(ref received) / total) : 0f;
            }
        }

        internal static WebTransfer Start(string url, string method, byte[] body, List<KeyValuePair<string, string>> headers, int timeoutSeconds)
        {
            var transfer = new WebTransfer();
            var headerCopy = new List<KeyValuePair<string, string>>(headers);
            Task.Run(async () =>
            {
                Outcome outcome;
                try
                {
                    outcome = await transfer.Run(url, method, body, headerCopy, timeoutSeconds);
                }
                catch (Exception e)
                {
                    outcome = Failure(e.Message);
                }
                transfer.result = outcome;
                transfer.finished.Set();
            });
            return transfer;
        }

        internal void Abort() { abort.Cancel(); }

        internal static Uri Route(Uri uri)
        {
            string target = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(target) || !IsGameServer(uri.Host)) return uri;
            var baseUri = new Uri(target, UriKind.Absolute);
            return new Uri(baseUri.GetLeftPart(UriPartial.Authority) + baseUri.AbsolutePath.TrimEnd('/') + uri.PathAndQuery);
        }

        static bool IsGameServer(string host)
        {
            foreach (string domain in gameServerDomains)
            {
                if (string.Equals(host, domain, StringComparison.OrdinalIgnoreCase)) return true;
                if (host.EndsWith("." + domain, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        async Task<Outcome> Run(string url, string method, byte[] body, List<KeyValuePair<string, string>> headers, int timeoutSeconds)
        {
            Uri uri;
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url.Contains("://") ? url : "http://" + url, UriKind.Absolute, out uri))
                return Failure("Malformed URL");
            using (var timer = CancellationTokenSource.CreateLinkedTokenSource(abort.Token))
            {
                if (timeoutSeconds > 0) timer.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
                try
                {
                    var message = new HttpRequestMessage(new HttpMethod(string.IsNullOrEmpty(method) ? "GET" : method), Route(uri));
                    if (body != null) message.Content = new ByteArrayContent(body);
                    foreach (KeyValuePair<string, string> header in headers)
                    {
                        if (header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        {
                            if (message.Content == null) continue;
                            message.Content.Headers.Remove(header.Key);
                            message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                        else
                        {
                            message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                    using (HttpResponseMessage response = await client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, timer.Token))
                    {
                        Interlocked.Exchange(ref length, response.Content.Headers.ContentLength ?? -1);
                        var data = new MemoryStream();
                        using (Stream stream = await response.Content.ReadAsStreamAsync(timer.Token))
                        {
                            var buffer = new byte[16384];
                            int read;
                            while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, timer.Token)) > 0)
                            {
                                data.Write(buffer, 0, read);
                                Interlocked.Add(ref received, read);
                            }
                        }
                        int code = (int)response.StatusCode;
                        return new Outcome { code = code, reason = response.ReasonPhrase ?? ((HttpStatusCode)code).ToString(), body = data.ToArray() };
                    }
                }
                catch (OperationCanceledException)
                {
                    return Failure(abort.IsCancellationRequested ? "Request aborted" : "Request timeout");
                }
                catch (HttpRequestException e)
                {
                    var socket = e.InnerException as SocketException;
                    if (e.HttpRequestError == HttpRequestError.NameResolutionError || (socket != null && socket.SocketErrorCode == SocketError.HostNotFound))
                        return Failure("Cannot resolve destination host");
                    if (socket != null || e.HttpRequestError == HttpRequestError.ConnectionError)
                        return Failure("Cannot connect to destination host");
                    return Failure(e.Message);
                }
                catch (Exception e)
                {
                    return Failure(e.Message);
                }
            }
        }

        static Outcome Failure(string error)
        {
            return new Outcome { networkError = true, error = error, body = new byte[0] };
        }
    }
}
