namespace Twitch.API.Polls;

using Newtonsoft.Json;

/// <summary>
/// Request for creating a new poll via the API.
/// </summary>
public class CreatePollRequest
{
    /// <summary>
    /// The broadcaster's ID.
    /// </summary>
    [JsonProperty("broadcaster_id")]
    public required string BroadcasterId { get; set; }

    /// <summary>
    /// The question that viewers will vote on.
    /// </summary>
    [JsonProperty("title")]
    public required string Title { get; set; }

    /// <summary>
    /// An array of choices that viewers may select when voting.
    /// </summary>
    [JsonProperty("choices")]
    public required CreatePollChoice[] Choices { get; set; }

    /// <summary>
    /// The length of time (in seconds) that the poll will run for.
    /// </summary>
    [JsonProperty("duration")]
    public required int Duration { get; set; }

    /// <summary>
    /// Indicates if viewers may cast additional votes using Channel Points.
    /// </summary>
    [JsonProperty("channel_points_voting", NullValueHandling = NullValueHandling.Ignore)]
    public CreateChannelPointsVoting? ChannelPointsVoting { get; set; }
}

/// <summary>
/// A choice for a poll when creating it via the API.
/// </summary>
public class CreatePollChoice
{
    /// <summary>
    /// The text displayed in the poll choice.
    /// </summary>
    [JsonProperty("title")]
    public required string Title { get; set; }
}

/// <summary>
/// Channel Points voting settings when creating a poll via the API.
/// </summary>
public class CreateChannelPointsVoting
{
    /// <summary>
    /// Indicates if viewers may cast additional votes using Channel Points. The default is false.
    /// </summary>
    [JsonProperty("is_enabled")]
    public bool IsEnabled { get; set; }

    /// <summary>
    /// The number of Channel Points required to vote once with Channel Points.
    /// </summary>
    [JsonProperty("amount_per_vote")]
    public int AmountPerVote { get; set; }
}

/// <summary>
/// Request for ending a poll via the API.
/// </summary>
internal class EndPollRequest
{
    /// <summary>
    /// Serialized as the PATCH body sent to end a poll.
    /// </summary>
    [JsonProperty("broadcaster_id")]
    public required string BroadcasterId { get; set; }

    [JsonProperty("id")]
    public required string Id { get; set; }

    /// <summary>
    /// Sent as given; the value is not checked here.
    /// </summary>
    [JsonProperty("status")]
    public required string Status { get; set; }
}
