using System.Threading.Tasks;

namespace Twitch.API.Auth;

/// <summary>
/// Storage for user tokens, keyed by client id and login, and for one app token per client id.
/// </summary>
public interface ITokenCache
{
    Task<Tokens?> GetUserTokenAsync(string clientId, string userId);
    Task SetUserTokenAsync(string clientId, string userId, Tokens tokens);
    Task RemoveUserTokenAsync(string clientId, string userId);
    Task<Tokens?> GetAppTokenAsync(string clientId);
    Task SetAppTokenAsync(string clientId, Tokens tokens);
    Task RemoveAppTokenAsync(string clientId);
}
