/*
 * Models for the users endpoint: each User maps the service's snake_case JSON fields to
 * properties, and the wrapper holds the data array that GetUsersAsync unwraps.
 */
namespace Twitch.API.Users;

using Newtonsoft.Json;

public class User
{
    [JsonProperty("id")]
    public required string Id { get; set; }

    [JsonProperty("login")]
    public required string Login { get; set; }

    [JsonProperty("display_name")]
    public required string DisplayName { get; set; }

    [JsonProperty("type")]
    public string Type { get; set; } = "";

    [JsonProperty("broadcaster_type")]
    public string BroadcasterType { get; set; } = "";

    [JsonProperty("description")]
    public string Description { get; set; } = "";

    [JsonProperty("profile_image_url")]
    public string ProfileImageUrl { get; set; } = "";

    [JsonProperty("offline_image_url")]
    public string OfflineImageUrl { get; set; } = "";

    /// <summary>
    /// This field is nullable, unlike the other text fields that default to "", so when the email
    /// is absent from the JSON it stays null.
    /// </summary>
    [JsonProperty("email")]
    public string? Email { get; set; }

    [JsonProperty("created_at")]
    public required string CreatedAt { get; set; }
}

internal class GetUsersResponse
{
    [JsonProperty("data")]
    public User[] Data { get; set; } = [];
}
