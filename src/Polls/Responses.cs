namespace Twitch.API.Polls;

using Newtonsoft.Json;

/// <summary>
/// Response wrapper for poll operations that return a single poll in data[0].
/// </summary>
internal class PollResponse
{
    /// <summary>
    /// Create and end operations return the poll as the single element of this array.
    /// </summary>
    [JsonProperty("data")]
    public Poll[] Data { get; set; } = [];
}

/// <summary>
/// Response from getting polls with pagination information.
/// </summary>
public class GetPollsResponse
{
    [JsonProperty("data")]
    public Poll[] Data { get; set; } = [];

    /// <summary>
    /// Cursor is null when there are no further pages.
    /// </summary>
    [JsonProperty("pagination")]
    public PollPagination Pagination { get; set; } = new();
}

/// <summary>
/// Pagination information for getting polls.
/// </summary>
public class PollPagination
{
    /// <summary>
    /// Pass this value as "after" to fetch the next page.
    /// </summary>
    [JsonProperty("cursor")]
    public string? Cursor { get; set; }
}
