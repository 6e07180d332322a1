/*
 * Deserialization model for an ad break that starts on a broadcaster's stream. It holds the break
 * length, start time and automatic flag, plus the broadcaster and the requester identities.
 */
namespace Twitch.API.EventSub.Models;

/// <summary>
/// An event that contains information when an ad break runs on a broadcaster's stream.
/// https://dev.twitch.tv/docs/eventsub/eventsub-subscription-types/#channel-ad-break-begin
/// </summary>
public class ChannelAdBreakBeginEvent
{
	/// <summary>
	/// A plain int, so a missing "duration_seconds" reads as 0.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("duration_seconds")]
	public int DurationSeconds { get; set; }

	/// <summary>
	/// Kept as the raw timestamp string; nothing here parses it.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("started_at")]
	public required string StartedAt { get; set; }

	/// <summary>
	/// A plain bool, so a missing "is_automatic" reads as false.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("is_automatic")]
	public bool IsAutomatic { get; set; }

	[Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
	public required string BroadcasterUserId { get; set; }

	[Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
	public required string BroadcasterUserLogin { get; set; }

	[Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
	public required string BroadcasterUserName { get; set; }

	[Newtonsoft.Json.JsonProperty("requester_user_id")]
	public required string RequesterUserId { get; set; }

	[Newtonsoft.Json.JsonProperty("requester_user_login")]
	public required string RequesterUserLogin { get; set; }

	[Newtonsoft.Json.JsonProperty("requester_user_name")]
	public required string RequesterUserName { get; set; }
}
