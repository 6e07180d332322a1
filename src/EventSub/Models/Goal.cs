/*
 * Maps creator goal payloads for Newtonsoft.Json. The begin event holds the id, type, description,
 * amounts and start time. The progress event adds nothing, and the end event adds the result and
 * end time.
 */
namespace Twitch.API.EventSub.Models
{
    public class ChannelGoalBeginEvent : ChannelEvent
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        /// <summary>
        /// follow / subscription / subscription_count / new_subscription / new_subscription_count /
        /// new_bit / new_cheerer
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public required string Type { get; set; }

        /// <summary>
        /// Defaults to empty when the key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("description")]
        public string Description { get; set; } = "";

        [Newtonsoft.Json.JsonProperty("current_amount")]
        public int CurrentAmount { get; set; }

        [Newtonsoft.Json.JsonProperty("target_amount")]
        public int TargetAmount { get; set; }

        [Newtonsoft.Json.JsonProperty("started_at")]
        public required string StartedAt { get; set; }
    }

    /// <summary>
    /// Has the same keys as the begin event; only the type differs.
    /// </summary>
    public class ChannelGoalProgressEvent : ChannelGoalBeginEvent
    {
    }

    public class ChannelGoalEndEvent : ChannelGoalBeginEvent
    {
        /// <summary>
        /// A plain bool, so a missing key reads as not achieved.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("is_achieved")]
        public bool IsAchieved { get; set; }

        [Newtonsoft.Json.JsonProperty("ended_at")]
        public required string EndedAt { get; set; }
    }
}
