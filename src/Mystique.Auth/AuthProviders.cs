/*
 * Declares the asynchronous sign-in contracts the auth layer exposes: one Firebase client covering
 * federated sign-in, email/password sign-in and sign-up, password reset and provider lookup, plus
 * two narrower email/password providers.
 */
using System.Threading.Tasks;

using Mystique.Auth.Response;

namespace Mystique.Auth
{
    public interface IFirebaseAuthClient
    {
        Task<VerifyAssertionResponse> SignInWithGoogleAsync(string googleClientId, string googleClientSecret);
        Task<VerifyAssertionResponse> SignInWithFacebookAsync(string facebookAppId, string facebookAppSecret);
        Task<VerifyAssertionResponse> SignInWithTwitterAsync(string twitterApiKey, string twitterApiSecret);
        Task<VerifyAssertionResponse> SignInWithAppleAsync(string appleServicesId, string applePrivateKey, string appleTeamId, string keyId);
        
        Task<VerifyPasswordResponse> SignInWithEmailAndPasswordAsync(string email, string password);
        Task<SignupNewUserResponse> SignUpUserAsync(string email, string password);
        /// <summary>
        /// Unlike the other members, this returns a bare string rather than a typed response
        /// object.
        /// </summary>
        Task<string> PasswordResetAsync(string email);
        
        Task<FetchProvidersResponse> FetchProviders(string email);
    }
    
    public interface IPangoAuthProvider
    {
        /// <summary>
        /// Returns only a string for a successful sign-in, with no sign-up counterpart.
        /// </summary>
        Task<string> SignIn(string userEmail, string userPassword);
    }
    
    public interface IAuraAuthProvider
    {
        Task<AuraVerifyPasswordResponse> SignIn(string email, string password);
        Task<AuraSignupNewUserResponse> SignUpUserAsync(string email, string password);
    }
}
