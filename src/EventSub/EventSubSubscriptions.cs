/*
 * Newtonsoft.Json shapes for the EventSub subscription endpoints.
 * CreateEventSubSubscriptionRequest carries a type, version, condition map and an
 * EventSubTransportRequest. The two response classes share the cost counters and a data array of
 * EventSubSubscription, and GetEventSubSubscriptionsResponse adds a pagination cursor. Each
 * JsonProperty maps a snake_case JSON field to a PascalCase property.
 */
using Newtonsoft.Json;

namespace Twitch.API.EventSub;

public class EventSubTransportRequest
{
	[JsonProperty("method")]
	public required string Method { get; set; }

	/// <summary>
	/// NullValueHandling.Ignore on these transport fields keeps any that stay null out of the
	/// serialized body, so only the fields set for the chosen method are sent, not explicit nulls.
	/// </summary>
	[JsonProperty("callback", NullValueHandling = NullValueHandling.Ignore)]
	public string? Callback { get; set; }

	[JsonProperty("secret", NullValueHandling = NullValueHandling.Ignore)]
	public string? Secret { get; set; }

	[JsonProperty("session_id", NullValueHandling = NullValueHandling.Ignore)]
	public string? SessionId { get; set; }

	[JsonProperty("conduit_id", NullValueHandling = NullValueHandling.Ignore)]
	public string? ConduitId { get; set; }
}

public class GetEventSubSubscriptionsResponse
{
	[JsonProperty("total_cost")]
	public int TotalCost { get; set; }

	[JsonProperty("total")]
	public int Total { get; set; }

	[JsonProperty("max_total_cost")]
	public int MaxTotalCost { get; set; }

	/// <summary>
	/// The empty-array default lets callers loop without a null check when "data" is absent; an
	/// explicit JSON null still overwrites it.
	/// </summary>
	[JsonProperty("data")]
	public EventSubSubscription[] Data { get; set; } = [];

	[JsonProperty("pagination")]
	public EventSubPagination Pagination { get; set; } = new();
}

public class EventSubPagination
{
	/// <summary>
	/// Stays null when the JSON carries no cursor.
	/// </summary>
	[JsonProperty("cursor")]
	public string? Cursor { get; set; }
}

internal class CreateEventSubSubscriptionRequest
{
	[JsonProperty("type")]
	public required string Type { get; set; }

	[JsonProperty("version")]
	public required string Version { get; set; }

	/// <summary>
	/// A flat string-to-string map, so every condition value is written as a JSON string.
	/// </summary>
	[JsonProperty("condition")]
	public required Dictionary<string, string> Condition { get; set; }

	[JsonProperty("transport")]
	public required EventSubTransportRequest Transport { get; set; }
}

internal class CreateEventSubSubscriptionResponse
{
	[JsonProperty("total_cost")]
	public int TotalCost { get; set; }

	[JsonProperty("total")]
	public int Total { get; set; }

	[JsonProperty("max_total_cost")]
	public int MaxTotalCost { get; set; }

	[JsonProperty("data")]
	public EventSubSubscription[] Data { get; set; } = [];
}
