/*
 * Deserialization model for an automod settings change. It holds the broadcaster and moderator
 * identities, an optional overall level and one int per category. Each value comes from the JSON
 * key named in its JsonProperty.
 */
namespace Twitch.API.EventSub.Models;

/// <summary>
/// An event that contains information updated automod settings.
/// https://dev.twitch.tv/docs/eventsub/eventsub-subscription-types/#automodsettingsupdate
/// </summary>
public class AutomodSettingsUpdateEvent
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
	/// Nullable, unlike the category fields below, so an absent or null "overall_level" reads as
	/// null rather than 0.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("overall_level")]
	public int? OverallLevel { get; set; }

	/// <summary>
	/// This and the other category levels are plain ints: a missing key reads as 0, and an explicit
	/// JSON null would fail to convert.
	/// </summary>
	[Newtonsoft.Json.JsonProperty("bullying")]
	public int Bullying { get; set; }

	[Newtonsoft.Json.JsonProperty("disability")]
	public int Disability { get; set; }

	[Newtonsoft.Json.JsonProperty("race_ethnicity_or_religion")]
	public int RaceEthnicityOrReligion { get; set; }

	[Newtonsoft.Json.JsonProperty("misogyny")]
	public int Misogyny { get; set; }

	[Newtonsoft.Json.JsonProperty("sexuality_sex_or_gender")]
	public int SexualitySexOrGender { get; set; }

	[Newtonsoft.Json.JsonProperty("aggression")]
	public int Aggression { get; set; }

	[Newtonsoft.Json.JsonProperty("sex_based_terms")]
	public int SexBasedTerms { get; set; }

	[Newtonsoft.Json.JsonProperty("swearing")]
	public int Swearing { get; set; }
}
