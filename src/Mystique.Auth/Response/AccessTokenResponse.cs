using Newtonsoft.Json;

namespace Mystique.Auth.Response
{
    /// <summary>
    /// An OAuth provider's token reply; Apple's signed identity token comes as id_token.
    /// </summary>
    public class AccessTokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("id_token")]
        public string JwtToken { get; set; }
    }
}
