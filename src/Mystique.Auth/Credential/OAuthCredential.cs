/*
 * Holds one provider's sign-in token, plus a nonce or secret where that provider needs one, and
 * builds the ampersand-joined key=value body for it. The body's shape depends on ProviderType,
 * which is fixed at construction while the other values are set afterwards.
 */
using System;

using Mystique.Extensions;

namespace Mystique.Auth.Credential
{
    internal class OAuthCredential
    {
        internal OAuthCredential(FirebaseProviderType providerType)
        {
            ProviderType = providerType;
        }

        internal FirebaseProviderType ProviderType { get; }
        internal string Token { get; set; }
        internal string Nonce { get; set; }
        internal string Secret { get; set; }

        internal string GetPostBody() 
        {
            // Shared prefix used by every case except Apple, e.g.
            // "access_token=T&providerId=<id>".
            string postBody = "access_token=" + Token + "&providerId=" + ProviderType.ToEnumString();

            switch (ProviderType)
            {
                case FirebaseProviderType.Twitter:
                    // Twitter also needs its token secret, so Secret must be set before this is
                    // called.
                    return postBody + "&oauth_token_secret=" + Secret;
                case FirebaseProviderType.Facebook:
                case FirebaseProviderType.Google:
                case FirebaseProviderType.Github:
                case FirebaseProviderType.Microsoft:
                    return postBody;
                case FirebaseProviderType.Apple:
                    // Apple sends its token as id_token rather than access_token and adds Nonce,
                    // so it builds its own body instead of extending the prefix.
                    return "id_token=" + Token + "&providerId=" + ProviderType.ToEnumString() + "&nonce=" + Nonce;

                case FirebaseProviderType.EmailAndPassword:
                case FirebaseProviderType.Anonymous:
                    return postBody;

                // Reached for None, or any value not listed above.
                default:
                    throw new ArgumentOutOfRangeException("ProviderType", ProviderType, null);
            }
        }
    }
}
