/*
 * Maps the JSON of prediction events onto typed objects by Newtonsoft.Json property names, in the
 * same shape as the poll models. An abstract base holds what every prediction event shares. A
 * progress event inherits the begin event and so also reads locks_at. The lock and end events
 * derive from the base directly: the lock event adds locked_at, and the end event adds
 * winning_outcome_id, status and ended_at. Each outcome carries its totals and a list of top
 * predictors.
 */
namespace Twitch.API.EventSub.Models
{
    /// <summary>
    /// The fields that every prediction event carries.
    /// </summary>
    public abstract class ChannelPredictionEvent : ChannelEvent
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("title")]
        public required string Title { get; set; }

        /// <summary>
        /// Defaults to an empty array when the key is absent, so a loop over it needs no null check
        /// in that case.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("outcomes")]
        public ChannelPredictionOutcome[] Outcomes { get; set; } = [];

        [Newtonsoft.Json.JsonProperty("started_at")]
        public required string StartedAt { get; set; }
    }

    public class ChannelPredictionBeginEvent : ChannelPredictionEvent
    {
        [Newtonsoft.Json.JsonProperty("locks_at")]
        public required string LocksAt { get; set; }
    }

    /// <summary>
    /// Adds no fields, so a progress payload reads exactly as a begin payload, locks_at included.
    /// </summary>
    public class ChannelPredictionProgressEvent : ChannelPredictionBeginEvent
    {
    }

    /// <summary>
    /// Derives from the base rather than the begin event, so a lock payload's locks_at is not read.
    /// </summary>
    public class ChannelPredictionLockEvent : ChannelPredictionEvent
    {
        [Newtonsoft.Json.JsonProperty("locked_at")]
        public required string LockedAt { get; set; }
    }

    public class ChannelPredictionEndEvent : ChannelPredictionEvent
    {
        /// <summary>
        /// Null when the prediction was canceled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("winning_outcome_id")]
        public string? WinningOutcomeId { get; set; }

        /// <summary>
        /// resolved / canceled
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status")]
        public required string Status { get; set; }

        [Newtonsoft.Json.JsonProperty("ended_at")]
        public required string EndedAt { get; set; }
    }

    /// <summary>
    /// Users, ChannelPoints and TopPredictors stay empty in the begin event, which carries none.
    /// </summary>
    public class ChannelPredictionOutcome
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("title")]
        public required string Title { get; set; }

        /// <summary>
        /// blue / pink
        /// </summary>
        [Newtonsoft.Json.JsonProperty("color")]
        public required string Color { get; set; }

        [Newtonsoft.Json.JsonProperty("users")]
        public int Users { get; set; }

        /// <summary>
        /// Reads as 0 when absent, as in a begin event; being an int, it holds totals only up to
        /// 2,147,483,647, and Newtonsoft.Json fails on a larger number.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("channel_points")]
        public int ChannelPoints { get; set; }

        [Newtonsoft.Json.JsonProperty("top_predictors")]
        public ChannelPredictionPredictor[] TopPredictors { get; set; } = [];
    }

    public class ChannelPredictionPredictor
    {
        [Newtonsoft.Json.JsonProperty("user_id")]
        public required string UserId { get; set; }

        [Newtonsoft.Json.JsonProperty("user_login")]
        public required string UserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("user_name")]
        public required string UserName { get; set; }

        /// <summary>
        /// Null until the prediction is resolved.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("channel_points_won")]
        public int? ChannelPointsWon { get; set; }

        /// <summary>
        /// Not nullable, unlike ChannelPointsWon, so an absent key reads as 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("channel_points_used")]
        public int ChannelPointsUsed { get; set; }
    }
}
