using System;
using System.Net;
using System.Threading.Tasks;
using Backend.UserApi.Responses;
using Backend.UserApi.Proxies;
using Backend.UserApi.Parameters;

namespace Backend.UserApi
{
	public class BackendService : IBackendService
	{
		private bool useProxy;

		public BackendService(Uri baseUri)
		{
            // This sets the process-wide protocol list to TLS 1.2 only, which affects every other
            // HTTP connection in the process, not just this service.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			// BaseUri and UseProxy live on a static proxy, so every BackendService instance shares
			// them; creating a second instance changes the first one's target.
			BackendServiceProxy.BaseUri = baseUri;
			UseProxy = true;
		}

		public bool UseProxy
		{
			get { return useProxy; }
			set
			{
				useProxy = value;
				// Forwarded to the static proxy, so the value applies process-wide. The backing
				// field only mirrors the last value set through this instance.
				BackendServiceProxy.UseProxy = value;
			}
		}

		public Task<LoginResponse> LoginAsync(LoginParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.LoginAsync(parameters);
		}

		public Task<LogoutResponse> LogoutAsync(LogoutParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.LogoutAsync(parameters);
		}

		public Task<VerifyResponse> VerifyAsync(VerifyParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.VerifyAsync(parameters);
		}

		public Task<CredentialsResponse> CredentialsAsync(CredentialsParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.CredentialsAsync(parameters);
		}

		public Task<NodesResponse> NodesAsync(NodesParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.NodesAsync(parameters);
		}

		public Task<CountersResponse> CountersAsync(CountersParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.CountersAsync(parameters);
		}

		public Task<IsVpnResponse> IsVpnAsync()
		{
			return BackendServiceProxy.IsVpnAsync();
		}

		public Task<ConfigResponse> ConfigAsync()
		{
			return BackendServiceProxy.ConfigAsync();
		}

		public Task<RemainingTrafficResponse> RemainingTrafficAsync(RemainingTrafficParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.RemainingTrafficAsync(parameters);
		}

		public Task<RemoteConfigResponse> RemoteConfigAsync(RemoteConfigParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.RemoteConfigAsync(parameters);
		}

		public Task<PurchaseResponse> PurchaseAsync(PurchaseParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.PurchaseAsync(parameters);
		}

		public Task<CurrentResponse> CurrentAsync(CurrentParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.CurrentAsync(parameters);
		}

		public Task<ProvideResponse> ProvideAsync(ProvideParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.ProvideAsync(parameters);
		}

		public Task<BypassDomainsResponse> BypassDomainsAsync(BypassDomainsParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.BypassDomainsAsync(parameters);
		}

		public Task<NetworkRulesResponse> NetworkRulesAsync(NetworkRulesParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.NetworkRulesAsync(parameters);
		}

		public Task<FeedbackResponse> FeedbackAsync(FeedbackParams parameters)
		{
			Check.NotNull(parameters, "parameters");
			return BackendServiceProxy.FeedbackAsync(parameters);
		}

        public Task<LocationsResponse> LocationsAsync(LocationsParams parameters)
        {
            Check.NotNull(parameters, "parameters");
            return BackendServiceProxy.LocationsAsync(parameters);
        }
	}
}
