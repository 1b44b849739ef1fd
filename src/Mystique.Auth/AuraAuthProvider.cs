/*
 * Signs users in and up by wrapping each email and password in a parameter object and posting it
 * through a request object created per call with the stored credential. The credential is fixed at
 * construction and shared by both calls, and each response is returned to the caller unchanged.
 */
using Mystique.Auth.Parameter;
using Mystique.Auth.Request;
using Mystique.Auth.Response;
using System.Threading.Tasks;

namespace Mystique.Auth
{
    public class AuraAuthProvider : IAuraAuthProvider
    {
        private string credential;
        public AuraAuthProvider(string credential)
        {
            this.credential = credential;
        }
        public async Task<AuraVerifyPasswordResponse> SignIn(string email, string password)
        {
            var parameters = new AuraVerifyPasswordParams(email, password);
            var response = await new AuraVerifyPassword(credential)
                .ExecutePostAsync(parameters)
                .ConfigureAwait(false);
            return response;
        }

        public async Task<AuraSignupNewUserResponse> SignUpUserAsync(string email, string password)
        {
            var parameters = new AuraSignupNewUserParams(email, password);
            var response = await new AuraSignupNewUser(credential)
                .ExecutePostAsync(parameters)
                .ConfigureAwait(false);
            return response;
        }

    }
}
