using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ProtocolType = Backend.UserApi.Misc.ProtocolType;
using System.Text;
using System.Threading.Tasks;
using Backend.UserApi;
using Backend.UserApi.Mappers;
using Backend.UserApi.Misc;
using Backend.UserApi.Model;
using Backend.UserApi.Model.Enums;
using Backend.UserApi.Model.Nodes;
using Backend.UserApi.Parameters;
using BackendStandIn;
using Mystique.Auth;
using Mystique.Auth.Exception;
using Xunit;

namespace Mystique.Tests
{
    public sealed class StandInFixture : IDisposable
    {
        public const string Email = "user@stand-in.test";
        public const string Password = "user-password";

        public StandInFixture()
        {
            Settings = new StandInSettings();
            Settings.Accounts[Email] = Password;
            Server = new StandInServer(FreePort(), Settings);
            Server.Start();
        }

        public StandInSettings Settings { get; }

        public StandInServer Server { get; }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    public class BackendServiceTests : IClassFixture<StandInFixture>
    {
        private const string Device = "device-1";
        private readonly StandInFixture standIn;
        private readonly BackendService service;

        public BackendServiceTests(StandInFixture standIn)
        {
            this.standIn = standIn;
            service = new BackendService(standIn.Server.BaseAddress);
        }

        private async Task<string> LoginAnonymousAsync()
        {
            var login = await service.LoginAsync(new LoginParams(standIn.Settings.CarrierId, Device));
            Assert.True(login.IsSuccess, login.Error);
            return login.AccessToken;
        }

        private PangoAuthProvider SignInProvider(string project = null)
        {
            return new PangoAuthProvider(project ?? standIn.Settings.Project, standIn.Server.BaseAddress,
                standIn.Settings.SystemPassword, standIn.Settings.SystemUser);
        }

        private Carrier Carrier(string token)
        {
            return new Carrier(standIn.Settings.CarrierId, standIn.Settings.CarrierName, token);
        }

        [Fact]
        public async Task LoginAnonymousGivesTokenAndSubscriber()
        {
            var login = await service.LoginAsync(new LoginParams(standIn.Settings.CarrierId, Device));

            Assert.True(login.IsSuccess);
            Assert.Equal(ResponseResult.Ok, login.Result);
            Assert.False(string.IsNullOrEmpty(login.AccessToken));
            Assert.Equal(standIn.Settings.CarrierId, login.CarrierId);
            Assert.Equal(1, login.DevicesLimit);
            Assert.True(login.UserId > 0);
        }

        [Fact]
        public async Task LoginWithSignInTokenAndCurrentReadsFirebaseProfile()
        {
            var signInToken = await SignInProvider().SignIn(StandInFixture.Email, StandInFixture.Password);
            var login = await service.LoginAsync(new LoginParams(standIn.Settings.CarrierId, Device, AuthenticationMethod.Firebase, signInToken));
            Assert.True(login.IsSuccess, login.Error);
            Assert.Equal(5, login.DevicesLimit);

            var current = await service.CurrentAsync(new CurrentParams(login.AccessToken));

            Assert.True(current.IsSuccess);
            Assert.Equal(StandInFixture.Email, current.Subscriber.Social.Firebase.Email);
            Assert.Equal(login.UserId, current.UserId);
        }

        [Fact]
        public async Task CurrentOfSubscriberWithoutSocialSucceeds()
        {
            var current = await service.CurrentAsync(new CurrentParams(await LoginAnonymousAsync()));

            Assert.True(current.IsSuccess, current.Error);
            Assert.Null(current.Subscriber.Social);
            Assert.Equal(standIn.Settings.CarrierName, current.CarrierName);
        }

        [Fact]
        public async Task LoginWithTokenNotIssuedIsNotAuthorized()
        {
            var login = await service.LoginAsync(new LoginParams(standIn.Settings.CarrierId, Device, AuthenticationMethod.Firebase, "forged"));

            Assert.False(login.IsSuccess);
            Assert.Equal(ResponseResult.NotAuthorized, login.Result);
            Assert.False(string.IsNullOrEmpty(login.Error));
        }

        [Fact]
        public async Task LogoutEndsTheToken()
        {
            var token = await LoginAnonymousAsync();

            var logout = await service.LogoutAsync(new LogoutParams(token));
            var after = await service.CountersAsync(new CountersParams(token, "anyone"));

            Assert.True(logout.IsSuccess);
            Assert.Equal(ResponseResult.NotAuthorized, after.Result);
            Assert.False(after.IsSuccess);
        }

        [Fact]
        public async Task CredentialsWithCertificateVerifyOnlyAsHandedOut()
        {
            var parameters = new CredentialsParams(await LoginAnonymousAsync(), ProtocolType.OpenVpnTcp) { Country = "us", WithCertificate = true };

            var credentials = await service.CredentialsAsync(parameters);
            var verified = await service.VerifyAsync(new VerifyParams(credentials.UserName, credentials.Password));
            var refused = await service.VerifyAsync(new VerifyParams(credentials.UserName, "wrong"));

            Assert.True(credentials.IsSuccess, credentials.Error);
            Assert.Equal("us", credentials.Country);
            Assert.Same(ProtocolType.OpenVpnTcp, credentials.ProtocolType);
            Assert.StartsWith("-----BEGIN CERTIFICATE-----", credentials.OpenVpnCertificate);
            Assert.True(verified.IsSuccess);
            Assert.Equal(ResponseResult.NotAuthorized, refused.Result);
        }

        [Fact]
        public async Task NodesMergeCountriesAndGroupsWithCarrier()
        {
            var carrier = Carrier(await LoginAnonymousAsync());

            var nodes = await service.NodesAsync(new NodesParams(carrier, ProtocolType.Hydra));

            Assert.True(nodes.IsSuccess);
            Assert.Equal(nodes.VpnCountries.Count + nodes.VpnPrivateGroups.Count, nodes.VpnNodes.Count);
            Assert.Contains(nodes.VpnCountries, x => x.CountryCode == "de" && x.Servers == 2);
            Assert.All(nodes.VpnNodes, x => Assert.Same(carrier, x.Carrier));
        }

        [Fact]
        public async Task CountersAnswerForSession()
        {
            var token = await LoginAnonymousAsync();
            standIn.Server.RecordTraffic(token, 1500, 700);
            var counters = await service.CountersAsync(new CountersParams(token, "anyone"));

            Assert.True(counters.IsSuccess);
            Assert.Equal(1500, counters.Rx);
            Assert.Equal(700, counters.Tx);
        }

        [Fact]
        public async Task IsVpnAnswersWithoutToken()
        {
            var isVpn = await service.IsVpnAsync();

            Assert.True(isVpn.IsSuccess);
            Assert.Equal(ResponseResult.Ok, isVpn.Result);
        }

        [Fact]
        public async Task ConfigReadsStringPairs()
        {
            var config = await service.ConfigAsync();

            Assert.True(config.IsSuccess);
            Assert.Equal("\"" + standIn.Settings.CarrierId + "\"", config.Config["\"carrier_id\""]);
        }

        [Fact]
        public void ConfigPairsOnlyKeysWithStringValues()
        {
            var config = new ConfigResponseMapper().FromResponse("{\"result\":\"OK\",\"port\":443,\"carrier_id\":\"a\",\"carrier_id\":\"b\",\"tags\":[\"x\"]}");

            Assert.True(config.IsSuccess);
            Assert.Equal("\"b\"", config.Config["\"carrier_id\""]);
            Assert.False(config.Config.ContainsKey("\"port\""));
        }

        [Fact]
        public async Task RemainingTrafficIsLimitedForAnonymousAndUnlimitedForSignedIn()
        {
            var token = await LoginAnonymousAsync();
            standIn.Server.RecordTraffic(token, 3000, 1000);
            var anonymous = await service.RemainingTrafficAsync(new RemainingTrafficParams(token));
            var signInToken = await SignInProvider().SignIn(StandInFixture.Email, StandInFixture.Password);
            var login = await service.LoginAsync(new LoginParams(standIn.Settings.CarrierId, Device, AuthenticationMethod.Firebase, signInToken));
            var signedIn = await service.RemainingTrafficAsync(new RemainingTrafficParams(login.AccessToken));

            Assert.False(anonymous.IsUnlimited);
            Assert.Equal(standIn.Settings.FreeTrafficLimit, anonymous.TrafficLimit);
            Assert.Equal(4000, anonymous.TrafficUsed);
            Assert.Equal(standIn.Settings.FreeTrafficLimit - 4000, anonymous.TrafficRemaining);
            Assert.True(signedIn.IsUnlimited);
            Assert.True(signedIn.IsSuccess);
        }

        [Fact]
        public async Task RemoteConfigLiftsApplicationAndFiles()
        {
            var remoteConfig = await service.RemoteConfigAsync(new RemoteConfigParams(await LoginAnonymousAsync(), Device, standIn.Settings.CarrierId));

            Assert.True(remoteConfig.IsSuccess, remoteConfig.Error);
            Assert.Equal(new[] { "support@stand-in.test" }, remoteConfig.SupportEmails);
            Assert.Equal("1.0.0.0", remoteConfig.CurrentVersion);
            Assert.False(string.IsNullOrEmpty(remoteConfig.ByPassHash));
            Assert.Contains("\"application\"", remoteConfig.PatchData);
        }

        [Fact]
        public async Task PurchaseIsUnpaidUnlessRegistered()
        {
            var token = await LoginAnonymousAsync();

            var unpaid = await service.PurchaseAsync(new PurchaseParams(token, "store", "purchase-1"));
            standIn.Server.RegisterPurchase("purchase-2");
            var paid = await service.PurchaseAsync(new PurchaseParams(token, "store", "purchase-2"));

            Assert.False(unpaid.IsPurchased);
            Assert.Equal(ResponseResult.InvalidPurchase, unpaid.Result);
            Assert.True(paid.IsPurchased);
        }

        [Fact]
        public async Task ProvideGivesServersOfTheNode()
        {
            var carrier = Carrier(await LoginAnonymousAsync());
            var node = new VpnServerCountry(carrier, "fr", 1);

            var provide = await service.ProvideAsync(new ProvideParams(node, carrier.Token, true, ProtocolType.Hydra, "1.0", "1.0"));

            Assert.True(provide.IsSuccess, provide.Error);
            Assert.Same(ProtocolType.Hydra, provide.ProtocolType);
            Assert.Equal("fr", provide.ProvidedServers.Single().Country);
            Assert.Equal(provide.HydraCertificate, provide.Certificate);
        }

        [Fact]
        public async Task ProvideForUnknownCountryIsServerNotFound()
        {
            var carrier = Carrier(await LoginAnonymousAsync());

            var provide = await service.ProvideAsync(new ProvideParams(new VpnServerCountry(carrier, "zz", 1), carrier.Token, false, ProtocolType.Hydra, "1.0", "1.0"));

            Assert.False(provide.IsSuccess);
            Assert.Equal(ResponseResult.ServerNotFound, provide.Result);
        }

        [Fact]
        public async Task FeedbackIsStoredAndEmptyFeedbackIsInvalid()
        {
            var token = await LoginAnonymousAsync();

            var sent = await service.FeedbackAsync(new FeedbackParams(token, "works well", "a@stand-in.test"));
            var empty = await service.FeedbackAsync(new FeedbackParams(token, string.Empty));

            Assert.True(sent.IsSuccess);
            Assert.Contains("works well", standIn.Server.Feedback);
            Assert.Equal(ResponseResult.InvalidParams, empty.Result);
            Assert.False(empty.IsSuccess);
        }

        [Fact]
        public async Task LocationsBecomeCustomLocationsOfTheCarrier()
        {
            var carrier = Carrier(await LoginAnonymousAsync());

            var locations = await service.LocationsAsync(new LocationsParams(carrier, ProtocolType.Hydra));

            Assert.True(locations.IsSuccess);
            Assert.Equal(locations.Locations.Select(x => x.Name), locations.VpnCustomLocations.Select(x => x.Location));
            Assert.All(locations.VpnCustomLocations, x => Assert.Same(carrier, x.Carrier));
            Assert.Equal("Berlin", locations.Locations.First(x => x.Name == "de-berlin").Labels.City);
        }

        [Fact]
        public async Task ReplyThatIsNotJsonIsAFailedResponse()
        {
            var port = StandInFixture.FreePort();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                var answer = Task.Run(async () =>
                {
                    var context = await listener.GetContextAsync();
                    var body = Encoding.UTF8.GetBytes("<html>maintenance</html>");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });

                var other = new BackendService(new Uri("http://127.0.0.1:" + port + "/"));
                var counters = await other.CountersAsync(new CountersParams("token", "user"));
                await answer;

                Assert.False(counters.IsSuccess);
                Assert.False(string.IsNullOrEmpty(counters.Error));
            }
        }

