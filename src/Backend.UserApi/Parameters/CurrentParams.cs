/*
 * Wraps the access token for the current-user request. The proxy sends the token both as the
 * access_token query value and as the bearer header.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;

namespace Backend.UserApi.Parameters {
	public class CurrentParams {
		public CurrentParams(string accessToken) {
			this.AccessToken = accessToken;
		}

		#region Getters

		[ParamName("access_token"), StringifyIncluded(SecureLevel.Medium)]
		public string AccessToken { get; }

		internal static CurrentResponseMapper ResponseMapper => new CurrentResponseMapper();

		#endregion

		public override string ToString() {
			return this.AttributesToString();
		}
	}
}
