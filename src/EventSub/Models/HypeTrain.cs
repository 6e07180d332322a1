/*
 * Hype train begin, progress and end events, mapped from JSON through the JsonProperty keys. Begin
 * and progress have identical fields: running total, progress toward the current goal, level, last
 * contribution, top contributions, and start and expiry times. The end event drops progress, goal
 * and last contribution and adds end and cooldown times. All three use HypeTrainContribution for
 * contributions. The System import serves the Array.Empty defaults.
 */
using System;

namespace Twitch.API.EventSub.Models
{
    public class HypeTrainBeginEvent
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        /// <summary>
        /// Total, Progress and Goal are read independently; no check ties Progress to Goal or to
        /// Total.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("total")]
        public int Total { get; set; }

        [Newtonsoft.Json.JsonProperty("progress")]
        public int Progress { get; set; }

        [Newtonsoft.Json.JsonProperty("goal")]
        public int Goal { get; set; }

        /// <summary>
        /// Required with no initializer, unlike TopContributions, so no object is created when the
        /// key is missing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("last_contribution")]
        public required HypeTrainContribution LastContribution { get; set; }

        /// <summary>
        /// Plain int; 0 when the key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("level")]
        public int Level { get; set; }

        [Newtonsoft.Json.JsonProperty("started_at")]
        public required string StartedAt { get; set; }

        [Newtonsoft.Json.JsonProperty("expires_at")]
        public required string ExpiresAt { get; set; }

        /// <summary>
        /// Starts as the shared empty array, so a missing key gives an empty list rather than null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("top_contributions")]
        public HypeTrainContribution[] TopContributions { get; set; } = Array.Empty<HypeTrainContribution>();
    }

    public class HypeTrainContribution
    {
        [Newtonsoft.Json.JsonProperty("user_id")]
        public required string UserId { get; set; }

        [Newtonsoft.Json.JsonProperty("user_login")]
        public required string UserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("user_name")]
        public required string UserName { get; set; }

        /// <summary>
        /// Free text; no enum limits the contribution type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public required string Type { get; set; }

        /// <summary>
        /// Plain int; a JSON number past Int32 range makes deserialization throw.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("total")]
        public int Total { get; set; }
    }

    public class HypeTrainEndEvent
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("total")]
        public int Total { get; set; }

        [Newtonsoft.Json.JsonProperty("level")]
        public int Level { get; set; }

        [Newtonsoft.Json.JsonProperty("started_at")]
        public required string StartedAt { get; set; }

        [Newtonsoft.Json.JsonProperty("ended_at")]
        public required string EndedAt { get; set; }

        /// <summary>
        /// Unparsed timestamp; the caller must parse it to compare with the current time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cooldown_ends_at")]
        public required string CooldownEndsAt { get; set; }

        /// <summary>
        /// Same empty-array default as on the begin event.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("top_contributions")]
        public HypeTrainContribution[] TopContributions { get; set; } = Array.Empty<HypeTrainContribution>();
    }

    /// <summary>
    /// Field for field the same as HypeTrainBeginEvent, yet the two classes share no base type, so
    /// a change to one must be copied to the other.
    /// </summary>
    public class HypeTrainProgressEvent
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("total")]
        public int Total { get; set; }

        [Newtonsoft.Json.JsonProperty("progress")]
        public int Progress { get; set; }

        [Newtonsoft.Json.JsonProperty("goal")]
        public int Goal { get; set; }

        [Newtonsoft.Json.JsonProperty("last_contribution")]
        public required HypeTrainContribution LastContribution { get; set; }

        [Newtonsoft.Json.JsonProperty("level")]
        public int Level { get; set; }

        [Newtonsoft.Json.JsonProperty("started_at")]
        public required string StartedAt { get; set; }

        [Newtonsoft.Json.JsonProperty("expires_at")]
        public required string ExpiresAt { get; set; }

        [Newtonsoft.Json.JsonProperty("top_contributions")]
        public HypeTrainContribution[] TopContributions { get; set; } = Array.Empty<HypeTrainContribution>();
    }
}
