/*
 * Fetches user records by any mix of IDs and logins through the client's authenticated send and
 * returns the data array directly.
 */
using Twitch.Utils;

namespace Twitch.API.Users;

public class Users
{
    private const string BaseUrl = "https://api.twitch.tv/helix/users";

    private readonly Twitch _client;

    public Users(Twitch client)
    {
        _client = client;
    }

    public async Task<User[]> GetUsersAsync(string[]? ids = null, string[]? logins = null)
    {
        QueryStringBuilder query = new();

        if (ids != null)
            foreach (string id in ids)
                query.Add("id", id);

        if (logins != null)
            foreach (string login in logins)
                query.Add("login", login);

        // With no IDs or logins, the bare URL is sent without a trailing "?"; for example, ids
        // ["1","2"] produce "?id=1&id=2".
        string url = query.Count > 0
            ? $"{BaseUrl}?{query}"
            : BaseUrl;

        using HttpRequestMessage request = new(HttpMethod.Get, url);
        GetUsersResponse response = await _client.SendAsync<GetUsersResponse>(request);
        return response.Data;
    }
}
