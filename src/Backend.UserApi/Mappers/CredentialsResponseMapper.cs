/*
 * Parses the body with the base mapper, then converts Protocol to a ProtocolType even for failed
 * responses, unlike ProvideResponseMapper.
 */
using Backend.UserApi.Misc;
using Backend.UserApi.Responses;

namespace Backend.UserApi.Mappers
{
    internal class CredentialsResponseMapper : ResponseMapper<CredentialsResponse>
    {
        internal override CredentialsResponse FromResponse(string data)
        {
            CredentialsResponse response = base.FromResponse(data);
            response.ProtocolType = ProtocolType.Parse(response.Protocol);
            return response;
        }
    }
}
