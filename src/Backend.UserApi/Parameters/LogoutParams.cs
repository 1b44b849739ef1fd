/*
 * Carries only the access token for logout. The proxy sends it both as the access_token query
 * value and as the bearer header of a GET request.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;

namespace Backend.UserApi.Parameters {
	public class LogoutParams {
		public LogoutParams(string accessToken) {
			this.AccessToken = accessToken;
		}

		#region Getters

		[StringifyIncluded(SecureLevel.Medium), ParamName("access_token")]
		public string AccessToken { get; }

		internal static LogoutResponseMapper ResponseMapper => new LogoutResponseMapper();

		#endregion

		public override string ToString() {
			return this.AttributesToString();
		}
	}
}
