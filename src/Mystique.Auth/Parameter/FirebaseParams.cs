using Newtonsoft.Json;
using System;

namespace Mystique.Auth.Parameter
{
    /// <summary>
    /// Email and password sign-in; returnSecureToken asks for an id token and refresh token.
    /// </summary>
    internal class VerifyPasswordParams
    {
        internal VerifyPasswordParams(string email, string password, bool returnSecureToken)
        {
            Email = email;
            Password = password;
            ReturnSecureToken = returnSecureToken;
        }

        [JsonProperty("email")]
        public string Email { get; }

        [JsonProperty("password")]
        public string Password { get; }

        [JsonProperty("returnSecureToken")]
        public bool ReturnSecureToken { get; }
    }

    internal class SignupNewUserParams : VerifyPasswordParams
    {
        internal SignupNewUserParams(string email, string password, bool returnSecureToken)
            : base(email, password, returnSecureToken)
        {
        }
    }

    internal class PasswordResetParams
    {
        internal PasswordResetParams(string email)
        {
            Email = email;
        }

        [JsonProperty("requestType")]
        public string RequestType => "PASSWORD_RESET";

        [JsonProperty("email")]
        public string Email { get; }
    }

    internal class FetchProvidersParams
    {
        internal FetchProvidersParams(Uri continueUri, string identifier)
        {
            ContinueUri = continueUri;
            Identifier = identifier;
        }

        [JsonProperty("continueUri")]
        public Uri ContinueUri { get; }

        [JsonProperty("identifier")]
        public string Identifier { get; }
    }

    /// <summary>
    /// Signs in with a provider's token; postBody is the form that OAuthCredential builds.
    /// </summary>
    internal class VerifyAssertionParams
    {
        internal VerifyAssertionParams(Uri requestUri, string postBody)
        {
            RequestUri = requestUri;
            PostBody = postBody;
        }

        [JsonProperty("requestUri")]
        public Uri RequestUri { get; }

        [JsonProperty("postBody")]
        public string PostBody { get; }

        [JsonProperty("returnSecureToken")]
        public bool ReturnSecureToken => true;

        [JsonProperty("returnIdpCredential")]
        public bool ReturnIdpCredential => true;
    }
}
