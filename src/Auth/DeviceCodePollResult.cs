/*
 * Outcome of one token check: Tokens on success, otherwise the error's status and message.
 */
namespace Twitch.API.Auth;

public class DeviceCodePollResult
{
    public bool Success => Tokens != null;
    public Tokens? Tokens { get; init; }
    public int? StatusCode { get; init; }
    public string? Message { get; init; }
}
