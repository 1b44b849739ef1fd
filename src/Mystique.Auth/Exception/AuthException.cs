namespace Mystique.Auth.Exception
{
    /// <summary>
    /// A failed sign-in, with the reason it failed.
    /// </summary>
    public class AuthException : System.Exception
    {
        public AuthException(string message, AuthErrorReason reason)
            : base(message)
        {
            Reason = reason;
        }

        protected AuthException(string message, System.Exception innerException, AuthErrorReason reason)
            : base(message, innerException)
        {
            Reason = reason;
        }

        public AuthErrorReason Reason { get; }
    }

    /// <summary>
    /// A failed call to a sign-in service, carrying what was sent and what came back.
    /// </summary>
    public class AuthHttpException : AuthException
    {
        public AuthHttpException(System.Exception innerException, string requestUrl, string requestData, string responseData, AuthErrorReason reason)
            : base("Auth request to " + requestUrl + " failed: " + innerException?.Message, innerException, reason)
        {
            RequestUrl = requestUrl;
            RequestData = requestData;
            ResponseData = responseData;
        }

        public string RequestUrl { get; }

        public string RequestData { get; }

        public string ResponseData { get; }
    }
}
