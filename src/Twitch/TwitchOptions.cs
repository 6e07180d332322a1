/*
 * Settings that the Twitch constructor reads once to build its token manager.
 */
namespace Twitch;

public class TwitchOptions
{
    public required string ClientId { get; set; }
    public string? ClientSecret { get; set; }
    public API.Auth.ITokenCache? TokenCache { get; set; }
    public bool AutoRefresh { get; set; }
}
