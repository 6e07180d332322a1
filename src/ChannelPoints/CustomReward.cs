/*
 * Models a reward as read from a reply, with per-stream limits and the cooldown each nested in a
 * small setting object and image URLs at three sizes. Members that are not required start with
 * defaults: strings empty, numbers zero, flags false and setting objects as fresh instances. These
 * defaults stay in place when a reply omits the key.
 */
using Newtonsoft.Json;

namespace Twitch.API.ChannelPoints;

public class CustomReward
{
    [JsonProperty("broadcaster_id")]
    public required string BroadcasterId { get; set; }

    [JsonProperty("broadcaster_login")]
    public required string BroadcasterLogin { get; set; }

    [JsonProperty("broadcaster_name")]
    public required string BroadcasterName { get; set; }

    [JsonProperty("id")]
    public required string Id { get; set; }

    [JsonProperty("title")]
    public required string Title { get; set; }

    /// <summary>
    /// Prompt and BackgroundColor start empty, so they are null only when the JSON holds an
    /// explicit null.
    /// </summary>
    [JsonProperty("prompt")]
    public string Prompt { get; set; } = "";

    [JsonProperty("cost")]
    public long Cost { get; set; }

    /// <summary>
    /// Stays null when the reply omits it or sends null; DefaultImage behaves the same way.
    /// </summary>
    [JsonProperty("image")]
    public CustomRewardImage? Image { get; set; }

    [JsonProperty("default_image")]
    public CustomRewardImage? DefaultImage { get; set; }

    [JsonProperty("background_color")]
    public string BackgroundColor { get; set; } = "";

    [JsonProperty("is_enabled")]
    public bool IsEnabled { get; set; }

    [JsonProperty("is_user_input_required")]
    public bool IsUserInputRequired { get; set; }

    /// <summary>
    /// These three start as new instances, so a reply missing one leaves it reading as disabled
    /// with zero instead of null.
    /// </summary>
    [JsonProperty("max_per_stream_setting")]
    public MaxPerStreamSetting MaxPerStreamSetting { get; set; } = new();

    [JsonProperty("max_per_user_per_stream_setting")]
    public MaxPerUserPerStreamSetting MaxPerUserPerStreamSetting { get; set; } = new();

    [JsonProperty("global_cooldown_setting")]
    public GlobalCooldownSetting GlobalCooldownSetting { get; set; } = new();

    [JsonProperty("is_paused")]
    public bool IsPaused { get; set; }

    [JsonProperty("is_in_stock")]
    public bool IsInStock { get; set; }

    [JsonProperty("should_redemptions_skip_request_queue")]
    public bool ShouldRedemptionsSkipRequestQueue { get; set; }

    /// <summary>
    /// Nullable so that an absent or null count can be told apart from zero.
    /// </summary>
    [JsonProperty("redemptions_redeemed_current_stream")]
    public int? RedemptionsRedeemedCurrentStream { get; set; }

    /// <summary>
    /// Kept as the raw string and not parsed into a date.
    /// </summary>
    [JsonProperty("cooldown_expires_at")]
    public string? CooldownExpiresAt { get; set; }
}

public class CustomRewardImage
{
    [JsonProperty("url_1x")]
    public required string Url1x { get; set; }

    [JsonProperty("url_2x")]
    public required string Url2x { get; set; }

    [JsonProperty("url_4x")]
    public required string Url4x { get; set; }
}

public class MaxPerStreamSetting
{
    [JsonProperty("is_enabled")]
    public bool IsEnabled { get; set; }

    [JsonProperty("max_per_stream")]
    public int MaxPerStream { get; set; }
}

public class MaxPerUserPerStreamSetting
{
    [JsonProperty("is_enabled")]
    public bool IsEnabled { get; set; }

    [JsonProperty("max_per_user_per_stream")]
    public int MaxPerUserPerStream { get; set; }
}

public class GlobalCooldownSetting
{
    [JsonProperty("is_enabled")]
    public bool IsEnabled { get; set; }

    [JsonProperty("global_cooldown_seconds")]
    public int GlobalCooldownSeconds { get; set; }
}
