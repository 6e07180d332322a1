/*
 * Tests the Helix REST wrappers of the Twitch client against StandIn: users, chat messages and
 * whispers, channel point rewards, polls, EventSub subscriptions, and error replies. Each test
 * signs a login in with SignInAsync and uses the returned user id as the broadcaster id. It then
 * checks both the returned models and what StandIn recorded, such as ChatMessages and Whispers.
 * Server errors surface as TwitchApiException with the HTTP status and message, while a call with
 * no token throws InvalidOperationException.
 */
using System.Net;
using Twitch.API;
using Twitch.API.ChannelPoints;
using Twitch.API.EventSub;
using Twitch.API.Polls;
using Xunit;

namespace Twitch.Tests;

public class HelixTests : StandInTests
{
    [Fact]
    public async Task GetUsers_ByIdsAndLoginsOrTheSignedInUser()
    {
        var casterId = await SignInAsync("caster");
        StandIn.AddUser("viewer");

        // Ids and logins can be mixed in one call; the logins are sorted before comparing, so the
        // reply order does not matter.
        var both = await Twitch.Users.GetUsersAsync(ids: [casterId], logins: ["viewer"]);
        Assert.Equal(["caster", "viewer"], both.Select(u => u.Login).OrderBy(l => l));

        // With no ids or logins, the call returns the user behind the active token.
        var me = await Twitch.Users.GetUsersAsync();
        Assert.Equal(casterId, me.Single().Id);
    }

    [Fact]
    public async Task Chat_SendsMessagesRepliesAndWhispers()
    {
        var casterId = await SignInAsync("caster");
        var viewerId = StandIn.AddUser("viewer");

        var sent = await Twitch.Chat.SendMessageAsync(casterId, casterId, "hello");
        // replyParentMessageId links the reply to the first message; the plain message has a null
        // reply_parent_message_id.
        var reply = await Twitch.Chat.SendMessageAsync(casterId, casterId, "hi again", replyParentMessageId: sent.MessageId);
        await Twitch.Chat.SendWhisperAsync(casterId, viewerId, "psst");

        Assert.True(sent.IsSent);
        // ChatMessages is read in send order: index 0 is the first message and index 1 the reply.
        Assert.Equal(sent.MessageId, (string?)StandIn.ChatMessages[0]["message_id"]);
        Assert.Equal("hello", (string?)StandIn.ChatMessages[0]["message"]);
        Assert.Equal(casterId, (string?)StandIn.ChatMessages[0]["broadcaster_id"]);
        Assert.Null(StandIn.ChatMessages[0]["reply_parent_message_id"]);
        Assert.Equal(sent.MessageId, (string?)StandIn.ChatMessages[1]["reply_parent_message_id"]);
        Assert.Equal(reply.MessageId, (string?)StandIn.ChatMessages[1]["message_id"]);
        var whisper = StandIn.Whispers.Single();
        Assert.Equal(("psst", casterId, viewerId), ((string?)whisper["message"], (string?)whisper["from_user_id"], (string?)whisper["to_user_id"]));
    }

    [Fact]
    public async Task Chat_EmptyMessageThrowsWithTheReplysStatus()
    {
        var casterId = await SignInAsync("caster");

        // An empty message is refused with 400, and nothing is recorded.
        var error = await Assert.ThrowsAsync<TwitchApiException>(() => Twitch.Chat.SendMessageAsync(casterId, casterId, ""));
        Assert.Equal(400, error.StatusCode);
        Assert.Empty(StandIn.ChatMessages);
    }

    [Fact]
    public async Task CustomRewards_CreateListUpdateDelete()
    {
        var casterId = await SignInAsync("caster");
        var points = Twitch.ChannelPoints;

        var hydrate = await points.CreateCustomRewardAsync(casterId, new CreateCustomRewardRequest { Title = "Hydrate", Cost = 100 });
        // The reply reports the per-stream limit under MaxPerStreamSetting, here 3.
        var stretch = await points.CreateCustomRewardAsync(casterId, new CreateCustomRewardRequest
        {
            Title = "Stretch", Cost = 200, IsMaxPerStreamEnabled = true, MaxPerStream = 3,
        });
        Assert.Equal("caster", hydrate.BroadcasterLogin);
        Assert.Equal(3, stretch.MaxPerStreamSetting.MaxPerStream);
        Assert.Equal(2, (await points.GetCustomRewardsAsync(casterId, onlyManageableRewards: true)).Length);
        Assert.Equal("Stretch", (await points.GetCustomRewardsAsync(casterId, [stretch.Id])).Single().Title);

        // Fields left out of the update keep their values, so the cost stays 100 while the title
        // and paused flag change.
        var updated = await points.UpdateCustomRewardAsync(casterId, hydrate.Id, new UpdateCustomRewardRequest { Title = "Drink water", IsPaused = true });
        Assert.Equal(("Drink water", 100L, true), (updated.Title, updated.Cost, updated.IsPaused));

        await points.DeleteCustomRewardAsync(casterId, hydrate.Id);
        // After the delete, only Stretch is listed.
        Assert.Equal([stretch.Id], (await points.GetCustomRewardsAsync(casterId)).Select(r => r.Id));
    }

