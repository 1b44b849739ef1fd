using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;

namespace Mystique.Auth.Request
{
    /// <summary>
    /// An OAuth 1.0a request to Twitter, signed with HMAC-SHA1. The reply is form-encoded, so it
    /// is returned as the raw string.
    /// </summary>
    internal abstract class TwitterRequest : BaseRequest<object, string>
    {
        private readonly string consumerKey;
        private readonly string consumerSecret;
        private readonly string nonce;

        protected TwitterRequest(string consumerKey, string consumerSecret, string nonce)
        {
            this.consumerKey = consumerKey;
            this.consumerSecret = consumerSecret;
            this.nonce = nonce;
        }

        /// <summary>
        /// The oauth_ parameters that this step adds to the common ones.
        /// </summary>
        protected abstract IDictionary<string, string> StepParameters { get; }

        protected override HttpRequestMessage CreateRequestMessage(string requestData)
        {
            var timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
            var message = new HttpRequestMessage(HttpMethod.Post, RequestAddress);
            message.Headers.Authorization = new AuthenticationHeaderValue("OAuth", CreateAuthorizationParameter(timestamp));
            return message;
        }

        protected override string ParseResponse(string responseData)
        {
            return responseData;
        }

        /// <summary>
        /// The value of the OAuth Authorization header: every oauth_ parameter with the signature,
        /// escaped and quoted.
        /// </summary>
        internal string CreateAuthorizationParameter(string timestamp)
        {
            var oauthParameters = new SortedDictionary<string, string>(StepParameters, StringComparer.Ordinal)
            {
                ["oauth_consumer_key"] = consumerKey,
                ["oauth_nonce"] = nonce,
                ["oauth_signature_method"] = "HMAC-SHA1",
                ["oauth_timestamp"] = timestamp,
                ["oauth_version"] = "1.0"
            };
            oauthParameters["oauth_signature"] = CreateSignature("POST", RequestAddress, oauthParameters, consumerSecret, null);

            return string.Join(", ", oauthParameters.Select(x => Escape(x.Key) + "=\"" + Escape(x.Value) + "\""));
        }

        /// <summary>
        /// The OAuth 1.0a HMAC-SHA1 signature: the method, the address and the sorted, escaped
        /// parameters form the base string, signed with the consumer and token secrets.
        /// </summary>
        internal static string CreateSignature(string method, string address, IEnumerable<KeyValuePair<string, string>> parameters, string consumerSecret, string tokenSecret)
        {
            var normalizedParameters = string.Join("&", parameters
                .Select(x => new KeyValuePair<string, string>(Escape(x.Key), Escape(x.Value)))
                .OrderBy(x => x.Key, StringComparer.Ordinal)
                .ThenBy(x => x.Value, StringComparer.Ordinal)
                .Select(x => x.Key + "=" + x.Value));
            var baseString = method.ToUpperInvariant() + "&" + Escape(address) + "&" + Escape(normalizedParameters);
            var key = Escape(consumerSecret) + "&" + Escape(tokenSecret);

            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(key)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
            }
        }

        private static string Escape(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty);
        }
    }

    /// <summary>
    /// First step: asks for a request token that the user then authorizes.
    /// </summary>
    internal class TwitterRequestToken : TwitterRequest
    {
        private readonly Uri callbackUri;

        internal TwitterRequestToken(Uri callbackUri, string consumerKey, string consumerSecret, string nonce)
            : base(consumerKey, consumerSecret, nonce)
        {
            this.callbackUri = callbackUri;
        }

        internal override string RequestAddress => Endpoints.TwitterRequestTokenUri;

        protected override IDictionary<string, string> StepParameters =>
            new Dictionary<string, string> { ["oauth_callback"] = callbackUri.ToString() };
    }

    /// <summary>
    /// Last step: exchanges the authorized token and its verifier for an access token and secret.
    /// </summary>
    internal class TwitterAccessToken : TwitterRequest
    {
        private readonly string oauthToken;
        private readonly string oauthVerifier;

        internal TwitterAccessToken(string consumerKey, string consumerSecret, string nonce, string oauthToken, string oauthVerifier)
            : base(consumerKey, consumerSecret, nonce)
        {
            this.oauthToken = oauthToken;
            this.oauthVerifier = oauthVerifier;
        }

        internal override string RequestAddress => Endpoints.TwitterAccessTokenUri;

        protected override IDictionary<string, string> StepParameters =>
            new Dictionary<string, string> { ["oauth_token"] = oauthToken, ["oauth_verifier"] = oauthVerifier };
    }
}
