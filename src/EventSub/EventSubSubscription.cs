using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Twitch.API.EventSub
{
    /// <summary>
    /// One subscription entry as the platform returns it. Condition and transport are left as raw
    /// JSON, because their shape depends on the subscription type and the transport.
    /// </summary>
    public class EventSubSubscription
    {
        // The ID of the subscription.
        [JsonProperty("id")]
        public required string Id { get; set; }

        // The subscription's status
        [JsonProperty("status")]
        public required string Status { get; set; }

        // The type of event subscription.
        [JsonProperty("type")]
        public required string Type { get; set; }

        // The version number that identifies the definition of the subscription's data
        [JsonProperty("version")]
        public required string Version { get; set; }

        // The subscriptions cost against the subscriber's limit
        [JsonProperty("cost")]
        public int Cost { get; set; }

        // The subscriptions's parameters/conditions under which events are emitted
        [JsonProperty("condition")]
        public JToken Condition { get; set; } = JValue.CreateNull();

        // UTC date and time when the subscription was created, as an RFC3339 string
        [JsonProperty("created_at")]
        public required string CreatedAt { get; set; }

        // The transport details used to send the notifications
        [JsonProperty("transport")]
        public JToken Transport { get; set; } = JValue.CreateNull();
    }
}
