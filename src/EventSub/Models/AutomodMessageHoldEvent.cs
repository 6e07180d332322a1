/*
 * Deserialization model for an automod message hold event. AutomodMessageHoldEvent names the
 * broadcaster and the sender and nests the held text as an AutomodMessage. That message splits
 * into fragments, and each fragment may carry an AutomodFragmentInfo listing weighted AutomodTopic
 * entries. AutomodMessageUpdateEvent reuses AutomodMessage for the same message shape.
 */
namespace Twitch.API.EventSub.Models;

/// <summary>
/// An event that contains automod message hold information.
/// https://dev.twitch.tv/docs/eventsub/eventsub-subscription-types/#automodmessagehold
/// </summary>
public class AutomodMessageHoldEvent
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

	[Newtonsoft.Json.JsonProperty("message_id")]
	public required string MessageId { get; set; }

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
	/// Kept as the raw timestamp string; nothing here parses it.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("held_at")]
	public required string HeldAt { get; set; }
}

public class AutomodMessage
{
	[Newtonsoft.Json.JsonProperty("text")]
	public required string Text { get; set; }

	/// <summary>
	/// Defaults to an empty array when "fragments" is absent, so the fragments can be looped
	/// without a null check.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("fragments")]
	public AutomodMessageFragment[] Fragments { get; set; } = [];
}

public class AutomodMessageFragment
{
	/// <summary>
	/// text / emote / cheermote
	/// </summary>
	[Newtonsoft.Json.JsonProperty("type")]
	public required string Type { get; set; }

	[Newtonsoft.Json.JsonProperty("text")]
	public required string Text { get; set; }

	/// <summary>
	/// Nullable: a fragment without an "automod" object leaves this null, so check it before
	/// reading Topics.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("automod")]
	public AutomodFragmentInfo? Automod { get; set; }
}

public class AutomodFragmentInfo
{
	[Newtonsoft.Json.JsonProperty("topics")]
	public AutomodTopic[] Topics { get; set; } = [];
}

public class AutomodTopic
{
	/// <summary>
	/// aggression / disability / misogyny / racism / sexuality / sexual-terms / swearing
	/// </summary>
	[Newtonsoft.Json.JsonProperty("type")]
	public required string Type { get; set; }

	/// <summary>
	/// A plain int, so a missing weight reads as 0.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("weight")]
	public int Weight { get; set; }
}
