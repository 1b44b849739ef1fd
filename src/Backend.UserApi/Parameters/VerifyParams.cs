/*
 * Carries a user name and password for a verify request, tagged "username" and "password"; the
 * static ResponseMapper builds a new mapper on each read.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;
using Backend.UserApi.Misc;

namespace Backend.UserApi.Parameters
{
    public class VerifyParams
    {
        public VerifyParams(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        /// <summary>
        /// Both credentials use SecureLevel.Weak rather than the Medium level that access tokens
        /// are given elsewhere.
        /// </summary>
        [StringifyIncluded(SecureLevel.Weak)]
        [ParamName("username")]
        public string UserName { get; }

        [StringifyIncluded(SecureLevel.Weak)]
        [ParamName("password")]
        public string Password { get; }

        internal static VerifyResponseMapper ResponseMapper => new VerifyResponseMapper();

        public override string ToString() => this.AttributesToString();
    }
}
