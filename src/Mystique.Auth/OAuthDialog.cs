using System;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Mystique.Auth.OAuthInfo;

namespace Mystique.Auth
{
    /// <summary>
    /// Shows a provider's sign-in page in a browser. Once the browser reaches the callback
    /// address, it takes what the provider sent there, sets AuthInfo and closes with a true
    /// DialogResult; closing it first leaves AuthInfo null.
    /// </summary>
    public class OAuthDialog : Window
    {
        private readonly Uri callbackUri;
        private readonly FirebaseProviderType providerType;

        public OAuthDialog(Uri authUri, Uri callbackUri, FirebaseProviderType providerType)
        {
            this.callbackUri = callbackUri;
            this.providerType = providerType;

            Width = 600;
            Height = 700;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var browser = new WebBrowser();
            browser.Navigating += OnNavigating;
            Content = browser;
            browser.Navigate(authUri);
        }

        public AuthInfo AuthInfo { get; private set; }

        private void OnNavigating(object sender, NavigatingCancelEventArgs e)
        {
            if (e.Uri == null || !e.Uri.GetLeftPart(UriPartial.Path).StartsWith(callbackUri.GetLeftPart(UriPartial.Path), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            var query = HttpUtility.ParseQueryString(e.Uri.Query);
            AuthInfo authInfo = null;
            if (providerType == FirebaseProviderType.Twitter)
            {
                if (!string.IsNullOrEmpty(query["oauth_token"]) && !string.IsNullOrEmpty(query["oauth_verifier"]))
                {
                    authInfo = new TwitterAuthInfo { OauthToken = query["oauth_token"], OauthVerifier = query["oauth_verifier"] };
                }
            }
            else if (!string.IsNullOrEmpty(query["code"]))
            {
                authInfo = new AuthInfo { Code = query["code"] };
            }

            if (authInfo == null)
            {
                return;
            }

            e.Cancel = true;
            AuthInfo = authInfo;
            DialogResult = true;
        }
    }
}
