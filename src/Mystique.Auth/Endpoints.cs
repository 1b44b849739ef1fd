/*
 * Collects the fixed URLs used for the OAuth redirect, token exchange and account calls. Numbered
 * placeholders are filled positionally, so their order matters for each template.
 */
namespace Mystique.Auth
{
    internal static class Endpoints
    {
        /// <summary>
        /// Placeholders: {0} client id, {1} redirect URI, {2} state; scope asks for openid, email
        /// and profile.
        /// </summary>
        internal const string GoogleAuthUri = "https://accounts.google.com/o/oauth2/auth?response_type=code&client_id={0}&redirect_uri={1}&state={2}&scope=openid+https://www.googleapis.com/auth/userinfo.email+profile+email";
        /// <summary>
        /// Placeholders: {0} authorization code, {1} client id, {2} client secret, {3} redirect
        /// URI.
        /// </summary>
        internal const string GoogleAccessTokenUri = "https://oauth2.googleapis.com/token?code={0}&client_id={1}&client_secret={2}&redirect_uri={3}&grant_type=authorization_code";
        /// <summary>
        /// Each identity-toolkit URL takes the API key as its only placeholder {0}.
        /// </summary>
        internal const string GooglePasswordUrl = "https://www.googleapis.com/identitytoolkit/v3/relyingparty/verifyPassword?key={0}";
        internal const string GoogleIdentityUri = "https://www.googleapis.com/identitytoolkit/v3/relyingparty/verifyAssertion?key={0}";
        internal const string GoogleSignUpUri = "https://www.googleapis.com/identitytoolkit/v3/relyingparty/signupNewUser?key={0}";
        internal const string GoogleSendPasswordResetEmail = "https://identitytoolkit.googleapis.com/v1/accounts:sendOobCode?key={0}";
        internal const string GoogleFetchProviders = "https://identitytoolkit.googleapis.com/v1/accounts:createAuthUri?key={0}";

        internal const string FacebookAuthUri = "https://www.facebook.com/v9.0/dialog/oauth?client_id={0}&redirect_uri={1}&state={2}";
        /// <summary>
        /// Order differs from Google's token URL: {0} client id, {1} redirect URI, {2} client
        /// secret, {3} code.
        /// </summary>
        internal const string FacebookAccessTokenUri = "https://graph.facebook.com/v9.0/oauth/access_token?client_id={0}&redirect_uri={1}&client_secret={2}&code={3}";

        /// <summary>
        /// Twitter's request and access token URLs carry no placeholders.
        /// </summary>
        internal const string TwitterRequestTokenUri = "https://api.twitter.com/oauth/request_token";
        internal const string TwitterAuthUri = "https://api.twitter.com/oauth/authorize?oauth_token={0}";
        internal const string TwitterAccessTokenUri = "https://api.twitter.com/oauth/access_token";
        
        /// <summary>
        /// Placeholders: {0} client id, {1} redirect URI, {2} nonce; response_type is fixed to
        /// code.
        /// </summary>
        internal const string AppleAuthUri = "https://appleid.apple.com/auth/authorize?client_id={0}&redirect_uri={1}&response_type=code&nonce={2}";
        internal const string AppleAccessTokenUri = "https://appleid.apple.com/auth/token";
        
        /// <summary>
        /// Both Aura URLs are complete, with nothing to format in.
        /// </summary>
        internal const string AuraVerifyPassword = "https://api.account-service.example/auth/session/signin";
        internal const string AuraSignupNewUser = "https://api.account-service.example/auth/session/signup";
    }
}
