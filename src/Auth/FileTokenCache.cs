/*
 * Stores tokens as JSON files under a base directory, with one folder per client id holding
 * app.json for the app token and one userId.json per user. Reading a missing file returns null.
 * Writing creates the folder and overwrites the file, and removing a missing file does nothing.
 * The remove methods work synchronously and return a completed task.
 */
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Twitch.API.Auth;

public class FileTokenCache : ITokenCache
{
    private readonly string _baseDir;

    public FileTokenCache(string baseDir)
    {
        _baseDir = baseDir;
    }

    public async Task<Tokens?> GetUserTokenAsync(string clientId, string userId)
    {
        var path = GetUserTokenPath(clientId, userId);
        return await ReadTokenFileAsync(path);
    }

    public async Task SetUserTokenAsync(string clientId, string userId, Tokens tokens)
    {
        var path = GetUserTokenPath(clientId, userId);
        await WriteTokenFileAsync(path, tokens);
    }

    public Task RemoveUserTokenAsync(string clientId, string userId)
    {
        var path = GetUserTokenPath(clientId, userId);
        DeleteTokenFile(path);
        return Task.CompletedTask;
    }

    public async Task<Tokens?> GetAppTokenAsync(string clientId)
    {
        var path = GetAppTokenPath(clientId);
        return await ReadTokenFileAsync(path);
    }

    public async Task SetAppTokenAsync(string clientId, Tokens tokens)
    {
        var path = GetAppTokenPath(clientId);
        await WriteTokenFileAsync(path, tokens);
    }

    public Task RemoveAppTokenAsync(string clientId)
    {
        var path = GetAppTokenPath(clientId);
        DeleteTokenFile(path);
        return Task.CompletedTask;
    }

    private string GetUserTokenPath(string clientId, string userId)
    {
        // For example, base "tokens", client "abc" and user "42" give tokens/abc/42.json with
        // forward-slash separators.
        return Path.Combine(_baseDir, clientId, $"{userId}.json");
    }

    private string GetAppTokenPath(string clientId)
    {
        return Path.Combine(_baseDir, clientId, "app.json");
    }

    private static async Task<Tokens?> ReadTokenFileAsync(string path)
    {
        if (!File.Exists(path))
        {
            return null;
        }

        var json = await File.ReadAllTextAsync(path);
        // A file that exists but holds malformed JSON makes the deserializer throw rather than
        // return null.
        return JsonConvert.DeserializeObject<Tokens>(json);
    }

    private static async Task WriteTokenFileAsync(string path, Tokens tokens)
    {
        var directory = Path.GetDirectoryName(path)!;
        // CreateDirectory succeeds when the folder already exists, so the first write for a client
        // creates its folder and later writes reuse it.
        Directory.CreateDirectory(directory);

        var json = JsonConvert.SerializeObject(tokens);
        await File.WriteAllTextAsync(path, json);
    }

    private static void DeleteTokenFile(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }
}
