using System;

namespace Twitch.API.EventSub.Models
{
    /// <summary>
    /// Stream went online; every field is required, and StartedAt stays an unparsed string.
    /// </summary>
    public class StreamOnlineEvent
    {
        /// <summary>
        /// The id of the stream.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        /// <summary>
        /// The broadcaster's user ID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        /// <summary>
        /// The broadcaster's user login.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        /// <summary>
        /// The broadcaster's user display name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        /// <summary>
        /// The stream type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public required string Type { get; set; }

        /// <summary>
        /// The timestamp of when the stream was started.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("started_at")]
        public required string StartedAt { get; set; }
    }
}
