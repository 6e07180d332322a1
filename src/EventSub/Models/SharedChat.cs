/*
 * Shared chat begin, update and end events as mapped from JSON by JsonProperty key. Each names the
 * session, the broadcaster receiving the event and the host broadcaster, each by id, login and
 * name. Begin and update add the participant list, each entry a SharedChatParticipant, while end
 * carries no list. Participants default to an empty array when the key is missing, which is why
 * System is imported.
 */
using System;

namespace Twitch.API.EventSub.Models
{
    public class SharedChatBeginEvent
    {
        /// <summary>
        /// Present on all three event types, so it can key begin, update and end to one session.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("session_id")]
        public required string SessionId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        /// <summary>
        /// Host identity is stored apart from BroadcasterUserId; nothing here compares the two.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("host_broadcaster_user_id")]
        public required string HostBroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("host_broadcaster_user_login")]
        public required string HostBroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("host_broadcaster_user_name")]
        public required string HostBroadcasterUserName { get; set; }

        /// <summary>
        /// An empty array, not null, when the key is missing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("participants")]
        public SharedChatParticipant[] Participants { get; set; } = Array.Empty<SharedChatParticipant>();
    }

    /// <summary>
    /// Only id, login and name are mapped for each participant.
    /// </summary>
    public class SharedChatParticipant
    {
        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }
    }

    /// <summary>
    /// Has no participants field, unlike begin and update.
    /// </summary>
    public class SharedChatEndEvent
    {
        [Newtonsoft.Json.JsonProperty("session_id")]
        public required string SessionId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("host_broadcaster_user_id")]
        public required string HostBroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("host_broadcaster_user_login")]
        public required string HostBroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("host_broadcaster_user_name")]
        public required string HostBroadcasterUserName { get; set; }
    }

    /// <summary>
    /// Same fields as SharedChatBeginEvent with no shared base type, so edits to one must be
    /// mirrored in the other.
    /// </summary>
    public class SharedChatUpdateEvent
    {
        [Newtonsoft.Json.JsonProperty("session_id")]
        public required string SessionId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("host_broadcaster_user_id")]
        public required string HostBroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("host_broadcaster_user_login")]
        public required string HostBroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("host_broadcaster_user_name")]
        public required string HostBroadcasterUserName { get; set; }

        /// <summary>
        /// Same empty-array default as on the begin event.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("participants")]
        public SharedChatParticipant[] Participants { get; set; } = Array.Empty<SharedChatParticipant>();
    }
}
