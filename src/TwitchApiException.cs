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
    /// Prefers the status and message from the JSON error body; if the body is absent, falls back
    /// to the HTTP status and reason phrase.
    /// </summary>
    internal static async Task<TwitchApiException> FromResponseAsync(HttpResponseMessage response)
    {
        string json = await response.Content.ReadAsStringAsync();
        TwitchErrorResponse? error = JsonConvert.DeserializeObject<TwitchErrorResponse>(json);
        // A body without "status" yields 0, so the HTTP status is used only when deserialization
        // returns null.
        int statusCode = error?.Status ?? (int)response.StatusCode;
        string message = error?.Message ?? response.ReasonPhrase ?? "Unknown error";
        return new TwitchApiException(statusCode, message);
    }
}

internal class TwitchErrorResponse
{
    [JsonProperty("status")]
    public int Status { get; set; }

    [JsonProperty("message")]
    public string Message { get; set; } = "";
}
