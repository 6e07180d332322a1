/*
 * Tests EventSub dispatch on its own. Dispatch takes a subscription type and a JSON payload string
 * and raises the matching typed event on a client that has no StandIn behind it. Each test
 * attaches its handlers first, then dispatches, then checks what was raised.
 */
using Twitch.API.EventSub.Models;
using Xunit;

namespace Twitch.Tests;

public class EventSubDispatchTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so handlers attached in one test never
    /// reach another.
    /// </summary>
    private readonly Twitch _twitch = new(new TwitchOptions { ClientId = "client" });

    [Fact]
    public void Dispatch_RaisesTheEventOfTheTypeWithThePayload()
    {
        ChannelFollowEvent? follow = null;
        _twitch.EventSub.OnChannelFollow += e => follow = e;

        _twitch.EventSub.Dispatch("channel.follow", """
            {"user_id":"7","user_login":"fan","user_name":"Fan","broadcaster_user_id":"1",
             "broadcaster_user_login":"caster","broadcaster_user_name":"Caster","followed_at":"2026-12-13T10:00:00Z"}
            """);

        Assert.NotNull(follow);
        Assert.Equal("7", follow.UserId);
        Assert.Equal("caster", follow.BroadcasterUserLogin);
        Assert.Equal("2026-12-13T10:00:00Z", follow.FollowedAt);
    }

    [Fact]
    public void Dispatch_TypesSharingAPayloadRaiseOnlyTheirOwnEvent()
    {
        var raised = new List<string>();
        _twitch.EventSub.OnChannelPointsCustomRewardAdd += e => raised.Add("add " + e.Title);
        _twitch.EventSub.OnChannelPointsCustomRewardUpdate += e => raised.Add("update " + e.Title);

        // Add and update rewards share one payload shape, yet only the handler for the dispatched
        // type runs.
        _twitch.EventSub.Dispatch("channel.channel_points_custom_reward.update", """
            {"id":"r1","broadcaster_user_id":"1","broadcaster_user_login":"caster","broadcaster_user_name":"Caster",
             "title":"Hydrate","cost":100,"max_per_stream":{"is_enabled":true,"value":3}}
            """);

        Assert.Equal(["update Hydrate"], raised);
    }

    [Fact]
    public void Dispatch_UnknownTypeRaisesNothingAndNullPayloadThrows()
    {
        var raised = 0;
        _twitch.EventSub.OnChannelFollow += _ => raised++;

        // An unknown type is ignored with nothing raised, while a JSON null payload for a known
        // type throws instead of raising the event.
        _twitch.EventSub.Dispatch("channel.unknown", "{}");
        Assert.Equal(0, raised);

        Assert.Throws<InvalidOperationException>(() => _twitch.EventSub.Dispatch("channel.follow", "null"));
        Assert.Equal(0, raised);
    }
}
