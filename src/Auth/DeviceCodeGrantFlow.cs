/*
 * Runs the OAuth device-code sign-in. RequestDeviceCodeAsync obtains a device code and a user
 * code, then PollForTokenAsync calls CheckTokenAsync once per interval until tokens arrive or the
 * code expires. On success the tokens are validated through the shared client and given a login
 * and user id. They are then stored in the client's token manager and made the client's active
 * user.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Twitch.API.Auth;

public class DeviceCodeGrantFlow
{
    private const string DeviceAuthorizeUrl = "https://id.twitch.tv/oauth2/device";
    private const string TokenUrl = "https://id.twitch.tv/oauth2/token";
    private const string GrantType = "urn:ietf:params:oauth:grant-type:device_code";

    private readonly Twitch _client;

    public DeviceCodeGrantFlow(Twitch client)
    {
        _client = client;
    }

    /// <summary>
    /// Scopes are joined with single spaces, so { "chat:read", "chat:edit" } is sent as "chat:read
    /// chat:edit". A non-success status throws. CreatedAt is set when the reply is deserialized
    /// unless the JSON carries created_at, and PollForTokenAsync counts expiry from that time.
    /// </summary>
    public async Task<DeviceCodeResponse> RequestDeviceCodeAsync(string[] scopes)
    {
        var body = new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["client_id"] = _client.ClientId,
            ["scopes"] = string.Join(" ", scopes),
        });

        var response = await _client.HttpClient.PostAsync(DeviceAuthorizeUrl, body);

        if (!response.IsSuccessStatusCode)
        {
            throw await TwitchApiException.FromResponseAsync(response);
        }

        var json = await response.Content.ReadAsStringAsync();
        var result = JsonConvert.DeserializeObject<DeviceCodeResponse>(json);
        return result!;
    }

    /// <summary>
    /// Makes one token request and does not throw on an error status. Success yields Tokens; any
    /// other status yields StatusCode and Message, so callers branch on Success.
    /// </summary>
    public async Task<DeviceCodePollResult> CheckTokenAsync(DeviceCodeResponse deviceCode)
    {
        var body = new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["client_id"] = _client.ClientId,
            ["scopes"] = "",
            ["device_code"] = deviceCode.DeviceCode,
            ["grant_type"] = GrantType,
        });

        var response = await _client.HttpClient.PostAsync(TokenUrl, body);
        var json = await response.Content.ReadAsStringAsync();

        if (response.IsSuccessStatusCode)
        {
            var tokens = JsonConvert.DeserializeObject<Tokens>(json);
            return new DeviceCodePollResult { Tokens = tokens };
        }

        // The error body may not be JSON or not match the error shape; the null-conditional reads
        // then leave both fields null.
        var error = TwitchErrorResponse.Parse(json);
        return new DeviceCodePollResult
        {
            StatusCode = error?.Status,
            Message = error?.Message,
        };
    }

    /// <summary>
    /// The wait comes before each check, so the first request goes out one interval after the call.
    /// For example, with expires_in 1800 and interval 5, a check runs every 5 s until CreatedAt
    /// plus 1800 s has passed, and then null is returned. Failed checks just loop. Cancellation
    /// throws from the delay or from the check at the top of the loop.
    /// </summary>
    public async Task<Tokens?> PollForTokenAsync(DeviceCodeResponse deviceCode, CancellationToken cancellationToken = default)
    {
        var expiration = deviceCode.CreatedAt.AddSeconds(deviceCode.ExpiresIn);

        while (DateTime.UtcNow < expiration)
        {
            cancellationToken.ThrowIfCancellationRequested();

            await Task.Delay(TimeSpan.FromSeconds(deviceCode.Interval), cancellationToken);

            var result = await CheckTokenAsync(deviceCode);

            if (result.Success)
            {
                // Validation supplies the login and user id that the token reply lacks. The tokens
                // are then stored using the login as the key, and only after that is the active
                // user switched.
                var validated = await _client.ValidateTokenAsync(result.Tokens!.AccessToken);
                result.Tokens.Login = validated.Login;
                result.Tokens.UserId = validated.UserId;

                await _client.TokenManager.SetUserTokenAsync(_client.ClientId, validated.Login, result.Tokens);
                _client.ActiveUser = validated.Login;
                _client.ActiveUserId = validated.UserId;

                return result.Tokens;
            }
        }

        return null;
    }
}
