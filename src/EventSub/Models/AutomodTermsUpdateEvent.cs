/*
 * Deserialization model for a change to the blocked or permitted terms. It holds the broadcaster
 * and moderator identities, an action string, a flag for whether automod made the change, and the
 * affected terms.
 */
namespace Twitch.API.EventSub.Models;

/// <summary>
/// An event that contains information about updates related to blocked and permitted terms.
/// https://dev.twitch.tv/docs/eventsub/eventsub-subscription-types/#automodtermsupdate
/// </summary>
public class AutomodTermsUpdateEvent
{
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
	/// add_permitted / remove_permitted / add_blocked / remove_blocked
	/// </summary>
	[Newtonsoft.Json.JsonProperty("action")]
	public required string Action { get; set; }

	/// <summary>
	/// A plain bool, so a missing "from_automod" reads as false.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("from_automod")]
	public bool FromAutomod { get; set; }

	/// <summary>
	/// Defaults to an empty array when "terms" is absent.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("terms")]
	public string[] Terms { get; set; } = [];
}
