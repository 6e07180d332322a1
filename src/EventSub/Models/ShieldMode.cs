/*
 * Shield mode begin and end events, mapped from JSON through JsonProperty keys. Both carry the
 * broadcaster and the moderator by id, login and name as required strings; begin adds a start time
 * and end an end time, each kept as unparsed text.
 */
namespace Twitch.API.EventSub.Models
{
    public class ShieldModeBeginEvent
    {
        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        /// <summary>
        /// Required here, unlike the nullable moderator fields on the Guest Star update event.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("moderator_user_id")]
        public required string ModeratorUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("moderator_user_login")]
        public required string ModeratorUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("moderator_user_name")]
        public required string ModeratorUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("started_at")]
        public required string StartedAt { get; set; }
    }

    public class ShieldModeEndEvent
    {
        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("moderator_user_id")]
        public required string ModeratorUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("moderator_user_login")]
        public required string ModeratorUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("moderator_user_name")]
        public required string ModeratorUserName { get; set; }

        /// <summary>
        /// Only the end time is carried, not the start, so a duration needs the matching begin
        /// event.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ended_at")]
        public required string EndedAt { get; set; }
    }
}
