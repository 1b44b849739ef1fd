/*
 * Parses the body and sets IsUnlimited only when the parsed Result is Unlimited.
 */
using Backend.UserApi.Model.Enums;
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class RemainingTrafficResponseMapper : ResponseMapper<RemainingTrafficResponse>
    {
        internal override RemainingTrafficResponse FromResponse(string data)
        {
            RemainingTrafficResponse response = base.FromResponse(data);

            response.IsUnlimited = response.Result == ResponseResult.Unlimited;

            return response;
        }
    }
}
