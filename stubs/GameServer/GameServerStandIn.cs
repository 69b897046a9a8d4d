// Stand-in for the game's own servers (/api1/as, robin, bs and mihawk packs): an HttpListener on loopback that answers each MessagePack request with a well-formed response of the game's matching class, with the records of Records.json merged over it.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using GameDevWare.Serialization;
using MessagePack;
using MessagePack.Resolvers;

namespace GameServer
{
    public sealed class GameServerStandIn : IDisposable
    {
        public const int ErrorStatus = 1;

        static readonly MessagePackSerializerOptions Options = ContractlessStandardResolver.Options;

        readonly Dictionary<string, MessageCatalog> catalogs = new Dictionary<string, MessageCatalog>(StringComparer.OrdinalIgnoreCase);
        readonly ConcurrentQueue<string> log = new ConcurrentQueue<string>();
        HttpListener listener;

        public string[] Served { get { return log.ToArray(); } }

        public GameServerStandIn() : this(Assembly.Load("Game")) { }

        public GameServerStandIn(Assembly gameAssembly)
        {
            Type[] types = MessageCatalog.LoadableTypes(gameAssembly);
            Add(gameAssembly, types, "/api1/as/pack", "BraroTo.Message.BaseRequest", "BraroTo.Message.BaseResponse", "RequestBehaviour`2");
            Add(gameAssembly, types, "/api1/robin/pack", "ARBaseRequest", "ARBaseResponse", "ARRequestBehaviour`2");
            Add(gameAssembly, types, "/api1/bs/pack", "BallClient.BallRequest", "BallClient.BallResponse", "BallRequestBehaviour`2");
            Add(gameAssembly, types, "/api1/mihawk/pack", "Clan.ClanBaseRequest", "Clan.ClanBaseResponse", "Clan.ClanRequestBehaviour`2");
        }

        public string BaseUrl { get; private set; }

        public string Start()
        {
            if (listener != null) return BaseUrl;
            for (int attempt = 0; ; attempt++)
            {
                int port = FreePort();
                var candidate = new HttpListener();
                candidate.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try
                {
                    candidate.Start();
                }
                catch (HttpListenerException)
                {
                    candidate.Close();
                    if (attempt < 10) continue;
                    throw;
                }
                listener = candidate;
                BaseUrl = "http://127.0.0.1:" + port;
                break;
            }
            HttpListener running = listener;
            Records.WriteChat();
            Task.Run(() => Serve(running));
            return BaseUrl;
        }

        public void Stop()
        {
            HttpListener running = listener;
            listener = null;
            if (running == null) return;
            try
            {
                running.Stop();
                running.Close();
            }
            catch (ObjectDisposedException) { }
        }

        public void Dispose() { Stop(); }

        void Add(Assembly game, Type[] types, string path, string requestBase, string responseBase, string behaviour)
        {
            catalogs[path] = new MessageCatalog(path, game.GetType(requestBase), game.GetType(responseBase), game.GetType(behaviour), types);
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        async Task Serve(HttpListener running)
        {
            while (running.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await running.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            try
            {
                MessageCatalog catalog;
                if (!catalogs.TryGetValue(context.Request.Url.AbsolutePath.TrimEnd('/'), out catalog))
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    return;
                }
                var body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                string served;
                byte[] answer = Answer(catalog, body.ToArray(), out served);
                log.Enqueue(context.Request.Url.AbsolutePath + " " + served);
                context.Response.StatusCode = 200;
                context.Response.ContentType = "application/octet-stream";
                context.Response.ContentLength64 = answer.Length;
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + e.Message);
                try
                {
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
                catch (Exception) { }
            }
        }

        byte[] Answer(MessageCatalog catalog, byte[] body, out string served)
        {
            served = "unknown";
            IDictionary request = Decode(body);
            object rawType = request != null && request.Contains("type") ? request["type"] : null;
            Type requestClass, responseClass;
            if (rawType == null || !IsInteger(rawType) || !catalog.TryFind(Convert.ToInt64(rawType), out requestClass, out responseClass))
                return Failure(catalog);

            object response = Create(responseClass);
            if (response == null) return Failure(catalog);
            served = requestClass.Name;
            foreach (Members member in Members.Writable(responseClass))
            {
                if (member.Name == "status") continue;
                object value = null;
                Type sent = Members.TypeOf(requestClass, member.Name);
                if (request.Contains(member.Name) && request[member.Name] != null && sent != null && Members.Compatible(sent, member.Type))
                    value = Recast(request[member.Name], member.Type);
                if (value == null && member.Read(response) == null) value = Members.Empty(member.Type);
                if (value != null) member.Write(response, value);
            }
            Members.Set(response, "status", 0);
            Members.Set(response, "ok", true); // a response's own success flag goes with status 0
            Records.MergeInto(response);
            return Encode(response);
        }

        byte[] Failure(MessageCatalog catalog)
        {
            object response = catalog.ResponseBase == null ? null : Create(catalog.ResponseBase);
            if (response == null) return MessagePackSerializer.Serialize(new Dictionary<string, object> { { "status", ErrorStatus } }, Options);
            Members.Set(response, "status", ErrorStatus);
            return Encode(response);
        }

        static IDictionary Decode(byte[] body)
        {
            if (body.Length == 0) return null;
            try
            {
                return MessagePackSerializer.Deserialize<object>(body, Options) as IDictionary;
            }
            catch (MessagePackSerializationException)
            {
                return null;
            }
        }

        static object Recast(object raw, Type type)
        {
            try
            {
                byte[] packed = MessagePackSerializer.Serialize<object>(raw, Options);
                return MessagePackSerializer.Deserialize(type, packed, Options);
            }
            catch (Exception)
            {
                return null;
            }
        }

        static object Create(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        static bool IsInteger(object value)
        {
            return value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong;
        }

        static byte[] Encode(object response)
        {
            var stream = new MemoryStream();
            try
            {
                MsgPack.Serialize(response, stream, SerializationOptions.SuppressTypeInformation);
                return stream.ToArray();
            }
            catch (Exception)
            {
                var map = new Dictionary<string, object>();
                foreach (Members member in Members.Writable(response.GetType()))
                {
                    object value = member.Read(response);
                    try
                    {
                        MessagePackSerializer.Serialize<object>(value, Options);
                        map[member.Name] = value;
                    }
                    catch (Exception) { }
                }
                return MessagePackSerializer.Serialize(map, Options);
            }
        }
    }
}
