namespace Twitch.API.EventSub.Models;

/// <summary>
/// Events that contain information when a user has been banned/unbanned from a broadcaster's chat.
/// https://dev.twitch.tv/docs/eventsub/eventsub-subscription-types/#channelban
/// </summary>
public class ChannelBanEvent
{
	[Newtonsoft.Json.JsonProperty("user_id")]
	public required string UserId { get; set; }

	[Newtonsoft.Json.JsonProperty("user_login")]
	public required string UserLogin { get; set; }

	[Newtonsoft.Json.JsonProperty("user_name")]
	public required string UserName { get; set; }

	[Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
	public required string BroadcasterUserId { get; set; }

	[Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
	public required string BroadcasterUserLogin { get; set; }

	[Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
	public required string BroadcasterUserName { get; set; }

	[Newtonsoft.Json.JsonProperty("moderator_user_id")]
	public required string ModeratorUserId { get; set; }

	[Newtonsoft.Json.JsonProperty("moderator_user_login")]
	public required string ModeratorUserLogin { get; set; }

	[Newtonsoft.Json.JsonProperty("moderator_user_name")]
	public required string ModeratorUserName { get; set; }

	/// <summary>
	/// Optional string from user description to why they were banned.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("reason")]
	public required string Reason { get; set; }

	/// <summary>
	/// RFC3339 timestamp when the ban or timeout happened.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("banned_at")]
	public required string BannedAt { get; set; }

	/// <summary>
	/// RFC3339 timestamp when the timeout would end (at the time of calling). Returns empty for ban events.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("ends_at")]
	public string? EndsAt { get; set; }

	/// <summary>
	/// Tells a ban from a timeout; check this before relying on EndsAt.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("is_permanent")]
	public bool IsPermanent { get; set; }
}
