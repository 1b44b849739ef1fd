/*
 * Gathers the login inputs: carrier and device ids, an optional authentication method and an
 * optional access token. LoginAsync combines CarrierId and DeviceId into the Base64 device_id.
 * Only AccessToken and CarrierId carry ParamName, so only those two are read by reflection.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;
using Backend.UserApi.Misc;

namespace Backend.UserApi.Parameters {
	public class LoginParams {
		public LoginParams(string carrierId, string deviceId) {
			CarrierId = carrierId;
			DeviceId = deviceId;
		}

		/// <summary>
		/// Used for authenticated logins. The two-argument form leaves AuthenticationMethod null,
		/// and LoginAsync then sends the anonymous method.
		/// </summary>
		public LoginParams(string carrierId, string deviceId, AuthenticationMethod authenticationMethod, string accessToken)
			: this(carrierId, deviceId) {
			AuthenticationMethod = authenticationMethod;
			AccessToken = accessToken;
		}

		/// <summary>
		/// Leaves CarrierId null, so the text that LoginAsync encodes into device_id starts with an
		/// underscore.
		/// </summary>
		internal LoginParams(AuthenticationMethod authenticationMethod, string deviceId) {
			AuthenticationMethod = authenticationMethod;
			DeviceId = deviceId;
		}

		#region Getters & Setters

		[ParamName("access_token"), StringifyIncluded(SecureLevel.Medium)]
		public string AccessToken { get; }

		[StringifyIncluded]
		public AuthenticationMethod AuthenticationMethod { get; }

		[StringifyIncluded]
		public string DeviceId { get; }

		[ParamName("carrier_id"), StringifyIncluded]
		public string CarrierId { get; }

		public string Mcc { get; set; }

		public string Mnc { get; set; }

		public string Email { get; set; }

		public string Idfa { get; set; }

		public string TimeZone { get; set; }

		public string Language { get; set; }

		public string Country { get; set; }

		internal static LoginResponseMapper ResponseMapper => new LoginResponseMapper();

		#endregion

		public override string ToString() {
			return this.AttributesToString();
		}
	}
}
