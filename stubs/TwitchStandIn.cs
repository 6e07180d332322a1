// Stand-in for the platform's servers, for the tests and the example only: the sign-in server
// (id.twitch.tv/oauth2), the Helix API (api.twitch.tv/helix) and, in TwitchStandIn.EventSub.cs, the
// EventSub WebSocket server. It answers in-process as the HttpClient's handler, keeps its state in
// memory and computes every reply from the requests it got. Sign-in is a plain stand-in: Approve
// does what the user does in the browser.
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Twitch.StandIn;

public partial class TwitchStandIn : HttpMessageHandler
{
    public int DeviceCodeInterval { get; set; } = 5;
    public int DeviceCodeExpiresIn { get; set; } = 1800;
    public int TokenExpiresIn { get; set; } = 14400;

    /// <summary>The chat messages and whispers that arrived, as their JSON.</summary>
    public List<JObject> ChatMessages { get; } = [];
    public List<JObject> Whispers { get; } = [];

    private readonly object _lock = new();
    private readonly Dictionary<string, string> _loginsById = [];
    private readonly Dictionary<string, DeviceGrant> _deviceCodes = [];
    private readonly Dictionary<string, TokenGrant> _accessTokens = [];
    private readonly Dictionary<string, TokenGrant> _refreshTokens = [];
    private readonly List<(string ClientId, JObject Json)> _rewards = [];
    private readonly List<JObject> _polls = [];
    private readonly List<JObject> _subscriptions = [];

    private sealed record DeviceGrant(string ClientId, string UserCode, string[] Scopes, DateTime ExpiresAt)
    {
        public string? ApprovedLogin { get; set; }
    }

    private sealed record TokenGrant(string ClientId, string UserId, string[] Scopes)
    {
        public DateTime ExpiresAt { get; set; }
    }

    /// <summary>Returns the user's id, creating the user on first use.</summary>
    public string AddUser(string login)
    {
        lock (_lock)
        {
            var id = _loginsById.FirstOrDefault(u => u.Value == login).Key;
            if (id != null)
                return id;
            id = (1000 + _loginsById.Count).ToString();
            _loginsById[id] = login;
            return id;
        }
    }

    /// <summary>What the user does in the browser: enters the code and approves the client.</summary>
    public void Approve(string userCode, string login)
    {
        lock (_lock)
            _deviceCodes.Values.Single(g => g.UserCode == userCode).ApprovedLogin = login;
    }

    public void Expire(string accessToken)
    {
        lock (_lock)
            _accessTokens[accessToken].ExpiresAt = DateTime.UtcNow;
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var body = request.Content == null ? "" : await request.Content.ReadAsStringAsync(cancellationToken);
        lock (_lock)
            return Handle(request, body);
    }

    private HttpResponseMessage Handle(HttpRequestMessage request, string body)
    {
        var uri = request.RequestUri!;
        var query = Parse(uri.Query.TrimStart('?'));
        var route = $"{request.Method} {uri.Host}{uri.AbsolutePath}";

        switch (route)
        {
            case "POST id.twitch.tv/oauth2/device": return DeviceCode(Parse(body));
            case "POST id.twitch.tv/oauth2/token": return Token(Parse(body));
            case "GET id.twitch.tv/oauth2/validate": return Validate(request);
        }

        if (uri.Host != "api.twitch.tv" || !uri.AbsolutePath.StartsWith("/helix/"))
            return Error(404, "Not Found");

        var auth = request.Headers.Authorization;
        if (auth?.Scheme != "Bearer" || !_accessTokens.TryGetValue(auth.Parameter ?? "", out var token)
            || token.ExpiresAt <= DateTime.UtcNow)
            return Error(401, "Invalid OAuth token");
        // Scopes are stored with each token but no route here checks them, unlike Helix, which
        // answers 401 when the token lacks the endpoint's scope.
        if (!request.Headers.TryGetValues("Client-Id", out var clientIds) || clientIds.Single() != token.ClientId)
            return Error(401, "Client ID and OAuth token do not match");

        var json = body.Length > 0 ? JObject.Parse(body) : [];
        return route.Substring(route.IndexOf("/helix/") + 7) switch
        {
            "users" when request.Method == HttpMethod.Get => GetUsers(query, token),
            "chat/messages" when request.Method == HttpMethod.Post => SendChatMessage(json),
            "whispers" when request.Method == HttpMethod.Post => SendWhisper(query, json),
            "channel_points/custom_rewards" => CustomRewards(request.Method, query, json, token),
            "polls" => Polls(request.Method, query, json),
            "eventsub/subscriptions" => Subscriptions(request.Method, query, json),
            _ => Error(404, "Not Found"),
        };
    }

