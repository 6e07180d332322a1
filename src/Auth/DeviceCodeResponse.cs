/*
 * Device-code reply that the poll loop reads: the code to exchange, the code and URI shown to the
 * user, and timing in seconds.
 */
using System;
using Newtonsoft.Json;

namespace Twitch.API.Auth;

public class DeviceCodeResponse
{
    [JsonProperty("device_code")]
    public required string DeviceCode { get; set; }

    [JsonProperty("expires_in")]
    public required int ExpiresIn { get; set; }

    [JsonProperty("interval")]
    public required int Interval { get; set; }

    [JsonProperty("user_code")]
    public required string UserCode { get; set; }

    [JsonProperty("verification_uri")]
    public required string VerificationUri { get; set; }

    /// <summary>
    /// Defaults to construction time in UTC, so a reply without created_at starts its expiry window
    /// at the moment it was parsed.
    /// </summary>
    [JsonProperty("created_at")]
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
}
