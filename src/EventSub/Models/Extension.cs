/*
 * Maps an extension bits transaction event: the user and the broadcaster by id, login and name,
 * plus the product bought, nested as ExtensionProduct. Every identity field is a required string;
 * Bits and InDevelopment fall back to 0 and false when their keys are missing.
 */
namespace Twitch.API.EventSub.Models
{
    public class ExtensionBitsTransactionCreateEvent
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("extension_client_id")]
        public required string ExtensionClientId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
        public required string BroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
        public required string BroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
        public required string BroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("user_id")]
        public required string UserId { get; set; }

        [Newtonsoft.Json.JsonProperty("user_login")]
        public required string UserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("user_name")]
        public required string UserName { get; set; }

        /// <summary>
        /// Has no initializer, so no product object exists unless the JSON supplies one.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("product")]
        public required ExtensionProduct Product { get; set; }
    }

    public class ExtensionProduct
    {
        [Newtonsoft.Json.JsonProperty("name")]
        public required string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("sku")]
        public required string Sku { get; set; }

        /// <summary>
        /// A missing bits key reads as 0, the same as an explicit zero.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bits")]
        public int Bits { get; set; }

        [Newtonsoft.Json.JsonProperty("in_development")]
        public bool InDevelopment { get; set; }
    }
}
