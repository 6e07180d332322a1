/*
 * Maps chat event payloads for Newtonsoft.Json. ChatClearUserMessagesEvent carries target-user
 * keys, and ChatMessageDeleteEvent extends it with a message id. ChatChatterEvent holds the
 * sender, message, color, badge and shared-chat source keys, and both the message and the
 * notification event inherit them. ChatMessage, fragments, emotes, mentions, badges, cheers and
 * replies are nested objects that several events reuse. Parts whose shape depends on a type string
 * stay as JToken values, which is why Newtonsoft.Json.Linq is imported.
 */
using Newtonsoft.Json.Linq;

namespace Twitch.API.EventSub.Models
{
    /// <summary>
    /// Carries only the inherited broadcaster keys; it exists as its own type so a whole-chat clear
    /// can be told apart from other events.
    /// </summary>
    public class ChatClearEvent : ChannelEvent
    {
    }

    /// <summary>
    /// Names the affected user with target_user_ keys instead of the user_ keys of
    /// ChannelUserEvent, so it derives directly from ChannelEvent.
    /// </summary>
    public class ChatClearUserMessagesEvent : ChannelEvent
    {
        [Newtonsoft.Json.JsonProperty("target_user_id")]
        public required string TargetUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("target_user_login")]
        public required string TargetUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("target_user_name")]
        public required string TargetUserName { get; set; }
    }

    /// <summary>
    /// Reuses the target-user keys and adds the id of the single deleted message.
    /// </summary>
    public class ChatMessageDeleteEvent : ChatClearUserMessagesEvent
    {
        [Newtonsoft.Json.JsonProperty("message_id")]
        public required string MessageId { get; set; }
    }

    /// <summary>
    /// The fields that a chat message and a chat notification share. The source fields are set only
    /// when the message came from another channel of a shared chat session.
    /// </summary>
    public abstract class ChatChatterEvent : ChannelEvent
    {
        /// <summary>
        /// The sender uses chatter_user_ keys, another naming scheme from ChannelUserEvent's user_
        /// keys.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("chatter_user_id")]
        public required string ChatterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("chatter_user_login")]
        public required string ChatterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("chatter_user_name")]
        public required string ChatterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("message_id")]
        public required string MessageId { get; set; }

        /// <summary>
        /// Required, so it must be set in initializers; the plain text and its parsed fragments are
        /// in ChatMessage.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("message")]
        public required ChatMessage Message { get; set; }

        /// <summary>
        /// Hex RGB, or empty when the user never chose a color.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("color")]
        public string Color { get; set; } = "";

        /// <summary>
        /// Defaults to an empty array, so code can enumerate it without a null check when the key
        /// is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("badges")]
        public ChatBadge[] Badges { get; set; } = [];

        /// <summary>
        /// This and the next four source fields are nullable and stay null outside a shared chat
        /// session, so check one of them before reading the rest.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("source_broadcaster_user_id")]
        public string? SourceBroadcasterUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("source_broadcaster_user_login")]
        public string? SourceBroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("source_broadcaster_user_name")]
        public string? SourceBroadcasterUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("source_message_id")]
        public string? SourceMessageId { get; set; }

        /// <summary>
        /// Unlike Badges, this array has no default and is null when absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("source_badges")]
        public ChatBadge[]? SourceBadges { get; set; }
    }

    /// <summary>
    /// Adds the message type and the optional cheer, reply and channel-point details to the shared
    /// chatter fields.
    /// </summary>
    public class ChatMessageEvent : ChatChatterEvent
    {
        /// <summary>
        /// text / channel_points_highlighted / channel_points_sub_only / user_intro /
        /// power_ups_message_effect / power_ups_gigantified_emote
        /// </summary>
        [Newtonsoft.Json.JsonProperty("message_type")]
        public required string MessageType { get; set; }

        /// <summary>
        /// Null unless the message carries bits.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cheer")]
        public ChatCheer? Cheer { get; set; }

        /// <summary>
        /// Null unless the message is a reply.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("reply")]
        public ChatReply? Reply { get; set; }

        /// <summary>
        /// Set only for messages tied to a custom channel-point reward, such as the channel_points_
        /// message types listed above.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("channel_points_custom_reward_id")]
        public string? ChannelPointsCustomRewardId { get; set; }

        [Newtonsoft.Json.JsonProperty("channel_points_animation_id")]
        public string? ChannelPointsAnimationId { get; set; }

        /// <summary>
        /// A nullable bool, so an absent key stays null and can be told apart from an explicit
        /// false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("is_source_only")]
        public bool? IsSourceOnly { get; set; }
    }

    /// <summary>
    /// NoticeType tells which one of the per-notice objects is set; each stays raw JSON, because
    /// its fields depend on the notice.
    /// </summary>
    public class ChatNotificationEvent : ChatChatterEvent
    {
        /// <summary>
        /// When true, the chatter fields inherited from ChatChatterEvent still have to be present,
        /// because they are required strings.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("chatter_is_anonymous")]
        public bool ChatterIsAnonymous { get; set; }

        [Newtonsoft.Json.JsonProperty("system_message")]
        public required string SystemMessage { get; set; }

        /// <summary>
        /// Match this value against the JSON keys below to find the set object; for example, a
        /// notice_type of resub goes with the resub key, read through Resub.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("notice_type")]
        public required string NoticeType { get; set; }

        /// <summary>
        /// Raw JToken; read it with ToObject of a type you define, or through its indexer. A
        /// missing key leaves it null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sub")]
        public JToken? Sub { get; set; }

        [Newtonsoft.Json.JsonProperty("resub")]
        public JToken? Resub { get; set; }

        [Newtonsoft.Json.JsonProperty("sub_gift")]
        public JToken? SubGift { get; set; }

        [Newtonsoft.Json.JsonProperty("community_sub_gift")]
        public JToken? CommunitySubGift { get; set; }

        [Newtonsoft.Json.JsonProperty("gift_paid_upgrade")]
        public JToken? GiftPaidUpgrade { get; set; }

        [Newtonsoft.Json.JsonProperty("prime_paid_upgrade")]
        public JToken? PrimePaidUpgrade { get; set; }

        [Newtonsoft.Json.JsonProperty("pay_it_forward")]
        public JToken? PayItForward { get; set; }

        /// <summary>
        /// This raid object is the chat notification's own, separate from ChannelRaidEvent's typed
        /// payload.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("raid")]
        public JToken? Raid { get; set; }

        [Newtonsoft.Json.JsonProperty("unraid")]
        public JToken? Unraid { get; set; }

        [Newtonsoft.Json.JsonProperty("announcement")]
        public JToken? Announcement { get; set; }

        [Newtonsoft.Json.JsonProperty("bits_badge_tier")]
        public JToken? BitsBadgeTier { get; set; }

        [Newtonsoft.Json.JsonProperty("charity_donation")]
        public JToken? CharityDonation { get; set; }

        /// <summary>
        /// The nine shared_chat_ objects mirror plain ones by name, from sub to announcement;
        /// unraid, bits_badge_tier and charity_donation have no shared form. Pair these with the
        /// source fields inherited from ChatChatterEvent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shared_chat_sub")]
        public JToken? SharedChatSub { get; set; }

        [Newtonsoft.Json.JsonProperty("shared_chat_resub")]
        public JToken? SharedChatResub { get; set; }

        [Newtonsoft.Json.JsonProperty("shared_chat_sub_gift")]
        public JToken? SharedChatSubGift { get; set; }

        [Newtonsoft.Json.JsonProperty("shared_chat_community_sub_gift")]
        public JToken? SharedChatCommunitySubGift { get; set; }

        [Newtonsoft.Json.JsonProperty("shared_chat_gift_paid_upgrade")]
        public JToken? SharedChatGiftPaidUpgrade { get; set; }

        [Newtonsoft.Json.JsonProperty("shared_chat_prime_paid_upgrade")]
        public JToken? SharedChatPrimePaidUpgrade { get; set; }

        [Newtonsoft.Json.JsonProperty("shared_chat_pay_it_forward")]
        public JToken? SharedChatPayItForward { get; set; }

        [Newtonsoft.Json.JsonProperty("shared_chat_raid")]
        public JToken? SharedChatRaid { get; set; }

        [Newtonsoft.Json.JsonProperty("shared_chat_announcement")]
        public JToken? SharedChatAnnouncement { get; set; }
    }

    /// <summary>
    /// The follower and slow mode values are null while that mode is off.
    /// </summary>
    public class ChatSettingsUpdateEvent : ChannelEvent
    {
        /// <summary>
        /// Each mode is a plain bool, so a missing key reads as off.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("emote_mode")]
        public bool EmoteMode { get; set; }

        [Newtonsoft.Json.JsonProperty("follower_mode")]
        public bool FollowerMode { get; set; }

        /// <summary>
        /// Meaningful only while FollowerMode is true; for example, true with 10 means followers
        /// must have followed for 10 minutes before chatting.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("follower_mode_duration_minutes")]
        public int? FollowerModeDurationMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("slow_mode")]
        public bool SlowMode { get; set; }

        /// <summary>
        /// Null while SlowMode is false; otherwise the seconds a user must wait between messages.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("slow_mode_wait_time_seconds")]
        public int? SlowModeWaitTimeSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("subscriber_mode")]
        public bool SubscriberMode { get; set; }

        [Newtonsoft.Json.JsonProperty("unique_chat_mode")]
        public bool UniqueChatMode { get; set; }
    }

    /// <summary>
    /// Uses ChannelUserEvent's user_ keys for the author instead of chatter_user_ keys, and carries
    /// the held message as a ChatMessage.
    /// </summary>
    public class ChatUserMessageHoldEvent : ChannelUserEvent
    {
        [Newtonsoft.Json.JsonProperty("message_id")]
        public required string MessageId { get; set; }

        [Newtonsoft.Json.JsonProperty("message")]
        public required ChatMessage Message { get; set; }
    }

    /// <summary>
    /// Inherits the held message's user, id and body, and adds the outcome.
    /// </summary>
    public class ChatUserMessageUpdateEvent : ChatUserMessageHoldEvent
    {
        /// <summary>
        /// approved / denied / invalid
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status")]
        public required string Status { get; set; }
    }

    /// <summary>
    /// Shared by chatter, hold and update events; SuspiciousUserMessage in the moderation models
    /// extends it.
    /// </summary>
    public class ChatMessage
    {
        [Newtonsoft.Json.JsonProperty("text")]
        public required string Text { get; set; }

        /// <summary>
        /// Defaults to an empty array, so a message without fragments can still be iterated.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fragments")]
        public ChatMessageFragment[] Fragments { get; set; } = [];
    }

    /// <summary>
    /// Only the object that matches Type is set.
    /// </summary>
    public class ChatMessageFragment
    {
        /// <summary>
        /// text / cheermote / emote / mention
        /// </summary>
        [Newtonsoft.Json.JsonProperty("type")]
        public required string Type { get; set; }

        /// <summary>
        /// Every fragment carries its own text, whatever its Type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("text")]
        public required string Text { get; set; }

        /// <summary>
        /// Null unless Type is cheermote; the same rule holds for Emote and Mention below.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cheermote")]
        public Cheermote? Cheermote { get; set; }

        [Newtonsoft.Json.JsonProperty("emote")]
        public ChatEmote? Emote { get; set; }

        [Newtonsoft.Json.JsonProperty("mention")]
        public ChatMention? Mention { get; set; }
    }

    public class ChatEmote
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("emote_set_id")]
        public required string EmoteSetId { get; set; }

        /// <summary>
        /// Nullable, unlike the two ids above.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("owner_id")]
        public string? OwnerId { get; set; }

        /// <summary>
        /// static / animated
        /// </summary>
        [Newtonsoft.Json.JsonProperty("format")]
        public string[] Format { get; set; } = [];
    }

    public class ChatMention
    {
        /// <summary>
        /// The mentioned user, with the same three keys as ChannelUserEvent's user.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("user_id")]
        public required string UserId { get; set; }

        [Newtonsoft.Json.JsonProperty("user_login")]
        public required string UserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("user_name")]
        public required string UserName { get; set; }
    }

    public class ChatBadge
    {
        /// <summary>
        /// A badge is named by the pair SetId and Id, not by Id alone.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("set_id")]
        public required string SetId { get; set; }

        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        /// <summary>
        /// The number of months for a subscriber badge; empty otherwise.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("info")]
        public string Info { get; set; } = "";
    }

    public class ChatCheer
    {
        /// <summary>
        /// A plain int, read from the cheer object nested in the message.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("bits")]
        public int Bits { get; set; }
    }

    public class ChatReply
    {
        /// <summary>
        /// The parent fields describe the message answered directly, and the thread fields describe
        /// the thread it belongs to; all nine are required.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("parent_message_id")]
        public required string ParentMessageId { get; set; }

        [Newtonsoft.Json.JsonProperty("parent_message_body")]
        public required string ParentMessageBody { get; set; }

        [Newtonsoft.Json.JsonProperty("parent_user_id")]
        public required string ParentUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("parent_user_login")]
        public required string ParentUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("parent_user_name")]
        public required string ParentUserName { get; set; }

        [Newtonsoft.Json.JsonProperty("thread_message_id")]
        public required string ThreadMessageId { get; set; }

        [Newtonsoft.Json.JsonProperty("thread_user_id")]
        public required string ThreadUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("thread_user_login")]
        public required string ThreadUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("thread_user_name")]
        public required string ThreadUserName { get; set; }
    }
}
