/*
 * Bundles the feedback text, an optional email and the access token for a feedback POST. All three
 * tagged properties become query values in the request URI.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;

namespace Backend.UserApi.Parameters {
	public class FeedbackParams {
		public FeedbackParams(string accessToken, string feedback) {
			this.AccessToken = accessToken;
			this.Feedback = feedback;
		}

		/// <summary>
		/// Reuses the two-argument constructor and then sets Email. With the shorter constructor,
		/// Email stays null and is passed that way.
		/// </summary>
		public FeedbackParams(string accessToken, string feedback, string email) : this(accessToken, feedback) {
			this.Email = email;
		}

		#region Getters & Setters

		[ParamName("access_token"), StringifyIncluded(SecureLevel.Medium)]
		public string AccessToken { get; }

		[ParamName("feedback"), StringifyIncluded]
		public string Feedback { get; }

		[ParamName("email"), StringifyIncluded]
		public string Email { get; }

		internal static FeedbackResponseMapper ResponseMapper => new FeedbackResponseMapper();

		#endregion

		public override string ToString() {
			return this.AttributesToString();
		}
	}
}
