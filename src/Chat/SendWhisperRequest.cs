/*
 * Whisper request body: one text field, serialized under the key message.
 */
namespace Twitch.API.Chat
{
    internal class SendWhisperRequest
    {
        [Newtonsoft.Json.JsonProperty("message")]
        public required string Message { get; set; }
    }
}
