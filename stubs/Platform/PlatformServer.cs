// Stand-in for the two researcher web platforms, "zentavel" and "gartator" (not their servers): one
// listener on 127.0.0.1, each platform under its own base URL (/zentavel, /gartator). It answers the
// researcher check, token, user and sync calls from the accounts file and what it is sent.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Platform
{
    public class Account
    {
        public string platform, email, password, name;
    }

    public class PlatformServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly List<Account> _accounts;
        readonly ConcurrentDictionary<string, Account> _tokens = new ConcurrentDictionary<string, Account>();
        readonly string _storeFolder;
        public int Port { get; }
        /// <summary>Result files accepted by sync, in order, with the platform and account that sent them.</summary>
        public ConcurrentQueue<(string platform, string email, string body)> Received { get; } = new ConcurrentQueue<(string, string, string)>();
        /// <summary>Every request path, in order.</summary>
        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        public string BaseUrl(string platform) => $"http://127.0.0.1:{Port}/{platform}";

        /// <param name="port">0 picks a free port.</param>
        public PlatformServer(string accountsFile, string storeFolder, int port = 0)
        {
            _accounts = JsonConvert.DeserializeObject<List<Account>>(File.ReadAllText(accountsFile));
            _storeFolder = storeFolder;
            Port = port != 0 ? port : FreePort();
            _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            _listener.Start();
            Task.Run(Serve);
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception e) { Reply(context, 500, e.Message); }
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            string[] parts = request.Url.AbsolutePath.Trim('/').Split('/', 2);
            string platform = parts[0], route = parts.Length > 1 ? "/" + parts[1] : "";
            Requests.Enqueue(request.HttpMethod + " " + request.Url.AbsolutePath);
            Console.WriteLine("platform: " + request.HttpMethod + " " + request.Url.AbsolutePath);

            if (platform != "zentavel" && platform != "gartator") { Reply(context, 404, "{\"message\":\"Not Found\"}"); return; }

            if (request.HttpMethod == "POST" && route == "/api/v1/researcher" && platform == "zentavel")
            {
                string email = (string)Parse(body)?["email"];
                bool researcher = _accounts.Any(a => a.platform == "zentavel" && a.email == email);
                Reply(context, researcher ? 200 : 404, researcher ? "{\"researcher\":true}" : "{\"message\":\"Not Found\"}");
            }
            else if (request.HttpMethod == "POST" && route == "/api/v1/sanctum/token")
            {
                var data = Parse(body);
                var account = _accounts.FirstOrDefault(a => a.platform == platform && a.email == (string)data?["email"] && a.password == (string)data?["password"]);
                if (account == null) { Reply(context, 401, "{\"message\":\"The provided credentials are incorrect.\"}"); return; }
                string token = Guid.NewGuid().ToString("N");
                _tokens[token] = account;
                Reply(context, 200, token);
            }
            else if (request.HttpMethod == "GET" && route == "/api/v1/user")
            {
                var account = Bearer(request, platform);
                if (account == null) { Reply(context, 401, "{\"message\":\"Unauthenticated.\"}"); return; }
                int id = _accounts.IndexOf(account) + 1;
                Reply(context, 200, JsonConvert.SerializeObject(new { id, account.name, profile_photo_url = BaseUrl(platform) + "/photos/" + id }));
            }
            else if (request.HttpMethod == "POST" && route == "/api/v1/app/sync")
            {
                var account = Bearer(request, platform);
                if (account == null) { Reply(context, 401, "{\"message\":\"Unauthenticated.\"}"); return; }
                var result = Parse(body);
                if (result == null || result["code"] == null || !(result["assesment"] is JObject) || result["test_id"]?.Type != JTokenType.Integer)
                {
                    Reply(context, 400, "{\"message\":\"400 Bad Request: not a result file\"}");
                    return;
                }
                Received.Enqueue((platform, account.email, body));
                Directory.CreateDirectory(_storeFolder);
                File.WriteAllText(Path.Combine(_storeFolder, $"{platform}_{Received.Count}_{(string)result["code"]}.json"), body);
                Reply(context, 200, "{\"success\":true}");
            }
            else Reply(context, 404, "{\"message\":\"Not Found\"}");
        }

        Account Bearer(HttpListenerRequest request, string platform)
        {
            string header = request.Headers["Authorization"] ?? "";
            return header.StartsWith("Bearer ") && _tokens.TryGetValue(header.Substring(7), out var a) && a.platform == platform ? a : null;
        }

        static JObject Parse(string body)
        {
            try { return JToken.Parse(body) as JObject; }
            catch (JsonException) { return null; }
        }

        static void Reply(HttpListenerContext context, int status, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = body.StartsWith("{") ? "application/json" : "text/plain";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }

        public void Dispose() => _listener.Close();
    }

    public static class Program
    {
        /// <summary>dotnet run --project stubs/Platform -- [port] (default 5080): serves until stopped.</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            string folder = AppContext.BaseDirectory;
            using var server = new PlatformServer(Path.Combine(folder, "accounts.json"), "received", port);
            Console.WriteLine($"platform stand-in: zentavel at {server.BaseUrl("zentavel")}, gartator at {server.BaseUrl("gartator")}");
            Task.Delay(-1).Wait();
        }
    }
}
