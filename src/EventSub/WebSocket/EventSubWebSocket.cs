using System.Net.WebSockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Twitch.API.EventSub.WebSocket;

/// <summary>
/// Holds one EventSub websocket session, tracks keepalive deadlines and reconnects or reports a
/// disconnect when the connection goes quiet or fails.
/// </summary>
public class EventSubWebSocket : IDisposable
{
	private const string DefaultUrl = "wss://eventsub.wss.twitch.tv/ws";

	private readonly Twitch _client;
	private string _url = DefaultUrl;
	private readonly string? _givenUrl;
	private ClientWebSocket? _webSocket;
	private CancellationTokenSource? _receiveCts;
	private CancellationTokenSource? _keepaliveCts;
	/// <summary>
	/// Guards _keepaliveCts, which the receive loop and the keepalive timer's Cleanup both replace.
	/// </summary>
	private readonly object _keepaliveLock = new();
	private Task? _receiveLoop;
	/// <summary>
	/// Used until a welcome message supplies its own timeout.
	/// </summary>
	private int _keepaliveTimeoutSeconds = 10;
	private bool _disposed;

	public string? SessionId { get; private set; }
	public bool IsConnected => _webSocket?.State == WebSocketState.Open;

	/// <summary>
	/// Whether to automatically reconnect if the connection drops.
	/// Default is true.
	/// </summary>
	public bool AutoReconnect { get; set; }

	public event Action<string>? OnConnected;
	public event Action? OnDisconnected;
	public event Action<EventSubSubscriptionInfo>? OnRevocation;

	public EventSubWebSocket(
		Twitch client,
		bool autoReconnect = true,
		string? url = null
	)
	{
		_client = client;
		AutoReconnect = autoReconnect;
		_givenUrl = url;
		if (url is not null)
			_url = url;
	}

	/// <summary>
	/// Each call replaces the socket and receive token source without disposing the previous ones.
	/// </summary>
	public async Task ConnectAsync(CancellationToken cancellationToken = default)
	{
		_webSocket = new ClientWebSocket();
		_receiveCts = new CancellationTokenSource();

		await _webSocket.ConnectAsync(new Uri(_url), cancellationToken);

		// The loop runs on the thread pool, so HandleMessage and the events it raises run off the
		// caller's thread.
		_receiveLoop = Task.Run(() => ReceiveLoopAsync(_receiveCts.Token));
	}

	public async Task DisconnectAsync()
	{
		if (_webSocket?.State == WebSocketState.Open)
		{
			// The close handshake ends the receive loop through its close frame, so the close is not
			// taken as a failure and nothing reconnects. Cancelling a pending receive first would
			// abort the socket and make the close throw.
			await _webSocket.CloseAsync(
				WebSocketCloseStatus.NormalClosure,
				"Client disconnect",
				CancellationToken.None
			);
			_receiveCts?.Cancel();
		}

		if (_receiveLoop != null)
		{
			// Waiting for the loop before Cleanup keeps it from touching a socket that has already
			// been disposed.
			try { await _receiveLoop; }
			catch (OperationCanceledException) { }
		}

		Cleanup();
	}

	internal void HandleMessage(string rawJson)
	{
		var message = JsonConvert.DeserializeObject<EventSubWebSocketMessage>(rawJson);
		if (message is null)
			return;

		// Message types not listed here are ignored.
		switch (message.Metadata.MessageType)
		{
			case "session_welcome":
				HandleWelcome(message);
				break;

			case "session_keepalive":
				ResetKeepaliveTimer();
				break;

			case "notification":
				HandleNotification(message);
				break;

			case "session_reconnect":
				// Not awaited, so the receive loop keeps reading while the new connection is
				// opened.
				_ = HandleReconnectAsync(message);
				break;

			case "revocation":
				HandleRevocation(message);
				break;
		}
	}

	private void HandleWelcome(EventSubWebSocketMessage message)
	{
		var payload = message.Payload?.ToObject<EventSubSessionPayload>();
		if (payload is null)
			return;

		SessionId = payload.Session.Id;

		// A missing, zero or negative timeout keeps the previous value.
		if (payload.Session.KeepaliveTimeoutSeconds is > 0)
			_keepaliveTimeoutSeconds = payload.Session.KeepaliveTimeoutSeconds.Value;

		// The timer starts only after the welcome, so a silent connection that never welcomes does
		// not trigger a reconnect.
		ResetKeepaliveTimer();
		OnConnected?.Invoke(payload.Session.Id);
	}

