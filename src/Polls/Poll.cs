namespace Twitch.API.Polls;

using Newtonsoft.Json;

/// <summary>
/// A poll on the broadcaster's channel.
/// </summary>
public class Poll
{
    /// <summary>
    /// ID of the poll.
    /// </summary>
    [JsonProperty("id")]
    public required string Id { get; set; }

    /// <summary>
    /// ID of the broadcaster whose channel the poll is running on.
    /// </summary>
    [JsonProperty("broadcaster_id")]
    public required string BroadcasterId { get; set; }

    /// <summary>
    /// Login of the broadcaster whose channel the poll is running on.
    /// </summary>
    [JsonProperty("broadcaster_login")]
    public required string BroadcasterLogin { get; set; }

    /// <summary>
    /// Display name of the broadcaster whose channel the poll is running on.
    /// </summary>
    [JsonProperty("broadcaster_name")]
    public required string BroadcasterName { get; set; }

    /// <summary>
    /// The question that viewers are voting on.
    /// </summary>
    [JsonProperty("title")]
    public required string Title { get; set; }

    /// <summary>
    /// An array of choices that viewers may select when voting.
    /// </summary>
    [JsonProperty("choices")]
    public PollChoice[] Choices { get; set; } = [];

    /// <summary>
    /// Indicates whether viewers may cast additional votes using Channel Points.
    /// </summary>
    [JsonProperty("channel_points_voting")]
    public ChannelPointsVoting ChannelPointsVoting { get; set; } = new();

    /// <summary>
    /// The poll's status.
    /// </summary>
    [JsonProperty("status")]
    public required string Status { get; set; }

    /// <summary>
    /// The length of time the poll is active for, in seconds.
    /// </summary>
    [JsonProperty("duration")]
    public int Duration { get; set; }

    /// <summary>
    /// The UTC date and time of when the poll began.
    /// </summary>
    [JsonProperty("started_at")]
    public required string StartedAt { get; set; }

    /// <summary>
    /// The UTC date and time of when the poll ended.
    /// </summary>
    [JsonProperty("ended_at")]
    public string? EndedAt { get; set; }
}

/// <summary>
/// A single poll choice.
/// </summary>
public class PollChoice
{
    /// <summary>
    /// ID for the choice.
    /// </summary>
    [JsonProperty("id")]
    public required string Id { get; set; }

    /// <summary>
    /// Text displayed for the choice.
    /// </summary>
    [JsonProperty("title")]
    public required string Title { get; set; }

    /// <summary>
    /// Total number of votes received for the choice.
    /// </summary>
    [JsonProperty("votes")]
    public int Votes { get; set; }

    /// <summary>
    /// The number of votes received via Channel Points.
    /// </summary>
    [JsonProperty("channel_points_votes")]
    public int ChannelPointsVotes { get; set; }
}

/// <summary>
/// Represents whether viewers may cast additional votes using Channel Points and the cost per vote.
/// </summary>
public class ChannelPointsVoting
{
    /// <summary>
    /// If the broadcaster has enabled Channel Points voting during a poll.
    /// </summary>
    [JsonProperty("is_enabled")]
    public bool IsEnabled { get; set; }

    /// <summary>
    /// The number of Channel Points required to vote once with Channel Points.
    /// </summary>
    [JsonProperty("amount_per_vote")]
    public int AmountPerVote { get; set; }
}
