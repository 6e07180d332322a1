using System;

namespace Twitch.API.EventSub.Models
{
    /// <summary>
    /// A user granted the client access; all identity fields are required.
    /// </summary>
    public class UserAuthorizationGrantEvent
    {
        /// <summary>
        /// The client ID that a user granted permission to.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("client_id")]
        public required string ClientId { get; set; }

        /// <summary>
        /// The user's ID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("user_id")]
        public required string UserId { get; set; }

        /// <summary>
        /// The user's login name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("user_login")]
        public required string UserLogin { get; set; }

        /// <summary>
        /// The user's display name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("user_name")]
        public required string UserName { get; set; }
    }

    /// <summary>
    /// A user revoked access; the login and display name are nullable, so code reading them must
    /// handle null.
    /// </summary>
    public class UserAuthorizationRevokeEvent
    {
        /// <summary>
        /// The client ID that a user revoked access from.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("client_id")]
        public required string ClientId { get; set; }

        /// <summary>
        /// The user ID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("user_id")]
        public required string UserId { get; set; }

        /// <summary>
        /// The user's login name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("user_login")]
        public string? UserLogin { get; set; }

        /// <summary>
        /// The user's display name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("user_name")]
        public string? UserName { get; set; }
    }

    /// <summary>
    /// Profile change; Email is null without the email permission, while EmailVerified still reads
    /// false when absent.
    /// </summary>
    public class UserUpdateEvent
    {
        /// <summary>
        /// The user ID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("user_id")]
        public required string UserId { get; set; }

        /// <summary>
        /// The user's login name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("user_login")]
        public required string UserLogin { get; set; }

        /// <summary>
        /// The user's display name.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("user_name")]
        public required string UserName { get; set; }

        /// <summary>
        /// The user's email address. Is null if the user didn't grant the user:read:email permission.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("email")]
        public string? Email { get; set; }

        /// <summary>
        /// A Boolean value that determines whether Twitch has verified the user's email address.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("email_verified")]
        public bool EmailVerified { get; set; }

        /// <summary>
        /// The user's profile description.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("description")]
        public required string Description { get; set; }
    }

    /// <summary>
    /// A whisper between two users; the text sits in the nested Whisper object, not on this class.
    /// </summary>
    public class UserWhisperMessageEvent
    {
        /// <summary>
        /// The ID of the user sending the whisper.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("from_user_id")]
        public required string FromUserId { get; set; }

        /// <summary>
        /// The login of the user sending the whisper.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("from_user_login")]
        public required string FromUserLogin { get; set; }

        /// <summary>
        /// The display name of the user sending the whisper.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("from_user_name")]
        public required string FromUserName { get; set; }

        /// <summary>
        /// The ID of the user receiving the whisper.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("to_user_id")]
        public required string ToUserId { get; set; }

        /// <summary>
        /// The login of the user receiving the whisper.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("to_user_login")]
        public required string ToUserLogin { get; set; }

        /// <summary>
        /// The display name of the user receiving the whisper.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("to_user_name")]
        public required string ToUserName { get; set; }

        /// <summary>
        /// A unique ID of the whisper.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("whisper_id")]
        public required string WhisperId { get; set; }

        /// <summary>
        /// The whisper.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("whisper")]
        public required WhisperBody Whisper { get; set; }
    }

    /// <summary>
    /// Wrapper matching the nested whisper object of the payload.
    /// </summary>
    public class WhisperBody
    {
        /// <summary>
        /// The body of the whisper message.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("text")]
        public required string Text { get; set; }
    }
}
