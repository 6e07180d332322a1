/*
 * Classes that Guest Star event JSON maps onto through JsonProperty keys: a guest update, a
 * session begin, a session end and a settings update. Each carries the broadcaster's id, login and
 * name. Begin and end share a session id and start time, and end adds an end time. Only the guest
 * update has moderator fields, and those are nullable, unlike its required guest fields. Times
 * stay as text, and numbers and flags default to 0 and false when missing.
 */
namespace Twitch.API.EventSub.Models
{
    public class GuestStarGuestUpdateEvent
    {
        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("session_id")]
        public required string SessionId { get; set; }

        /// <summary>
        /// Nullable, so code reading the moderator fields must handle an update that has none set.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("moderator_user_id")]
        public string? ModeratorUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("moderator_user_login")]
        public string? ModeratorUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("moderator_user_name")]
        public string? ModeratorUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("guest_user_id")]
        public required string GuestUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("guest_user_login")]
        public required string GuestUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("guest_user_name")]
        public required string GuestUserName { get; set; }

        /// <summary>
        /// The slot id is kept as a string, not a number, so it compares as text.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("slot_id")]
        public required string SlotId { get; set; }

        /// <summary>
        /// Free text; no enum restricts which state values arrive.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("state")]
        public required string State { get; set; }

        /// <summary>
        /// A missing flag reads as false, the same as disabled host video.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("host_video_enabled")]
        public bool HostVideoEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("host_audio_enabled")]
        public bool HostAudioEnabled { get; set; }

        /// <summary>
        /// Plain int with no range check; whatever number the payload holds is taken as is.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("host_volume")]
        public int HostVolume { get; set; }
    }

    public class GuestStarSessionBeginEvent
    {
        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("session_id")]
        public required string SessionId { get; set; }

        /// <summary>
        /// Unparsed timestamp; GuestStarSessionEndEvent repeats it alongside EndedAt.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("started_at")]
        public required string StartedAt { get; set; }
    }

    public class GuestStarSessionEndEvent
    {
        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("session_id")]
        public required string SessionId { get; set; }

        [Newtonsoft.Json.JsonProperty("started_at")]
        public required string StartedAt { get; set; }

        /// <summary>
        /// A session length needs both StartedAt and EndedAt parsed by the caller; neither is
        /// converted here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ended_at")]
        public required string EndedAt { get; set; }
    }

    public class GuestStarSettingsUpdateEvent
    {
        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("is_moderator_send_live_enabled")]
        public bool IsModeratorSendLiveEnabled { get; set; }

        /// <summary>
        /// 0 when absent, which cannot be told apart from a real count of 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("slot_count")]
        public int SlotCount { get; set; }

        [Newtonsoft.Json.JsonProperty("is_browser_source_audio_enabled")]
        public bool IsBrowserSourceAudioEnabled { get; set; }

        /// <summary>
        /// Kept as the raw layout name; no set of values is enforced.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("group_layout")]
        public required string GroupLayout { get; set; }
    }
}
