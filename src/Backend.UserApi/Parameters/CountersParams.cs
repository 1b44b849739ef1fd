/*
 * Carries the access token and user name for the counters request. BackendServiceProxy sends both
 * as the access_token and username query values, and sends the token again as the bearer header.
 * Each read of ResponseMapper creates a new mapper.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;

namespace Backend.UserApi.Parameters {
	public class CountersParams {
		public CountersParams(string accessToken, string userName) {
			this.AccessToken = accessToken;
			this.UserName = userName;
		}

		#region Getters

		[ParamName("access_token"), StringifyIncluded(SecureLevel.Medium)]
		public string AccessToken { get; }

		[ParamName("username"), StringifyIncluded(SecureLevel.Weak)]
		public string UserName { get; }

		internal static CountersResponseMapper ResponseMapper => new CountersResponseMapper();

		#endregion

		public override string ToString() {
			return this.AttributesToString();
		}
	}
}
