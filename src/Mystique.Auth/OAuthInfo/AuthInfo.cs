namespace Mystique.Auth.OAuthInfo
{
    /// <summary>
    /// What the OAuth dialog caught at the callback: the authorization code.
    /// </summary>
    public class AuthInfo
    {
        public string Code { get; set; }
    }

    /// <summary>
    /// Twitter's OAuth 1.0a callback carries the authorized token and its verifier instead.
    /// </summary>
    public class TwitterAuthInfo : AuthInfo
    {
        public string OauthToken { get; set; }

        public string OauthVerifier { get; set; }
    }
}
