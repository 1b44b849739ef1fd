/*
 * On success, keeps the whole raw body as Rules for the caller to interpret; on failure, Rules is
 * left as parsing set it.
 */
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class NetworkRulesResponseMapper : ResponseMapper<NetworkRulesResponse>
    {
        internal override NetworkRulesResponse FromResponse(string data)
        {
            NetworkRulesResponse response = base.FromResponse(data);

            if (!response.IsSuccess) return response;

            response.Rules = data;

            return response;
        }
    }
}
