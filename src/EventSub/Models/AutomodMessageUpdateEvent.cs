/*
 * Deserialization model for the result of an automod check on a held message. It holds the
 * broadcaster, sender and moderator identities and the same AutomodMessage shape used by the hold
 * event. It also adds a status string for the outcome. Every field is read from the JSON key named
 * in its JsonProperty.
 */
namespace Twitch.API.EventSub.Models;

/// <summary>
/// An event that contains information about the result of an automod check.
/// https://dev.twitch.tv/docs/eventsub/eventsub-subscription-types/#automodmessageupdate
/// </summary>
public class AutomodMessageUpdateEvent
{
	[Newtonsoft.Json.JsonProperty("broadcaster_user_id")]
	public required string BroadcasterUserId { get; set; }

	[Newtonsoft.Json.JsonProperty("broadcaster_user_login")]
	public required string BroadcasterUserLogin { get; set; }

	[Newtonsoft.Json.JsonProperty("broadcaster_user_name")]
	public required string BroadcasterUserName { get; set; }

	[Newtonsoft.Json.JsonProperty("user_id")]
	public required string UserId { get; set; }

	[Newtonsoft.Json.JsonProperty("user_login")]
	public required string UserLogin { get; set; }

	[Newtonsoft.Json.JsonProperty("user_name")]
	public required string UserName { get; set; }

	/// <summary>
	/// The moderator triple is what this event adds over the hold event's user fields.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("moderator_user_id")]
	public required string ModeratorUserId { get; set; }

	[Newtonsoft.Json.JsonProperty("moderator_user_login")]
	public required string ModeratorUserLogin { get; set; }

	[Newtonsoft.Json.JsonProperty("moderator_user_name")]
	public required string ModeratorUserName { get; set; }

	[Newtonsoft.Json.JsonProperty("message_id")]
	public required string MessageId { get; set; }

	/// <summary>
	/// Uses the same AutomodMessage, fragments and topics types as the hold event, so code that
	/// reads held messages can read updated ones too.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("message")]
	public required AutomodMessage Message { get; set; }

	[Newtonsoft.Json.JsonProperty("category")]
	public required string Category { get; set; }

	/// <summary>
	/// A plain int, so a missing "level" reads as 0.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("level")]
	public int Level { get; set; }

	/// <summary>
	/// Approved / Denied
	/// </summary>
	[Newtonsoft.Json.JsonProperty("status")]
	public required string Status { get; set; }

	/// <summary>
	/// Kept as the raw timestamp string, as in the hold event.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("held_at")]
	public required string HeldAt { get; set; }
}
