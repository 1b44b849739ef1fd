using Mystique.Auth.Parameter;
using Mystique.Auth.Response;
using System.Net.Http;

namespace Mystique.Auth.Request
{
    /// <summary>
    /// The account service's calls, each sent with the credential as its Bearer authorization.
    /// </summary>
    internal abstract class AuraRequest<TParams, TResponse> : BaseRequest<TParams, TResponse>
    {
        private readonly string credential;

        protected AuraRequest(string credential)
        {
            this.credential = credential;
        }

        protected override HttpRequestMessage CreateRequestMessage(string requestData)
        {
            var message = base.CreateRequestMessage(requestData);
            message.Headers.Add("Authorization", "Bearer " + credential);
            return message;
        }
    }

    internal class AuraVerifyPassword : AuraRequest<AuraVerifyPasswordParams, AuraVerifyPasswordResponse>
    {
        internal AuraVerifyPassword(string credential) : base(credential)
        {
        }

        internal override string RequestAddress => Endpoints.AuraVerifyPassword;
    }

    internal class AuraSignupNewUser : AuraRequest<AuraSignupNewUserParams, AuraSignupNewUserResponse>
    {
        internal AuraSignupNewUser(string credential) : base(credential)
        {
        }

        internal override string RequestAddress => Endpoints.AuraSignupNewUser;
    }
}
