/*
 * Parses the body and converts Protocol into a ProtocolType only for a successful response;
 * failures keep whatever parsing left.
 */
using Backend.UserApi.Misc;
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class ProvideResponseMapper : ResponseMapper<ProvideResponse>
    {
        internal override ProvideResponse FromResponse(string data)
        {
            ProvideResponse response = base.FromResponse(data);
            if (!response.IsSuccess) return response;

            response.ProtocolType = ProtocolType.Parse(response.Protocol);
            return response;
        }
    }
}
