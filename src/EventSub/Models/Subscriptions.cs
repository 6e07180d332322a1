namespace Twitch.API.EventSub.Models
{
    public class ChannelSubscribeEvent : ChannelUserEvent
    {
        /// <summary>
        /// 1000 / 2000 / 3000
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tier")]
        public required string Tier { get; set; }

        [Newtonsoft.Json.JsonProperty("is_gift")]
        public bool IsGift { get; set; }
    }

    /// <summary>
    /// Same fields as a new subscription.
    /// </summary>
    public class ChannelSubscriptionEndEvent : ChannelSubscribeEvent
    {
    }

    /// <summary>
    /// The user fields are null when the gift is anonymous.
    /// </summary>
    public class ChannelSubscriptionGiftEvent : ChannelEvent
    {
        [Newtonsoft.Json.JsonProperty("user_id")]
        public string? UserId { get; set; }

        [Newtonsoft.Json.JsonProperty("user_login")]
        public string? UserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("user_name")]
        public string? UserName { get; set; }

        [Newtonsoft.Json.JsonProperty("total")]
        public int Total { get; set; }

        [Newtonsoft.Json.JsonProperty("tier")]
        public required string Tier { get; set; }

        /// <summary>
        /// Null when the gift is anonymous or the user chose not to share it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cumulative_total")]
        public int? CumulativeTotal { get; set; }

        [Newtonsoft.Json.JsonProperty("is_anonymous")]
        public bool IsAnonymous { get; set; }
    }

    public class ChannelSubscriptionMessageEvent : ChannelUserEvent
    {
        [Newtonsoft.Json.JsonProperty("tier")]
        public required string Tier { get; set; }

        [Newtonsoft.Json.JsonProperty("message")]
        public required SubscriptionMessage Message { get; set; }

        [Newtonsoft.Json.JsonProperty("cumulative_months")]
        public int CumulativeMonths { get; set; }

        /// <summary>
        /// Null when the user chose not to share the streak.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("streak_months")]
        public int? StreakMonths { get; set; }

        [Newtonsoft.Json.JsonProperty("duration_months")]
        public int DurationMonths { get; set; }
    }

    public class SubscriptionMessage
    {
        [Newtonsoft.Json.JsonProperty("text")]
        public required string Text { get; set; }

        [Newtonsoft.Json.JsonProperty("emotes")]
        public SubscriptionMessageEmote[] Emotes { get; set; } = [];
    }

    /// <summary>
    /// Begin and End are character positions of the emote within the text.
    /// </summary>
    public class SubscriptionMessageEmote
    {
        [Newtonsoft.Json.JsonProperty("begin")]
        public int Begin { get; set; }

        [Newtonsoft.Json.JsonProperty("end")]
        public int End { get; set; }

        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }
    }
}
