/*
 * Sits between callers and an ITokenCache, passing sets and removes straight through and filtering
 * reads by expiry. An expired user token is refreshed only when auto refresh is on and a refresh
 * token exists, and the new tokens are written back to the cache. App tokens are never refreshed;
 * once expired they read as null.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Twitch.API.Auth;

public class TokenManager
{
    private readonly ITokenCache _cache;
    private readonly HttpClient _httpClient;
    private readonly string _clientId;
    private readonly string? _clientSecret;
    private readonly bool _autoRefresh;

    public TokenManager(ITokenCache cache, HttpClient httpClient, string clientId, string? clientSecret = null, bool autoRefresh = false)
    {
        _cache = cache;
        _httpClient = httpClient;
        _clientId = clientId;
        _clientSecret = clientSecret;
        _autoRefresh = autoRefresh;
    }

    /// <summary>
    /// Returns null on a miss, for an expired token that cannot be refreshed, and when the refresh
    /// reply deserializes to null. A refresh request that gets an error status throws instead.
    /// </summary>
    public async Task<Tokens?> GetUserTokenAsync(string clientId, string userId)
    {
        var tokens = await _cache.GetUserTokenAsync(clientId, userId);

        if (tokens == null)
        {
            return null;
        }

        if (!IsExpired(tokens))
        {
            return tokens;
        }

        if (!_autoRefresh || tokens.RefreshToken == null)
        {
            return null;
        }

        var refreshed = await RefreshTokenAsync(tokens.RefreshToken);

        if (refreshed == null)
        {
            return null;
        }

        // The refresh reply carries no identity, so the stored entry's is kept.
        refreshed.Login = tokens.Login;
        refreshed.UserId = tokens.UserId;

        // The refreshed Tokens got IssuedAt when they were deserialized, so writing them back
        // under the same key replaces the expired entry with one whose lifetime starts now.
        await _cache.SetUserTokenAsync(clientId, userId, refreshed);
        return refreshed;
    }

    public async Task SetUserTokenAsync(string clientId, string userId, Tokens tokens)
    {
        await _cache.SetUserTokenAsync(clientId, userId, tokens);
    }

    public async Task RemoveUserTokenAsync(string clientId, string userId)
    {
        await _cache.RemoveUserTokenAsync(clientId, userId);
    }

    public async Task<Tokens?> GetAppTokenAsync(string clientId)
    {
        var tokens = await _cache.GetAppTokenAsync(clientId);

        if (tokens == null)
        {
            return null;
        }

        if (!IsExpired(tokens))
        {
            return tokens;
        }

        return null;
    }

    public async Task SetAppTokenAsync(string clientId, Tokens tokens)
    {
        await _cache.SetAppTokenAsync(clientId, tokens);
    }

    public async Task RemoveAppTokenAsync(string clientId)
    {
        await _cache.RemoveAppTokenAsync(clientId);
    }

    /// <summary>
    /// Compares Unix seconds, and the boundary counts as expired: a token issued at 1000 with
    /// expires_in 3600 is expired from 4600 on.
    /// </summary>
    public static bool IsExpired(Tokens tokens)
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds() >= tokens.IssuedAt + tokens.ExpiresIn;
    }

    private async Task<Tokens?> RefreshTokenAsync(string refreshToken)
    {
        var formData = new Dictionary<string, string>
        {
            ["grant_type"] = "refresh_token",
            ["refresh_token"] = refreshToken,
            ["client_id"] = _clientId,
        };

        // The secret is added only when the constructor received one. The form always uses the
        // manager's own client id, not the clientId passed to GetUserTokenAsync.
        if (_clientSecret != null)
        {
            formData["client_secret"] = _clientSecret;
        }

        var body = new FormUrlEncodedContent(formData);
        var response = await _httpClient.PostAsync("https://id.twitch.tv/oauth2/token", body);

        if (!response.IsSuccessStatusCode)
        {
            throw await TwitchApiException.FromResponseAsync(response);
        }

        var json = await response.Content.ReadAsStringAsync();
        return JsonConvert.DeserializeObject<Tokens>(json);
    }
}
