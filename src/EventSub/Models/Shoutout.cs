/*
 * Shoutout events from both sides: ShoutoutCreateEvent carries the moderator and the target
 * broadcaster, and ShoutoutReceiveEvent carries the giving broadcaster. Every identity and time
 * field is a required string, and times stay unparsed. ViewerCount is the only number and reads as
 * 0 when missing.
 */
namespace Twitch.API.EventSub.Models
{
    public class ShoutoutCreateEvent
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
        /// The To fields name the target channel, while the Broadcaster fields name the channel
        /// this event is for.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("to_broadcaster_user_id")]
        public required string ToBroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("to_broadcaster_user_login")]
        public required string ToBroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("to_broadcaster_user_name")]
        public required string ToBroadcasterUserName { get; set; }

        /// <summary>
        /// Plain int; 0 when the key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("viewer_count")]
        public int ViewerCount { get; set; }

        [Newtonsoft.Json.JsonProperty("started_at")]
        public required string StartedAt { get; set; }

        /// <summary>
        /// Two cooldowns are kept, this one and TargetCooldownEndsAt, both as unparsed timestamp
        /// strings.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cooldown_ends_at")]
        public required string CooldownEndsAt { get; set; }

        [Newtonsoft.Json.JsonProperty("target_cooldown_ends_at")]
        public required string TargetCooldownEndsAt { get; set; }
    }

    /// <summary>
    /// Has no moderator or cooldown fields; the other channel comes through the From fields.
    /// </summary>
    public class ShoutoutReceiveEvent
    {
        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("from_broadcaster_user_id")]
        public required string FromBroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("from_broadcaster_user_login")]
        public required string FromBroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("from_broadcaster_user_name")]
        public required string FromBroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("viewer_count")]
        public int ViewerCount { get; set; }

        [Newtonsoft.Json.JsonProperty("started_at")]
        public required string StartedAt { get; set; }
    }
}
