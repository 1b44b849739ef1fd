/*
 * Relies entirely on the base ResponseParser mapping, with no extra steps.
 */
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class LogoutResponseMapper : ResponseMapper<LogoutResponse>
    {
    }
}
