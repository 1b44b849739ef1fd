/*
 * Carries only an access token for a remaining-traffic request, tagged "access_token" at
 * SecureLevel.Medium; each read of the static ResponseMapper builds a new mapper.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;
using Backend.UserApi.Model.Nodes;

namespace Backend.UserApi.Parameters
{
    public class RemainingTrafficParams
    {
        public RemainingTrafficParams(string accessToken)
        {
            AccessToken = accessToken;
        }

        [StringifyIncluded(SecureLevel.Medium)]
        [ParamName("access_token")]
        public string AccessToken { get; }

        internal static RemainingTrafficResponseMapper ResponseMapper => new RemainingTrafficResponseMapper();

        public override string ToString() => this.AttributesToString();
    }
}
