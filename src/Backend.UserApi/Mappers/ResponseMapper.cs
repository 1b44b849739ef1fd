/*
 * Default mapping: parses the body text into T with ResponseParser, and subclasses extend or
 * replace it.
 */
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal abstract class ResponseMapper<T> where T : BaseResponse
    {
        internal virtual T FromResponse(string data)
        {
            return ResponseParser.Parse<T>(data);
        }
    }
}
