/*
 * Turns SDK response objects into typed exceptions so that callers can treat a result as success
 * simply when no exception is thrown.
 */
using Mystique.Infrastructure.UnifiedSdk.Exceptions;
using UnifiedSDK.Core.Model.Enums;
using UnifiedSDK.Core.RPC;
using UnifiedSDK.Core.RPC.Vpn;

namespace Mystique.Infrastructure.UnifiedSdk
{
    public static class ResponseExtensions
    {
        /// <summary>
        /// Only Success and UserNotRegistered pass. NotAuthorized gets its own exception type, and
        /// every other result becomes a ResponseException carrying the response's message and
        /// result.
        /// </summary>
        public static void CheckSuccess(this BackendResponse response)
        {
            switch (response?.Result)
            {
                case ResponseResult.Success:
                case ResponseResult.UserNotRegistered:
                    break;
                case ResponseResult.NotAuthorized:
                    throw new NotAuthorizedException(response.Result);
                default:
                    throw new ResponseException(response.Message, response.Result);
            }
        }

        /// <summary>
        /// Throws only when both the result code and the message match a known SDK error; messages
        /// are compared ignoring case. A null response, or any other combination, returns silently
        /// and leaves the caller to inspect the response.
        /// </summary>
        public static void CheckForServiceErrors(this MethodResponse response)
        {
            if (response == null)
            {
                return;
            }

            if (response.Result.Equals(ResponseResult.ParsingError) &&
                response.Message.Equals(MethodResponse.NotInitialized.Message, System.StringComparison.OrdinalIgnoreCase))
            {
                throw new SdkNotInitializedException(MethodResponse.NotInitialized.Message, MethodResponse.NotInitialized.Result);
            }

            if (response.Result.Equals(ResponseResult.ScriptHanged) &&
                response.Message.Equals(MethodResponse.ConnectionTimeout.Message, System.StringComparison.OrdinalIgnoreCase))
            {
                throw new ServiceNotRespondingException(MethodResponse.ConnectionTimeout.Message, MethodResponse.ConnectionTimeout.Result);
            }

            if (response.Result.Equals(ResponseResult.ServerError) &&
                response.Message.Equals(MethodResponse.Timeout.Message, System.StringComparison.OrdinalIgnoreCase))
            {
                throw new ServiceNotRespondingException(MethodResponse.Timeout.Message, MethodResponse.Timeout.Result);
            }

            // A parsing error carrying this literal timeout text is reported with the Timeout
            // message and result, the same as the server-error case above, so callers see one kind
            // of timeout.
            if (response.Result.Equals(ResponseResult.ParsingError) &&
                response.Message.Equals("The operation has timed out.", System.StringComparison.OrdinalIgnoreCase))
            {
                throw new ServiceNotRespondingException(
                    MethodResponse.Timeout.Message,
                    MethodResponse.Timeout.Result);
            }
        }
    }
}
