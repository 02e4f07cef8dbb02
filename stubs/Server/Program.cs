// Stand-in for the game server: a WebSocket server on 127.0.0.1 that keeps no game rules. It answers heartbeats
// (cmd 50) and otherwise replies from a script file: for each client `cmd` (and "cmd/gameid/subcmd" for game
// messages) the JSON messages to send back, and messages to push a while after a client connects.
//
// Script (JSON):
//   { "replies": { "1": [ {"cmd":1, "body":{...}} ], "1000/5/3": [ {...} ] },
//     "push": [ { "after": 2.0, "message": {...} } ] }
// Usage: Server <script.json> [port]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    /// <summary>
    /// Accepts loopback TCP clients, does the WebSocket opening handshake by hand on each one, then
    /// wraps the stream with WebSocket.CreateFromStream and reads whole text messages until the
    /// client closes or Dispose cancels. Each connection schedules every scripted push from its own
    /// connect time. Answer looks for replies first under "cmd/gameid/subcmd", then under cmd
    /// alone: {"cmd":1} gives the key "1//", finds nothing there and falls back to "1". All sends,
    /// replies and pushes alike, wait on one static semaphore, so frames from every connection and
    /// every ScriptServer instance are written one at a time. Load changes the script only for
    /// later lookups and later connections.
    /// </summary>
    public sealed class ScriptServer : IDisposable
    {
        const int HeartbeatCmd = 50;
        JObject script;
        readonly TcpListener listener;
        readonly CancellationTokenSource stop = new CancellationTokenSource();

        /// <summary>What the clients sent, in order (heartbeats left out).</summary>
        public readonly List<string> Received = new List<string>();
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public ScriptServer(string scriptJson, int port = 0)
        {
            script = JObject.Parse(scriptJson);
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>Replies from another script from now on.</summary>
        public void Load(string scriptJson) => script = JObject.Parse(scriptJson);

        public void Start()
        {
            listener.Start();
            _ = AcceptLoop();
        }

        async Task AcceptLoop()
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient tcp;
                try { tcp = await listener.AcceptTcpClientAsync(stop.Token); }
                catch (Exception) { return; }
                _ = Serve(tcp);
            }
        }

        async Task Serve(TcpClient tcp)
        {
            using (tcp)
            {
                var stream = tcp.GetStream();
                if (!await Handshake(stream)) return;
                var ws = WebSocket.CreateFromStream(stream, true, null, TimeSpan.FromSeconds(30));
                Console.WriteLine("client connected");
                foreach (var push in script["push"] as JArray ?? new JArray())
                    _ = PushLater(ws, (double?)push["after"] ?? 0, push["message"].ToString(Newtonsoft.Json.Formatting.None));
                var buffer = new byte[1 << 16];
                var text = new MemoryStream();
                try
                {
                    while (ws.State == WebSocketState.Open && !stop.IsCancellationRequested)
                    {
                        var r = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), stop.Token);
                        if (r.MessageType == WebSocketMessageType.Close) break;
                        text.Write(buffer, 0, r.Count);
                        if (!r.EndOfMessage) continue;
                        var message = Encoding.UTF8.GetString(text.ToArray());
                        text.SetLength(0);
                        await Answer(ws, message);
                    }
                }
                catch (Exception) { }
                Console.WriteLine("client gone");
            }
        }

        async Task Answer(WebSocket ws, string message)
        {
            JObject m;
            try { m = JObject.Parse(message); } catch (Exception) { Console.WriteLine("not JSON: " + message); return; }
            var cmd = (string)m["cmd"] ?? "";
            if (cmd == HeartbeatCmd.ToString()) { await Send(ws, "{\"cmd\":" + HeartbeatCmd + "}"); return; }
            lock (Received) Received.Add(message);
            Console.WriteLine("<- " + message);
            var replies = script["replies"] as JObject ?? new JObject();
            var key = cmd + "/" + (string)m["gameid"] + "/" + (string)m["subcmd"];
            var list = (replies[key] ?? replies[cmd]) as JArray;
            if (list == null) return;
            foreach (var reply in list) await Send(ws, reply.ToString(Newtonsoft.Json.Formatting.None));
        }

        async Task PushLater(WebSocket ws, double seconds, string message)
        {
            try { await Task.Delay(TimeSpan.FromSeconds(seconds), stop.Token); await Send(ws, message); }
            catch (Exception) { }
        }

        static readonly SemaphoreSlim sending = new SemaphoreSlim(1, 1);
        static async Task Send(WebSocket ws, string message)
        {
            await sending.WaitAsync();
            try
            {
                if (ws.State != WebSocketState.Open) return;
                Console.WriteLine("-> " + message);
                await ws.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text, true, CancellationToken.None);
            }
            finally { sending.Release(); }
        }

        static async Task<bool> Handshake(NetworkStream stream)
        {
            var request = new StringBuilder();
            var one = new byte[1];
            while (!request.ToString().EndsWith("\r\n\r\n"))
            {
                if (await stream.ReadAsync(one, 0, 1) == 0 || request.Length > 8192) return false;
                request.Append((char)one[0]);
            }
            string key = null;
            foreach (var line in request.ToString().Split("\r\n"))
                if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)) key = line.Substring(18).Trim();
            if (key == null) return false;
            var accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            var response = "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n";
            var bytes = Encoding.ASCII.GetBytes(response);
            await stream.WriteAsync(bytes, 0, bytes.Length);
            return true;
        }

        public void Dispose()
        {
            stop.Cancel();
            listener.Stop();
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: Server <script.json> [port]"); return 2; }
            int port = args.Length > 1 ? int.Parse(args[1]) : 9000;
            using var server = new ScriptServer(File.ReadAllText(args[0]), port);
            server.Start();
            Console.WriteLine("stand-in server on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
