/*
 * Tests the device-code sign-in and token storage of the Twitch client, with every request
 * answered by StandIn through the HttpClient that StandInTests builds. The device flow goes
 * request, check or poll, with StandIn.Approve in between deciding whether a poll gets tokens. A
 * successful poll sets ActiveUser and ActiveUserId and stores the tokens in TokenManager under
 * ClientId and the login. Later tests age a stored token with ExpireStoredTokenAsync to show that
 * HasValidTokenAsync and API calls depend on AutoRefresh, and that a FileTokenCache folder carries
 * a sign-in to a new client.
 */
using Twitch.API;
using Twitch.API.Auth;
using Xunit;

namespace Twitch.Tests;

public class AuthTests : StandInTests
{
    [Fact]
    public async Task DeviceFlow_PendingUntilApprovedThenSignsIn()
    {
        var flow = Twitch.Auth.DeviceFlow;
        var code = await flow.RequestDeviceCodeAsync(["chat:edit"]);

        // A check before approval returns a failed result with the 400 status and the
        // authorization_pending message, rather than throwing.
        var pending = await flow.CheckTokenAsync(code);
        Assert.False(pending.Success);
        Assert.Equal(400, pending.StatusCode);
        Assert.Equal("authorization_pending", pending.Message);

        // Approving only after the pending check shows that the poll below picks up the approval
        // and returns tokens.
        StandIn.Approve(code.UserCode, "caster");
        var tokens = await flow.PollForTokenAsync(code);

        Assert.NotNull(tokens);
        Assert.Equal(["chat:edit"], tokens.Scope!);
        Assert.Equal("caster", Twitch.ActiveUser);
        // This assertion relies on AddUser returning the id already given to the approved login.
        Assert.Equal(StandIn.AddUser("caster"), Twitch.ActiveUserId);
        var stored = await Twitch.TokenManager.GetUserTokenAsync(ClientId, "caster");
        Assert.Equal(tokens.AccessToken, stored?.AccessToken);
    }

    [Fact]
    public async Task DeviceFlow_CodeThatExpiresUnapprovedGivesNull()
    {
        // With a one-unit interval and a one-unit lifetime, the code expires before anyone
        // approves it, so polling ends with null and no user becomes active.
        StandIn.DeviceCodeInterval = 1;
        StandIn.DeviceCodeExpiresIn = 1;
        var code = await Twitch.Auth.DeviceFlow.RequestDeviceCodeAsync([]);

        Assert.Null(await Twitch.Auth.DeviceFlow.PollForTokenAsync(code));
        Assert.Null(Twitch.ActiveUser);
    }

    [Fact]
    public async Task HasValidToken_TrueForLiveTokenAndSetsActiveUser()
    {
        var cache = new MemoryTokenCache();
        // Two clients share one MemoryTokenCache; the second starts with no active user until
        // HasValidTokenAsync finds the token the first one stored.
        var userId = await SignInAsync("caster", NewTwitch(cache));
        var twitch = NewTwitch(cache);

        Assert.True(await twitch.HasValidTokenAsync("caster"));
        Assert.Equal("caster", twitch.ActiveUser);
        Assert.Equal(userId, twitch.ActiveUserId);
    }

    [Fact]
    public async Task HasValidToken_FalseWithNoneOrAnExpiredOneWhenAutoRefreshIsOff()
    {
        Assert.False(await Twitch.HasValidTokenAsync("caster"));
        // With nothing stored, neither the user token nor the app token counts as valid.
        Assert.False(await Twitch.HasValidTokenAsync(tokenKind: "app"));

        await SignInAsync("caster");
        await ExpireStoredTokenAsync(Twitch, "caster");

        Assert.False(await Twitch.HasValidTokenAsync("caster"));
        // Without auto refresh, an expired token is treated like a missing one, so the call throws
        // InvalidOperationException instead of sending a request.
        await Assert.ThrowsAsync<InvalidOperationException>(() => Twitch.Users.GetUsersAsync());
    }

    [Fact]
    public async Task ExpiredUserToken_IsRefreshedAndStoredWhenAutoRefreshIsOn()
    {
        var twitch = NewTwitch(autoRefresh: true);
        await SignInAsync("caster", twitch);
        var old = await ExpireStoredTokenAsync(twitch, "caster");

        // The expired token makes this call refresh first, and the new access and refresh tokens
        // both replace the old ones in the store.
        var users = await twitch.Users.GetUsersAsync();

        Assert.Equal("caster", users.Single().Login);
        var stored = await twitch.TokenManager.GetUserTokenAsync(ClientId, "caster");
        Assert.NotEqual(old.AccessToken, stored!.AccessToken);
        Assert.NotEqual(old.RefreshToken, stored.RefreshToken);
    }

    [Fact]
    public async Task RefusedRefresh_Throws()
    {
        var twitch = NewTwitch(autoRefresh: true);
        await SignInAsync("caster", twitch);
        var old = await ExpireStoredTokenAsync(twitch, "caster");
        // StandIn does not know this refresh token, so the refresh is refused and its 400 reply
        // surfaces as TwitchApiException.
        old.RefreshToken = "unknown";
        await twitch.TokenManager.SetUserTokenAsync(ClientId, "caster", old);

        var error = await Assert.ThrowsAsync<TwitchApiException>(() => twitch.Users.GetUsersAsync());
        Assert.Equal(400, error.StatusCode);
    }

    [Fact]
    public async Task FileTokenCache_KeepsTheSignInForANewInstance()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            await SignInAsync("caster", NewTwitch(new FileTokenCache(folder)));

            var later = NewTwitch(new FileTokenCache(folder));
            // Setting ActiveUser by hand makes the client use the tokens that the new
            // FileTokenCache reads from the same folder.
            later.ActiveUser = "caster";
            Assert.Equal("caster", (await later.Users.GetUsersAsync()).Single().Login);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    /// <summary>Moves the stored token's issue time back past its lifetime.</summary>
    private static async Task<Tokens> ExpireStoredTokenAsync(Twitch twitch, string login)
    {
        var cache = await twitch.TokenManager.GetUserTokenAsync(ClientId, login);
        // Moving IssuedAt back by ExpiresIn puts the expiry at the original issue time, which is
        // already past; for example, issued at T with ExpiresIn 3600 becomes T minus 3600. The
        // changed object is written back so later reads see it.
        cache!.IssuedAt -= cache.ExpiresIn;
        await twitch.TokenManager.SetUserTokenAsync(ClientId, login, cache);
        return cache;
    }
}