    private HttpResponseMessage DeviceCode(ILookup<string, string> form)
    {
        var deviceCode = Guid.NewGuid().ToString("N");
        var userCode = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
        var scopes = form["scopes"].FirstOrDefault()?.Split(' ', StringSplitOptions.RemoveEmptyEntries) ?? [];
        _deviceCodes[deviceCode] = new DeviceGrant(form["client_id"].Single(), userCode, scopes,
            DateTime.UtcNow.AddSeconds(DeviceCodeExpiresIn));
        return Json(200, new JObject
        {
            ["device_code"] = deviceCode,
            ["expires_in"] = DeviceCodeExpiresIn,
            ["interval"] = DeviceCodeInterval,
            ["user_code"] = userCode,
            ["verification_uri"] = "https://www.twitch.tv/activate?device-code=" + userCode,
        });
    }

    private HttpResponseMessage Token(ILookup<string, string> form)
    {
        var clientId = form["client_id"].FirstOrDefault();
        switch (form["grant_type"].FirstOrDefault())
        {
            case "urn:ietf:params:oauth:grant-type:device_code":
                if (!_deviceCodes.TryGetValue(form["device_code"].FirstOrDefault() ?? "", out var grant) || grant.ClientId != clientId)
                    return Error(400, "invalid device code");
                if (grant.ExpiresAt <= DateTime.UtcNow)
                {
                    _deviceCodes.Remove(form["device_code"].First());
                    return Error(400, "expired_token");
                }
                if (grant.ApprovedLogin == null)
                    return Error(400, "authorization_pending");
                _deviceCodes.Remove(form["device_code"].First());
                return Issue(new TokenGrant(grant.ClientId, AddUser(grant.ApprovedLogin), grant.Scopes));

            case "refresh_token":
                var refreshToken = form["refresh_token"].FirstOrDefault() ?? "";
                if (!_refreshTokens.TryGetValue(refreshToken, out var old) || old.ClientId != clientId)
                    return Error(400, "Invalid refresh token");
                _refreshTokens.Remove(refreshToken);
                return Issue(old with { });

            default:
                return Error(400, "unsupported grant type");
        }
    }

    private HttpResponseMessage Issue(TokenGrant grant)
    {
        grant.ExpiresAt = DateTime.UtcNow.AddSeconds(TokenExpiresIn);
        var accessToken = Guid.NewGuid().ToString("N");
        var refreshToken = Guid.NewGuid().ToString("N");
        _accessTokens[accessToken] = grant;
        _refreshTokens[refreshToken] = grant;
        return Json(200, new JObject
        {
            ["access_token"] = accessToken,
            ["refresh_token"] = refreshToken,
            ["expires_in"] = TokenExpiresIn,
            ["scope"] = new JArray(grant.Scopes),
            ["token_type"] = "bearer",
        });
    }

    private HttpResponseMessage Validate(HttpRequestMessage request)
    {
        var auth = request.Headers.Authorization;
        if (auth?.Scheme != "OAuth" || !_accessTokens.TryGetValue(auth.Parameter ?? "", out var token)
            || token.ExpiresAt <= DateTime.UtcNow)
            return Error(401, "invalid access token");
        return Json(200, new JObject
        {
            ["client_id"] = token.ClientId,
            ["login"] = _loginsById[token.UserId],
            ["user_id"] = token.UserId,
            ["scopes"] = new JArray(token.Scopes),
            ["expires_in"] = (int)(token.ExpiresAt - DateTime.UtcNow).TotalSeconds,
        });
    }

    private HttpResponseMessage GetUsers(ILookup<string, string> query, TokenGrant token)
    {
        var ids = query["id"].Concat(query["login"].Select(l => _loginsById.FirstOrDefault(u => u.Value == l).Key))
            .Where(id => id != null && _loginsById.ContainsKey(id)).Distinct().ToList();
        // With neither ids nor logins, the user behind the token.
        if (!query.Contains("id") && !query.Contains("login"))
            ids.Add(token.UserId);
        // Only four fields, with display_name equal to the login and a fixed created_at; Helix
        // also returns type, broadcaster_type, description, image URLs and more.
        return Data(ids.Select(id => new JObject
        {
            ["id"] = id,
            ["login"] = _loginsById[id],
            ["display_name"] = _loginsById[id],
            ["created_at"] = "2020-01-01T00:00:00Z",
        }));
    }

    private HttpResponseMessage SendChatMessage(JObject json)
    {
        if (string.IsNullOrEmpty((string?)json["message"]))
            return Error(400, "The parameter \"message\" was malformed: the value must not be empty");
        json["message_id"] = Guid.NewGuid().ToString();
        ChatMessages.Add(json);
        // Every message is reported sent, with no drop_reason, and nothing checks the sender or
        // broadcaster ids; Helix can drop a message and say why.
        return Data([new JObject { ["message_id"] = json["message_id"], ["is_sent"] = true, ["drop_reason"] = null }]);
    }

