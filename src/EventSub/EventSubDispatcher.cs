/*
 * Routes raw EventSub notification JSON to strongly typed C# events, and creates, lists and
 * deletes EventSub subscriptions over HTTP. The constructor builds one table that maps each
 * subscription type string to a closure. Dispatch looks up the closure by type and passes it the
 * raw JSON. The closure then calls Invoke, which deserializes the JSON into the matching model and
 * raises the event. The three HTTP methods share BaseUrl and the injected client, and each sends
 * its request with the "user" token kind. Callers may subscribe to events at any time, because
 * each closure reads the event field only when a notification arrives.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Twitch.API.EventSub.Models;
using Twitch.Utils;

namespace Twitch.API.EventSub
{

    /// <summary>
    /// Has two independent halves. The first is the event table, fed by Dispatch. The second is the
    /// subscription CRUD methods, which use _client. Dispatch never touches the HTTP client, so it
    /// works without a network connection.
    /// </summary>
    public class EventSubDispatcher
    {
        /// <summary>
        /// Create, list and delete all build their URLs from this constant.
        /// </summary>
        private const string BaseUrl = "https://api.twitch.tv/helix/eventsub/subscriptions";
        /// <summary>
        /// The HTTP client shared by CreateSubscriptionAsync, GetSubscriptionsAsync and
        /// DeleteSubscriptionAsync. The constructor stores it without any check.
        /// </summary>
        private readonly Twitch _client;

        /// <summary>
        /// Every request goes through the given client with the "user" token kind, so it must be
        /// able to supply that token before any subscription call is made.
        /// </summary>
        public EventSubDispatcher(Twitch client)
        {
            // Only stored here. A null client surfaces later, as a failure on the first HTTP call,
            // and not at construction.
            _client = client;
            // Each lambda names an event field such as OnChannelFollow inside its body, so the
            // field's current delegate is read every time the lambda runs. If the delegate were
            // captured as a value here instead, it would always be null, because nobody can
            // subscribe before the constructor returns. The indexer-style initializer assigns
            // entries one by one, so a repeated key silently replaces the earlier entry instead of
            // throwing. Keys use the default ordinal, case-sensitive string comparison, so
            // "Channel.Follow" matches nothing.
            _handlers = new()
            {
                ["automod.message.hold"] = json => Invoke<AutomodMessageHoldEvent>(OnAutomodMessageHold, json),
                ["automod.message.update"] = json => Invoke<AutomodMessageUpdateEvent>(OnAutomodMessageUpdate, json),
                ["automod.settings.update"] = json => Invoke<AutomodSettingsUpdateEvent>(OnAutomodSettingsUpdate, json),
                ["automod.terms.update"] = json => Invoke<AutomodTermsUpdateEvent>(OnAutomodTermsUpdate, json),
                ["channel.update"] = json => Invoke<ChannelUpdateEvent>(OnChannelUpdate, json),
                ["channel.follow"] = json => Invoke<ChannelFollowEvent>(OnChannelFollow, json),
                ["channel.ad_break.begin"] = json => Invoke<ChannelAdBreakBeginEvent>(OnChannelAdBreakBegin, json),
                ["channel.bits.use"] = json => Invoke<ChannelBitsUseEvent>(OnChannelBitsUse, json),
                ["channel.subscribe"] = json => Invoke<ChannelSubscribeEvent>(OnChannelSubscribe, json),
                ["channel.subscription.end"] = json => Invoke<ChannelSubscriptionEndEvent>(OnChannelSubscriptionEnd, json),
                ["channel.subscription.gift"] = json => Invoke<ChannelSubscriptionGiftEvent>(OnChannelSubscriptionGift, json),
                ["channel.subscription.message"] = json => Invoke<ChannelSubscriptionMessageEvent>(OnChannelSubscriptionMessage, json),
                ["channel.cheer"] = json => Invoke<ChannelCheerEvent>(OnChannelCheer, json),
                ["channel.raid"] = json => Invoke<ChannelRaidEvent>(OnChannelRaid, json),
                ["channel.ban"] = json => Invoke<ChannelBanEvent>(OnChannelBan, json),
                ["channel.unban"] = json => Invoke<ChannelUnbanEvent>(OnChannelUnban, json),
                ["channel.unban_request.create"] = json => Invoke<ChannelUnbanRequestCreateEvent>(OnChannelUnbanRequestCreate, json),
                ["channel.unban_request.resolve"] = json => Invoke<ChannelUnbanRequestResolveEvent>(OnChannelUnbanRequestResolve, json),
                ["channel.moderate"] = json => Invoke<ChannelModerateEvent>(OnChannelModerate, json),
                ["channel.moderator.add"] = json => Invoke<ChannelModeratorAddEvent>(OnChannelModeratorAdd, json),
                ["channel.moderator.remove"] = json => Invoke<ChannelModeratorRemoveEvent>(OnChannelModeratorRemove, json),
                ["channel.vip.add"] = json => Invoke<ChannelVipAddEvent>(OnChannelVipAdd, json),
                ["channel.vip.remove"] = json => Invoke<ChannelVipRemoveEvent>(OnChannelVipRemove, json),
                ["channel.warning.acknowledge"] = json => Invoke<ChannelWarningAcknowledgeEvent>(OnChannelWarningAcknowledge, json),
                ["channel.warning.send"] = json => Invoke<ChannelWarningSendEvent>(OnChannelWarningSend, json),
                ["channel.suspicious_user.message"] = json => Invoke<ChannelSuspiciousUserMessageEvent>(OnChannelSuspiciousUserMessage, json),
                ["channel.suspicious_user.update"] = json => Invoke<ChannelSuspiciousUserUpdateEvent>(OnChannelSuspiciousUserUpdate, json),
                ["channel.chat.clear"] = json => Invoke<ChatClearEvent>(OnChatClear, json),
                ["channel.chat.clear_user_messages"] = json => Invoke<ChatClearUserMessagesEvent>(OnChatClearUserMessages, json),
                ["channel.chat.message"] = json => Invoke<ChatMessageEvent>(OnChatMessage, json),
                ["channel.chat.message_delete"] = json => Invoke<ChatMessageDeleteEvent>(OnChatMessageDelete, json),
                ["channel.chat.notification"] = json => Invoke<ChatNotificationEvent>(OnChatNotification, json),
                ["channel.chat_settings.update"] = json => Invoke<ChatSettingsUpdateEvent>(OnChatSettingsUpdate, json),
                ["channel.chat.user_message_hold"] = json => Invoke<ChatUserMessageHoldEvent>(OnChatUserMessageHold, json),
                ["channel.chat.user_message_update"] = json => Invoke<ChatUserMessageUpdateEvent>(OnChatUserMessageUpdate, json),
                ["channel.shared_chat.begin"] = json => Invoke<SharedChatBeginEvent>(OnSharedChatBegin, json),
                ["channel.shared_chat.update"] = json => Invoke<SharedChatUpdateEvent>(OnSharedChatUpdate, json),
                ["channel.shared_chat.end"] = json => Invoke<SharedChatEndEvent>(OnSharedChatEnd, json),
                ["channel.channel_points_automatic_reward_redemption.add"] = json => Invoke<ChannelPointsAutomaticRewardRedemptionEvent>(OnChannelPointsAutomaticRewardRedemptionAdd, json),
                ["channel.channel_points_custom_reward.add"] = json => Invoke<ChannelPointsCustomRewardEvent>(OnChannelPointsCustomRewardAdd, json),
                ["channel.channel_points_custom_reward.update"] = json => Invoke<ChannelPointsCustomRewardEvent>(OnChannelPointsCustomRewardUpdate, json),
                ["channel.channel_points_custom_reward.remove"] = json => Invoke<ChannelPointsCustomRewardEvent>(OnChannelPointsCustomRewardRemove, json),
                ["channel.channel_points_custom_reward_redemption.add"] = json => Invoke<ChannelPointsCustomRewardRedemptionEvent>(OnChannelPointsCustomRewardRedemptionAdd, json),
                ["channel.channel_points_custom_reward_redemption.update"] = json => Invoke<ChannelPointsCustomRewardRedemptionEvent>(OnChannelPointsCustomRewardRedemptionUpdate, json),
                ["channel.poll.begin"] = json => Invoke<ChannelPollBeginEvent>(OnPollBegin, json),
                ["channel.poll.progress"] = json => Invoke<ChannelPollProgressEvent>(OnPollProgress, json),
                ["channel.poll.end"] = json => Invoke<ChannelPollEndEvent>(OnPollEnd, json),
                ["channel.prediction.begin"] = json => Invoke<ChannelPredictionBeginEvent>(OnPredictionBegin, json),
                ["channel.prediction.progress"] = json => Invoke<ChannelPredictionProgressEvent>(OnPredictionProgress, json),
                ["channel.prediction.lock"] = json => Invoke<ChannelPredictionLockEvent>(OnPredictionLock, json),
                ["channel.prediction.end"] = json => Invoke<ChannelPredictionEndEvent>(OnPredictionEnd, json),
                ["channel.charity_campaign.donate"] = json => Invoke<CharityDonationEvent>(OnCharityDonate, json),
                ["channel.charity_campaign.start"] = json => Invoke<CharityCampaignStartEvent>(OnCharityCampaignStart, json),
                ["channel.charity_campaign.progress"] = json => Invoke<CharityCampaignProgressEvent>(OnCharityCampaignProgress, json),
                ["channel.charity_campaign.stop"] = json => Invoke<CharityCampaignStopEvent>(OnCharityCampaignStop, json),
                ["channel.goal.begin"] = json => Invoke<ChannelGoalBeginEvent>(OnGoalBegin, json),
                ["channel.goal.progress"] = json => Invoke<ChannelGoalProgressEvent>(OnGoalProgress, json),
                ["channel.goal.end"] = json => Invoke<ChannelGoalEndEvent>(OnGoalEnd, json),
                ["channel.hype_train.begin"] = json => Invoke<HypeTrainBeginEvent>(OnHypeTrainBegin, json),
                ["channel.hype_train.progress"] = json => Invoke<HypeTrainProgressEvent>(OnHypeTrainProgress, json),
                ["channel.hype_train.end"] = json => Invoke<HypeTrainEndEvent>(OnHypeTrainEnd, json),
                ["channel.shield_mode.begin"] = json => Invoke<ShieldModeBeginEvent>(OnShieldModeBegin, json),
                ["channel.shield_mode.end"] = json => Invoke<ShieldModeEndEvent>(OnShieldModeEnd, json),
                ["channel.shoutout.create"] = json => Invoke<ShoutoutCreateEvent>(OnShoutoutCreate, json),
                ["channel.shoutout.receive"] = json => Invoke<ShoutoutReceiveEvent>(OnShoutoutReceive, json),
                ["stream.online"] = json => Invoke<StreamOnlineEvent>(OnStreamOnline, json),
                ["stream.offline"] = json => Invoke<StreamOfflineEvent>(OnStreamOffline, json),
                ["user.authorization.grant"] = json => Invoke<UserAuthorizationGrantEvent>(OnUserAuthorizationGrant, json),
                ["user.authorization.revoke"] = json => Invoke<UserAuthorizationRevokeEvent>(OnUserAuthorizationRevoke, json),
                ["user.update"] = json => Invoke<UserUpdateEvent>(OnUserUpdate, json),
                ["user.whisper.message"] = json => Invoke<UserWhisperMessageEvent>(OnUserWhisperMessage, json),
                ["conduit.shard.disabled"] = json => Invoke<ConduitShardDisabledEvent>(OnConduitShardDisabled, json),
                ["drop.entitlement.grant"] = json => Invoke<DropEntitlementGrantEvent>(OnDropEntitlementGrant, json),
                ["extension.bits_transaction.create"] = json => Invoke<ExtensionBitsTransactionCreateEvent>(OnExtensionBitsTransactionCreate, json),
                ["channel.guest_star_session.begin"] = json => Invoke<GuestStarSessionBeginEvent>(OnGuestStarSessionBegin, json),
                ["channel.guest_star_session.end"] = json => Invoke<GuestStarSessionEndEvent>(OnGuestStarSessionEnd, json),
                ["channel.guest_star_guest.update"] = json => Invoke<GuestStarGuestUpdateEvent>(OnGuestStarGuestUpdate, json),
                ["channel.guest_star_settings.update"] = json => Invoke<GuestStarSettingsUpdateEvent>(OnGuestStarSettingsUpdate, json),
            };
        }

        /// <summary>
        /// Every event below is raised synchronously on whatever thread calls Dispatch. Each
        /// notification is deserialized once, and every subscriber of that event receives the same
        /// payload instance.
        /// </summary>
        public event Action<AutomodMessageHoldEvent>? OnAutomodMessageHold;
        public event Action<AutomodMessageUpdateEvent>? OnAutomodMessageUpdate;
        public event Action<AutomodSettingsUpdateEvent>? OnAutomodSettingsUpdate;
        public event Action<AutomodTermsUpdateEvent>? OnAutomodTermsUpdate;
        public event Action<ChannelUpdateEvent>? OnChannelUpdate;
        public event Action<ChannelFollowEvent>? OnChannelFollow;
        public event Action<ChannelAdBreakBeginEvent>? OnChannelAdBreakBegin;
        public event Action<ChannelBitsUseEvent>? OnChannelBitsUse;
        public event Action<ChannelSubscribeEvent>? OnChannelSubscribe;
        public event Action<ChannelSubscriptionEndEvent>? OnChannelSubscriptionEnd;
        public event Action<ChannelSubscriptionGiftEvent>? OnChannelSubscriptionGift;
        public event Action<ChannelSubscriptionMessageEvent>? OnChannelSubscriptionMessage;
        public event Action<ChannelCheerEvent>? OnChannelCheer;
        public event Action<ChannelRaidEvent>? OnChannelRaid;
        public event Action<ChannelBanEvent>? OnChannelBan;
        public event Action<ChannelUnbanEvent>? OnChannelUnban;
        public event Action<ChannelUnbanRequestCreateEvent>? OnChannelUnbanRequestCreate;
        public event Action<ChannelUnbanRequestResolveEvent>? OnChannelUnbanRequestResolve;
        public event Action<ChannelModerateEvent>? OnChannelModerate;
        public event Action<ChannelModeratorAddEvent>? OnChannelModeratorAdd;
        public event Action<ChannelModeratorRemoveEvent>? OnChannelModeratorRemove;
        public event Action<ChannelVipAddEvent>? OnChannelVipAdd;
        public event Action<ChannelVipRemoveEvent>? OnChannelVipRemove;
        public event Action<ChannelWarningAcknowledgeEvent>? OnChannelWarningAcknowledge;
        public event Action<ChannelWarningSendEvent>? OnChannelWarningSend;
        public event Action<ChannelSuspiciousUserMessageEvent>? OnChannelSuspiciousUserMessage;
        public event Action<ChannelSuspiciousUserUpdateEvent>? OnChannelSuspiciousUserUpdate;
        public event Action<ChatClearEvent>? OnChatClear;
        public event Action<ChatClearUserMessagesEvent>? OnChatClearUserMessages;
        public event Action<ChatMessageEvent>? OnChatMessage;
        public event Action<ChatMessageDeleteEvent>? OnChatMessageDelete;
        public event Action<ChatNotificationEvent>? OnChatNotification;
        public event Action<ChatSettingsUpdateEvent>? OnChatSettingsUpdate;
        public event Action<ChatUserMessageHoldEvent>? OnChatUserMessageHold;
        public event Action<ChatUserMessageUpdateEvent>? OnChatUserMessageUpdate;
        public event Action<SharedChatBeginEvent>? OnSharedChatBegin;
        public event Action<SharedChatUpdateEvent>? OnSharedChatUpdate;
        public event Action<SharedChatEndEvent>? OnSharedChatEnd;
        public event Action<ChannelPointsAutomaticRewardRedemptionEvent>? OnChannelPointsAutomaticRewardRedemptionAdd;
        /// <summary>
        /// Add, update and remove share one model type. Only the event raised, chosen by the
        /// subscription type string, tells subscribers which change happened.
        /// </summary>
        public event Action<ChannelPointsCustomRewardEvent>? OnChannelPointsCustomRewardAdd;
        public event Action<ChannelPointsCustomRewardEvent>? OnChannelPointsCustomRewardUpdate;
        public event Action<ChannelPointsCustomRewardEvent>? OnChannelPointsCustomRewardRemove;
        /// <summary>
        /// Add and update redemptions also share a model, so handlers that need to tell them apart
        /// must subscribe to the two events separately.
        /// </summary>
        public event Action<ChannelPointsCustomRewardRedemptionEvent>? OnChannelPointsCustomRewardRedemptionAdd;
        public event Action<ChannelPointsCustomRewardRedemptionEvent>? OnChannelPointsCustomRewardRedemptionUpdate;
        public event Action<ChannelPollBeginEvent>? OnPollBegin;
        public event Action<ChannelPollProgressEvent>? OnPollProgress;
        public event Action<ChannelPollEndEvent>? OnPollEnd;
        public event Action<ChannelPredictionBeginEvent>? OnPredictionBegin;
        public event Action<ChannelPredictionProgressEvent>? OnPredictionProgress;
        public event Action<ChannelPredictionLockEvent>? OnPredictionLock;
        public event Action<ChannelPredictionEndEvent>? OnPredictionEnd;
        public event Action<CharityDonationEvent>? OnCharityDonate;
        public event Action<CharityCampaignStartEvent>? OnCharityCampaignStart;
        public event Action<CharityCampaignProgressEvent>? OnCharityCampaignProgress;
        public event Action<CharityCampaignStopEvent>? OnCharityCampaignStop;
        public event Action<ChannelGoalBeginEvent>? OnGoalBegin;
        public event Action<ChannelGoalProgressEvent>? OnGoalProgress;
        public event Action<ChannelGoalEndEvent>? OnGoalEnd;
        /// <summary>
        /// The hype train begin, progress and end events each have their own model type, unlike the
        /// channel points groups above.
        /// </summary>
        public event Action<HypeTrainBeginEvent>? OnHypeTrainBegin;
        public event Action<HypeTrainProgressEvent>? OnHypeTrainProgress;
        public event Action<HypeTrainEndEvent>? OnHypeTrainEnd;
        public event Action<ShieldModeBeginEvent>? OnShieldModeBegin;
        public event Action<ShieldModeEndEvent>? OnShieldModeEnd;
        public event Action<ShoutoutCreateEvent>? OnShoutoutCreate;
        public event Action<ShoutoutReceiveEvent>? OnShoutoutReceive;
        public event Action<StreamOnlineEvent>? OnStreamOnline;
        public event Action<StreamOfflineEvent>? OnStreamOffline;
        public event Action<UserAuthorizationGrantEvent>? OnUserAuthorizationGrant;
        public event Action<UserAuthorizationRevokeEvent>? OnUserAuthorizationRevoke;
        public event Action<UserUpdateEvent>? OnUserUpdate;
        public event Action<UserWhisperMessageEvent>? OnUserWhisperMessage;
        /// <summary>
        /// This is keyed by "conduit.shard.disabled" and is dispatched like any channel event.
        /// Nothing here treats it specially.
        /// </summary>
        public event Action<ConduitShardDisabledEvent>? OnConduitShardDisabled;
        public event Action<DropEntitlementGrantEvent>? OnDropEntitlementGrant;
        public event Action<ExtensionBitsTransactionCreateEvent>? OnExtensionBitsTransactionCreate;
        public event Action<GuestStarSessionBeginEvent>? OnGuestStarSessionBegin;
        public event Action<GuestStarSessionEndEvent>? OnGuestStarSessionEnd;
        public event Action<GuestStarGuestUpdateEvent>? OnGuestStarGuestUpdate;
        public event Action<GuestStarSettingsUpdateEvent>? OnGuestStarSettingsUpdate;

        // Routes a notification payload to the matching event. The eventJson is the raw payload from the dispatcher (no parsing yet)
        public void Dispatch(string subscriptionType, string eventJson)
        {
            // An unknown or unmapped type is ignored without any error or log, so a misspelled
            // type simply never fires. A null subscriptionType makes the dictionary lookup throw
            // ArgumentNullException. Exceptions from deserialization or from a subscriber are not
            // caught and reach the caller of Dispatch.
            if (_handlers.TryGetValue(subscriptionType, out var handler))
                handler(eventJson);
        }

        /// <summary>
        /// Filled once in the constructor and never modified afterwards. Its values take the raw
        /// JSON string and return nothing.
        /// </summary>
        private readonly Dictionary<string, Action<string>> _handlers;

        /// <summary>
        /// Receives the event's delegate as read at call time. If that delegate is null, the method
        /// returns before parsing, so unsubscribed types cost only a dictionary lookup. The class
        /// constraint is needed for the ?? check, because DeserializeObject returns null for
        /// reference types when the JSON literal is null.
        /// </summary>
        private static void Invoke<T>(Action<T> handler, string json) where T : class
        {
            if (handler == null) return;
            // For example, Dispatch("channel.follow", "null") with a follow subscriber
            // deserializes to null, and the code throws InvalidOperationException naming
            // ChannelFollowEvent. Malformed JSON instead throws Newtonsoft's own reader exception
            // before this check runs. Neither exception occurs when nobody is subscribed.
            var payload = JsonConvert.DeserializeObject<T>(json)
                ?? throw new InvalidOperationException($"Failed to deserialize EventSub event to {typeof(T).Name}.");
            // A multicast delegate calls its subscribers in the order they were added. If one
            // subscriber throws, the remaining subscribers are skipped and the exception
            // propagates out of Dispatch.
            handler(payload);
        }

        /// <summary>
        /// Builds a POST body from the four arguments and returns only the first subscription from
        /// the response's Data. It therefore requires the response to contain at least one entry.
        /// Nothing validates type, version or condition locally, so any mistake in them surfaces
        /// only as the server's response.
        /// </summary>
        public async Task<EventSubSubscription> CreateSubscriptionAsync(
            string type,
            string version,
            Dictionary<string, string> condition,
            EventSubTransportRequest transport)
        {
            var body = new CreateEventSubSubscriptionRequest
            {
                Type = type,
                Version = version,
                Condition = condition,
                Transport = transport,
            };

            // Serialized here with JsonConvert's default settings. The wire names therefore come
            // only from the attributes on the request model, not from any settings the client may
            // hold.
            var json = JsonConvert.SerializeObject(body);
            // The using declaration disposes the request, and with it the StringContent, when the
            // method returns. This happens only after SendAsync has completed, because the await
            // comes first.
            using var request = new HttpRequestMessage(HttpMethod.Post, BaseUrl)
            {
                Content = new StringContent(json, Encoding.UTF8, "application/json"),
            };

            var response = await _client.SendAsync<CreateEventSubSubscriptionResponse>(request, tokenKind: "user");
            // Data is indexed at position 0 without a count check, which relies on the
            // precondition stated on the method.
            return response.Data[0];
        }

        /// <summary>
        /// Every filter is optional. Only the arguments that are supplied become query parameters,
        /// added in the order status, type, user_id, first, after. The response comes back whole,
        /// so callers that page through results pass its cursor back as after.
        /// </summary>
        public async Task<GetEventSubSubscriptionsResponse> GetSubscriptionsAsync(
            string? status = null,
            string? type = null,
            string? userId = null,
            int? first = null,
            string? after = null)
        {
            var qs = new QueryStringBuilder();

            // These checks are for null only. An empty string is still added, as a parameter with
            // an empty value.
            if (status != null) qs.Add("status", status);
            if (type != null) qs.Add("type", type);
            if (userId != null) qs.Add("user_id", userId);
            // HasValue is used rather than a truthiness test, so first = 0 is still sent as
            // "first=0". Only a null first is omitted.
            if (first.HasValue) qs.Add("first", first.Value.ToString());
            if (after != null) qs.Add("after", after);

            // With no filters, qs.Count is 0 and the bare BaseUrl is used, which avoids a trailing
            // "?". Otherwise the query text comes from QueryStringBuilder's string form.
            var url = qs.Count > 0
                ? $"{BaseUrl}?{qs}"
                : BaseUrl;

            // Disposed when the method returns, after the awaited send has finished.
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            // The client deserializes the full response model, and it is returned to the caller
            // unchanged.
            return await _client.SendAsync<GetEventSubSubscriptionsResponse>(
                request,
                tokenKind: "user"
            );
        }

        /// <summary>
        /// Deletes one subscription by id, with the id passed as the only query parameter. Nothing
        /// is returned, and the response body is never read.
        /// </summary>
        public async Task DeleteSubscriptionAsync(string subscriptionId)
        {
            // EscapeDataString percent-encodes reserved characters, so an id containing '&' or '='
            // stays a single id value. For example, "a&b" becomes "a%26b". A null subscriptionId
            // makes EscapeDataString throw before any request is built.
            var url = $"{BaseUrl}?id={Uri.EscapeDataString(subscriptionId)}";
            using var request = new HttpRequestMessage(HttpMethod.Delete, url);
            // The response is held only so that the using declaration disposes it when the method
            // ends. Whether a failed status throws depends entirely on the client's SendAsync.
            using var response = await _client.SendAsync(request, tokenKind: "user");
        }
    }
}
