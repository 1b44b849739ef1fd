/*
 * Signs users in through Firebase, either by email and password or through an OAuth provider flow.
 * Each provider method builds an authorization URL, shows a modal OAuthDialog on the WPF
 * dispatcher thread, exchanges the dialog's result for a provider access token, then hands that
 * token to VerifyAssertionAsync. appKey is passed to every Firebase request, and authCallbackUri
 * is the redirect used in the provider URLs and dialogs and is passed to most token and Firebase
 * requests. A dialog that does not return true ends the flow with a null result instead of an
 * exception.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Web;
using Mystique.Auth.Parameter;
using Mystique.Auth.Request;
using Mystique.Auth.Response;
using Mystique.Auth.Credential;
using Mystique.Auth.OAuthInfo;

namespace Mystique.Auth
{
    public class FirebaseAuthClient : IFirebaseAuthClient
    {
        private string appKey;
        private Uri authCallbackUri;

        public FirebaseAuthClient(string appKey, Uri authCallbackUri)
        {
            this.appKey = appKey;
            this.authCallbackUri = authCallbackUri;    
        }

        public async Task<VerifyAssertionResponse> SignInWithGoogleAsync(
            string googleClientId,
            string googleClientSecret)
        {
            // The template receives the client id, callback URI and a fresh nonce in that order;
            // invariant culture keeps the formatting independent of the user's locale.
            var authUri = string.Format(CultureInfo.InvariantCulture, Endpoints.GoogleAuthUri,
                                        googleClientId, authCallbackUri, CreateNonce());

            var authInfo = ShowOAuthDialog(new Uri(authUri), FirebaseProviderType.Google);
            // Any ShowDialog result other than true yields null here, and the whole sign-in
            // returns null without any token request being made.
            if (authInfo == null) return null;

            // The code from the dialog is traded for an access token; this request takes its data
            // in the constructor, so ExecutePostAsync gets no parameter object.
            var accesstokenResponse = await new GoogleAccessToken(
                authCallbackUri, googleClientId, googleClientSecret, authInfo.Code)
                .ExecutePostAsync(null)
                .ConfigureAwait(false);

            // Only the access token is put on the credential; VerifyAssertionAsync turns it into
            // the post body that is sent on.
            var credential = new OAuthCredential(FirebaseProviderType.Google)
            {
                Token = accesstokenResponse.AccessToken
            };
            return await VerifyAssertionAsync(credential).ConfigureAwait(false);
        }

        /// <summary>
        /// Same flow as Google, with the Facebook endpoint, dialog type and token request.
        /// </summary>
        public async Task<VerifyAssertionResponse> SignInWithFacebookAsync(
            string facebookAppId,
            string facebookAppSecret)
        {
            var authUri = string.Format(CultureInfo.InvariantCulture, Endpoints.FacebookAuthUri,
                                        facebookAppId, authCallbackUri, CreateNonce());

            var authInfo = ShowOAuthDialog(new Uri(authUri), FirebaseProviderType.Facebook);
            if (authInfo == null) return null;

            var accesstokenResponse = await new FacebookAccessToken(
                authCallbackUri, facebookAppId, facebookAppSecret, authInfo.Code)
                .ExecutePostAsync(null)
                .ConfigureAwait(false);

            var credential = new OAuthCredential(FirebaseProviderType.Facebook)
            {
                Token = accesstokenResponse.AccessToken
            };
            return await VerifyAssertionAsync(credential).ConfigureAwait(false);
        }

        public async Task<VerifyAssertionResponse> SignInWithTwitterAsync(
            string twitterApiKey,
            string twitterApiSecret)
        {
            // get request token
            var requestTokenResponse = await new TwitterRequestToken(
                authCallbackUri, twitterApiKey, twitterApiSecret, CreateNonce()).ExecutePostAsync(null).ConfigureAwait(false);

            // The request-token reply is parsed as a query string, so a body of
            // oauth_token=abc&... gives headerParams["oauth_token"] == "abc", which fills the
            // authorize URL.
            var headerParams = HttpUtility.ParseQueryString(requestTokenResponse);

            var authUri = string.Format(CultureInfo.InvariantCulture,
                Endpoints.TwitterAuthUri, headerParams["oauth_token"]);
            // Twitter's dialog result carries a token and verifier instead of a code, hence the
            // cast; a null result stays null through the cast, so the check below still ends the
            // flow.
            var authInfo = (TwitterAuthInfo)ShowOAuthDialog(new Uri(authUri), FirebaseProviderType.Twitter);
            if (authInfo == null) return null;

            // A new nonce is generated for this second request rather than reusing the first one.
            var accesstokenResponse = await new TwitterAccessToken(
                twitterApiKey, twitterApiSecret, CreateNonce(), authInfo.OauthToken, authInfo.OauthVerifier).ExecutePostAsync(null).ConfigureAwait(false);

            var accessheaderParams = HttpUtility.ParseQueryString(accesstokenResponse);

            // Twitter's credential needs both token and secret from the access reply, unlike the
            // other providers, which set only Token.
            var credential = new OAuthCredential(FirebaseProviderType.Twitter)
            {
                Token = accessheaderParams["oauth_token"],
                Secret = accessheaderParams["oauth_token_secret"]
            };
            return await VerifyAssertionAsync(credential).ConfigureAwait(false);
        }

        public async Task<VerifyAssertionResponse> SignInWithAppleAsync(
                string appleServicesId,
                string applePrivateKey,
                string appleTeamId,
                string keyId)
        {
            // The raw nonce is kept for the credential while only its SHA-256 hex digest goes into
            // the authorize URL, so both must be derived from this one value.
            var nonce = CreateNonce();
            var authUri = string.Format(CultureInfo.InvariantCulture, Endpoints.AppleAuthUri,
                appleServicesId, authCallbackUri, CreateSha256String(nonce));

            var authInfo = ShowOAuthDialog(new Uri(authUri), FirebaseProviderType.Apple);
            if (authInfo == null) return null;

            // Apple's exchange takes its inputs through a parameter object built from the services
            // id, private key, team id, key id and the dialog's code.
            var accesstokenParams = new AppleAccessTokenParams(
                authCallbackUri,
                appleServicesId, applePrivateKey, appleTeamId, keyId,
                authInfo.Code);

            var accesstokenResponse = await new AppleAccessToken()
                .ExecutePostAsync(accesstokenParams)
                .ConfigureAwait(false);

            // The token here is the JWT from the exchange reply, sent together with the unhashed
            // nonce.
            var credential = new OAuthCredential(FirebaseProviderType.Apple)
            {
                Token = accesstokenResponse.JwtToken,
                Nonce = nonce
            };
            return await VerifyAssertionAsync(credential).ConfigureAwait(false);
        }

        public async Task<VerifyPasswordResponse> SignInWithEmailAndPasswordAsync(
            string email,
            string password)
        {
            var parameters = new VerifyPasswordParams(email, password, true);

            var response = await new VerifyPassword(appKey)
                .ExecutePostAsync(parameters)
                .ConfigureAwait(false);
            return response;
        }

        public async Task<SignupNewUserResponse> SignUpUserAsync(
            string email,
            string password)
        {
            var parameters = new SignupNewUserParams(email, password, returnSecureToken: true);

            var response = await new SignupNewUser(appKey)
                .ExecutePostAsync(parameters)
                .ConfigureAwait(false);
            return response;

        }

        public async Task<string> PasswordResetAsync(string email)
        {
            var parameters = new PasswordResetParams(email);

            var response = await new PasswordReset(appKey)
                .ExecutePostAsync(parameters)
                .ConfigureAwait(false);
            // Only the email from the reply is returned to the caller.
            return response.Email;
        }

        /// <summary>
        /// Returns the lowercase hex form of the SHA-256 of the UTF-8 bytes, always 64 characters
        /// since the digest is 32 bytes; each byte becomes two digits, so 0x0A becomes "0a".
        /// </summary>
        internal static string CreateSha256String(string value)
        {
            using (var sha256 = SHA256.Create())
            {
                var bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(value));
                return string.Concat(bytes.Select(item => item.ToString("x2", CultureInfo.InvariantCulture)));
            }
        }

        /// <summary>
        /// Produces a URL-safe Base64 string from 32 random bytes: 32 bytes encode to 44 Base64
        /// characters ending in one '=', which is trimmed to leave 43, and '+' and '/' become '-'
        /// and '_' so the value can sit in a query string unescaped.
        /// </summary>
        private static string CreateNonce()
        {
            using (var crypto = new RNGCryptoServiceProvider())
            {
                byte[] data = new byte[32];
                crypto.GetBytes(data);
                return Convert.ToBase64String(data)
                    .TrimEnd('=')
                    .Replace('+', '-')
                    .Replace('/', '_');
            }
        }

        /// <summary>
        /// Shared last step of every OAuth flow: the credential's post body and the callback URI
        /// are posted to the verify-assertion request under appKey.
        /// </summary>
        private async Task<VerifyAssertionResponse> VerifyAssertionAsync(OAuthCredential credential)
        {
            var parameters = new VerifyAssertionParams(authCallbackUri, credential.GetPostBody());
            var response = await new VerifyAssertion(appKey)
               .ExecutePostAsync(parameters)
               .ConfigureAwait(false);
            return response;
        }

        /// <summary>
        /// Opens OAuthDialog modally on the application's dispatcher thread and blocks the caller
        /// until it closes; callers may be on a thread-pool thread after an awaited
        /// ConfigureAwait(false), and a WPF window has to be created on the dispatcher's thread.
        /// Requires Application.Current to be set, and returns the dialog's AuthInfo only when
        /// ShowDialog returned true.
        /// </summary>
        private AuthInfo ShowOAuthDialog(Uri authUri, FirebaseProviderType providerType)
        {
            AuthInfo authInfo = null;
            Application.Current.Dispatcher.Invoke(() =>
            {
                var dialog = new OAuthDialog(authUri, authCallbackUri, providerType);
                authInfo = dialog.ShowDialog() == true ? dialog.AuthInfo : null;
            });
            return authInfo;
        }

        /// <summary>
        /// Posts the email with the callback URI to look up its sign-in providers; the request type
        /// shares this method's name, and new resolves to the class.
        /// </summary>
        public async Task<FetchProvidersResponse> FetchProviders(string email)
        {
            var parameters = new FetchProvidersParams(authCallbackUri, email);
            var response = await new FetchProviders(appKey)
                .ExecutePostAsync(parameters)
                .ConfigureAwait(false);
            return response;
        }
    }
}