    private HttpResponseMessage SendWhisper(ILookup<string, string> query, JObject json)
    {
        // Neither id is checked against the token or the known users; Helix requires from_user_id
        // to be the token's user.
        json["from_user_id"] = query["from_user_id"].Single();
        json["to_user_id"] = query["to_user_id"].Single();
        Whispers.Add(json);
        return new HttpResponseMessage(HttpStatusCode.NoContent);
    }

    private HttpResponseMessage CustomRewards(HttpMethod method, ILookup<string, string> query, JObject json, TokenGrant token)
    {
        var broadcasterId = query["broadcaster_id"].Single();
        var id = query["id"].FirstOrDefault();
        // Any client may update or delete any reward found here; Helix answers 403 unless the
        // Client-Id is the one that created the reward.
        var reward = _rewards.FirstOrDefault(r => (string?)r.Json["id"] == id && (string?)r.Json["broadcaster_id"] == broadcasterId);
        if (method == HttpMethod.Get)
            return Data(_rewards
                .Where(r => (string?)r.Json["broadcaster_id"] == broadcasterId)
                .Where(r => !query.Contains("id") || query["id"].Contains((string?)r.Json["id"]))
                .Where(r => query["only_manageable_rewards"].FirstOrDefault() != "true" || r.ClientId == token.ClientId)
                .Select(r => r.Json));
        if (method == HttpMethod.Post)
        {
            // Only an empty title is refused; Helix also requires cost and refuses a title the
            // broadcaster's rewards already use.
            if (string.IsNullOrEmpty((string?)json["title"]))
                return Error(400, "The parameter \"title\" was malformed: the value must not be empty");
            reward = (token.ClientId, new JObject
            {
                ["broadcaster_id"] = broadcasterId,
                ["broadcaster_login"] = _loginsById.GetValueOrDefault(broadcasterId, ""),
                ["broadcaster_name"] = _loginsById.GetValueOrDefault(broadcasterId, ""),
                ["id"] = Guid.NewGuid().ToString(),
                ["is_enabled"] = true,
                ["is_in_stock"] = true,
                ["max_per_stream_setting"] = new JObject { ["is_enabled"] = false, ["max_per_stream"] = 0 },
                ["max_per_user_per_stream_setting"] = new JObject { ["is_enabled"] = false, ["max_per_user_per_stream"] = 0 },
                ["global_cooldown_setting"] = new JObject { ["is_enabled"] = false, ["global_cooldown_seconds"] = 0 },
            });
            _rewards.Add(reward);
        }
        else if (reward.Json == null)
            return Error(404, "Custom Reward not found");
        else if (method == HttpMethod.Delete)
        {
            _rewards.Remove(reward);
            return new HttpResponseMessage(HttpStatusCode.NoContent);
        }

        foreach (var field in json.Properties())
        {
            var setting = field.Name switch
            {
                "is_max_per_stream_enabled" => ("max_per_stream_setting", "is_enabled"),
                "max_per_stream" => ("max_per_stream_setting", "max_per_stream"),
                "is_max_per_user_per_stream_enabled" => ("max_per_user_per_stream_setting", "is_enabled"),
                "max_per_user_per_stream" => ("max_per_user_per_stream_setting", "max_per_user_per_stream"),
                "is_global_cooldown_enabled" => ("global_cooldown_setting", "is_enabled"),
                "global_cooldown_seconds" => ("global_cooldown_setting", "global_cooldown_seconds"),
                _ => ((string?)null, field.Name),
            };
            var target = setting.Item1 == null ? reward.Json : (JObject)reward.Json[setting.Item1]!;
            target[setting.Item2] = field.Value;
        }
        return Data([reward.Json]);
    }

    private HttpResponseMessage Polls(HttpMethod method, ILookup<string, string> query, JObject json)
    {
        if (method == HttpMethod.Get)
        {
            var broadcasterId = query["broadcaster_id"].Single();
            return Page(_polls.Where(p => (string?)p["broadcaster_id"] == broadcasterId
                && (!query.Contains("id") || query["id"].Contains((string?)p["id"]))), query, 20);
        }
        if (method == HttpMethod.Post)
        {
            var broadcasterId = (string)json["broadcaster_id"]!;
            // Polls stay ACTIVE until a PATCH ends them; duration is stored but never ends the
            // poll, whereas Helix completes a poll when its duration runs out.
            var poll = new JObject
            {
                ["id"] = Guid.NewGuid().ToString(),
                ["broadcaster_id"] = broadcasterId,
                ["broadcaster_login"] = _loginsById.GetValueOrDefault(broadcasterId, ""),
                ["broadcaster_name"] = _loginsById.GetValueOrDefault(broadcasterId, ""),
                ["title"] = json["title"],
                ["choices"] = new JArray(json["choices"]!.Select(c => new JObject
                {
                    ["id"] = Guid.NewGuid().ToString(),
                    ["title"] = c["title"],
                    ["votes"] = 0,
                    ["channel_points_votes"] = 0,
                })),
                ["channel_points_voting"] = json["channel_points_voting"] ?? new JObject { ["is_enabled"] = false, ["amount_per_vote"] = 0 },
                ["status"] = "ACTIVE",
                ["duration"] = json["duration"],
                ["started_at"] = Now(),
                ["ended_at"] = null,
            };
            _polls.Add(poll);
            return Data([poll]);
        }
        var ended = _polls.FirstOrDefault(p => (string?)p["id"] == (string?)json["id"] && (string?)p["broadcaster_id"] == (string?)json["broadcaster_id"]);
        if (ended == null)
            return Error(404, "poll not found");
        // Any status in the body is stored as given; Helix accepts only TERMINATED or ARCHIVED
        // here.
        ended["status"] = json["status"];
        ended["ended_at"] = Now();
        return Data([ended]);
    }

