/*
 * Maps channel event payloads onto classes for Newtonsoft.Json, with each property bound to one
 * snake_case key through its JsonProperty name. ChannelEvent holds the three broadcaster keys and
 * ChannelUserEvent adds the three keys of one other user, so concrete events inherit them instead
 * of repeating them. ChannelRaidEvent stands outside the hierarchy. The required modifier only
 * binds C# code that builds these objects with initializers.
 */
namespace Twitch.API.EventSub.Models
{
    /// <summary>
    /// The broadcaster fields that most channel events share.
    /// </summary>
    public abstract class ChannelEvent
    {
        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }
    }

    /// <summary>
    /// A channel event about one user besides the broadcaster.
    /// </summary>
    public abstract class ChannelUserEvent : ChannelEvent
    {
        [Newtonsoft.Json.JsonProperty("user_id")]
        public required string UserId { get; set; }

        [Newtonsoft.Json.JsonProperty("user_login")]
        public required string UserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("user_name")]
        public required string UserName { get; set; }
    }

    /// <summary>
    /// Adds the stream's title, language and category to the inherited broadcaster keys.
    /// </summary>
    public class ChannelUpdateEvent : ChannelEvent
    {
        [Newtonsoft.Json.JsonProperty("title")]
        public required string Title { get; set; }

        /// <summary>
        /// ISO 639-1 code, or "other".
        /// </summary>
        [Newtonsoft.Json.JsonProperty("language")]
        public required string Language { get; set; }

        [Newtonsoft.Json.JsonProperty("category_id")]
        public required string CategoryId { get; set; }

        [Newtonsoft.Json.JsonProperty("category_name")]
        public required string CategoryName { get; set; }

        /// <summary>
        /// Starts as an empty array, so a payload without this key leaves an empty array rather
        /// than null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("content_classification_labels")]
        public string[] ContentClassificationLabels { get; set; } = [];
    }

    /// <summary>
    /// The user keys come from ChannelUserEvent, so this class only adds the follow time.
    /// </summary>
    public class ChannelFollowEvent : ChannelUserEvent
    {
        /// <summary>
        /// Kept as a string and never parsed here; the example sends DateTime.UtcNow in the O
        /// round-trip format, which callers can parse back with DateTime.Parse.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("followed_at")]
        public required string FollowedAt { get; set; }
    }

    /// <summary>
    /// Not derived from ChannelEvent because both broadcasters carry from_ or to_ prefixes, so no
    /// key matches the shared broadcaster_user_ keys.
    /// </summary>
    public class ChannelRaidEvent
    {
        [Newtonsoft.Json.JsonProperty("from_broadcaster_user_id")]
        public required string FromBroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("from_broadcaster_user_login")]
        public required string FromBroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("from_broadcaster_user_name")]
        public required string FromBroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("to_broadcaster_user_id")]
        public required string ToBroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("to_broadcaster_user_login")]
        public required string ToBroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("to_broadcaster_user_name")]
        public required string ToBroadcasterUserName { get; set; }

        /// <summary>
        /// A plain int, so a payload without this key leaves 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("viewers")]
        public int Viewers { get; set; }
    }

    /// <summary>
    /// The user fields are null when the cheer is anonymous.
    /// </summary>
    public class ChannelCheerEvent : ChannelEvent
    {
        /// <summary>
        /// Check this flag before reading the nullable user fields below, which are null when the
        /// cheer is anonymous.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("is_anonymous")]
        public bool IsAnonymous { get; set; }

        [Newtonsoft.Json.JsonProperty("user_id")]
        public string? UserId { get; set; }

        [Newtonsoft.Json.JsonProperty("user_login")]
        public string? UserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("user_name")]
        public string? UserName { get; set; }

        /// <summary>
        /// Required, unlike the user fields, because every cheer carries a message.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("message")]
        public required string Message { get; set; }

        /// <summary>
        /// A plain int, so a missing key reads as 0 bits.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bits")]
        public int Bits { get; set; }
    }
}
