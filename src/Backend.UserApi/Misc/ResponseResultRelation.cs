/*
 * Lists the server result codes and the ResponseResult each one stands for. Several codes share
 * one value: UNAUTHORIZED maps to NotAuthorized like NOT_AUTHORIZED, and four spellings map to
 * TooManyRequests. TRAFFIC_EXCEED appears twice, first paired with TrafficExceed and later with
 * TrafficExceeded. The value a lookup returns for that code depends on whether it takes the first
 * or the last match.
 */
using System.Collections.Generic;
using Backend.UserApi.Model.Enums;

namespace Backend.UserApi.Misc
{
    internal struct ResponseResultRelation
    {
        /// <summary>
        /// The expression body builds a new array on every read, so one caller changing an element
        /// cannot affect another. Building a dictionary from this array with ToDictionary throws on
        /// the repeated TRAFFIC_EXCEED key. A linear search that stops at the first match returns
        /// TrafficExceed for that code.
        /// </summary>
        internal static KeyValuePair<string, ResponseResult>[] ResponseResultPairs =>
            new[]
            {
                new KeyValuePair<string, ResponseResult>("OK", ResponseResult.Ok),
                new KeyValuePair<string, ResponseResult>("NOT_AUTHORIZED", ResponseResult.NotAuthorized),
                new KeyValuePair<string, ResponseResult>("DEVICES_EXCEED", ResponseResult.DevicesExceeded),
                new KeyValuePair<string, ResponseResult>("SESSIONS_EXCEED", ResponseResult.SessionsExceed),
                new KeyValuePair<string, ResponseResult>("ERROR", ResponseResult.Error),
                new KeyValuePair<string, ResponseResult>("NOT_FOUND", ResponseResult.NotFound),
                new KeyValuePair<string, ResponseResult>("USER_ALREADY_EXISTS", ResponseResult.UserAlreadyExists),
                new KeyValuePair<string, ResponseResult>("LICENSE_NOT_FOUND", ResponseResult.LicenseNotFound),
                new KeyValuePair<string, ResponseResult>("USER_ALREADY_DISABLED", ResponseResult.UserAlreadyDisabled),
                new KeyValuePair<string, ResponseResult>("INVALID_PARAMS", ResponseResult.InvalidParams),
                new KeyValuePair<string, ResponseResult>("CARRIER_NOT_FOUND", ResponseResult.CarrierNotFound),
                new KeyValuePair<string, ResponseResult>("PROCESSING_ERROR", ResponseResult.ProcessingError),
                new KeyValuePair<string, ResponseResult>("EXPIRED", ResponseResult.Expired),
                new KeyValuePair<string, ResponseResult>("INVALID", ResponseResult.Invalid),
                new KeyValuePair<string, ResponseResult>("FORBIDDEN", ResponseResult.Forbidden),
                new KeyValuePair<string, ResponseResult>("SERVER_UNAVAILABLE", ResponseResult.ServerUnavailable),
                new KeyValuePair<string, ResponseResult>("TRAFFIC_EXCEED", ResponseResult.TrafficExceed),
                new KeyValuePair<string, ResponseResult>("INTERVAL_TOO_LONG", ResponseResult.IntervalTooLong),
                new KeyValuePair<string, ResponseResult>("INTERVAL_INVALID", ResponseResult.IntervalInvalid),
                new KeyValuePair<string, ResponseResult>("LICENSE_EDIT_DISABLED", ResponseResult.LicenseEditDisabled),
                new KeyValuePair<string, ResponseResult>("EMAIL_NOT_SET", ResponseResult.EmailNotSet),
                new KeyValuePair<string, ResponseResult>("EMAIL_NOT_ENABLED", ResponseResult.EmailNotEnabled),
                new KeyValuePair<string, ResponseResult>("INTERNAL_SERVER_ERROR", ResponseResult.InternalServerError),
                new KeyValuePair<string, ResponseResult>("UNLIMITED", ResponseResult.Unlimited),
                new KeyValuePair<string, ResponseResult>("SERVER_NOT_FOUND", ResponseResult.ServerNotFound),
                new KeyValuePair<string, ResponseResult>("INVALID_PURCHASE", ResponseResult.InvalidPurchase),
                new KeyValuePair<string, ResponseResult>("USER_SUSPENDED", ResponseResult.UserSuspended),
                new KeyValuePair<string, ResponseResult>("BAD_REQUEST", ResponseResult.BadRequest),
                new KeyValuePair<string, ResponseResult>("CHECKING", ResponseResult.Checking),
                new KeyValuePair<string, ResponseResult>("OAUTH_ERROR", ResponseResult.OauthError),

                new KeyValuePair<string, ResponseResult>("UNAUTHORIZED", ResponseResult.NotAuthorized),
                new KeyValuePair<string, ResponseResult>("TRAFFIC_EXCEED", ResponseResult.TrafficExceeded),
                new KeyValuePair<string, ResponseResult>("TOO_MANY_REQUESTS", ResponseResult.TooManyRequests),
                new KeyValuePair<string, ResponseResult>("TOOMANYREQUESTS", ResponseResult.TooManyRequests),
                new KeyValuePair<string, ResponseResult>("TOO_MANYREQUESTS", ResponseResult.TooManyRequests),
                new KeyValuePair<string, ResponseResult>("TOOMANY_REQUESTS", ResponseResult.TooManyRequests)
            };
    }
}
