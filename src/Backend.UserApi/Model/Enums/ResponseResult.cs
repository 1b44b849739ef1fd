namespace Backend.UserApi.Model.Enums
{
    /// <summary>
    /// The result of a backend call. None marks a reply with no known result, or a call that
    /// failed before the server answered; NotResponding a server that did not answer.
    /// </summary>
    public enum ResponseResult
    {
        None,
        Ok,
        NotAuthorized,
        DevicesExceeded,
        SessionsExceed,
        Error,
        NotFound,
        UserAlreadyExists,
        LicenseNotFound,
        UserAlreadyDisabled,
        InvalidParams,
        CarrierNotFound,
        ProcessingError,
        Expired,
        Invalid,
        Forbidden,
        ServerUnavailable,
        TrafficExceed,
        IntervalTooLong,
        IntervalInvalid,
        LicenseEditDisabled,
        EmailNotSet,
        EmailNotEnabled,
        InternalServerError,
        Unlimited,
        ServerNotFound,
        InvalidPurchase,
        UserSuspended,
        BadRequest,
        Checking,
        OauthError,
        TrafficExceeded,
        TooManyRequests,
        NotResponding
    }
}
