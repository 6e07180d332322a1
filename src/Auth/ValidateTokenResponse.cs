using Newtonsoft.Json;

namespace Twitch.API.Auth;

/// <summary>
/// The identity behind a token, as the validate endpoint reports it.
/// </summary>
public class ValidateTokenResponse
{
    [JsonProperty("login")]
    public required string Login { get; set; }

    [JsonProperty("user_id")]
    public required string UserId { get; set; }
}
