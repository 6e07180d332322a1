/*
 * Stream offline event: only the broadcaster's id, login and name, each a required string mapped
 * by its JsonProperty key.
 */
namespace Twitch.API.EventSub.Models
{
    public class StreamOfflineEvent
    {
        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }
    }
}