	private void HandleNotification(EventSubWebSocketMessage message)
	{
		// Any notification counts as proof of life, just as a keepalive does.
		ResetKeepaliveTimer();

		var subscriptionType = message.Metadata.SubscriptionType;
		if (subscriptionType is null)
			return;

		var payload = message.Payload?.ToObject<EventSubNotificationPayload>();
		if (payload is null)
			return;

		// The event object is passed on as raw JSON text; the dispatcher picks the model from the
		// subscription type.
		var eventJson = payload.Event.ToString();

		_client.EventSub.Dispatch(subscriptionType, eventJson);
	}

	/// <summary>
	/// Handles session_reconnect by opening a new connection to the provided reconnect URL,
	/// switching to it, then closing the old connection.
	/// See: https://dev.twitch.tv/docs/eventsub/handling-websocket-events/#reconnect-message
	/// </summary>
	private async Task HandleReconnectAsync(EventSubWebSocketMessage message)
	{
		var payload = message.Payload?.ToObject<EventSubSessionPayload>();
		// Without a reconnect URL the message is dropped and the current socket stays in use.
		if (payload?.Session.ReconnectUrl is null)
			return;

		var oldWebSocket = _webSocket;

		var newWebSocket = new ClientWebSocket();
		// The new socket is opened before the old one is closed, so there is no gap without a
		// connection.
		try
		{
			await newWebSocket.ConnectAsync(new Uri(payload.Session.ReconnectUrl), CancellationToken.None);
		}
		catch
		{
			// The failed socket is released and the old one stays in use; once it closes, the
			// keepalive deadline reconnects or reports the disconnect.
			newWebSocket.Dispose();
			return;
		}

		_webSocket = newWebSocket;
		// Stored so that a later ConnectAsync uses the reconnect URL.
		_url = payload.Session.ReconnectUrl;

		if (oldWebSocket is not null && oldWebSocket.State == WebSocketState.Open)
		{
			try
			{
				await oldWebSocket.CloseAsync(
					WebSocketCloseStatus.NormalClosure,
					"Reconnecting",
					CancellationToken.None
				);
			}
			catch { }
		}

		// The receive loop still holds a token for the old socket and reads _webSocket, which now
		// points to the new one.
		oldWebSocket?.Dispose();
	}

	/// <summary>
	/// Handles revocation by dispatching to the OnRevocation event.
	/// </summary>
	private void HandleRevocation(EventSubWebSocketMessage message)
	{
		// A revocation also counts as traffic, so the keepalive deadline is pushed back.
		ResetKeepaliveTimer();

		var payload = message.Payload?.ToObject<EventSubNotificationPayload>();
		if (payload is null)
			return;

		OnRevocation?.Invoke(payload.Subscription);
	}

	private void ResetKeepaliveTimer()
	{
		CancellationToken ct;
		lock (_keepaliveLock)
		{
			// Cancelling the previous delay means only the most recent message arms the timeout.
			_keepaliveCts?.Cancel();
			_keepaliveCts?.Dispose();
			_keepaliveCts = new CancellationTokenSource();
			ct = _keepaliveCts.Token;
		}

		_ = Task.Run(async () =>
		{
			try
			{
				// One second of grace over the session timeout; with the default of 10 the
				// deadline is 11 seconds after the last message.
				await Task.Delay(TimeSpan.FromSeconds(_keepaliveTimeoutSeconds + 1), ct);
				if (!ct.IsCancellationRequested)
				{
					if (AutoReconnect)
						await ReconnectAsync();
					else
					{
						Cleanup();
						OnDisconnected?.Invoke();
					}
				}
			}
			catch (OperationCanceledException) { }
		});
	}

	/// <summary>
	/// OnDisconnected fires before the new attempt and again if that attempt throws, so subscribers
	/// may see it twice for one outage.
	/// </summary>
	private async Task ReconnectAsync()
	{
		Cleanup();
		OnDisconnected?.Invoke();

		try
		{
			// A reconnect URL from an earlier session_reconnect belongs to the old session, so the
			// URL given to the constructor is used again, or the default URL when none was given.
			_url = _givenUrl ?? DefaultUrl;
			await ConnectAsync();
		}
		catch
		{
			OnDisconnected?.Invoke();
		}
	}

