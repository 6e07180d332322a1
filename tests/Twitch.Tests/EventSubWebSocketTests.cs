/*
 * Tests EventSubWebSocket sessions against the EventSub endpoint that StandIn.StartEventSub opens
 * for each test instance. ConnectAsync opens a socket and waits for its welcome through
 * OnConnected, recording every session id in _connected and every OnDisconnected in _disconnected.
 * SubscribeAsync ties a channel.follow subscription to a session through the REST API. Next turns
 * the first value of an event into a task with a ten-second limit, and each test attaches it
 * before triggering the StandIn action, so the value cannot arrive unheard.
 */
using Twitch.API;
using Twitch.API.EventSub;
using Twitch.API.EventSub.Models;
using Twitch.API.EventSub.WebSocket;
using Xunit;

namespace Twitch.Tests;

public class EventSubWebSocketTests : StandInTests
{
    private const string Follow = """
        {"user_id":"7","user_login":"fan","user_name":"Fan","broadcaster_user_id":"1",
         "broadcaster_user_login":"caster","broadcaster_user_name":"Caster","followed_at":"2026-12-13T10:00:00Z"}
        """;

    private readonly string _url;
    /// <summary>
    /// Appended under a lock in ConnectAsync; holds every welcomed session id in order, so tests
    /// can count connections.
    /// </summary>
    private readonly List<string> _connected = [];
    /// <summary>
    /// Incremented with Interlocked.Increment on every OnDisconnected raise.
    /// </summary>
    private int _disconnected;

    public EventSubWebSocketTests()
    {
        _url = StandIn.StartEventSub();
    }

    [Fact]
    public async Task Session_IsWelcomedAndNotificationsReachTheTypedEvent()
    {
        await SignInAsync("caster");
        using var socket = await ConnectAsync(autoReconnect: false);
        Assert.Equal(_connected.Single(), socket.SessionId);
        Assert.True(socket.IsConnected);

        await SubscribeAsync(socket.SessionId!);
        var follow = Next<ChannelFollowEvent>(h => Twitch.EventSub.OnChannelFollow += h);
        // With the single subscription in place, the test expects SendNotificationAsync to report
        // 1.
        Assert.Equal(1, await StandIn.SendNotificationAsync("channel.follow", Follow));

        Assert.Equal("fan", (await follow).UserLogin);
    }

    [Fact]
    public async Task SessionReconnect_LaterNotificationsStillArrive()
    {
        await SignInAsync("caster");
        using var socket = await ConnectAsync(autoReconnect: false);
        var sessionId = socket.SessionId!;
        await SubscribeAsync(sessionId);

        var welcomedAgain = Next<string>(h => socket.OnConnected += h);
        await StandIn.ReconnectAsync(sessionId);
        // A reconnect message keeps the session id, and the socket raises OnConnected again with
        // it.
        Assert.Equal(sessionId, await welcomedAgain);

        var follow = Next<ChannelFollowEvent>(h => Twitch.EventSub.OnChannelFollow += h);
        // The notification is resent until StandIn reports 1, since right after the reconnect it
        // may not yet do so.
        await WaitUntil(async () => await StandIn.SendNotificationAsync("channel.follow", Follow) == 1);
        Assert.Equal("fan", (await follow).UserLogin);
        Assert.True(socket.IsConnected);
        // No OnDisconnected was raised, so a session reconnect is not counted as a drop.
        Assert.Equal(0, _disconnected);
    }

    [Fact]
    public async Task Revocation_RaisesOnRevocationWithTheSubscription()
    {
        await SignInAsync("caster");
        using var socket = await ConnectAsync(autoReconnect: false);
        var subscription = await SubscribeAsync(socket.SessionId!);

        var revoked = Next<EventSubSubscriptionInfo>(h => socket.OnRevocation += h);
        await StandIn.RevokeAsync(subscription.Id);

        var info = await revoked;
        Assert.Equal((subscription.Id, "authorization_revoked", "channel.follow"), (info.Id, info.Status, info.Type));
    }

