/*
 * Marks a response as failed and hands back the same instance, so callers can set the error and
 * return it in one expression. The generic parameter keeps the concrete response type rather than
 * widening to BaseResponse.
 */
using Backend.UserApi.Model.Enums;
using Backend.UserApi.Responses;

namespace Backend.UserApi.Extensions
{
    internal static class ResultExtension
    {
        /// <summary>
        /// The message is optional and is passed on to SetError unchanged, even when null.
        /// </summary>
        internal static T SetErrorState<T>(this T requestResult, string errorMessage = null)
            where T : BaseResponse
        {
            requestResult.SetError(errorMessage);

            return requestResult;
        }

        /// <summary>
        /// Sets NotResponding after SetError, so this result wins over whatever SetError may
        /// assign.
        /// </summary>
        internal static T SetNotRespondingErrorState<T>(this T requestResult, string errorMessage = null)
            where T : BaseResponse
        {
            requestResult.SetError(errorMessage);
            requestResult.Result = ResponseResult.NotResponding;

            return requestResult;
        }
    }
}
