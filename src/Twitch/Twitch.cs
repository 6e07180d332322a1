/*
 * Central client that owns the HttpClient and token manager and creates each API area object on
 * demand. API classes build an HttpRequestMessage and pass it to SendAsync, which picks a token,
 * adds the Authorization and Client-Id headers, sends the request and turns any failure into a
 * TwitchApiException. ActiveUser is shared state: HasValidTokenAsync can set it, and SendAsync
 * reads it to choose whose token to use.
 */
namespace Twitch;

public class Twitch
{
    private const string ValidateUrl = "https://id.twitch.tv/oauth2/validate";

    private readonly TwitchOptions _options;
    private readonly HttpClient _httpClient;
    private readonly API.Auth.TokenManager _tokenManager;

    internal HttpClient HttpClient => _httpClient;
    internal string ClientId => _options.ClientId;
    internal API.Auth.TokenManager TokenManager => _tokenManager;

    public string? ActiveUser { get; set; }
    public string? ActiveUserId { get; set; }

    private API.Auth.Auth? _auth;
    /// <summary>
    /// Each area object is created on first access and reused afterwards, and all of them send
    /// through this same client.
    /// </summary>
    public API.Auth.Auth Auth => _auth ??= new API.Auth.Auth(this);

    private API.Users.Users? _users;
    public API.Users.Users Users => _users ??= new API.Users.Users(this);

    private API.Chat.Chat? _chat;
    public API.Chat.Chat Chat => _chat ??= new API.Chat.Chat(this);

    private API.ChannelPoints.ChannelPoints? _channelPoints;
    public API.ChannelPoints.ChannelPoints ChannelPoints => _channelPoints ??= new API.ChannelPoints.ChannelPoints(this);

    private API.Polls.Polls? _polls;
    public API.Polls.Polls Polls => _polls ??= new API.Polls.Polls(this);

    private API.EventSub.EventSubDispatcher? _eventSub;
    public API.EventSub.EventSubDispatcher EventSub => _eventSub ??= new API.EventSub.EventSubDispatcher(this);

    public Twitch(TwitchOptions options) : this(options, new HttpClient())
    {
    }

    internal Twitch(TwitchOptions options, HttpClient httpClient)
    {
        _options = options;
        _httpClient = httpClient;
        // Without a cache in the options, tokens live only in memory for the lifetime of this
        // client.
        API.Auth.ITokenCache cache = options.TokenCache ?? new API.Auth.MemoryTokenCache();
        _tokenManager = new(cache, httpClient, options.ClientId, options.ClientSecret, options.AutoRefresh);
    }

    public async Task<bool> HasValidTokenAsync(string? user = null, string tokenKind = "user")
    {
        string? lookup = user ?? ActiveUser;
        // A user token is looked up only when the kind is "user" and a login is known; any other
        // kind, or "user" with no login, falls back to the app token.
        API.Auth.Tokens? tokens = tokenKind == "user" && lookup != null
            ? await _tokenManager.GetUserTokenAsync(_options.ClientId, lookup)
            : await _tokenManager.GetAppTokenAsync(_options.ClientId);

        // A missing or expired token returns false and leaves ActiveUser and ActiveUserId
        // unchanged.
        if (tokens is null || API.Auth.TokenManager.IsExpired(tokens))
            return false;

        // A valid token's login and user ID become active, so later SendAsync calls use that
        // user's token.
        SetActiveUserFromToken(tokens);
        return true;
    }

    internal async Task<API.Auth.ValidateTokenResponse> ValidateTokenAsync(string accessToken)
    {
        using HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, ValidateUrl);
        // Token validation uses the "OAuth" scheme, unlike the "Bearer" scheme that SendAsync puts
        // on API calls.
        request.Headers.Add("Authorization", "OAuth " + accessToken);

        HttpResponseMessage response = await _httpClient.SendAsync(request);
        if (!response.IsSuccessStatusCode)
            throw await API.TwitchApiException.FromResponseAsync(response);

        string json = await response.Content.ReadAsStringAsync();
        return Newtonsoft.Json.JsonConvert.DeserializeObject<API.Auth.ValidateTokenResponse>(json)
            ?? throw new InvalidOperationException("Failed to deserialize validate token response.");
    }

    internal async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, string tokenKind = "user")
    {
        // Uses the same selection as HasValidTokenAsync, so a "user" request with no ActiveUser is
        // sent with the app token.
        API.Auth.Tokens? tokens = tokenKind == "user" && ActiveUser != null
            ? await _tokenManager.GetUserTokenAsync(_options.ClientId, ActiveUser)
            : await _tokenManager.GetAppTokenAsync(_options.ClientId);

        // The message names the requested kind, even when the app token was the one actually
        // looked up.
        if (tokens == null)
            throw new InvalidOperationException($"No valid {tokenKind} access token available.");

        request.Headers.Add("Authorization", "Bearer " + tokens.AccessToken);
        request.Headers.Add("Client-Id", _options.ClientId);

        HttpResponseMessage response = await _httpClient.SendAsync(request);
        // Any non-success status becomes a TwitchApiException carrying the service's code and
        // message; the failed response is released once read.
        if (!response.IsSuccessStatusCode)
        {
            using (response)
                throw await API.TwitchApiException.FromResponseAsync(response);
        }

        // The caller owns the successful response and must dispose it; SendAsync<T> does this with
        // its using declaration.
        return response;
    }

    internal async Task<T> SendAsync<T>(HttpRequestMessage request, string tokenKind = "user")
    {
        using HttpResponseMessage response = await SendAsync(request, tokenKind);
        string jsonResponse = await response.Content.ReadAsStringAsync();

        // The pattern also rejects a null result, such as a body of just "null", not only a wrong
        // type.
        if (Newtonsoft.Json.JsonConvert.DeserializeObject<T>(jsonResponse) is not T result)
            throw new InvalidOperationException("Failed to deserialize response.");

        return result;
    }

    private void SetActiveUserFromToken(API.Auth.Tokens token)
    {
        // Only non-null values overwrite, so a token lacking a login keeps the previous active
        // user.
        if (token.Login != null)
            ActiveUser = token.Login;
        if (token.UserId != null)
            ActiveUserId = token.UserId;
    }
}
