// Stand-in for the platform's EventSub WebSocket server, for the tests and the example only: a
// local HttpListener on 127.0.0.1 that welcomes each connection with a session, sends keepalives
// while idle, and sends the notifications, reconnects and revocations that its callers ask for to
// the sessions that the Helix part's websocket subscriptions name.
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Twitch.StandIn;

public partial class TwitchStandIn
{
    public int KeepaliveTimeoutSeconds { get; set; } = 10;

    private readonly Dictionary<string, Session> _sessions = [];
    private HttpListener? _listener;
    private string _baseUrl = "";

    private sealed class Session(string id, WebSocket socket)
    {
        public string Id => id;
        public WebSocket Socket { get; set; } = socket;
        public bool Silent { get; set; }
        /// <summary>Set by a session_reconnect until the new connection arrives, so the old one's close keeps the session.</summary>
        public bool Moving { get; set; }
        public SemaphoreSlim SendLock { get; } = new(1, 1);
    }

    /// <summary>Starts the server on a free port and returns its ws:// URL.</summary>
    public string StartEventSub()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        _listener = new HttpListener();
        _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        _listener.Start();
        _baseUrl = $"ws://127.0.0.1:{port}/ws";
        _ = AcceptLoopAsync(_listener);
        return _baseUrl;
    }

    /// <summary>Sends the event to each session with an enabled subscription of that type; returns how many got it.</summary>
    public async Task<int> SendNotificationAsync(string type, string eventJson)
    {
        List<(Session, JObject)> targets;
        lock (_lock)
            targets = _subscriptions
                .Where(s => (string?)s["type"] == type && (string?)s["status"] == "enabled")
                .Select(s => (Session: _sessions.GetValueOrDefault((string?)s["transport"]!["session_id"] ?? ""), Subscription: s))
                .Where(t => t.Session != null)
                .Select(t => (t.Session!, t.Subscription))
                .ToList();
        foreach (var (session, subscription) in targets)
            await SendAsync(session, "notification", new JObject
            {
                ["subscription"] = subscription,
                ["event"] = JToken.Parse(eventJson),
            }, subscription);
        return targets.Count;
    }

    /// <summary>Asks the session to move to a new connection on this server.</summary>
    public Task ReconnectAsync(string sessionId)
    {
        Session session;
        lock (_lock)
            (session = _sessions[sessionId]).Moving = true;
        // The reconnect URL points back at this same listener, and the old connection stays open
        // until its client closes it; Twitch's server itself drops the old connection once the new
        // one is welcomed.
        return SendAsync(session, "session_reconnect", SessionPayload(sessionId, "reconnecting", $"{_baseUrl}?reconnect={sessionId}"));
    }

    public async Task RevokeAsync(string subscriptionId, string status = "authorization_revoked")
    {
        JObject subscription;
        Session? session;
        lock (_lock)
        {
            subscription = _subscriptions.Single(s => (string?)s["id"] == subscriptionId);
            subscription["status"] = status;
            session = _sessions.GetValueOrDefault((string?)subscription["transport"]!["session_id"] ?? "");
        }
        if (session != null)
            await SendAsync(session, "revocation", new JObject { ["subscription"] = subscription }, subscription);
    }

    /// <summary>Stops the keepalives to the session, so that its keepalive deadline passes.</summary>
    public void GoSilent(string sessionId)
    {
        lock (_lock)
            _sessions[sessionId].Silent = true;
    }

    private async Task AcceptLoopAsync(HttpListener listener)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) when (!listener.IsListening) { return; }

            if (!context.Request.IsWebSocketRequest)
            {
                context.Response.StatusCode = 400;
                context.Response.Close();
                continue;
            }
            _ = ServeAsync(context);
        }
    }

    private async Task ServeAsync(HttpListenerContext context)
    {
        var socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
        var moving = context.Request.QueryString["reconnect"];
        Session session;
        lock (_lock)
        {
            // A reconnecting session keeps its id and subscriptions on the new connection.
            if (moving != null && _sessions.TryGetValue(moving, out var existing))
            {
                (session = existing).Socket = socket;
                session.Moving = false;
            }
            else
                _sessions[(session = new Session(Guid.NewGuid().ToString(), socket)).Id] = session;
        }
        // No timer closes a connection that never gets a subscription, unlike Twitch, which closes
        // an unused connection soon after the welcome.
        await SendAsync(session, "session_welcome", SessionPayload(session.Id, "connected", null));
        _ = KeepaliveLoopAsync(session, socket);

        var buffer = new byte[1024];
        try
        {
            while (socket.State == WebSocketState.Open)
            {
                var result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                // Any other inbound frame is read and ignored; Twitch's server instead closes a
                // connection whose client sends it messages.
                if (result.MessageType == WebSocketMessageType.Close)
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
            }
        }
        catch (WebSocketException) { }
        lock (_lock)
            if (session.Socket == socket && !session.Moving)
                _sessions.Remove(session.Id);
        socket.Dispose();
    }

    private async Task KeepaliveLoopAsync(Session session, WebSocket socket)
    {
        while (socket.State == WebSocketState.Open && session.Socket == socket)
        {
            await Task.Delay(KeepaliveTimeoutSeconds * 500);
            if (!session.Silent && session.Socket == socket)
                await SendAsync(session, "session_keepalive", []);
        }
    }

    private JObject SessionPayload(string sessionId, string status, string? reconnectUrl) => new()
    {
        ["session"] = new JObject
        {
            ["id"] = sessionId,
            ["status"] = status,
            ["connected_at"] = Now(),
            ["keepalive_timeout_seconds"] = reconnectUrl == null ? KeepaliveTimeoutSeconds : null,
            ["reconnect_url"] = reconnectUrl,
        },
    };

    private static async Task SendAsync(Session session, string messageType, JObject payload, JObject? subscription = null)
    {
        var metadata = new JObject
        {
            ["message_id"] = Guid.NewGuid().ToString(),
            ["message_type"] = messageType,
            ["message_timestamp"] = Now(),
        };
        if (subscription != null)
        {
            metadata["subscription_type"] = subscription["type"];
            metadata["subscription_version"] = subscription["version"];
        }
        var bytes = Encoding.UTF8.GetBytes(new JObject { ["metadata"] = metadata, ["payload"] = payload }.ToString());
        await session.SendLock.WaitAsync();
        try { await session.Socket.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None); }
        catch (WebSocketException) { }
        finally { session.SendLock.Release(); }
    }

    protected override void Dispose(bool disposing)
    {
        _listener?.Close();
        base.Dispose(disposing);
    }
}
