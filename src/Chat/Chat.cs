/*
 * Sends chat messages and whispers through Helix. A whisper puts the sender and recipient ids in
 * the query string and only the text in the JSON body. A chat message carries all its fields in
 * the body. Both go through the shared client's SendAsync with the "user" argument.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Twitch.Utils;

namespace Twitch.API.Chat;

public class Chat
{
    private const string MessagesUrl = "https://api.twitch.tv/helix/chat/messages";
    private const string WhispersUrl = "https://api.twitch.tv/helix/whispers";
    private readonly Twitch _client;

    public Chat(Twitch client)
    {
        _client = client;
    }

    public async Task SendWhisperAsync(string fromUserId, string toUserId, string message)
    {
        var url = $"{WhispersUrl}?from_user_id={Uri.EscapeDataString(fromUserId)}&to_user_id={Uri.EscapeDataString(toUserId)}";
        var body = JsonConvert.SerializeObject(new SendWhisperRequest { Message = message });

        using var request = new HttpRequestMessage(HttpMethod.Post, url)
        {
            Content = new StringContent(body, Encoding.UTF8, "application/json"),
        };

        // No result is read from a whisper; the response is only disposed.
        using var response = await _client.SendAsync(request, "user");
    }

    public async Task<SendChatMessageResult> SendMessageAsync(
        string broadcasterId,
        string senderId,
        string message,
        string? replyParentMessageId = null,
        string? sourceBroadcasterId = null)
    {
        // The reply and source ids stay null when not given.
        var body = JsonConvert.SerializeObject(new SendChatMessageRequest
        {
            BroadcasterId = broadcasterId,
            SenderId = senderId,
            Message = message,
            ReplyParentMessageId = replyParentMessageId,
            SourceBroadcasterId = sourceBroadcasterId,
        });

        using var request = new HttpRequestMessage(HttpMethod.Post, MessagesUrl)
        {
            Content = new StringContent(body, Encoding.UTF8, "application/json"),
        };

        var response = await _client.SendAsync<SendChatMessageResponse>(request, "user");
        // Returns the first entry of data, so a reply with an empty array throws
        // IndexOutOfRangeException.
        return response.Data[0];
    }
}
