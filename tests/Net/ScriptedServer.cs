using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Game.Tests.Net
{
    // A loopback server that answers every request with one fixed status and body, for the error paths, or with what
    // its answer gives for the request's path and body.
    public sealed class ScriptedServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Read when the server is built, so Dispose restores the value from before this server's
        /// URL was set.
        /// </summary>
        readonly string before = Environment.GetEnvironmentVariable("GAME_SERVER");

        public ScriptedServer(int status, byte[] body) : this(status, (path, request) => Task.FromResult(body)) { }

        public ScriptedServer(int status, Func<string, byte[], Task<byte[]>> answer)
        {
            // Port 0 lets the system choose a free loopback port. The probe is stopped so the
            // listener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContextAsync throws once the listener is closed, which ends the loop.
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    var request = new MemoryStream();
                    // The whole request body is read before the answer is asked for, so the answer
                    // always sees the full body.
                    context.Request.InputStream.CopyTo(request);
                    byte[] body = await answer(context.Request.Url.AbsolutePath, request.ToArray());
                    // The status is set before the body is written, because headers go out with
                    // the first write.
                    context.Response.StatusCode = status;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }

        public string Url { get; }

        // Closed, it gives the game back the server it had before.
        public void Dispose()
        {
            listener.Close();
            Environment.SetEnvironmentVariable("GAME_SERVER", before);
        }
    }
}
