namespace Twitch.API.EventSub.Models
{
    public class ConduitShardDisabledEvent
    {
        [Newtonsoft.Json.JsonProperty("conduit_id")]
        public required string ConduitId { get; set; }

        [Newtonsoft.Json.JsonProperty("shard_id")]
        public required string ShardId { get; set; }

        /// <summary>
        /// The reason the shard was disabled, such as websocket_disconnected or
        /// webhook_callback_verification_failed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status")]
        public required string Status { get; set; }

        [Newtonsoft.Json.JsonProperty("transport")]
        public required ConduitShardTransport Transport { get; set; }
    }

    /// <summary>
    /// Callback is set for a webhook shard; SessionId and the two times for a websocket shard.
    /// </summary>
    public class ConduitShardTransport
    {
        /// <summary>
        /// webhook / websocket
        /// </summary>
        [Newtonsoft.Json.JsonProperty("method")]
        public required string Method { get; set; }

        [Newtonsoft.Json.JsonProperty("callback")]
        public string? Callback { get; set; }

        [Newtonsoft.Json.JsonProperty("session_id")]
        public string? SessionId { get; set; }

        [Newtonsoft.Json.JsonProperty("connected_at")]
        public string? ConnectedAt { get; set; }

        [Newtonsoft.Json.JsonProperty("disconnected_at")]
        public string? DisconnectedAt { get; set; }
    }
}
