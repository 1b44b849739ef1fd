using Mystique.Auth.Exception;
using Newtonsoft.Json;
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
                using (var content = new StringContent(requestData ?? string.Empty, Encoding.UTF8, "application/json"))
                {
                    PrepareClient(httpClient);
                    var httpResponse = await httpClient
                        .PostAsync(RequestAddress, content)
                        .ConfigureAwait(false);

                    responseData = await httpResponse
                        .Content
                        .ReadAsStringAsync()
                        .ConfigureAwait(false);

                    httpResponse.EnsureSuccessStatusCode();

                    return JsonConvert.DeserializeObject<TResponse>(responseData, JsonSerializerSettings);
                }
            }
            catch (System.Exception ex)
            {
                var reason = FirebaseFailureParser.GetFailureReason(responseData);
                throw new AuthHttpException(ex, RequestAddress, requestData, responseData, reason);
            }
        }

        /// <summary>
        /// Adds what a request needs on its client before the post, such as authorization.
        /// </summary>
        protected virtual void PrepareClient(HttpClient httpClient)
        {
        }
    }
}