    private HttpResponseMessage Subscriptions(HttpMethod method, ILookup<string, string> query, JObject json)
    {
        if (method == HttpMethod.Get)
            return Page(_subscriptions.Where(s =>
                (!query.Contains("status") || query["status"].Contains((string?)s["status"]))
                && (!query.Contains("type") || query["type"].Contains((string?)s["type"]))
                && (!query.Contains("user_id") || s["condition"]!.Values().Select(v => (string?)v).Intersect(query["user_id"]).Any())), query, 100);
        if (method == HttpMethod.Delete)
        {
            var subscription = _subscriptions.FirstOrDefault(s => (string?)s["id"] == query["id"].FirstOrDefault());
            if (subscription == null)
                return Error(404, "subscription not found");
            _subscriptions.Remove(subscription);
            return new HttpResponseMessage(HttpStatusCode.NoContent);
        }

        var transport = (JObject)json["transport"]!;
        // Every new subscription starts enabled; Helix puts a webhook subscription in
        // webhook_callback_verification_pending until its callback answers the challenge.
        if ((string?)transport["method"] == "websocket")
        {
            if (!_sessions.ContainsKey((string?)transport["session_id"] ?? ""))
                return Error(400, "websocket transport session does not exist or has already disconnected");
            transport["connected_at"] = Now();
        }
        transport.Remove("secret");
        var created = new JObject
        {
            ["id"] = Guid.NewGuid().ToString(),
            ["status"] = "enabled",
            ["type"] = json["type"],
            ["version"] = json["version"],
            ["cost"] = 1,
            ["condition"] = json["condition"],
            ["created_at"] = Now(),
            ["transport"] = transport,
        };
        // A subscription with the same type, condition and transport as an existing one is added
        // again; Helix answers 409 Conflict instead.
        _subscriptions.Add(created);
        return Json(202, new JObject
        {
            ["data"] = new JArray(created),
            ["total"] = _subscriptions.Count,
            ["total_cost"] = _subscriptions.Count,
            ["max_total_cost"] = 10000,
        });
    }

    /// <summary>The cursor is the index of the next item.</summary>
    private static HttpResponseMessage Page(IEnumerable<JObject> items, ILookup<string, string> query, int defaultFirst)
    {
        var all = items.ToList();
        var start = int.Parse(query["after"].FirstOrDefault() ?? "0");
        var first = int.Parse(query["first"].FirstOrDefault() ?? defaultFirst.ToString());
        var next = start + first;
        return Json(200, new JObject
        {
            ["data"] = new JArray(all.Skip(start).Take(first)),
            ["total"] = all.Count,
            ["pagination"] = next < all.Count ? new JObject { ["cursor"] = next.ToString() } : new JObject(),
        });
    }

    private static ILookup<string, string> Parse(string encoded) => encoded
        .Split('&', StringSplitOptions.RemoveEmptyEntries)
        .Select(pair => pair.Split('=', 2))
        .ToLookup(p => Unescape(p[0]), p => p.Length > 1 ? Unescape(p[1]) : "");

    private static string Unescape(string value) => Uri.UnescapeDataString(value.Replace('+', ' '));

    private static string Now() => DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

    private static HttpResponseMessage Data(IEnumerable<JObject> items) => Json(200, new JObject { ["data"] = new JArray(items) });

    private static HttpResponseMessage Error(int status, string message) => Json(status, new JObject
    {
        ["error"] = new HttpResponseMessage((HttpStatusCode)status).ReasonPhrase,
        ["status"] = status,
        ["message"] = message,
    });

    private static HttpResponseMessage Json(int status, JObject body) => new((HttpStatusCode)status)
    {
        Content = new StringContent(body.ToString(), Encoding.UTF8, "application/json"),
    };
}
