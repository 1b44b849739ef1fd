using Mystique.Auth.Parameter;
using Mystique.Auth.Response;
using System.Globalization;

namespace Mystique.Auth.Request
{
    /// <summary>
    /// The identity service's calls; each address takes the app key as {0}.
    /// </summary>
    internal class VerifyPassword : BaseRequest<VerifyPasswordParams, VerifyPasswordResponse>
    {
        private readonly string appKey;

        internal VerifyPassword(string appKey)
        {
            this.appKey = appKey;
        }

        internal override string RequestAddress => string.Format(CultureInfo.InvariantCulture, Endpoints.GooglePasswordUrl, appKey);
    }

    internal class SignupNewUser : BaseRequest<SignupNewUserParams, SignupNewUserResponse>
    {
        private readonly string appKey;

        internal SignupNewUser(string appKey)
        {
            this.appKey = appKey;
        }

        internal override string RequestAddress => string.Format(CultureInfo.InvariantCulture, Endpoints.GoogleSignUpUri, appKey);
    }

    internal class PasswordReset : BaseRequest<PasswordResetParams, PasswordResetResponse>
    {
        private readonly string appKey;

        internal PasswordReset(string appKey)
        {
            this.appKey = appKey;
        }

        internal override string RequestAddress => string.Format(CultureInfo.InvariantCulture, Endpoints.GoogleSendPasswordResetEmail, appKey);
    }

    internal class FetchProviders : BaseRequest<FetchProvidersParams, FetchProvidersResponse>
    {
        private readonly string appKey;

        internal FetchProviders(string appKey)
        {
            this.appKey = appKey;
        }

        internal override string RequestAddress => string.Format(CultureInfo.InvariantCulture, Endpoints.GoogleFetchProviders, appKey);
    }

    internal class VerifyAssertion : BaseRequest<VerifyAssertionParams, VerifyAssertionResponse>
    {
        private readonly string appKey;

        internal VerifyAssertion(string appKey)
        {
            this.appKey = appKey;
        }

        internal override string RequestAddress => string.Format(CultureInfo.InvariantCulture, Endpoints.GoogleIdentityUri, appKey);
    }
}
