/*
 * JSON body for a partial reward update. Every property is nullable and left out while null, so
 * the PATCH carries only the values the caller sets.
 */
using Newtonsoft.Json;

namespace Twitch.API.ChannelPoints;

public class UpdateCustomRewardRequest
{
    /// <summary>
    /// For example, setting only Cost to 250 and IsPaused to true serializes to
    /// {"cost":250,"is_paused":true}. Unlike the create body, Title and Cost are optional here.
    /// </summary>
    [JsonProperty("title", NullValueHandling = NullValueHandling.Ignore)]
    public string? Title { get; set; }

    [JsonProperty("cost", NullValueHandling = NullValueHandling.Ignore)]
    public long? Cost { get; set; }

    [JsonProperty("prompt", NullValueHandling = NullValueHandling.Ignore)]
    public string? Prompt { get; set; }

    [JsonProperty("is_enabled", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsEnabled { get; set; }

    [JsonProperty("background_color", NullValueHandling = NullValueHandling.Ignore)]
    public string? BackgroundColor { get; set; }

    [JsonProperty("is_user_input_required", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsUserInputRequired { get; set; }

    [JsonProperty("is_max_per_stream_enabled", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsMaxPerStreamEnabled { get; set; }

    [JsonProperty("max_per_stream", NullValueHandling = NullValueHandling.Ignore)]
    public int? MaxPerStream { get; set; }

    [JsonProperty("is_max_per_user_per_stream_enabled", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsMaxPerUserPerStreamEnabled { get; set; }

    [JsonProperty("max_per_user_per_stream", NullValueHandling = NullValueHandling.Ignore)]
    public int? MaxPerUserPerStream { get; set; }

    [JsonProperty("is_global_cooldown_enabled", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsGlobalCooldownEnabled { get; set; }

    [JsonProperty("global_cooldown_seconds", NullValueHandling = NullValueHandling.Ignore)]
    public int? GlobalCooldownSeconds { get; set; }

    [JsonProperty("should_redemptions_skip_request_queue", NullValueHandling = NullValueHandling.Ignore)]
    public bool? ShouldRedemptionsSkipRequestQueue { get; set; }

    /// <summary>
    /// Only the update body has this field; CreateCustomRewardRequest has no pause property.
    /// </summary>
    [JsonProperty("is_paused", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsPaused { get; set; }
}
