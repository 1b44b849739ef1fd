/*
 * Maps the snake_case access_token and refresh_token fields of a successful sign-in reply through
 * System.Text.Json.
 */
using System.Text.Json.Serialization;

namespace Mystique.Auth.Response
{
    public class PangoSignInUserResponse
    {
        [JsonPropertyName("access_token")]
        public string AccessToken { get; set; }

        [JsonPropertyName("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
