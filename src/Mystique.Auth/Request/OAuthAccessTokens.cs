using Mystique.Auth.Response;
using System;
using System.Globalization;

namespace Mystique.Auth.Request
{
    /// <summary>
    /// Exchanges a Google authorization code for an access token; every value travels in the
    /// address.
    /// </summary>
    internal class GoogleAccessToken : BaseRequest<object, AccessTokenResponse>
    {
        private readonly Uri callbackUri;
        private readonly string clientId;
        private readonly string clientSecret;
        private readonly string code;

        internal GoogleAccessToken(Uri callbackUri, string clientId, string clientSecret, string code)
        {
            this.callbackUri = callbackUri;
            this.clientId = clientId;
            this.clientSecret = clientSecret;
            this.code = code;
        }

        internal override string RequestAddress => string.Format(CultureInfo.InvariantCulture, Endpoints.GoogleAccessTokenUri,
            Uri.EscapeDataString(code), Uri.EscapeDataString(clientId), Uri.EscapeDataString(clientSecret), Uri.EscapeDataString(callbackUri.ToString()));
    }

    /// <summary>
    /// Exchanges a Facebook authorization code for an access token.
    /// </summary>
    internal class FacebookAccessToken : BaseRequest<object, AccessTokenResponse>
    {
        private readonly Uri callbackUri;
        private readonly string appId;
        private readonly string appSecret;
        private readonly string code;

        internal FacebookAccessToken(Uri callbackUri, string appId, string appSecret, string code)
        {
            this.callbackUri = callbackUri;
            this.appId = appId;
            this.appSecret = appSecret;
            this.code = code;
        }

        internal override string RequestAddress => string.Format(CultureInfo.InvariantCulture, Endpoints.FacebookAccessTokenUri,
            Uri.EscapeDataString(appId), Uri.EscapeDataString(callbackUri.ToString()), Uri.EscapeDataString(appSecret), Uri.EscapeDataString(code));
    }
}
