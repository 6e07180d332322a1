using System;

namespace Twitch.API.Chat
{
    /// <summary>
    /// Body for sending a chat message; the two optional ids are left out of the JSON entirely when
    /// null instead of sent as null.
    /// </summary>
    internal class SendChatMessageRequest
    {
        [Newtonsoft.Json.JsonProperty("broadcaster_id")]
        public required string BroadcasterId { get; set; }

        [Newtonsoft.Json.JsonProperty("sender_id")]
        public required string SenderId { get; set; }

        [Newtonsoft.Json.JsonProperty("message")]
        public required string Message { get; set; }

        /// <summary>
        /// Left null for a normal message; set it only to reply to an existing message.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("reply_parent_message_id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? ReplyParentMessageId { get; set; }

        [Newtonsoft.Json.JsonProperty("source_broadcaster_id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? SourceBroadcasterId { get; set; }
    }

    /// <summary>
    /// The result arrives inside a data array; it is empty rather than null when the field is
    /// missing.
    /// </summary>
    internal class SendChatMessageResponse
    {
        [Newtonsoft.Json.JsonProperty("data")]
        public SendChatMessageResult[] Data { get; set; } = Array.Empty<SendChatMessageResult>();
    }

    /// <summary>
    /// Outcome of a send; when IsSent is false, DropReason may hold the code and text.
    /// </summary>
    public class SendChatMessageResult
    {
        /// <summary>
        /// The message id.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("message_id")]
        public required string MessageId { get; set; }

        /// <summary>
        /// If the message passed all checks and was sent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("is_sent")]
        public bool IsSent { get; set; }

        /// <summary>
        /// The reason and data for the message not being sent, if it was not sent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("drop_reason")]
        public ChatMessageDropReason? DropReason { get; set; }
    }

    public class ChatMessageDropReason
    {
        /// <summary>
        /// Code for why the message was dropped
        /// </summary>
        [Newtonsoft.Json.JsonProperty("code")]
        public required string Code { get; set; }

        /// <summary>
        /// Message for why the message was dropped
        /// </summary>
        [Newtonsoft.Json.JsonProperty("message")]
        public required string Message { get; set; }
    }
}
