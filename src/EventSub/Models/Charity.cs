/*
 * Maps charity donation and campaign payloads for Newtonsoft.Json. CharityEvent holds the
 * charity's own keys. The donation event adds broadcaster_user_ and user_ keys and one amount. The
 * campaign events instead use broadcaster_ keys with a current and a target amount, and start and
 * stop differ only by one timestamp. Every amount is a CharityAmount, which stores an integer of
 * minor units together with its scale.
 */
namespace Twitch.API.EventSub.Models
{
    /// <summary>
    /// The charity the campaign or donation is for.
    /// </summary>
    public abstract class CharityEvent
    {
        /// <summary>
        /// Read from the event's own id key; in a donation it sits beside a separate CampaignId.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("charity_name")]
        public required string CharityName { get; set; }

        [Newtonsoft.Json.JsonProperty("charity_description")]
        public required string CharityDescription { get; set; }

        [Newtonsoft.Json.JsonProperty("charity_logo")]
        public required string CharityLogo { get; set; }

        [Newtonsoft.Json.JsonProperty("charity_website")]
        public required string CharityWebsite { get; set; }
    }

    public class CharityDonationEvent : CharityEvent
    {
        [Newtonsoft.Json.JsonProperty("campaign_id")]
        public required string CampaignId { get; set; }

        /// <summary>
        /// Donations use the broadcaster_user_ keys, unlike the campaign events below, so this
        /// class declares its own broadcaster fields instead of inheriting them.
        /// </summary>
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
        /// The donated sum, as minor units plus decimal places; see CharityAmount.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("amount")]
        public required CharityAmount Amount { get; set; }
    }

    /// <summary>
    /// Campaign events name the broadcaster without the "user" infix that other events use.
    /// </summary>
    public class CharityCampaignProgressEvent : CharityEvent
    {
        [Newtonsoft.Json.JsonProperty("broadcaster_id")]
        public required string BroadcasterId { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_login")]
        public required string BroadcasterLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("broadcaster_name")]
        public required string BroadcasterName { get; set; }

        /// <summary>
        /// To compare CurrentAmount with TargetAmount, scale each by its own DecimalPlaces;
        /// comparing the raw Value fields is only valid when both scales match.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("current_amount")]
        public required CharityAmount CurrentAmount { get; set; }

        [Newtonsoft.Json.JsonProperty("target_amount")]
        public required CharityAmount TargetAmount { get; set; }
    }

    /// <summary>
    /// Inherits the charity, broadcaster and both amounts; only the start time is added.
    /// </summary>
    public class CharityCampaignStartEvent : CharityCampaignProgressEvent
    {
        [Newtonsoft.Json.JsonProperty("started_at")]
        public required string StartedAt { get; set; }
    }

    /// <summary>
    /// Like the start event, but carrying the stop time.
    /// </summary>
    public class CharityCampaignStopEvent : CharityCampaignProgressEvent
    {
        [Newtonsoft.Json.JsonProperty("stopped_at")]
        public required string StoppedAt { get; set; }
    }

    /// <summary>
    /// Value is in the currency's minor units: 1550 with DecimalPlaces 2 is 15.50.
    /// </summary>
    public class CharityAmount
    {
        /// <summary>
        /// A long of minor units; divide by 10 raised to DecimalPlaces to get the amount, for
        /// example 5000 with 2 places gives 50.00.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("value")]
        public long Value { get; set; }

        /// <summary>
        /// The power of ten to divide Value by; 0 makes Value a whole-unit amount.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("decimal_places")]
        public int DecimalPlaces { get; set; }

        /// <summary>
        /// ISO-4217 code, such as USD.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("currency")]
        public required string Currency { get; set; }
    }
}
