// Stand-in for the native WebSocket plug-in that SocketManager calls: written on .NET's ClientWebSocket. Whatever
// happens on the connection (connected, error, a received message) is queued and handed to the registered
// callbacks on the engine loop, when SocketManager calls Update() from its frame.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class NativeSocket
{
    public delegate void OnWebSocketConnectEventHandler(string error);
    public delegate void OnWebSocketErrorEventHandler(string reason);
    public delegate void OnWebSocketRecvByteMessageEventHandler(byte[] data);
    public delegate void OnWebSocketMessageEventHandler(string message);

    static OnWebSocketConnectEventHandler onConnect;
    static OnWebSocketErrorEventHandler onError;
    static OnWebSocketRecvByteMessageEventHandler onBytes;
    static OnWebSocketMessageEventHandler onText;
    // Each event carries the connection it came from; what an earlier, closed connection still reports is dropped.
    static readonly ConcurrentQueue<(int connection, Action action)> events = new ConcurrentQueue<(int, Action)>();
    static int connection;
    static ClientWebSocket socket;
    static CancellationTokenSource cancel;

    public static void OnWebSocketConnectCallback(OnWebSocketConnectEventHandler callback) => onConnect = callback;
    public static void OnWebSocketErrorEventCallback(OnWebSocketErrorEventHandler callback) => onError = callback;
    public static void OnWebSocketRecvByteMessageCallback(OnWebSocketRecvByteMessageEventHandler callback) => onBytes = callback;
    public static void OnWebSocketMessageCallback(OnWebSocketMessageEventHandler callback) => onText = callback;

    public static void Connect(string url, bool secure)
    {
        Close();
        var ws = new ClientWebSocket();
        var token = new CancellationTokenSource();
        socket = ws; cancel = token;
        _ = Run(ws, url, token.Token, connection);
    }

    static async Task Run(ClientWebSocket ws, string url, CancellationToken token, int id)
    {
        try { await ws.ConnectAsync(new Uri(url), token); }
        catch (Exception ex)
        {
            if (!token.IsCancellationRequested) events.Enqueue((id, () => onConnect?.Invoke(ex.Message)));
            return;
        }
        events.Enqueue((id, () => onConnect?.Invoke("")));
        var buffer = new byte[1 << 16];
        var message = new MemoryStream();
        try
        {
            while (ws.State == WebSocketState.Open)
            {
                var r = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), token);
                if (r.MessageType == WebSocketMessageType.Close) break;
                message.Write(buffer, 0, r.Count);
                if (!r.EndOfMessage) continue;
                var data = message.ToArray();
                message.SetLength(0);
                if (r.MessageType == WebSocketMessageType.Text) { var text = Encoding.UTF8.GetString(data); events.Enqueue((id, () => onText?.Invoke(text))); }
                else events.Enqueue((id, () => onBytes?.Invoke(data)));
            }
            if (!token.IsCancellationRequested) events.Enqueue((id, () => onError?.Invoke("closed")));
        }
        catch (Exception ex)
        {
            if (!token.IsCancellationRequested) events.Enqueue((id, () => onError?.Invoke(ex.Message)));
        }
    }

    /// <summary>Hands what happened since the last call to the callbacks, on the caller's (the engine's) thread.</summary>
    public static void Update()
    {
        while (events.TryDequeue(out var e)) if (e.connection == connection) e.action();
    }

    /// <summary>Stand-in only: hands the text on as if the server had sent it (tests feed messages this way).</summary>
    public static void Receive(string text) => events.Enqueue((connection, () => onText?.Invoke(text)));

    /// <summary>Stand-in only: what the program sent, newest last (tests read it).</summary>
    public static readonly System.Collections.Generic.List<string> Sent = new System.Collections.Generic.List<string>();

    public static void WSSendTxt(string text)
    {
        lock (Sent) Sent.Add(text);
        Send(Encoding.UTF8.GetBytes(text ?? ""), WebSocketMessageType.Text);
    }
    public static void WSSendData(byte[] data) => Send(data, WebSocketMessageType.Binary);

    static readonly object sendLock = new object();
    static void Send(byte[] data, WebSocketMessageType type)
    {
        var ws = socket;
        if (ws == null || ws.State != WebSocketState.Open) return;
        lock (sendLock) ws.SendAsync(new ArraySegment<byte>(data), type, true, CancellationToken.None).GetAwaiter().GetResult();
    }

    public static void Close()
    {
        var ws = socket; var token = cancel;
        socket = null; cancel = null;
        connection++;
        if (ws == null) return;
        token.Cancel();
        ws.Abort();
        ws.Dispose();
        while (events.TryDequeue(out _)) { }
    }
}
