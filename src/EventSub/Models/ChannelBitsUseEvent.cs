namespace Twitch.API.EventSub.Models;

/// <summary>
/// An event that contains information when a bits are used on a specific channel.
/// https://dev.twitch.tv/docs/eventsub/eventsub-subscription-types/#channelbitsuse
/// </summary>
public class ChannelBitsUseEvent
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
	/// Total bits spent in this event, whatever its Type.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("bits")]
	public int Bits { get; set; }

	/// <summary>
	/// cheer / power_up
	/// </summary>
	[Newtonsoft.Json.JsonProperty("type")]
	public required string Type { get; set; }

	/// <summary>
	/// Optional. Only present when type is cheer.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("message")]
	public BitsMessage? Message { get; set; }

	/// <summary>
	/// Optional. Only present when type is power_up.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("power_up")]
	public BitsPowerUp? PowerUp { get; set; }
}

public class BitsMessage
{
	[Newtonsoft.Json.JsonProperty("text")]
	public required string Text { get; set; }

	/// <summary>
	/// Fragments split the text into plain text and cheermote parts, in order.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("fragments")]
	public BitsMessageFragment[] Fragments { get; set; } = [];
}

public class BitsMessageFragment
{
	/// <summary>
	/// text / cheermote
	/// </summary>
	[Newtonsoft.Json.JsonProperty("type")]
	public required string Type { get; set; }

	[Newtonsoft.Json.JsonProperty("text")]
	public required string Text { get; set; }

	/// <summary>
	/// Optional. Only present when type is cheermote.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("cheermote")]
	public Cheermote? Cheermote { get; set; }
}

public class Cheermote
{
	[Newtonsoft.Json.JsonProperty("prefix")]
	public required string Prefix { get; set; }

	/// <summary>
	/// Bits spent through this one cheermote; the event total can be larger.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("bits")]
	public int Bits { get; set; }

	[Newtonsoft.Json.JsonProperty("tier")]
	public int Tier { get; set; }
}

public class BitsPowerUp
{
	/// <summary>
	/// message_effect / celebration / gigantify_an_emote
	/// </summary>
	[Newtonsoft.Json.JsonProperty("type")]
	public required string Type { get; set; }

	/// <summary>
	/// Optional. Only present when type is gigantify_an_emote.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("emote")]
	public PowerUpEmote? Emote { get; set; }
}

public class PowerUpEmote
{
	[Newtonsoft.Json.JsonProperty("id")]
	public required string Id { get; set; }

	[Newtonsoft.Json.JsonProperty("name")]
	public required string Name { get; set; }
}
