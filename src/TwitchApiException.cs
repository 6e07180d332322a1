namespace Twitch.API;

using Newtonsoft.Json;

public class TwitchApiException : Exception
{
    public int StatusCode { get; }

    public TwitchApiException(int statusCode, string message) : base(message)
    {
        StatusCode = statusCode;
    }

    /// <summary>
    /// Prefers the status and message from the JSON error body; if the body is absent or not JSON,
    /// falls back to the HTTP status and reason phrase.
    /// </summary>
    internal static async Task<TwitchApiException> FromResponseAsync(HttpResponseMessage response)
    {
        string json = await response.Content.ReadAsStringAsync();
        TwitchErrorResponse? error = TwitchErrorResponse.Parse(json);
        // A body without "status" leaves it null, so the HTTP status is used.
        int statusCode = error?.Status ?? (int)response.StatusCode;
        string message = error?.Message ?? response.ReasonPhrase ?? "Unknown error";
        return new TwitchApiException(statusCode, message);
    }
}

internal class TwitchErrorResponse
{
    [JsonProperty("status")]
    public int? Status { get; set; }

    [JsonProperty("message")]
    public string Message { get; set; } = "";

    /// <summary>
    /// Null when the body is not JSON, such as a gateway's HTML or plain text error page.
    /// </summary>
    internal static TwitchErrorResponse? Parse(string json)
    {
        try
        {
            return JsonConvert.DeserializeObject<TwitchErrorResponse>(json);
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