    [Fact]
    public async Task CustomRewards_UnknownRewardOrEmptyTitleThrows()
    {
        var casterId = await SignInAsync("caster");

        // An unknown reward id gives 404, while an empty title on create gives 400.
        var unknown = await Assert.ThrowsAsync<TwitchApiException>(() =>
            Twitch.ChannelPoints.UpdateCustomRewardAsync(casterId, "missing", new UpdateCustomRewardRequest { Cost = 5 }));
        Assert.Equal(404, unknown.StatusCode);
        var empty = await Assert.ThrowsAsync<TwitchApiException>(() =>
            Twitch.ChannelPoints.CreateCustomRewardAsync(casterId, new CreateCustomRewardRequest { Title = "", Cost = 5 }));
        Assert.Equal(400, empty.StatusCode);
    }

    [Fact]
    public async Task Polls_CreatePageThroughAndEnd()
    {
        var casterId = await SignInAsync("caster");
        var created = new List<Poll>();
        foreach (var title in new[] { "Pizza?", "Tacos?", "Sushi?" })
            created.Add(await Twitch.Polls.CreatePollAsync(new CreatePollRequest
            {
                BroadcasterId = casterId, Title = title, Duration = 60, Choices = [new() { Title = "Yes" }, new() { Title = "No" }],
            }));
        Assert.Equal(["Yes", "No"], created[0].Choices.Select(c => c.Title));

        // Pages of two: three polls give two on the first page and one on the second, whose cursor
        // is null; joined, they match creation order.
        var first = await Twitch.Polls.GetPollsAsync(casterId, first: 2);
        var second = await Twitch.Polls.GetPollsAsync(casterId, first: 2, after: first.Pagination.Cursor);
        Assert.Equal(created.Select(p => p.Id), first.Data.Concat(second.Data).Select(p => p.Id));
        Assert.Null(second.Pagination.Cursor);

        // Ending a poll returns it with status TERMINATED, and fetching it by id shows the same.
        var ended = await Twitch.Polls.EndPollAsync(casterId, created[1].Id);
        Assert.Equal("TERMINATED", ended.Status);
        Assert.Equal("TERMINATED", (await Twitch.Polls.GetPollsAsync(casterId, [created[1].Id])).Data.Single().Status);
    }

    [Fact]
    public async Task EventSubSubscriptions_CreateListByTypeAndDelete()
    {
        var casterId = await SignInAsync("caster");
        var webhook = new EventSubTransportRequest { Method = "webhook", Callback = "https://example.org/cb", Secret = "0123456789" };
        var follow = await Twitch.EventSub.CreateSubscriptionAsync("channel.follow", "2",
            new() { ["broadcaster_user_id"] = casterId, ["moderator_user_id"] = casterId }, webhook);
        await Twitch.EventSub.CreateSubscriptionAsync("stream.online", "1", new() { ["broadcaster_user_id"] = casterId }, webhook);

        // Filtering by type leaves only the follow subscription, and its Condition keeps the
        // broadcaster id given at creation.
        var follows = await Twitch.EventSub.GetSubscriptionsAsync(type: "channel.follow");
        Assert.Equal([follow.Id], follows.Data.Select(s => s.Id));
        Assert.Equal(casterId, (string?)follows.Data[0].Condition["broadcaster_user_id"]);

        await Twitch.EventSub.DeleteSubscriptionAsync(follow.Id);
        Assert.Equal(["stream.online"], (await Twitch.EventSub.GetSubscriptionsAsync()).Data.Select(s => s.Type));
        // A second delete gives 404, which shows the first one removed the subscription.
        var error = await Assert.ThrowsAsync<TwitchApiException>(() => Twitch.EventSub.DeleteSubscriptionAsync(follow.Id));
        Assert.Equal(404, error.StatusCode);
    }

    [Fact]
    public async Task Calls_WithoutATokenOrWithAnUnknownOneThrow()
    {
        await Assert.ThrowsAsync<InvalidOperationException>(() => Twitch.Users.GetUsersAsync());

        await SignInAsync("caster");
        var tokens = await Twitch.TokenManager.GetUserTokenAsync(ClientId, "caster");
        // After StandIn expires this access token, the request goes out and comes back as 401 with
        // the server's message.
        StandIn.Expire(tokens!.AccessToken);

        var error = await Assert.ThrowsAsync<TwitchApiException>(() => Twitch.Users.GetUsersAsync());
        Assert.Equal(401, error.StatusCode);
        Assert.Equal("Invalid OAuth token", error.Message);
    }

    [Fact]
    public async Task ErrorReplyThatIsNotJson_KeepsTheHttpStatusAndReason()
    {
        using var gatewayPage = new HttpResponseMessage(HttpStatusCode.BadGateway) { Content = new StringContent("<html>502 Bad Gateway</html>") };

        // A non-JSON body gives no error text, so FromResponseAsync reports the status code and
        // its reason phrase, here 502 and Bad Gateway.
        var error = await TwitchApiException.FromResponseAsync(gatewayPage);

        Assert.Equal((502, "Bad Gateway"), (error.StatusCode, error.Message));
    }
}
