using Mystique.Auth.Parameter;
using Mystique.Auth.Response;

namespace Mystique.Auth.Request
{
    internal class VerifyPassword : AppKeyRequest<VerifyPasswordParams, VerifyPasswordResponse>
    {
        internal VerifyPassword(string appKey) : base(appKey, Endpoints.GooglePasswordUrl)
        {
        }
    }

    internal class SignupNewUser : AppKeyRequest<SignupNewUserParams, SignupNewUserResponse>
    {
        internal SignupNewUser(string appKey) : base(appKey, Endpoints.GoogleSignUpUri)
        {
        }
    }

    internal class PasswordReset : AppKeyRequest<PasswordResetParams, PasswordResetResponse>
    {
        internal PasswordReset(string appKey) : base(appKey, Endpoints.GoogleSendPasswordResetEmail)
        {
        }
    }

    internal class FetchProviders : AppKeyRequest<FetchProvidersParams, FetchProvidersResponse>
    {
        internal FetchProviders(string appKey) : base(appKey, Endpoints.GoogleFetchProviders)
        {
        }
    }

    internal class VerifyAssertion : AppKeyRequest<VerifyAssertionParams, VerifyAssertionResponse>
    {
        internal VerifyAssertion(string appKey) : base(appKey, Endpoints.GoogleIdentityUri)
        {
        }
    }
}
