/*
 * Data shapes that channel points event JSON maps onto through the JsonProperty key on each
 * property. An automatic redemption nests an AutomaticReward, a custom reward event nests
 * CustomRewardLimit and CustomRewardCooldown objects, and a custom redemption nests the
 * RedeemedReward it used. Nothing here validates or converts values. Timestamps stay as text. Keys
 * missing from the JSON leave numbers and flags at 0 or false, and other fields at their
 * initializer, or null where there is none.
 */
namespace Twitch.API.EventSub.Models
{
    /// <summary>
    /// A redemption of one of the platform's automatic rewards. Message is set only for the
    /// reward types that take a message.
    /// </summary>
    public class ChannelPointsAutomaticRewardRedemptionEvent : ChannelUserEvent
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("reward")]
        public required AutomaticReward Reward { get; set; }

        [Newtonsoft.Json.JsonProperty("message")]
        public ChatMessage? Message { get; set; }

        /// <summary>
        /// Kept as the raw JSON text; a caller that needs a time must parse it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("redeemed_at")]
        public required string RedeemedAt { get; set; }
    }

    public class AutomaticReward
    {
        /// <summary>
        /// single_message_bypass_sub_mode / send_highlighted_message / random_sub_emote_unlock /
        /// chosen_sub_emote_unlock / chosen_modified_sub_emote_unlock
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public required string Type { get; set; }

        /// <summary>
        /// Read as int here, while the custom reward models below use long for cost; a JSON number
        /// beyond Int32 range makes Newtonsoft.Json throw instead of filling this field.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("channel_points")]
        public int ChannelPoints { get; set; }

        /// <summary>
        /// Set only for the emote unlock rewards.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("emote")]
        public PowerUpEmote? Emote { get; set; }
    }

    /// <summary>
    /// A custom reward as it stands after it was added, updated or removed.
    /// </summary>
    public class ChannelPointsCustomRewardEvent : ChannelEvent
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        /// <summary>
        /// Absent flags read as false, so a payload missing is_enabled looks the same as a disabled
        /// reward.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("is_enabled")]
        public bool IsEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("is_paused")]
        public bool IsPaused { get; set; }

        [Newtonsoft.Json.JsonProperty("is_in_stock")]
        public bool IsInStock { get; set; }

        [Newtonsoft.Json.JsonProperty("title")]
        public required string Title { get; set; }

        /// <summary>
        /// Declared long, unlike AutomaticReward.ChannelPoints, so costs above the int range still
        /// fit.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cost")]
        public long Cost { get; set; }

        /// <summary>
        /// Initialized to an empty string, so a missing prompt key reads as empty rather than null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("prompt")]
        public string Prompt { get; set; } = "";

        [Newtonsoft.Json.JsonProperty("is_user_input_required")]
        public bool IsUserInputRequired { get; set; }

        [Newtonsoft.Json.JsonProperty("should_redemptions_skip_request_queue")]
        public bool ShouldRedemptionsSkipRequestQueue { get; set; }

        /// <summary>
        /// Created eagerly, so MaxPerStream.IsEnabled can be read without a null check when the key
        /// is absent; that default is a disabled limit with Value 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("max_per_stream")]
        public CustomRewardLimit MaxPerStream { get; set; } = new();

        /// <summary>
        /// Same default as MaxPerStream: a missing key yields a disabled limit with Value 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("max_per_user_per_stream")]
        public CustomRewardLimit MaxPerUserPerStream { get; set; } = new();

        /// <summary>
        /// Kept as raw text; nothing here checks or converts the colour format.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("background_color")]
        public string BackgroundColor { get; set; } = "";

        /// <summary>
        /// Null when the broadcaster uploaded no image; DefaultImage is used then.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("image")]
        public ChannelPoints.CustomRewardImage? Image { get; set; }

        /// <summary>
        /// Nullable like Image, so code that falls back to it must still check for null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("default_image")]
        public ChannelPoints.CustomRewardImage? DefaultImage { get; set; }

        /// <summary>
        /// Falls back to a disabled cooldown of 0 seconds when the key is missing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("global_cooldown")]
        public CustomRewardCooldown GlobalCooldown { get; set; } = new();

        /// <summary>
        /// Null when the payload gives no value; otherwise an unparsed timestamp string.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cooldown_expires_at")]
        public string? CooldownExpiresAt { get; set; }

        /// <summary>
        /// Nullable, so a missing or null count stays distinct from a real count of 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("redemptions_redeemed_current_stream")]
        public int? RedemptionsRedeemedCurrentStream { get; set; }
    }

    /// <summary>
    /// Pairs an on/off flag with a number; nothing here ties the two, so Value can be nonzero while
    /// IsEnabled is false.
    /// </summary>
    public class CustomRewardLimit
    {
        [Newtonsoft.Json.JsonProperty("is_enabled")]
        public bool IsEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("value")]
        public int Value { get; set; }
    }

    /// <summary>
    /// Same flag-plus-number shape as CustomRewardLimit, with the number counted in seconds.
    /// </summary>
    public class CustomRewardCooldown
    {
        [Newtonsoft.Json.JsonProperty("is_enabled")]
        public bool IsEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("seconds")]
        public int Seconds { get; set; }
    }

    /// <summary>
    /// Carries a RedeemedReward, which maps fewer reward fields than ChannelPointsCustomRewardEvent
    /// does.
    /// </summary>
    public class ChannelPointsCustomRewardRedemptionEvent : ChannelUserEvent
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        /// <summary>
        /// Empty when the reward takes no input.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("user_input")]
        public string UserInput { get; set; } = "";

        /// <summary>
        /// unknown / unfulfilled / fulfilled / canceled
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status")]
        public required string Status { get; set; }

        /// <summary>
        /// Only the reward's id, title, cost and prompt are mapped for a redemption.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("reward")]
        public required RedeemedReward Reward { get; set; }

        [Newtonsoft.Json.JsonProperty("redeemed_at")]
        public required string RedeemedAt { get; set; }
    }

    public class RedeemedReward
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("title")]
        public required string Title { get; set; }

        /// <summary>
        /// Declared long, matching ChannelPointsCustomRewardEvent.Cost.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cost")]
        public long Cost { get; set; }

        /// <summary>
        /// Empty string, not null, when the key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("prompt")]
        public string Prompt { get; set; } = "";
    }
}
