/*
 * Names the reasons an auth failure can be classified under, each with a fixed integer value.
 */
namespace Mystique.Auth.Exception
{
    /// <summary>
    /// https://firebase.google.com/docs/reference/js/firebase.auth.Auth.html#sign-in-with-email-and-password
    /// </summary>
    public enum AuthErrorReason
    {
        /// <summary>
        /// Zero is also the default of an uninitialized field, so Undefined is what an unset reason
        /// reads as, distinct from Unknown.
        /// </summary>
        Undefined = 0,
        Unknown = 1,
        OperationNotAllowed = 2,
        UserDisabled = 3,
        UserNotFound = 4,
        InvalidProviderID = 5,
        InvalidAccessToken = 6,
        LoginCredentialsTooOld = 7,
        MissingRequestURI = 8,
        SystemError = 9,
        InvalidEmailAddress = 10,
        MissingPassword = 11,
        WeakPassword = 12,
        EmailExists = 13,
        MissingEmail = 14,
        UnknownEmailAddress = 15,
        WrongPassword = 16,
        TooManyAttemptsTryLater = 17,
        MissingRequestType = 18,
        ResetPasswordExceedLimit = 19,
        InvalidIDToken = 20,
        MissingIdentifier = 21,
        InvalidIdentifier = 22,
        AlreadyLinked = 23,
        InvalidApiKey = 24,
        AccountExistsWithDifferentCredential = 25,
        InvalidCredentials = 26,
        /// <summary>
        /// Explicit numbers keep every member's integer value the same even if members are
        /// reordered or inserted.
        /// </summary>
        MissedEntitlement = 27
    }
}