        [Fact]
        public async Task AddressWhereNothingAnswersGivesNoneWithException()
        {
            var other = new BackendService(new Uri("http://127.0.0.1:" + StandInFixture.FreePort() + "/"));

            var isVpn = await other.IsVpnAsync();

            Assert.False(isVpn.IsSuccess);
            Assert.Equal(ResponseResult.None, isVpn.Result);
            Assert.NotNull(isVpn.Exception);
        }

        [Fact]
        public async Task BypassDomainsAreEmptyWhenTheFetchFails()
        {
            var carrier = Carrier("token");
            var server = new ProvidedServer("unreachable", "de", "de-1", 443);

            var domains = await service.BypassDomainsAsync(new BypassDomainsParams(carrier, server, "hash"));

            Assert.Empty(domains.Domains);
        }

        [Fact]
        public async Task FileLoggerWritesEachRequestWithMaskedPassword()
        {
            var logPath = Path.Combine(Path.GetTempPath(), "mystique-tests-" + Guid.NewGuid().ToString("N"), "sdk.log");
            var listener = new FileLoggerListener(logPath);
            SdkLogger.AddHandler(listener);
            try
            {
                // ToString masks the password and remembers the mask for the log.
                var parameters = new VerifyParams("someone", "secret-password");
                parameters.ToString();

                await service.VerifyAsync(parameters);
                await service.IsVpnAsync();
            }
            finally
            {
                SdkLogger.RemoveAllHandlers<FileLoggerListener>();
            }

            var lines = File.ReadAllLines(logPath);
            Directory.Delete(Path.GetDirectoryName(logPath), true);
            Assert.Equal(2, lines.Length);
            Assert.Contains("[Trace] Sending request: " + standIn.Server.BaseAddress + "user/verify", lines[0]);
            Assert.DoesNotContain("secret-password", lines[0]);
            Assert.Contains("password=***ret-password", lines[0]);
            Assert.Contains("user/isVpn", lines[1]);
        }

        [Fact]
        public async Task PangoSignInGivesIssuedToken()
        {
            var token = await SignInProvider().SignIn(StandInFixture.Email, StandInFixture.Password);

            Assert.False(string.IsNullOrEmpty(token));
        }

        [Fact]
        public async Task PangoSignInRefusesWrongPasswordAndWrongProject()
        {
            var wrongPassword = await Assert.ThrowsAsync<AuthException>(() => SignInProvider().SignIn(StandInFixture.Email, "wrong"));
            var wrongProject = await Assert.ThrowsAsync<AuthException>(() => SignInProvider("other").SignIn(StandInFixture.Email, StandInFixture.Password));

            Assert.Equal(AuthErrorReason.InvalidCredentials, wrongPassword.Reason);
            Assert.Equal("invalid credentials", wrongPassword.Message);
            Assert.Equal("unknown project", wrongProject.Message);
        }
    }
}
