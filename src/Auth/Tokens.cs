/*
 * Token set as returned by the token endpoint, plus a login and user id filled in locally and an
 * issue time used for expiry checks.
 */
using System;
using Newtonsoft.Json;

namespace Twitch.API.Auth;

public class Tokens
{
    [JsonProperty("access_token")]
    public required string AccessToken { get; set; }

    [JsonProperty("expires_in")]
    public required int ExpiresIn { get; set; }

    [JsonProperty("refresh_token")]
    public string? RefreshToken { get; set; }

    [JsonProperty("scope")]
    public string[]? Scope { get; set; }

    [JsonProperty("token_type")]
    public required string TokenType { get; set; }

    [JsonProperty("login")]
    public string? Login { get; set; }

    [JsonProperty("user_id")]
    public string? UserId { get; set; }

    /// <summary>
    /// Set to the current Unix time when an instance is built. A fresh server reply therefore
    /// starts its lifetime now, while cached JSON that contains issued_at keeps the stored value.
    /// </summary>
    [JsonProperty("issued_at")]
    public long IssuedAt { get; set; } = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
}
