using Twitch.Utils;

namespace Twitch.API.Polls;

using System.Text;
using Newtonsoft.Json;

/// <summary>
/// Handles all poll-related API operations.
/// </summary>
public class Polls
{
    /// <summary>
    /// Create, list and end all share this URL, differing only by method.
    /// </summary>
    private const string BaseUrl = "https://api.twitch.tv/helix/polls";

    private readonly Twitch _client;

    public Polls(Twitch client)
    {
        _client = client;
    }

    /// <summary>
    /// Creates a poll that viewers can vote on.
    /// </summary>
    /// <param name="poll">The poll request to create.</param>
    /// <returns>The created poll.</returns>
    public async Task<Poll> CreatePollAsync(CreatePollRequest poll)
    {
        // Null ChannelPointsVoting is omitted from the body rather than sent as null.
        string jsonContent = JsonConvert.SerializeObject(poll);
        using HttpRequestMessage request = new(HttpMethod.Post, BaseUrl)
        {
            Content = new StringContent(jsonContent, Encoding.UTF8, "application/json")
        };

        PollResponse response = await _client.SendAsync<PollResponse>(request);
        // Indexes the first element unchecked, so an empty data array throws
        // IndexOutOfRangeException.
        return response.Data[0];
    }

    /// <summary>
    /// Get a list of polls that the broadcaster created.
    /// </summary>
    /// <param name="broadcasterId">The broadcaster whose channel to get the polls from.</param>
    /// <param name="ids">A list of IDs that identify the polls to return.</param>
    /// <param name="first">The maximum number of items to return per page in the response.</param>
    /// <param name="after">The cursor used to get the next page of results.</param>
    /// <returns>A paginated response with polls and pagination cursor.</returns>
    public async Task<GetPollsResponse> GetPollsAsync(string broadcasterId, string[]? ids = null, int? first = null, string? after = null)
    {
        QueryStringBuilder query = new();
        // broadcaster_id always comes first, so the URL always has a query and needs no empty
        // check.
        query.Add("broadcaster_id", broadcasterId);

        if (ids != null)
            foreach (string id in ids)
                query.Add("id", id);

        // Formatted with the current culture; for an int this gives plain digits, e.g. 20 becomes
        // "20".
        if (first.HasValue)
            query.Add("first", first.Value.ToString());

        // An empty string still adds "after=" to the query; only null leaves it out.
        if (after != null)
            query.Add("after", after);

        string url = $"{BaseUrl}?{query}";
        using HttpRequestMessage request = new(HttpMethod.Get, url);

        // Returns the whole wrapper so callers can read Pagination.Cursor for paging.
        return await _client.SendAsync<GetPollsResponse>(request);
    }

    /// <summary>
    /// Ends a poll that's currently active and returns a single poll with final results.
    /// </summary>
    /// <param name="broadcasterId">The broadcaster running the poll.</param>
    /// <param name="pollId">The ID of the poll to update.</param>
    /// <param name="status">The status to set the poll to. Can be TERMINATED or ARCHIVED.</param>
    /// <returns>The updated poll.</returns>
    public async Task<Poll> EndPollAsync(string broadcasterId, string pollId, string status = "TERMINATED")
    {
        // Status is sent as given, defaulting to TERMINATED.
        EndPollRequest endPoll = new()
        {
            BroadcasterId = broadcasterId,
            Id = pollId,
            Status = status
        };

        string jsonContent = JsonConvert.SerializeObject(endPoll);
        using HttpRequestMessage request = new(HttpMethod.Patch, BaseUrl)
        {
            Content = new StringContent(jsonContent, Encoding.UTF8, "application/json")
        };

        PollResponse response = await _client.SendAsync<PollResponse>(request);
        // An empty data array throws IndexOutOfRangeException here as well.
        return response.Data[0];
    }
}
