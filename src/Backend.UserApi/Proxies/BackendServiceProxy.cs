/*
 * Turns parameter objects into calls to the user endpoints and maps the replies. Most methods
 * follow one path. GetObjectParams reads the ParamName-tagged properties into query pairs, and the
 * method appends extras such as nocache. The relative path is then joined onto BaseUri and the URI
 * is logged through PreventSensitivity. GetAsync or PostAsync sends it with an optional bearer
 * token, and the pending response goes to Execute with the matching mapper. BypassDomainsAsync and
 * NetworkRulesAsync instead fetch a remote file URI built by PathHelper. BaseUri and UseProxy are
 * static state shared by every call.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Constants;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;
using Backend.UserApi.Misc;
using Backend.UserApi.Model;
using Backend.UserApi.Model.Nodes;
using Backend.UserApi.Parameters;
using Backend.UserApi.RemoteFiles;
using Backend.UserApi.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace Backend.UserApi.Proxies {
	internal static class BackendServiceProxy {
		private const string LoginPath = @"user/login";
		private const string LogoutPath = @"user/logout";
		private const string VerifyPath = @"user/verify";
		private const string CredentialsPath = @"user/credentials";
		private const string NodesPath = @"user/countries";
		private const string CountersPath = @"user/counters";
		private const string IsVpnConnectedPath = @"user/isVpn";
		private const string UserConfigPath = @"user/config";
		private const string RemainingTrafficPath = @"user/remainingTraffic";
		private const string RemoteConfigPath = @"user/remoteConfig";
		private const string PurchasePath = @"user/purchase";
		private const string CurrentUserPath = @"user/current";
		private const string ProvidePath = @"user/provide";
		private const string FeedbackPath = @"user/feedback";
		private const string LocationsPath = @"user/locations";

        /// <summary>
        /// The base for every endpoint except the two remote-file downloads. While it is null, new
        /// Uri(BaseUri, path) throws ArgumentNullException, so it must be set before the first such
        /// call.
        /// </summary>
        internal static Uri BaseUri { get; set; }

        /// <summary>
        /// Copied into each new HttpClientHandler, so a change applies from the next request on.
        /// Requests already under way keep the value they started with.
        /// </summary>
        internal static bool UseProxy { get; set; }

		#region login

		internal static Task<LoginResponse> LoginAsync(LoginParams parameters) {
			// A null AuthenticationMethod falls back to the anonymous method's name.
			string authMethod = parameters.AuthenticationMethod != null ? parameters.AuthenticationMethod.Method : AuthenticationMethod.Anonymous.Method;
			// Sends the Base64 of the UTF-8 text "{CarrierId}_{DeviceId}". For example, carrier
			// "abc" and device "42" give "abc_42", which is sent as YWJjXzQy. A null CarrierId
			// interpolates as empty, giving "_42".
			string deviceId = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{parameters.CarrierId}_{parameters.DeviceId}"));
			// Reflection supplies only access_token and carrier_id here. The device and auth
			// values are appended after them.
			var objectParams = GetObjectParams(parameters);

			List<QueryKeyValue> queryString = new List<QueryKeyValue> {
				new QueryKeyValue("device_type", DeviceType.Windows),
				new QueryKeyValue("device_id", deviceId),
				new QueryKeyValue("auth_method", authMethod)
			};

			objectParams.AddRange(queryString);

			Uri uri = new Uri(BaseUri, LoginPath).BuildUrlParameters(objectParams.ToArray());
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			// Login is a POST with no body. A non-empty token also goes into the Authorization
			// header.
			return PostAsync(uri, parameters.AccessToken).Execute(LoginParams.ResponseMapper);
		}

		#endregion

		#region logout

		internal static Task<LogoutResponse> LogoutAsync(LogoutParams parameters) {
			List<QueryKeyValue> queryString = GetObjectParams(parameters);
			// The current tick count makes each URL unique, so a cached reply to an earlier
			// identical request is not reused. The other nocache values serve the same purpose.
			queryString.Add(new QueryKeyValue("nocache", DateTime.Now.Ticks));

			Uri uri = new Uri(BaseUri, LogoutPath).BuildUrlParameters(queryString.ToArray());
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			// Logout is sent as a GET, not a POST.
			return GetAsync(uri, parameters.AccessToken).Execute(LogoutParams.ResponseMapper);
		}

		#endregion

		#region verify

		internal static Task<VerifyResponse> VerifyAsync(VerifyParams parameters) {
			List<QueryKeyValue> queryString = GetObjectParams(parameters);
			queryString.Add(new QueryKeyValue("nocache", DateTime.Now.Ticks));

			Uri uri = new Uri(BaseUri, VerifyPath).BuildUrlParameters(queryString.ToArray());
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			// The empty token makes AddAuthHeader skip the Authorization header, so verification
			// is sent without one.
			return GetAsync(uri, string.Empty).Execute(VerifyParams.ResponseMapper);
		}

		#endregion

		#region credentials

		internal static Task<CredentialsResponse> CredentialsAsync(CredentialsParams parameters) {
			List<QueryKeyValue> queryString = GetObjectParams(parameters);
			queryString.Add(new QueryKeyValue("nocache", DateTime.Now.Ticks));

			Uri uri = new Uri(BaseUri, CredentialsPath).BuildUrlParameters(queryString.ToArray());
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			return GetAsync(uri, parameters.AccessToken).Execute(CredentialsParams.ResponseMapper);
		}

		#endregion

		#region nodes

		internal static Task<NodesResponse> NodesAsync(NodesParams parameters) {
			List<QueryKeyValue> objectParams = GetObjectParams(parameters);

			List<QueryKeyValue> queryString = new List<QueryKeyValue> {
				new QueryKeyValue("nocache", DateTime.Now.Ticks)
			};

			objectParams.AddRange(queryString);

			Uri uri = new Uri(BaseUri, NodesPath).BuildUrlParameters(objectParams.ToArray());
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			// Authenticates with the carrier's token rather than a user access token. The mapper
			// is read through the parameters instance rather than a static member.
			return GetAsync(uri, parameters.Carrier.Token).Execute(parameters.ResponseMapper);
		}

		#endregion

		#region counters

		internal static Task<CountersResponse> CountersAsync(CountersParams parameters) {
			List<QueryKeyValue> queryString = GetObjectParams(parameters);
			queryString.Add(new QueryKeyValue("nocache", DateTime.Now.Ticks));

			Uri uri = new Uri(BaseUri, CountersPath).BuildUrlParameters(queryString.ToArray());
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			return GetAsync(uri, parameters.AccessToken).Execute(CountersParams.ResponseMapper);
		}

		#endregion

		#region is vpn

		internal static Task<IsVpnResponse> IsVpnAsync() {
			// Takes no parameters object. The only query value is nocache, and the empty token
			// means no Authorization header.
			Uri uri = new Uri(BaseUri, IsVpnConnectedPath).AddParameter("nocache", DateTime.Now.Ticks);
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			return GetAsync(uri, string.Empty).Execute(new IsVpnResponseMapper());
		}

		#endregion

		#region  config

		internal static Task<ConfigResponse> ConfigAsync() {
			Uri uri = new Uri(BaseUri, UserConfigPath).AddParameter("nocache", DateTime.Now.Ticks);
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			// Like IsVpnAsync, this needs no user data and sends no Authorization header.
			return GetAsync(uri, string.Empty).Execute(new ConfigResponseMapper());
		}

		#endregion

		#region remaining traffic

		internal static Task<RemainingTrafficResponse> RemainingTrafficAsync(RemainingTrafficParams parameters) {
			List<QueryKeyValue> queryString = GetObjectParams(parameters);
			queryString.Add(new QueryKeyValue("nocache", DateTime.Now.Ticks));

			Uri uri = new Uri(BaseUri, RemainingTrafficPath).BuildUrlParameters(queryString.ToArray());
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			return GetAsync(uri, parameters.AccessToken).Execute(RemainingTrafficParams.ResponseMapper);
		}

		#endregion

		#region remote config

		internal static Task<RemoteConfigResponse> RemoteConfigAsync(RemoteConfigParams parameters) {
			List<QueryKeyValue> objectParams = GetObjectParams(parameters);

			List<QueryKeyValue> queryString = new List<QueryKeyValue> {
				new QueryKeyValue("device_type", DeviceType.Windows),
				new QueryKeyValue("nocache", DateTime.Now.Ticks)
			};

			objectParams.AddRange(queryString);

			Uri uri = new Uri(BaseUri, RemoteConfigPath).BuildUrlParameters(objectParams.ToArray());
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			return GetAsync(uri, parameters.AccessToken).Execute(RemoteConfigParams.ResponseMapper);
		}

		#endregion

		#region purchase

		internal static Task<PurchaseResponse> PurchaseAsync(PurchaseParams parameters) {
			List<QueryKeyValue> queryString = GetObjectParams(parameters);
			queryString.Add(new QueryKeyValue("nocache", DateTime.Now.Ticks));

			Uri uri = new Uri(BaseUri, PurchasePath).BuildUrlParameters(queryString.ToArray());
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			// Purchase is sent as a POST with an empty body. Everything it carries is in the query
			// string and header.
			return PostAsync(uri, parameters.AccessToken).Execute(PurchaseParams.ResponseMapper);
		}

		#endregion

		#region current

		internal static Task<CurrentResponse> CurrentAsync(CurrentParams parameters) {
			List<QueryKeyValue> queryString = GetObjectParams(parameters);
			queryString.Add(new QueryKeyValue("nocache", DateTime.Now.Ticks));

			Uri uri = new Uri(BaseUri, CurrentUserPath).BuildUrlParameters(queryString.ToArray());
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			return GetAsync(uri, parameters.AccessToken).Execute(CurrentParams.ResponseMapper);
		}

		#endregion

		#region provide

		internal static Task<ProvideResponse> ProvideAsync(ProvideParams parameters) {
			List<QueryKeyValue> objectParams = GetObjectParams(parameters);

			List<QueryKeyValue> queryString = new List<QueryKeyValue> {
				new QueryKeyValue("nocache", DateTime.Now.Ticks),
				GetNodeType(parameters.VpnNode)
			};

			objectParams.AddRange(queryString);

			Uri uri = new Uri(BaseUri, ProvidePath).BuildUrlParameters(objectParams.ToArray());
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			return GetAsync(uri, parameters.AccessToken).Execute(ProvideParams.ResponseMapper);
		}

		#endregion

		#region bypass domains

		/// <summary>
		/// Downloads the bypass list from a remote file URI made from the carrier, server and hash,
		/// not from BaseUri, and adds no Authorization header. An HttpRequestException or
		/// ArgumentException is not passed to the caller. Instead, the mapper is given an empty
		/// string, so the caller still receives a response object.
		/// </summary>
		internal static async Task<BypassDomainsResponse> BypassDomainsAsync(BypassDomainsParams parameters) {
			try {
				// Builds its own handler and client, with the same UseProxy setting as the shared
				// helpers.
				using (HttpClientHandler handler = new HttpClientHandler {
					UseProxy = UseProxy
				})
				using (HttpClient httpClient = new HttpClient(handler)) {
					Uri uri = PathHelper.CreateRemoteFileUri(parameters.Carrier, parameters.Server, RemoteFileNames.Bypass, parameters.Hash);
					HttpResponseMessage response = await httpClient.GetAsync(uri).ConfigureAwait(false);
					string responseStr = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					return BypassDomainsParams.ResponseMapper.FromResponse(responseStr);
				}
			}
			catch (HttpRequestException) {
				return BypassDomainsParams.ResponseMapper.FromResponse(string.Empty);
			}
			catch (ArgumentException) {
				return BypassDomainsParams.ResponseMapper.FromResponse(string.Empty);
			}
		}
		#endregion

		#region network rules

		/// <summary>
		/// Same flow and exception handling as BypassDomainsAsync, but it fetches the networks
		/// remote file and maps the result with NetworkRulesParams' mapper.
		/// </summary>
		internal static async Task<NetworkRulesResponse> NetworkRulesAsync(NetworkRulesParams parameters) {
			try {
				using (HttpClientHandler handler = new HttpClientHandler {
					UseProxy = UseProxy
				})
				using (HttpClient httpClient = new HttpClient(handler)) {
					Uri uri = PathHelper.CreateRemoteFileUri(parameters.Carrier, parameters.Server, RemoteFileNames.Networks, parameters.Hash);
					HttpResponseMessage response = await httpClient.GetAsync(uri).ConfigureAwait(false);
					string responseStr = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					return NetworkRulesParams.ResponseMapper.FromResponse(responseStr);
				}
			}
			catch (HttpRequestException) {
				return NetworkRulesParams.ResponseMapper.FromResponse(string.Empty);
			}
			catch (ArgumentException) {
				return NetworkRulesParams.ResponseMapper.FromResponse(string.Empty);
			}
		}

		#endregion

		#region feedback

		/// <summary>
		/// Feedback is a POST with the text and email in the query string. Unlike most calls, it
		/// adds no nocache value.
		/// </summary>
		internal static Task<FeedbackResponse> FeedbackAsync(FeedbackParams parameters) {
			List<QueryKeyValue> queryString = GetObjectParams(parameters);

			Uri uri = new Uri(BaseUri, FeedbackPath).BuildUrlParameters(queryString.ToArray());
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			return PostAsync(uri, parameters.AccessToken).Execute(FeedbackParams.ResponseMapper);
		}

		#endregion

		#region locations

		/// <summary>
		/// Locations adds no nocache value and authenticates with the carrier's token. Its mapper
		/// is built from that carrier.
		/// </summary>
		internal static Task<LocationsResponse> LocationsAsync(LocationsParams parameters) {
			List<QueryKeyValue> queryString = GetObjectParams(parameters);

			Uri uri = new Uri(BaseUri, LocationsPath).BuildUrlParameters(queryString.ToArray());
			SdkLogger.Trace("Sending request: " + uri.ToString().PreventSensitivity());
			return GetAsync(uri, parameters.Carrier.Token).Execute(parameters.ResponseMapper);
		}

		#endregion

		#region private

		/// <summary>
		/// Compares exact types, so a subclass of any of the three types matches none and gets
		/// null. A null vpnNode throws NullReferenceException at the first GetType call.
		/// </summary>
		private static QueryKeyValue GetNodeType(VpnNode vpnNode) {
			if (vpnNode.GetType() == typeof(VpnPrivateGroup)) {
				return new QueryKeyValue("private_group", vpnNode.ServerRepresentation);
			}
			if (vpnNode.GetType() == typeof(VpnServerCountry)) {
				return new QueryKeyValue("country", vpnNode.ServerRepresentation);
			}
			if (vpnNode.GetType() == typeof(VpnCustomLocation)) {
				return new QueryKeyValue("location", vpnNode.ServerRepresentation);
			}
			return null;
		}

		/// <summary>
		/// Uses a new handler and client for each request, carrying the current UseProxy value. By
		/// default HttpClient reads the whole body into memory before the task completes, so the
		/// returned response stays readable after the client is disposed.
		/// </summary>
		private static async Task<HttpResponseMessage> PostAsync(Uri uri, string accessToken) {
			using (HttpClientHandler handler = new HttpClientHandler {
				UseProxy = UseProxy
			})
			using (HttpClient httpClient = new HttpClient(handler)) {
				httpClient.AddAuthHeader(accessToken);
				// Passing null content sends the POST with an empty body.
				return await httpClient.PostAsync(uri, null).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Same setup as PostAsync. The default completion option buffers the body, which is what
		/// lets Execute read it after the using blocks end.
		/// </summary>
		private static async Task<HttpResponseMessage> GetAsync(Uri uri, string accessToken) {
			using (HttpClientHandler handler = new HttpClientHandler {
				UseProxy = UseProxy
			})
			using (HttpClient httpClient = new HttpClient(handler)) {
				httpClient.AddAuthHeader(accessToken);
				return await httpClient.GetAsync(uri).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Collects every public property that carries ParamName as a (name, value) pair, keyed by
		/// the attribute's name rather than the property name. Untagged properties such as Carrier
		/// or Mcc are left out. Values are stored unformatted and can be null, for example Email
		/// after the two-argument FeedbackParams constructor.
		/// </summary>
		private static List<QueryKeyValue> GetObjectParams(object obj) {
			IEnumerable<PropertyInfo> paramPropertyInfos = obj.GetType().GetProperties().Where(prop => Attribute.IsDefined(prop, typeof(ParamNameAttribute)));

			List<QueryKeyValue> queryString = new List<QueryKeyValue>();
			foreach (PropertyInfo propertyInfo in paramPropertyInfos) {
				ParamNameAttribute paramName = propertyInfo.GetCustomAttribute<ParamNameAttribute>();
				queryString.Add(new QueryKeyValue(paramName.ParamName, propertyInfo.GetValue(obj)));
			}

			return queryString;
		}

		/// <summary>
		/// Extension used by GetAsync and PostAsync. A null or empty token adds nothing, so callers
		/// pass string.Empty to send a request without an Authorization header.
		/// </summary>
		private static void AddAuthHeader(this HttpClient httpClient, string accessToken) {
			if (string.IsNullOrEmpty(accessToken)) {
				return;
			}
			// DefaultRequestHeaders apply to every request this client sends, and each client here
			// sends exactly one request.
			httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + accessToken);
		}

		#endregion
	}
}
