/*
 * Awaits an HTTP call, decodes the body as UTF-8 and hands the text to a ResponseMapper to build
 * the typed response. Any exception from the request, the body read or the mapper becomes a
 * response object that carries the error message, the exception and a None result. Callers
 * therefore receive a value rather than a thrown exception.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Backend.UserApi.Mappers;
using Backend.UserApi.Model.Enums;
using Backend.UserApi.Responses;

namespace Backend.UserApi.Extensions
{
    internal static class ResponseExtension
    {
        internal static Task<T> Execute<T>(this Task<HttpResponseMessage> method,
            ResponseMapper<T> responseMapper) where T : BaseResponse
        {
            return ExecuteRequest(method, responseMapper);
        }

        private static async Task<T> ExecuteRequest<T>(
            Task<HttpResponseMessage> method, ResponseMapper<T> responseMapper)
            where T : BaseResponse
        {
            try
            {
                // ConfigureAwait(false) lets the continuation run without returning to the
                // caller's synchronization context.
                HttpResponseMessage response = await method.ConfigureAwait(false);
                return await CreateResponseObject(response, responseMapper)
                    .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // T must have a parameterless constructor, public or not; otherwise CreateInstance
                // throws from inside the catch, and that exception escapes to the caller.
                var result = (T)Activator.CreateInstance(typeof(T), nonPublic: true);
                result.SetError(ex.Message);
                result.Exception = ex;
                result.Result = ResponseResult.None;

                return result;
            }
        }

        private static async Task<T> CreateResponseObject<T>(
            HttpResponseMessage response,
            ResponseMapper<T> responseMapper)
            where T : BaseResponse
        {
            byte[] byteArray = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            var currentData = Encoding.UTF8.GetString(byteArray, 0, byteArray.Length);
            return responseMapper.FromResponse(currentData);
        }
    }
}
