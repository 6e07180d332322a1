/*
 * Creates, lists, updates and deletes a broadcaster's channel point rewards through the Helix
 * custom-reward endpoint. Each method builds its query string and any JSON body, then hands the
 * request to the shared client's SendAsync with the "user" argument. The typed overload
 * deserializes the reply into its data array.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Twitch.Utils;

namespace Twitch.API.ChannelPoints;

public class ChannelPoints
{
    private const string BaseUrl = "https://api.twitch.tv/helix/channel_points/custom_rewards";
    private readonly Twitch _client;

    public ChannelPoints(Twitch client)
    {
        _client = client;
    }

    public async Task<CustomReward> CreateCustomRewardAsync(
        string broadcasterId,
        CreateCustomRewardRequest reward)
    {
        var url = $"{BaseUrl}?broadcaster_id={Uri.EscapeDataString(broadcasterId)}";
        var body = JsonConvert.SerializeObject(reward);

        using var request = new HttpRequestMessage(HttpMethod.Post, url)
        {
            Content = new StringContent(body, Encoding.UTF8, "application/json"),
        };

        var response = await _client.SendAsync<CustomRewardResponse>(request, "user");
        // Create and update both return the first element of data, so a reply with an empty array
        // throws IndexOutOfRangeException.
        return response.Data[0];
    }

    public async Task<CustomReward[]> GetCustomRewardsAsync(
        string broadcasterId,
        string[]? ids = null,
        bool? onlyManageableRewards = null)
    {
        // The id parameter is added once per element, so ids ["a", "b"] produce two id entries,
        // while null ids add none.
        var qb = new QueryStringBuilder();
        qb.Add("broadcaster_id", broadcasterId);

        if (ids != null)
        {
            foreach (var id in ids)
            {
                qb.Add("id", id);
            }
        }

        if (onlyManageableRewards.HasValue)
        {
            // bool.ToString gives "True" or "False", so the value is lowercased to true or false.
            qb.Add("only_manageable_rewards", onlyManageableRewards.Value.ToString().ToLower());
        }

        using var request = new HttpRequestMessage(HttpMethod.Get, $"{BaseUrl}?{qb}");
        var response = await _client.SendAsync<CustomRewardResponse>(request, "user");
        return response.Data;
    }

    public async Task<CustomReward> UpdateCustomRewardAsync(
        string broadcasterId,
        string rewardId,
        UpdateCustomRewardRequest reward)
    {
        var url = $"{BaseUrl}?broadcaster_id={Uri.EscapeDataString(broadcasterId)}&id={Uri.EscapeDataString(rewardId)}";
        var body = JsonConvert.SerializeObject(reward);

        using var request = new HttpRequestMessage(HttpMethod.Patch, url)
        {
            Content = new StringContent(body, Encoding.UTF8, "application/json"),
        };

        var response = await _client.SendAsync<CustomRewardResponse>(request, "user");
        return response.Data[0];
    }

    public async Task DeleteCustomRewardAsync(string broadcasterId, string rewardId)
    {
        var url = $"{BaseUrl}?broadcaster_id={Uri.EscapeDataString(broadcasterId)}&id={Uri.EscapeDataString(rewardId)}";

        using var request = new HttpRequestMessage(HttpMethod.Delete, url);
        // No result is read; the response is disposed as soon as SendAsync returns.
        using var response = await _client.SendAsync(request, "user");
    }
}
