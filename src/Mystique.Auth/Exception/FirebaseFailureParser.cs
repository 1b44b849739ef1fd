using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Mystique.Auth.Exception
{
    /// <summary>
    /// Reads the reason of a failure from the identity service's error reply, such as
    /// {"error":{"code":400,"message":"EMAIL_NOT_FOUND"}}.
    /// </summary>
    internal static class FirebaseFailureParser
    {
        private static readonly Dictionary<string, AuthErrorReason> Reasons = new Dictionary<string, AuthErrorReason>
        {
            ["OPERATION_NOT_ALLOWED"] = AuthErrorReason.OperationNotAllowed,
            ["USER_DISABLED"] = AuthErrorReason.UserDisabled,
            ["USER_NOT_FOUND"] = AuthErrorReason.UserNotFound,
            ["INVALID_PROVIDER_ID"] = AuthErrorReason.InvalidProviderID,
            ["INVALID_IDP_RESPONSE"] = AuthErrorReason.InvalidAccessToken,
            ["INVALID_ACCESS_TOKEN"] = AuthErrorReason.InvalidAccessToken,
            ["CREDENTIAL_TOO_OLD_LOGIN_AGAIN"] = AuthErrorReason.LoginCredentialsTooOld,
            ["MISSING_REQUEST_URI"] = AuthErrorReason.MissingRequestURI,
            ["INTERNAL_ERROR"] = AuthErrorReason.SystemError,
            ["INVALID_EMAIL"] = AuthErrorReason.InvalidEmailAddress,
            ["MISSING_PASSWORD"] = AuthErrorReason.MissingPassword,
            ["WEAK_PASSWORD"] = AuthErrorReason.WeakPassword,
            ["EMAIL_EXISTS"] = AuthErrorReason.EmailExists,
            ["MISSING_EMAIL"] = AuthErrorReason.MissingEmail,
            ["EMAIL_NOT_FOUND"] = AuthErrorReason.UnknownEmailAddress,
            ["INVALID_PASSWORD"] = AuthErrorReason.WrongPassword,
            ["TOO_MANY_ATTEMPTS_TRY_LATER"] = AuthErrorReason.TooManyAttemptsTryLater,
            ["MISSING_REQ_TYPE"] = AuthErrorReason.MissingRequestType,
            ["RESET_PASSWORD_EXCEED_LIMIT"] = AuthErrorReason.ResetPasswordExceedLimit,
            ["INVALID_ID_TOKEN"] = AuthErrorReason.InvalidIDToken,
            ["MISSING_IDENTIFIER"] = AuthErrorReason.MissingIdentifier,
            ["INVALID_IDENTIFIER"] = AuthErrorReason.InvalidIdentifier,
            ["FEDERATED_USER_ID_ALREADY_LINKED"] = AuthErrorReason.AlreadyLinked,
            ["INVALID_API_KEY"] = AuthErrorReason.InvalidApiKey,
            ["API_KEY_INVALID"] = AuthErrorReason.InvalidApiKey,
            ["INVALID_LOGIN_CREDENTIALS"] = AuthErrorReason.InvalidCredentials
        };

        /// <summary>
        /// An empty reply (the call got no answer) gives Undefined; a reply that is not such an
        /// error, or an error code not known here, gives Unknown. A message such as
        /// "WEAK_PASSWORD : Password should be at least 6 characters" is read by its code.
        /// </summary>
        internal static AuthErrorReason GetFailureReason(string responseData)
        {
            if (string.IsNullOrWhiteSpace(responseData))
            {
                return AuthErrorReason.Undefined;
            }

            string message;
            try
            {
                message = (string)JObject.Parse(responseData).SelectToken("error.message");
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return AuthErrorReason.Unknown;
            }

            if (string.IsNullOrEmpty(message))
            {
                return AuthErrorReason.Unknown;
            }

            var code = message.Split(':')[0].Trim();
            if (code.StartsWith("API key not valid", System.StringComparison.OrdinalIgnoreCase))
            {
                return AuthErrorReason.InvalidApiKey;
            }

            return Reasons.TryGetValue(code, out var reason) ? reason : AuthErrorReason.Unknown;
        }
    }
}