    [Fact]
    public async Task Silence_DisconnectsWithoutAutoReconnect()
    {
        // A one-second keepalive timeout lets the socket notice the silence quickly.
        StandIn.KeepaliveTimeoutSeconds = 1;
        using var socket = await ConnectAsync(autoReconnect: false);
        // OnDisconnected passes no value, so the handler completes the task with true.
        var disconnected = Next<bool>(h => socket.OnDisconnected += () => h(true));

        StandIn.GoSilent(socket.SessionId!);

        await disconnected;
        Assert.False(socket.IsConnected);
        Assert.Null(socket.SessionId);
    }

    [Fact]
    public async Task Silence_ReconnectsToTheSameServerWithAutoReconnect()
    {
        StandIn.KeepaliveTimeoutSeconds = 1;
        using var socket = await ConnectAsync(autoReconnect: true);
        var first = socket.SessionId!;
        var welcomedAgain = Next<string>(h => socket.OnConnected += h);

        StandIn.GoSilent(first);

        var second = await welcomedAgain;
        // Unlike the reconnect message, reconnecting after silence gives a new session id, and the
        // drop raises OnDisconnected exactly once.
        Assert.NotEqual(first, second);
        Assert.Equal(second, socket.SessionId);
        Assert.Equal(1, _disconnected);
    }

    [Fact]
    public async Task Disconnect_ClosesWithoutReconnecting()
    {
        StandIn.KeepaliveTimeoutSeconds = 1;
        await SignInAsync("caster");
        using var socket = await ConnectAsync(autoReconnect: true);
        var sessionId = socket.SessionId!;

        await socket.DisconnectAsync();
        // Waiting 2.5 seconds is longer than the one-second keepalive timeout, so a stray auto
        // reconnect would have shown up in _connected.
        await Task.Delay(2500);

        Assert.False(socket.IsConnected);
        Assert.Single(_connected);
        Assert.Equal(0, _disconnected);
        // After the close, the subscription endpoint refuses the old session id with 400.
        var error = await Assert.ThrowsAsync<TwitchApiException>(() => SubscribeAsync(sessionId));
        Assert.Equal(400, error.StatusCode);
    }

    private async Task<EventSubWebSocket> ConnectAsync(bool autoReconnect)
    {
        var socket = new EventSubWebSocket(Twitch, autoReconnect, _url);
        // The waiter is attached before ConnectAsync so the welcome cannot be missed.
        var welcomed = Next<string>(h => socket.OnConnected += h);
        socket.OnConnected += id => { lock (_connected) _connected.Add(id); };
        socket.OnDisconnected += () => Interlocked.Increment(ref _disconnected);
        await socket.ConnectAsync();
        await welcomed;
        return socket;
    }

    private Task<EventSubSubscription> SubscribeAsync(string sessionId) =>
        Twitch.EventSub.CreateSubscriptionAsync("channel.follow", "2",
            new() { ["broadcaster_user_id"] = Twitch.ActiveUserId!, ["moderator_user_id"] = Twitch.ActiveUserId! },
            new EventSubTransportRequest { Method = "websocket", SessionId = sessionId });

    /// <summary>The next value that the handler gets, within ten seconds.</summary>
    private static Task<T> Next<T>(Action<Action<T>> subscribe)
    {
        // RunContinuationsAsynchronously keeps the awaiting test code off the thread that raises
        // the event.
        var next = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        // TrySetResult lets later raises pass quietly once the first value has completed the task.
        subscribe(value => next.TrySetResult(value));
        return next.Task.WaitAsync(TimeSpan.FromSeconds(10));
    }

    private static async Task WaitUntil(Func<Task<bool>> condition)
    {
        // Stops at the first true or after 100 checks, about ten seconds. It never fails on its
        // own, so the caller's next assertion reports a timeout.
        for (var i = 0; i < 100 && !await condition(); i++)
            await Task.Delay(100);
    }
}
