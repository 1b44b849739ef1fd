using Mystique.Auth.Exception;
using Newtonsoft.Json;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Mystique.Auth.Request
{
    /// <summary>
    /// Posts the parameters as JSON to RequestAddress and reads the JSON reply. Any failure is
    /// thrown as AuthHttpException, with the reason FirebaseFailureParser reads from the reply.
    /// </summary>
    internal abstract class BaseRequest<TParams, TResponse>
    {
        internal abstract string RequestAddress { get; }

        protected JsonSerializerSettings JsonSerializerSettings { get; } = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        internal virtual async Task<TResponse> ExecutePostAsync(TParams parameters)
        {
            var responseData = string.Empty;
            var requestData = parameters != null ? JsonConvert.SerializeObject(parameters, JsonSerializerSettings) : null;
            try
            {
                using (var httpClient = new HttpClient())
                using (var message = CreateRequestMessage(requestData))
                {
                    var httpResponse = await httpClient
                        .SendAsync(message)
                        .ConfigureAwait(false);

                    responseData = await httpResponse
                        .Content
                        .ReadAsStringAsync()
                        .ConfigureAwait(false);

                    httpResponse.EnsureSuccessStatusCode();

                    return ParseResponse(responseData);
                }
            }
            catch (System.Exception ex)
            {
                var reason = FirebaseFailureParser.GetFailureReason(responseData);
                throw new AuthHttpException(ex, RequestAddress, requestData, responseData, reason);
            }
        }

        protected virtual HttpRequestMessage CreateRequestMessage(string requestData)
        {
            return new HttpRequestMessage(HttpMethod.Post, RequestAddress)
            {
                Content = new StringContent(requestData ?? string.Empty, Encoding.UTF8, "application/json")
            };
        }

        protected virtual TResponse ParseResponse(string responseData)
        {
            return JsonConvert.DeserializeObject<TResponse>(responseData, JsonSerializerSettings);
        }
    }

    /// <summary>
    /// A request to the identity service, whose address takes the app key as {0}.
    /// </summary>
    internal abstract class AppKeyRequest<TParams, TResponse> : BaseRequest<TParams, TResponse>
    {
        private readonly string appKey;
        private readonly string addressFormat;

        protected AppKeyRequest(string appKey, string addressFormat)
        {
            this.appKey = appKey;
            this.addressFormat = addressFormat;
        }

        internal override string RequestAddress => string.Format(CultureInfo.InvariantCulture, addressFormat, appKey);
    }
}
