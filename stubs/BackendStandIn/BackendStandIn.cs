// Stand-in for the user backend (the user/... calls of Backend.UserApi) and the Pango sign-in
// service (POST /auth/public/signin), which cannot be had here. It is a plain HttpListener
// server on 127.0.0.1 that keeps its own sessions, issued tokens, handed-out credentials and a
// small catalogue, and computes each reply from the request and that state. It provisions no
// VPN: the servers it hands out are names only. Purchases are billing: it answers unpaid unless
// the caller's own code registered the purchase token with RegisterPurchase. Traffic is counted
// by the VPN servers, which are not here: counters and remainingTraffic report the traffic that
// the caller's own code recorded for a session with RecordTraffic.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackendStandIn
{
    public class StandInSettings
    {
        public string CarrierId { get; set; } = "stand-in-carrier";

        public string CarrierName { get; set; } = "Stand-in carrier";

        public string SystemUser { get; set; } = "system";

        public string SystemPassword { get; set; } = "system-secret";

        public string Project { get; set; } = "stand-in-project";

        /// <summary>
        /// The accounts that the sign-in accepts, by email.
        /// </summary>
        public IDictionary<string, string> Accounts { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The traffic an anonymous (free) subscriber may use; signed-in subscribers are unlimited.
        /// </summary>
        public long FreeTrafficLimit { get; set; } = 500L * 1024 * 1024;
    }

    public sealed class StandInServer : IDisposable
    {
        private static readonly Dictionary<string, int> Countries = new Dictionary<string, int> { ["de"] = 2, ["us"] = 2, ["fr"] = 1 };
        private static readonly string[] PrivateGroups = { "staff" };
        private static readonly string[][] Locations =
        {
            new[] { "de-berlin", "DE", "Berlin" },
            new[] { "us-new-york", "US", "New York" },
            new[] { "fr-paris", "FR", "Paris" }
        };

        private readonly HttpListener listener = new HttpListener();
        private readonly StandInSettings settings;
        private readonly ConcurrentDictionary<string, Session> sessions = new ConcurrentDictionary<string, Session>();
        private readonly ConcurrentDictionary<string, string> signInTokens = new ConcurrentDictionary<string, string>();
        private readonly ConcurrentDictionary<string, string> credentials = new ConcurrentDictionary<string, string>();
        private readonly ConcurrentDictionary<string, bool> purchases = new ConcurrentDictionary<string, bool>();
        private long lastSubscriberId;

        public StandInServer(int port, StandInSettings settings)
        {
            this.settings = settings;
            BaseAddress = new Uri("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add(BaseAddress.ToString());
        }

        public Uri BaseAddress { get; }

        /// <summary>
        /// The feedback texts received, in order.
        /// </summary>
        public ConcurrentQueue<string> Feedback { get; } = new ConcurrentQueue<string>();

        public void Start()
        {
            listener.Start();
            Task.Run(ListenAsync);
        }

        /// <summary>
        /// Marks a store purchase token as paid; only the caller's own code does this.
        /// </summary>
        public void RegisterPurchase(string purchaseToken)
        {
            purchases[purchaseToken] = true;
        }

        /// <summary>
        /// Adds received and sent bytes to the session of an access token; only the caller's own
        /// code does this, in place of the VPN servers.
        /// </summary>
        public void RecordTraffic(string accessToken, long rx, long tx)
        {
            var session = sessions[accessToken];
            lock (session)
            {
                session.Rx += rx;
                session.Tx += tx;
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private async Task ListenAsync()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    return;
                }

                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            int status = 200;
            object reply;
            try
            {
                var request = context.Request;
                var path = request.Url.AbsolutePath.Trim('/');
                if (path == "auth/public/signin" && request.HttpMethod == "POST")
                {
                    reply = SignIn(request, out status);
                }
                else if (path.StartsWith("user/", StringComparison.Ordinal))
                {
                    reply = HandleUser(path.Substring("user/".Length), request);
                }
                else
                {
                    status = 404;
                    reply = Result("NOT_FOUND");
                }
            }
            catch (Exception exception)
            {
                status = 500;
                reply = new JObject { ["result"] = "INTERNAL_SERVER_ERROR", ["error"] = exception.Message };
            }

            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private object SignIn(HttpListenerRequest request, out int status)
        {
            status = 401;
            var expectedBasic = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(settings.SystemUser + ":" + settings.SystemPassword));
            if (request.Headers["Authorization"] != expectedBasic)
            {
                return new JObject { ["error"] = "invalid system user" };
            }

            if (request.Headers["X-Project"] != settings.Project)
            {
                return new JObject { ["error"] = "unknown project" };
            }

            JObject body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = JObject.Parse(reader.ReadToEnd());
            }

            var userName = (string)body["username"] ?? string.Empty;
            if (!settings.Accounts.TryGetValue(userName, out var password) || password != (string)body["password"])
            {
                return new JObject { ["error"] = "invalid credentials" };
            }

            status = 200;
            var token = NewToken();
            signInTokens[token] = userName;
            return new JObject { ["access_token"] = token, ["refresh_token"] = NewToken() };
        }

        private object HandleUser(string call, HttpListenerRequest request)
        {
            var query = request.QueryString;
            switch (call)
            {
                case "login":
                    return Login(request, query);
                case "isVpn":
                    return Result("OK");
                case "config":
                    return new JObject { ["carrier_id"] = settings.CarrierId, ["carrier_name"] = settings.CarrierName, ["default_protocol"] = "hydra" };
                case "verify":
                    return Result(credentials.TryGetValue(query["username"] ?? string.Empty, out var password) && password == query["password"]
                        ? "OK" : "NOT_AUTHORIZED");
            }

            var token = BearerToken(request);
            if (token == null || !sessions.TryGetValue(token, out var session))
            {
                return new JObject { ["result"] = "NOT_AUTHORIZED", ["error"] = "The access token is not valid" };
            }

            switch (call)
            {
                case "logout":
                    sessions.TryRemove(token, out _);
                    return Result("OK");
                case "current":
                    return new JObject { ["result"] = "OK", ["subscriber"] = Subscriber(session) };
                case "counters":
                    return new JObject { ["result"] = "OK", ["rx"] = session.Rx, ["tx"] = session.Tx };
                case "countries":
                    return new JObject
                    {
                        ["result"] = "OK",
                        ["countries"] = new JArray(Countries.Select(x => new JObject { ["country"] = x.Key, ["servers"] = x.Value })),
                        ["private_groups"] = new JArray(PrivateGroups.Select(x => new JObject { ["name"] = x }))
                    };
                case "locations":
                    return new JObject
                    {
                        ["result"] = "OK",
                        ["locations"] = new JArray(Locations.Select(x => new JObject
                        {
                            ["name"] = x[0],
                            ["description"] = x[2],
                            ["status"] = "OK",
                            ["labels"] = new JObject { ["country"] = x[1], ["city"] = x[2] }
                        }))
                    };
                case "remainingTraffic":
                    if (session.Email != null)
                    {
                        return Result("UNLIMITED");
                    }

                    var used = session.Rx + session.Tx;
                    return new JObject
                    {
                        ["result"] = "OK",
                        ["traffic_start"] = session.Start,
                        ["traffic_limit"] = settings.FreeTrafficLimit,
                        ["traffic_used"] = used,
                        ["traffic_remaining"] = settings.FreeTrafficLimit - used
                    };
                case "remoteConfig":
                    return RemoteConfig(request);
                case "purchase":
                    return Result(purchases.ContainsKey(query["token"] ?? string.Empty) ? "OK" : "INVALID_PURCHASE");
                case "feedback":
                    if (string.IsNullOrWhiteSpace(query["feedback"]))
                    {
                        return new JObject { ["result"] = "INVALID_PARAMS", ["error"] = "feedback is empty" };
                    }

                    Feedback.Enqueue(query["feedback"]);
                    return Result("OK");
                case "credentials":
                    return Provision(query, query["country"], false);
                case "provide":
                    return Provision(query, query["country"] ?? query["private_group"] ?? query["location"], true);
                default:
                    return Result("NOT_FOUND");
            }
        }

        private object Login(HttpListenerRequest request, NameValueCollection query)
        {
            if (query["carrier_id"] != settings.CarrierId)
            {
                return new JObject { ["result"] = "CARRIER_NOT_FOUND", ["error"] = "Unknown carrier " + query["carrier_id"] };
            }

            string email = null;
            if (!string.Equals(query["auth_method"], "anonymous", StringComparison.OrdinalIgnoreCase))
            {
                var signInToken = BearerToken(request);
                if (signInToken == null || !signInTokens.TryGetValue(signInToken, out email))
                {
                    return new JObject { ["result"] = "NOT_AUTHORIZED", ["error"] = "The sign-in token is not valid" };
                }
            }

            var device = Encoding.UTF8.GetString(Convert.FromBase64String(query["device_id"] ?? string.Empty));
            var existing = sessions.Values.FirstOrDefault(x => x.Device == device && x.Email == email);
            var session = new Session
            {
                Id = existing?.Id ?? Interlocked.Increment(ref lastSubscriberId),
                Device = device,
                Email = email,
                Start = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            };
            var token = NewToken();
            sessions[token] = session;
            return new JObject { ["result"] = "OK", ["access_token"] = token, ["subscriber"] = Subscriber(session) };
        }

        private JObject Subscriber(Session session)
        {
            var ofSubscriber = sessions.Values.Where(x => x.Id == session.Id).ToList();
            var subscriber = new JObject
            {
                ["id"] = session.Id,
                ["name"] = session.Email ?? "anonymous-" + session.Id,
                ["carrier_id"] = settings.CarrierId,
                ["carrier_name"] = settings.CarrierName,
                ["activated_devices"] = ofSubscriber.Select(x => x.Device).Distinct().Count(),
                ["active_sessions"] = ofSubscriber.Count,
                ["bundle"] = session.Email == null
                    ? new JObject { ["id"] = "free", ["name"] = "Free", ["devices_limit"] = 1, ["sessions_limit"] = 1 }
                    : new JObject { ["id"] = "premium", ["name"] = "Premium", ["devices_limit"] = 5, ["sessions_limit"] = 5 }
            };
            if (session.Email != null)
            {
                var firebase = new JObject { ["email"] = session.Email, ["localId"] = "user-" + session.Id };
                subscriber["social"] = new JObject { ["firebase"] = firebase.ToString(Formatting.None) };
            }

            return subscriber;
        }

        private object RemoteConfig(HttpListenerRequest request)
        {
            if (request.QueryString["carrier_id"] != settings.CarrierId)
            {
                return Result("CARRIER_NOT_FOUND");
            }

            return new JObject
            {
                ["result"] = "OK",
                ["application"] = new JObject
                {
                    ["support"] = new JArray("support@stand-in.test"),
                    ["current_version"] = "1.0.0.0",
                    ["download_url"] = new Uri(BaseAddress, "download/" + settings.CarrierId + ".msi").ToString()
                },
                ["files"] = new JObject { ["bpl"] = Hash(string.Join("\n", Countries.Keys)), ["cnl"] = Hash(settings.CarrierId) },
                ["disable_optimal_location"] = false
            };
        }

        /// <summary>
        /// Hands out a server of the node asked for (the first country when none is named), with
        /// fresh VPN credentials that verify then accepts.
        /// </summary>
        private object Provision(NameValueCollection query, string node, bool withServers)
        {
            node = node ?? Countries.Keys.First();
            var location = Locations.FirstOrDefault(x => x[0] == node);
            var country = location != null ? location[1].ToLowerInvariant() : node.ToLowerInvariant();
            if (!Countries.ContainsKey(country) && !PrivateGroups.Contains(node))
            {
                return new JObject { ["result"] = "SERVER_NOT_FOUND", ["error"] = "No server for " + node };
            }

            var protocol = query["type"] ?? "hydra";
            var userName = "vpn-" + NewToken().Substring(0, 12);
            var password = NewToken();
            credentials[userName] = password;
            var serverName = node + "-1";
            var address = serverName + ".stand-in.test";

            var reply = new JObject { ["result"] = "OK", ["username"] = userName, ["password"] = password, ["protocol"] = protocol };
            if (string.Equals(query["cert"], bool.TrueString, StringComparison.OrdinalIgnoreCase))
            {
                var certificate = "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + Hash(password))) + "\n-----END CERTIFICATE-----";
                reply[protocol.StartsWith("openvpn", StringComparison.Ordinal) ? "openvpn_cert" : "hydra_cert"] = certificate;
                reply["cert"] = true;
            }

            if (withServers)
            {
                reply["user_country"] = country;
                reply["servers"] = new JArray(new JObject { ["address"] = address, ["country"] = country, ["name"] = serverName, ["port"] = 443 });
            }
            else
            {
                reply["ip"] = address;
                reply["port"] = "443";
                reply["country"] = country;
                reply["name"] = serverName;
            }

            return reply;
        }

        private static JObject Result(string result)
        {
            return new JObject { ["result"] = result };
        }

        private static string BearerToken(HttpListenerRequest request)
        {
            var authorization = request.Headers["Authorization"];
            return authorization != null && authorization.StartsWith("Bearer ", StringComparison.Ordinal) ? authorization.Substring(7) : null;
        }

        private static string NewToken()
        {
            return Guid.NewGuid().ToString("N");
        }

        private static string Hash(string value)
        {
            using (var sha = SHA256.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(value)).Select(x => x.ToString("x2")));
            }
        }

        private sealed class Session
        {
            public long Id { get; set; }

            public string Device { get; set; }

            public string Email { get; set; }

            public long Start { get; set; }

            public long Rx { get; set; }

            public long Tx { get; set; }
        }
    }
}
