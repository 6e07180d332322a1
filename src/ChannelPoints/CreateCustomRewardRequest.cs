/*
 * JSON body for creating a reward. Title and cost must be set; every other property is optional
 * and left out of the JSON while null, so only the values the caller sets are sent.
 */
using Newtonsoft.Json;

namespace Twitch.API.ChannelPoints;

public class CreateCustomRewardRequest
{
    [JsonProperty("title")]
    public required string Title { get; set; }

    [JsonProperty("cost")]
    public required long Cost { get; set; }

    /// <summary>
    /// NullValueHandling.Ignore drops the key when the value is null. For example, a request with
    /// only Title "Hydrate" and Cost 500 serializes to {"title":"Hydrate","cost":500}.
    /// </summary>
    [JsonProperty("prompt", NullValueHandling = NullValueHandling.Ignore)]
    public string? Prompt { get; set; }

    [JsonProperty("is_enabled", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsEnabled { get; set; }

    [JsonProperty("background_color", NullValueHandling = NullValueHandling.Ignore)]
    public string? BackgroundColor { get; set; }

    [JsonProperty("is_user_input_required", NullValueHandling = NullValueHandling.Ignore)]
    public bool? IsUserInputRequired { get; set; }

    /// <summary>
    /// Limits and the cooldown are sent as flat flag-and-value pairs, whereas CustomReward reads
    /// them back as nested setting objects.
    /// </summary>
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
}
