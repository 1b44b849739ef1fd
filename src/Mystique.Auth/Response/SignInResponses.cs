using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace Mystique.Auth.Response
{
    /// <summary>
    /// The identity service's reply to a sign-in: the tokens, the user's id and email, and the
    /// id token's lifetime in seconds.
    /// </summary>
    public abstract class SignInResponse
    {
        [JsonProperty("idToken")]
        public string IdToken { get; set; }

        [JsonProperty("refreshToken")]
        public string RefreshToken { get; set; }

        [JsonProperty("localId")]
        public string LocalId { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("expiresIn")]
        public long ExpiresIn { get; set; }
    }

    public class VerifyPasswordResponse : SignInResponse
    {
    }

    public class SignupNewUserResponse : SignInResponse
    {
    }

    public class VerifyAssertionResponse : SignInResponse
    {
    }

    public class AuraVerifyPasswordResponse : SignInResponse
    {
    }

    public class AuraSignupNewUserResponse : SignInResponse
    {
    }

    /// <summary>
    /// The Pango sign-in's reply when it refuses the credentials.
    /// </summary>
    public class PangoSignInUnauthorizedResponse
    {
        [JsonPropertyName("error")]
        public string Error { get; set; }
    }
}
