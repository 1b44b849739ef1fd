/*
 * Signs a user in against an HTTP API and returns the access token from a successful reply. Each
 * call opens its own HttpClient whose default headers carry a JSON Accept value, Basic
 * authorization built from the system account given to the constructor, and the project header;
 * the user's own email and password travel only in the JSON body. A 200 reply is read as
 * PangoSignInUserResponse, and any other status is read as an error body that becomes an
 * AuthException.
 */
using Mystique.Auth.Exception;
using Mystique.Auth.Extension;
using Mystique.Auth.Response;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace Mystique.Auth
{
    public class PangoAuthProvider : IPangoAuthProvider
    {
        /// <summary>
        /// The leading slash makes this path absolute within the host: with a base whose path is
        /// /api/, new Uri(base, path) resolves to /auth/public/signin on the same host, dropping
        /// /api/.
        /// </summary>
        private const string ApiSignInPath = "/auth/public/signin";

        private readonly string xproject;
        private readonly Uri environmentBaseUri;
        private readonly string systemUserPassword;
        private readonly string systemUserName;

        public PangoAuthProvider(
            string xproject,
            Uri environmentBaseUri,
            string systemUserPassword,
            string systemUserName)
        {
            this.xproject = xproject;
            this.environmentBaseUri = environmentBaseUri;
            this.systemUserPassword = systemUserPassword;
            this.systemUserName = systemUserName;
        }

        public async Task<string> SignIn(string userEmail, string userPassword)
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.InjectBasicAuthorizationHeader(systemUserName, systemUserPassword);
                client.DefaultRequestHeaders.InjectXProjectHeader(xproject);

                // Serializes to {"username":...,"password":...}; the anonymous type's lowercase
                // member names become the JSON keys.
                var rawBody = JsonSerializer.Serialize(new { username = userEmail, password = userPassword });

                using (var content = new StringContent(rawBody, Encoding.UTF8, "application/json"))
                {
                    var response = await client
                        .PostAsync(new Uri(environmentBaseUri, ApiSignInPath), content)
                        .ConfigureAwait(false);
                    // The body is read before the status check so that both branches can
                    // deserialize it.
                    var responseData = await response.Content
                        .ReadAsStringAsync()
                        .ConfigureAwait(false);

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var clientResponse = JsonSerializer.Deserialize<PangoSignInUserResponse>(responseData);
                        return clientResponse.AccessToken;
                    }

                    // Every status other than 200, server errors included, is reported as
                    // InvalidCredentials with the error text from the body; a body that is not
                    // valid JSON makes Deserialize throw a JsonException instead.
                    var unauthorizedResponse = JsonSerializer.Deserialize<PangoSignInUnauthorizedResponse>(responseData);
                    throw new AuthException(unauthorizedResponse.Error, AuthErrorReason.InvalidCredentials);
                }
            }
        }
    }
}