	private async Task ReceiveLoopAsync(CancellationToken cancellationToken)
	{
		// Frames larger than 8192 bytes arrive in several reads and are joined in the stream until
		// EndOfMessage.
		var buffer = new byte[8192];

		try
		{
			while (!cancellationToken.IsCancellationRequested
				&& _webSocket?.State == WebSocketState.Open)
			{
				using var ms = new System.IO.MemoryStream();
				WebSocketReceiveResult result;
				var socket = _webSocket;

				do
				{
					result = await socket.ReceiveAsync(
						new ArraySegment<byte>(buffer),
						cancellationToken
					);
					ms.Write(buffer, 0, result.Count);
				}
				while (!result.EndOfMessage);

				// A close frame of the current socket ends the loop without raising OnDisconnected or
				// reconnecting; one of a socket replaced by a session_reconnect is skipped, so the loop
				// goes on with the new socket.
				if (result.MessageType == WebSocketMessageType.Close)
				{
					if (socket == _webSocket)
						break;
					continue;
				}

				// Messages are decoded as UTF-8 text, and binary frames go through the same path.
				var json = Encoding.UTF8.GetString(ms.ToArray());
				HandleMessage(json);
			}
		}
		catch (OperationCanceledException) { }
		catch (WebSocketException)
		{
			if (AutoReconnect)
			{
				await ReconnectAsync();
			}
			else
			{
				Cleanup();
				OnDisconnected?.Invoke();
			}
		}
	}

	/// <summary>
	/// Clears the session id, so any subscription made for the old session has to be created again
	/// after a reconnect.
	/// </summary>
	private void Cleanup()
	{
		lock (_keepaliveLock)
		{
			_keepaliveCts?.Cancel();
			_keepaliveCts?.Dispose();
			_keepaliveCts = null;
		}

		_receiveCts?.Cancel();
		_receiveCts?.Dispose();
		_receiveCts = null;

		_webSocket?.Dispose();
		_webSocket = null;

		SessionId = null;
	}

	public void Dispose()
	{
		// Guards against disposing twice; DisconnectAsync does not set this flag.
		if (_disposed)
			return;

		_disposed = true;
		Cleanup();
		GC.SuppressFinalize(this);
	}
}

/// <summary>
/// Payload stays an untyped JToken because its shape depends on MessageType.
/// </summary>
public class EventSubWebSocketMessage
{
	[JsonProperty("metadata")]
	public required EventSubMessageMetadata Metadata { get; set; }

	[JsonProperty("payload")]
	public JToken? Payload { get; set; }
}

public class EventSubMessageMetadata
{
	[JsonProperty("message_id")]
	public required string MessageId { get; set; }

	[JsonProperty("message_type")]
	public required string MessageType { get; set; }

	/// <summary>
	/// The RFC3339 timestamp of the message.
	/// </summary>
	[JsonProperty("message_timestamp")]
	public required string MessageTimestamp { get; set; }

	[JsonProperty("subscription_type")]
	public string? SubscriptionType { get; set; }

	[JsonProperty("subscription_version")]
	public string? SubscriptionVersion { get; set; }
}

public class EventSubSessionPayload
{
	[JsonProperty("session")]
	public required EventSubSession Session { get; set; }
}

public class EventSubSession
{
	[JsonProperty("id")]
	public required string Id { get; set; }

	[JsonProperty("status")]
	public required string Status { get; set; }

	[JsonProperty("keepalive_timeout_seconds")]
	public int? KeepaliveTimeoutSeconds { get; set; }

	[JsonProperty("reconnect_url")]
	public string? ReconnectUrl { get; set; }

	/// <summary>
	/// The RFC3339 timestamp of when the session was created.
	/// </summary>
	[JsonProperty("connected_at")]
	public required string ConnectedAt { get; set; }
}

public class EventSubNotificationPayload
{
	[JsonProperty("subscription")]
	public required EventSubSubscriptionInfo Subscription { get; set; }

	/// <summary>
	/// Defaults to a JSON null token, so ToString on a missing event yields "null" rather than
	/// throwing.
	/// </summary>
	[JsonProperty("event")]
	public JToken Event { get; set; } = JValue.CreateNull();
}

public class EventSubSubscriptionInfo
{
	[JsonProperty("id")]
	public required string Id { get; set; }

	[JsonProperty("status")]
	public required string Status { get; set; }

	[JsonProperty("type")]
	public required string Type { get; set; }

	[JsonProperty("version")]
	public required string Version { get; set; }

	[JsonProperty("cost")]
	public int Cost { get; set; }

	/// <summary>
	/// Condition and Transport are kept untyped because their fields differ between subscription
	/// types.
	/// </summary>
	[JsonProperty("condition")]
	public JToken Condition { get; set; } = JValue.CreateNull();

	/// <summary>
	/// The RFC3339 timestamp of when the subscription was created.
	/// </summary>
	[JsonProperty("created_at")]
	public required string CreatedAt { get; set; }

	[JsonProperty("transport")]
	public JToken Transport { get; set; } = JValue.CreateNull();
}
