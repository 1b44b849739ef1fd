/*
 * Declares the asynchronous calls a client makes against the backend, each returning its own typed
 * response. Most take a parameter object, and the returned task carries the response. UseProxy is
 * a settable flag beside the calls; what it changes is left to the implementing class.
 */
using System.Threading.Tasks;
using Backend.UserApi.Parameters;
using Backend.UserApi.Responses;

namespace Backend.UserApi
{
    /// <summary>
    /// Each call returns a response object whose error state carries failures, rather than
    /// throwing.
    /// </summary>
    public interface IBackendService
    {
        /// <summary>
        /// Has both a getter and a setter, so callers can switch it at any time between calls.
        /// </summary>
        bool UseProxy { get; set; }

        Task<LoginResponse> LoginAsync(LoginParams parameters);

        Task<LogoutResponse> LogoutAsync(LogoutParams parameters);

        Task<VerifyResponse> VerifyAsync(VerifyParams parameters);

        Task<CredentialsResponse> CredentialsAsync(CredentialsParams parameters);

        Task<NodesResponse> NodesAsync(NodesParams parameters);

        Task<CountersResponse> CountersAsync(CountersParams parameters);

        /// <summary>
        /// One of two calls with no parameter object; ConfigAsync is the other.
        /// </summary>
        Task<IsVpnResponse> IsVpnAsync();

        Task<ConfigResponse> ConfigAsync();

        Task<RemainingTrafficResponse> RemainingTrafficAsync(RemainingTrafficParams parameters);

        Task<RemoteConfigResponse> RemoteConfigAsync(RemoteConfigParams parameters);

        Task<PurchaseResponse> PurchaseAsync(PurchaseParams parameters);

        Task<CurrentResponse> CurrentAsync(CurrentParams parameters);

        Task<ProvideResponse> ProvideAsync(ProvideParams parameters);

        Task<BypassDomainsResponse> BypassDomainsAsync(BypassDomainsParams parameters);

        Task<NetworkRulesResponse> NetworkRulesAsync(NetworkRulesParams parameters);

        Task<FeedbackResponse> FeedbackAsync(FeedbackParams parameters);

        Task<LocationsResponse> LocationsAsync(LocationsParams parameters);
    }
}
