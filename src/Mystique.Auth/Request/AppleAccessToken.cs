/*
 * Exchanges an Apple authorization code for tokens by posting a form-encoded request to the Apple
 * access-token endpoint. GenerateRequestMessage builds the request from the parameter object, and
 * ExecutePostAsync sends it and deserializes the reply into AccessTokenResponse. Every failure is
 * turned into an AuthHttpException carrying the endpoint, the serialized parameters, the raw reply
 * and a reason parsed from that reply.
 */
using Mystique.Auth.Exception;
using Mystique.Auth.Parameter;
using Mystique.Auth.Response;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Mystique.Auth.Request
{
    internal class AppleAccessToken : BaseRequest<AppleAccessTokenParams, AccessTokenResponse>
    {
        internal override string RequestAddress => Endpoints.AppleAccessTokenUri;

        internal override async Task<AccessTokenResponse> ExecutePostAsync(AppleAccessTokenParams parameters)
        {
            // Declared outside the try so the catch can report whatever body was read; it stays
            // empty if the failure happens before the body arrives.
            var responseData = string.Empty;
            try
            {
                using (var httpClient = new HttpClient())
                using (var message = GenerateRequestMessage(parameters))
                {
                    var httpResponse = await httpClient
                        .SendAsync(message)
                        .ConfigureAwait(false);

                    responseData = await httpResponse
                        .Content
                        .ReadAsStringAsync()
                        .ConfigureAwait(false);

                    // Reading and deserializing before EnsureSuccessStatusCode leaves the raw
                    // error body in responseData when the status check throws.
                    var response = JsonConvert
                        .DeserializeObject<AccessTokenResponse>(responseData, JsonSerializerSettings);

                    httpResponse.EnsureSuccessStatusCode();

                    return response;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception lands here, whether from the network, JSON parsing or a
                // non-success status, and FirebaseFailureParser derives the reason from the reply
                // body.
                var reason = FirebaseFailureParser.GetFailureReason(responseData);
                throw new AuthHttpException(
                    ex,
                    RequestAddress,
                    parameters != null ? JsonConvert.SerializeObject(parameters, JsonSerializerSettings) : null,
                    responseData,
                    reason
                );
            }
        }

        /// <summary>
        /// Builds five form fields: client_id, client_secret, the fixed grant_type
        /// authorization_code, redirect_uri and code; redirect_uri comes from the same callback URI
        /// that the client put into the authorize URL.
        /// </summary>
        internal HttpRequestMessage GenerateRequestMessage(AppleAccessTokenParams parameters)
        {
            var data = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("client_id", parameters.ClientId),
                new KeyValuePair<string, string>("client_secret", parameters.ClientSecret),
                new KeyValuePair<string, string>("grant_type", "authorization_code"),
                new KeyValuePair<string, string>("redirect_uri", parameters.RedirectUri.ToString()),
                new KeyValuePair<string, string>("code", parameters.Code)
            };

            var content = new FormUrlEncodedContent(data);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            return new HttpRequestMessage(HttpMethod.Post, RequestAddress)
            {
                Content = content
            };
        }
    }
}
