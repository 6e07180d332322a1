// The library against the stand-in of the platform's servers from stubs/: sign in, users, chat,
// rewards, polls and an EventSub WebSocket session.
using Twitch.API.ChannelPoints;
using Twitch.API.EventSub;
using Twitch.API.EventSub.WebSocket;
using Twitch.API.Polls;
using Twitch.StandIn;

using var standIn = new TwitchStandIn { DeviceCodeInterval = 1 };
var twitch = new Twitch.Twitch(new Twitch.TwitchOptions { ClientId = "example-client" }, new HttpClient(standIn));

var code = await twitch.Auth.DeviceFlow.RequestDeviceCodeAsync(["chat:edit", "user:manage:whispers"]);
Console.WriteLine($"Enter {code.UserCode} at {code.VerificationUri}");
standIn.Approve(code.UserCode, "caster");
await twitch.Auth.DeviceFlow.PollForTokenAsync(code);
// The ! asserts that ActiveUserId is non-null once the token poll has returned.
var me = twitch.ActiveUserId!;
Console.WriteLine($"Signed in as {twitch.ActiveUser} ({me})");

standIn.AddUser("viewer");
var users = await twitch.Users.GetUsersAsync(ids: [me], logins: ["viewer"]);
Console.WriteLine("Users: " + string.Join(", ", users.Select(u => $"{u.Login} ({u.Id})")));
// Single throws unless exactly one returned user has that login.
var viewer = users.Single(u => u.Login == "viewer").Id;

var sent = await twitch.Chat.SendMessageAsync(me, me, "Hello, chat!");
Console.WriteLine($"Chat message {sent.MessageId} sent: {sent.IsSent}");
await twitch.Chat.SendWhisperAsync(me, viewer, "Hello, viewer!");
Console.WriteLine("Whisper sent");

var reward = await twitch.ChannelPoints.CreateCustomRewardAsync(me, new CreateCustomRewardRequest { Title = "Hydrate", Cost = 100 });
Console.WriteLine($"Reward created: {reward.Title} for {reward.Cost}");
reward = await twitch.ChannelPoints.UpdateCustomRewardAsync(me, reward.Id, new UpdateCustomRewardRequest { Cost = 250 });
Console.WriteLine($"Reward updated: {reward.Title} for {reward.Cost}");
var rewards = await twitch.ChannelPoints.GetCustomRewardsAsync(me);
Console.WriteLine("Rewards: " + string.Join(", ", rewards.Select(r => r.Title)));
await twitch.ChannelPoints.DeleteCustomRewardAsync(me, reward.Id);
Console.WriteLine($"Reward deleted; {(await twitch.ChannelPoints.GetCustomRewardsAsync(me)).Length} left");

var poll = await twitch.Polls.CreatePollAsync(new CreatePollRequest
{
    BroadcasterId = me, Title = "Pizza or tacos?", Duration = 60, Choices = [new() { Title = "Pizza" }, new() { Title = "Tacos" }],
});
Console.WriteLine($"Poll {poll.Title} is {poll.Status}");
poll = await twitch.Polls.EndPollAsync(me, poll.Id);
Console.WriteLine($"Poll {poll.Title} is {poll.Status}");

// The follow handler is attached before the socket connects and before the notification is sent,
// so the event cannot arrive unobserved. TrySetResult ignores any later follows.
var followed = new TaskCompletionSource<string>();
twitch.EventSub.OnChannelFollow += e => followed.TrySetResult($"{e.UserName} followed {e.BroadcasterUserName}");
using var socket = new EventSubWebSocket(twitch, url: standIn.StartEventSub());
var welcomed = new TaskCompletionSource<string>();
// The handler is attached before ConnectAsync so the welcome's session id is not missed. The
// WaitAsync below throws TimeoutException after 10 seconds.
socket.OnConnected += id => welcomed.TrySetResult(id);
await socket.ConnectAsync();
var sessionId = await welcomed.Task.WaitAsync(TimeSpan.FromSeconds(10));
Console.WriteLine($"EventSub session {sessionId}");

// The websocket transport needs the session id from the welcome, so the subscription can only be
// created after connecting.
var subscription = await twitch.EventSub.CreateSubscriptionAsync("channel.follow", "2",
    new() { ["broadcaster_user_id"] = me, ["moderator_user_id"] = me },
    new EventSubTransportRequest { Method = "websocket", SessionId = sessionId });
Console.WriteLine($"Subscribed to {subscription.Type}: {subscription.Status}");
// The $$ raw string takes {{ }} for interpolation, so the JSON's single braces stay literal.
await standIn.SendNotificationAsync("channel.follow", $$"""
    {"user_id":"{{viewer}}","user_login":"viewer","user_name":"viewer","broadcaster_user_id":"{{me}}",
     "broadcaster_user_login":"caster","broadcaster_user_name":"caster","followed_at":"{{DateTime.UtcNow:O}}"}
    """);
Console.WriteLine(await followed.Task.WaitAsync(TimeSpan.FromSeconds(10)));
await socket.DisconnectAsync();
