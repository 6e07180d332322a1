/*
 * Gives callers one entry point to sign-in features, creating the device-code flow on first access
 * and then reusing that same instance.
 */
namespace Twitch.API.Auth;

public class Auth
{
    private readonly Twitch _client;
    private DeviceCodeGrantFlow? _deviceFlow;

    public DeviceCodeGrantFlow DeviceFlow => _deviceFlow ??= new DeviceCodeGrantFlow(_client);

    public Auth(Twitch client)
    {
        _client = client;
    }
}
