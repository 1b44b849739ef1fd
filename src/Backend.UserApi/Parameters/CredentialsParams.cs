/*
 * Describes a credentials request. The access token and protocol type are fixed when the object is
 * built. Country and WithCertificate can be set afterward, before the request is made. The four
 * tagged properties become the access_token, country, cert and type query values, and an unset
 * Country is passed along as null.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;
using Backend.UserApi.Misc;

namespace Backend.UserApi.Parameters {
	public class CredentialsParams {
		public CredentialsParams(string accessToken, ProtocolType protocolType) {
			this.AccessToken = accessToken;
			this.ProtocolType = protocolType;
		}

		#region Getters & Setters

		[ParamName("access_token"), StringifyIncluded(SecureLevel.Medium)]
		public string AccessToken { get; }

		[ParamName("country"), StringifyIncluded]
		public string Country { get; set; }

		[ParamName("cert"), StringifyIncluded]
		public bool WithCertificate { get; set; }

		[ParamName("type"), StringifyIncluded]
		public ProtocolType ProtocolType { get; }

		internal static CredentialsResponseMapper ResponseMapper => new CredentialsResponseMapper();

		#endregion

		public override string ToString() {
			return this.AttributesToString();
		}
	}
}
