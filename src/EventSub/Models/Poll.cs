/*
 * Maps the JSON of poll events onto typed objects by Newtonsoft.Json property names. An abstract
 * base holds what all three events share. The progress event inherits the begin event unchanged,
 * so it also reads ends_at. The end event derives from the base instead, so it reads status and
 * ended_at but not ends_at.
 */
namespace Twitch.API.EventSub.Models
{
    /// <summary>
    /// The fields that every poll event carries.
    /// </summary>
    public abstract class ChannelPollEvent : ChannelEvent
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("title")]
        public required string Title { get; set; }

        [Newtonsoft.Json.JsonProperty("choices")]
        public ChannelPollChoice[] Choices { get; set; } = [];

        /// <summary>
        /// Preset to a new instance with IsEnabled false and AmountPerVote 0, so the property is
        /// non-null when the JSON has no such key; the same holds for ChannelPointsVoting.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bits_voting")]
        public ChannelPollVoting BitsVoting { get; set; } = new();

        [Newtonsoft.Json.JsonProperty("channel_points_voting")]
        public ChannelPollVoting ChannelPointsVoting { get; set; } = new();

        /// <summary>
        /// Kept as the raw JSON string, like every timestamp in these classes; nothing here parses
        /// it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("started_at")]
        public required string StartedAt { get; set; }
    }

    public class ChannelPollBeginEvent : ChannelPollEvent
    {
        [Newtonsoft.Json.JsonProperty("ends_at")]
        public required string EndsAt { get; set; }
    }

    public class ChannelPollProgressEvent : ChannelPollBeginEvent
    {
    }

    public class ChannelPollEndEvent : ChannelPollEvent
    {
        /// <summary>
        /// completed / archived / terminated
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status")]
        public required string Status { get; set; }

        [Newtonsoft.Json.JsonProperty("ended_at")]
        public required string EndedAt { get; set; }
    }

    /// <summary>
    /// The vote counts stay 0 in the begin event, which carries none.
    /// </summary>
    public class ChannelPollChoice
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("title")]
        public required string Title { get; set; }

        /// <summary>
        /// Reads as 0 when the key is absent, so a 0 here cannot tell a missing count from a real
        /// zero.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bits_votes")]
        public int BitsVotes { get; set; }

        [Newtonsoft.Json.JsonProperty("channel_points_votes")]
        public int ChannelPointsVotes { get; set; }

        [Newtonsoft.Json.JsonProperty("votes")]
        public int Votes { get; set; }
    }

    public class ChannelPollVoting
    {
        [Newtonsoft.Json.JsonProperty("is_enabled")]
        public bool IsEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("amount_per_vote")]
        public int AmountPerVote { get; set; }
    }
}
