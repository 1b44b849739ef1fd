using Newtonsoft.Json;

namespace Mystique.Auth.Parameter
{
    internal class AuraVerifyPasswordParams
    {
        internal AuraVerifyPasswordParams(string email, string password)
        {
            Email = email;
            Password = password;
        }

        [JsonProperty("email")]
        public string Email { get; }

        [JsonProperty("password")]
        public string Password { get; }
    }

    internal class AuraSignupNewUserParams : AuraVerifyPasswordParams
    {
        internal AuraSignupNewUserParams(string email, string password)
            : base(email, password)
        {
        }
    }
}
