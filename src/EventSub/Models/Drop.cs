/*
 * Maps the entitlement objects of a drop grant notification for Newtonsoft.Json. Each
 * DropEntitlementGrantEvent pairs its own id with a nested DropEntitlement, which holds the
 * organization, category, campaign, user, entitlement and benefit keys.
 */
namespace Twitch.API.EventSub.Models
{
    /// <summary>
    /// One entitlement of the batch that a drop.entitlement.grant notification carries.
    /// </summary>
    public class DropEntitlementGrantEvent
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        /// <summary>
        /// The fields are nested under data instead of sitting at the top level, so read them
        /// through this property.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("data")]
        public required DropEntitlement Data { get; set; }
    }

    public class DropEntitlement
    {
        [Newtonsoft.Json.JsonProperty("organization_id")]
        public required string OrganizationId { get; set; }

        [Newtonsoft.Json.JsonProperty("category_id")]
        public required string CategoryId { get; set; }

        [Newtonsoft.Json.JsonProperty("category_name")]
        public required string CategoryName { get; set; }

        [Newtonsoft.Json.JsonProperty("campaign_id")]
        public required string CampaignId { get; set; }

        [Newtonsoft.Json.JsonProperty("user_id")]
        public required string UserId { get; set; }

        [Newtonsoft.Json.JsonProperty("user_login")]
        public required string UserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("user_name")]
        public required string UserName { get; set; }

        [Newtonsoft.Json.JsonProperty("entitlement_id")]
        public required string EntitlementId { get; set; }

        [Newtonsoft.Json.JsonProperty("benefit_id")]
        public required string BenefitId { get; set; }

        /// <summary>
        /// Kept as a string, so callers parse it themselves when they need a time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("created_at")]
        public required string CreatedAt { get; set; }
    }
}
