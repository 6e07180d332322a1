using Twitch.StandIn;

namespace Twitch.Tests;

/// <summary>
/// A client whose requests all go to a fresh stand-in of the platform's servers.
/// </summary>
public abstract class StandInTests : IDisposable
{
    protected const string ClientId = "client";
    protected readonly TwitchStandIn StandIn = new() { DeviceCodeInterval = 0 };
    protected readonly Twitch Twitch;

    protected StandInTests()
    {
        Twitch = NewTwitch();
    }

    protected Twitch NewTwitch(API.Auth.ITokenCache? cache = null, bool autoRefresh = false) =>
        new(new TwitchOptions { ClientId = ClientId, TokenCache = cache, AutoRefresh = autoRefresh }, new HttpClient(StandIn, false));

    /// <summary>Signs the login in through the device flow and returns its user id.</summary>
    protected async Task<string> SignInAsync(string login, Twitch? twitch = null)
    {
        twitch ??= Twitch;
        var code = await twitch.Auth.DeviceFlow.RequestDeviceCodeAsync([]);
        StandIn.Approve(code.UserCode, login);
        var tokens = await twitch.Auth.DeviceFlow.PollForTokenAsync(code);
        return tokens!.UserId!;
    }

    public void Dispose() => StandIn.Dispose();
}
