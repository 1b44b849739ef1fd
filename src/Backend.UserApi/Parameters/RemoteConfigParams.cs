/*
 * Carries an access token, a device id and a carrier id for a remote-config request; the static
 * ResponseMapper returns a fresh mapper on each read.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;

namespace Backend.UserApi.Parameters
{
    public class RemoteConfigParams
    {
        public RemoteConfigParams(string accessToken, string deviceId, string carrierId)
        {
            AccessToken = accessToken;
            DeviceId = deviceId;
            CarrierId = carrierId;
        }

        [StringifyIncluded(SecureLevel.Medium)]
        [ParamName("access_token")]
        public string AccessToken { get; }

        /// <summary>
        /// Has no ParamName tag, unlike the access token and the carrier id.
        /// </summary>
        [StringifyIncluded]
        public string DeviceId { get; }

        [StringifyIncluded]
        [ParamName("carrier_id")]
        public string CarrierId { get; }

        internal static RemoteConfigResponseMapper ResponseMapper => new RemoteConfigResponseMapper();

        public override string ToString() => this.AttributesToString();
    }
}
