/*
 * Maps moderation payloads for Newtonsoft.Json. ChannelModeratorActionEvent adds required
 * moderator_user_ keys to ChannelUserEvent, and unbans, warnings and suspicious-user updates
 * derive from it. Mod, VIP, acknowledgement and unban-request events derive from ChannelUserEvent
 * alone; the resolve event declares nullable moderator fields of its own. ChannelModerateEvent
 * names no target user and keeps each action's details as a raw JToken, chosen by its Action
 * string.
 */
using Newtonsoft.Json.Linq;

namespace Twitch.API.EventSub.Models
{
    /// <summary>
    /// A channel user event with the moderator who acted.
    /// </summary>
    public abstract class ChannelModeratorActionEvent : ChannelUserEvent
    {
        /// <summary>
        /// These three are required here; events where no moderator may be present derive from
        /// ChannelUserEvent instead.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("moderator_user_id")]
        public required string ModeratorUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("moderator_user_login")]
        public required string ModeratorUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("moderator_user_name")]
        public required string ModeratorUserName { get; set; }
    }

    /// <summary>
    /// Needs nothing beyond the user and moderator fields it inherits.
    /// </summary>
    public class ChannelUnbanEvent : ChannelModeratorActionEvent
    {
    }

    /// <summary>
    /// This class and the four empty ones after it carry only the broadcaster and user keys, with
    /// no moderator.
    /// </summary>
    public class ChannelModeratorAddEvent : ChannelUserEvent
    {
    }

    public class ChannelModeratorRemoveEvent : ChannelUserEvent
    {
    }

    public class ChannelVipAddEvent : ChannelUserEvent
    {
    }

    public class ChannelVipRemoveEvent : ChannelUserEvent
    {
    }

    public class ChannelWarningAcknowledgeEvent : ChannelUserEvent
    {
    }

    public class ChannelWarningSendEvent : ChannelModeratorActionEvent
    {
        /// <summary>
        /// Nullable, so a warning without a reason leaves it null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("reason")]
        public string? Reason { get; set; }

        /// <summary>
        /// Nullable with no default, unlike the string arrays in other events, so check it for null
        /// before enumerating.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("chat_rules_cited")]
        public string[]? ChatRulesCited { get; set; }
    }

    /// <summary>
    /// Derives from ChannelUserEvent because creating a request involves no moderator.
    /// </summary>
    public class ChannelUnbanRequestCreateEvent : ChannelUserEvent
    {
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        [Newtonsoft.Json.JsonProperty("text")]
        public required string Text { get; set; }

        [Newtonsoft.Json.JsonProperty("created_at")]
        public required string CreatedAt { get; set; }
    }

    /// <summary>
    /// The moderator fields are null when no moderator resolved the request.
    /// </summary>
    public class ChannelUnbanRequestResolveEvent : ChannelUserEvent
    {
        /// <summary>
        /// The request's id, which links this event to its matching create event.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id")]
        public required string Id { get; set; }

        /// <summary>
        /// This and the next two moderator fields are null when no moderator resolved the request.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("moderator_user_id")]
        public string? ModeratorUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("moderator_user_login")]
        public string? ModeratorUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("moderator_user_name")]
        public string? ModeratorUserName { get; set; }

        /// <summary>
        /// Nullable, so a resolution without text leaves it null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("resolution_text")]
        public string? ResolutionText { get; set; }

        /// <summary>
        /// approved / canceled / denied
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status")]
        public required string Status { get; set; }
    }

    /// <summary>
    /// Reuses the required moderator fields and adds the new trust status.
    /// </summary>
    public class ChannelSuspiciousUserUpdateEvent : ChannelModeratorActionEvent
    {
        /// <summary>
        /// none / active_monitoring / restricted
        /// </summary>
        [Newtonsoft.Json.JsonProperty("low_trust_status")]
        public required string LowTrustStatus { get; set; }
    }

    /// <summary>
    /// Derives from ChannelUserEvent, with no moderator, and adds the user's trust details and the
    /// message itself.
    /// </summary>
    public class ChannelSuspiciousUserMessageEvent : ChannelUserEvent
    {
        [Newtonsoft.Json.JsonProperty("low_trust_status")]
        public required string LowTrustStatus { get; set; }

        /// <summary>
        /// Defaults to an empty array when the key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shared_ban_channel_ids")]
        public string[] SharedBanChannelIds { get; set; } = [];

        /// <summary>
        /// manually_added / ban_evader / banned_in_shared_channel
        /// </summary>
        [Newtonsoft.Json.JsonProperty("types")]
        public string[] Types { get; set; } = [];

        /// <summary>
        /// unknown / possible / likely
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ban_evasion_evaluation")]
        public required string BanEvasionEvaluation { get; set; }

        /// <summary>
        /// Typed as SuspiciousUserMessage, so the message id is read from inside the message object
        /// rather than from the top level.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("message")]
        public required SuspiciousUserMessage Message { get; set; }
    }

    /// <summary>
    /// Adds message_id to ChatMessage's text and fragments.
    /// </summary>
    public class SuspiciousUserMessage : ChatMessage
    {
        [Newtonsoft.Json.JsonProperty("message_id")]
        public required string MessageId { get; set; }
    }

    /// <summary>
    /// Action tells which one of the per-action objects is set; each stays raw JSON, because its
    /// fields depend on the action.
    /// </summary>
    public class ChannelModerateEvent : ChannelEvent
    {
        /// <summary>
        /// Set when the action was taken in another channel of a shared chat session.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("source_broadcaster_user_id")]
        public string? SourceBroadcasterUserId { get; set; }

        /// <summary>
        /// Like the source id above, this and the source name are null unless the action came from
        /// another channel of a shared chat session.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("source_broadcaster_user_login")]
        public string? SourceBroadcasterUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("source_broadcaster_user_name")]
        public string? SourceBroadcasterUserName { get; set; }

        /// <summary>
        /// Required, unlike the nullable moderator fields of the unban request resolve event.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("moderator_user_id")]
        public required string ModeratorUserId { get; set; }

        [Newtonsoft.Json.JsonProperty("moderator_user_login")]
        public required string ModeratorUserLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("moderator_user_name")]
        public required string ModeratorUserName { get; set; }

        /// <summary>
        /// Match this value to the key of the set object below; for example, an action of timeout
        /// goes with the timeout key, read through Timeout.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("action")]
        public required string Action { get; set; }

        /// <summary>
        /// Raw JToken, null when absent; read it with ToObject or its indexer. The same holds for
        /// every action object below.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("followers")]
        public JToken? Followers { get; set; }

        [Newtonsoft.Json.JsonProperty("slow")]
        public JToken? Slow { get; set; }

        [Newtonsoft.Json.JsonProperty("vip")]
        public JToken? Vip { get; set; }

        [Newtonsoft.Json.JsonProperty("unvip")]
        public JToken? Unvip { get; set; }

        [Newtonsoft.Json.JsonProperty("mod")]
        public JToken? Mod { get; set; }

        [Newtonsoft.Json.JsonProperty("unmod")]
        public JToken? Unmod { get; set; }

        [Newtonsoft.Json.JsonProperty("ban")]
        public JToken? Ban { get; set; }

        [Newtonsoft.Json.JsonProperty("unban")]
        public JToken? Unban { get; set; }

        [Newtonsoft.Json.JsonProperty("timeout")]
        public JToken? Timeout { get; set; }

        [Newtonsoft.Json.JsonProperty("untimeout")]
        public JToken? Untimeout { get; set; }

        [Newtonsoft.Json.JsonProperty("raid")]
        public JToken? Raid { get; set; }

        [Newtonsoft.Json.JsonProperty("unraid")]
        public JToken? Unraid { get; set; }

        [Newtonsoft.Json.JsonProperty("delete")]
        public JToken? Delete { get; set; }

        [Newtonsoft.Json.JsonProperty("automod_terms")]
        public JToken? AutomodTerms { get; set; }

        [Newtonsoft.Json.JsonProperty("unban_request")]
        public JToken? UnbanRequest { get; set; }

        [Newtonsoft.Json.JsonProperty("warn")]
        public JToken? Warn { get; set; }

        /// <summary>
        /// The five shared_chat_ objects mirror ban, unban, timeout, untimeout and delete by name;
        /// read them together with the source broadcaster fields.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shared_chat_ban")]
        public JToken? SharedChatBan { get; set; }

        [Newtonsoft.Json.JsonProperty("shared_chat_unban")]
        public JToken? SharedChatUnban { get; set; }

        [Newtonsoft.Json.JsonProperty("shared_chat_timeout")]
        public JToken? SharedChatTimeout { get; set; }

        [Newtonsoft.Json.JsonProperty("shared_chat_untimeout")]
        public JToken? SharedChatUntimeout { get; set; }

        [Newtonsoft.Json.JsonProperty("shared_chat_delete")]
        public JToken? SharedChatDelete { get; set; }
    }
}
