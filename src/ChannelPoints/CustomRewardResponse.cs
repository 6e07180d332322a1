/*
 * Wraps a reply's data array, which stays empty when the key is missing.
 */
using System;
using Newtonsoft.Json;

namespace Twitch.API.ChannelPoints;

internal class CustomRewardResponse
{
    [JsonProperty("data")]
    public CustomReward[] Data { get; set; } = Array.Empty<CustomReward>();
}
