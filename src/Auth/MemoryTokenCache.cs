/*
 * Keeps tokens in process memory in two concurrent dictionaries: user tokens keyed by the (client
 * id, user id) pair and app tokens keyed by client id. Entries last only as long as the instance.
 * Every method finishes synchronously and returns an already-completed task.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Twitch.API.Auth;

public class MemoryTokenCache : ITokenCache
{
    private readonly ConcurrentDictionary<(string ClientId, string UserId), Tokens> _userTokens = new();
    private readonly ConcurrentDictionary<string, Tokens> _appTokens = new();

    public Task<Tokens?> GetUserTokenAsync(string clientId, string userId)
    {
        // A missing key leaves tokens null, which is returned as a cache miss.
        _userTokens.TryGetValue((clientId, userId), out var tokens);
        return Task.FromResult(tokens);
    }

    public Task SetUserTokenAsync(string clientId, string userId, Tokens tokens)
    {
        // The indexer replaces an existing entry instead of throwing on a duplicate key.
        _userTokens[(clientId, userId)] = tokens;
        return Task.CompletedTask;
    }

    public Task RemoveUserTokenAsync(string clientId, string userId)
    {
        _userTokens.TryRemove((clientId, userId), out _);
        return Task.CompletedTask;
    }

    public Task<Tokens?> GetAppTokenAsync(string clientId)
    {
        _appTokens.TryGetValue(clientId, out var tokens);
        return Task.FromResult(tokens);
    }

    public Task SetAppTokenAsync(string clientId, Tokens tokens)
    {
        _appTokens[clientId] = tokens;
        return Task.CompletedTask;
    }

    public Task RemoveAppTokenAsync(string clientId)
    {
        _appTokens.TryRemove(clientId, out _);
        return Task.CompletedTask;
    }
}
