/*
 * Carries an access token, a purchase type and a purchase token for a purchase request, each
 * tagged with its own parameter name; the access token uses SecureLevel.Medium. The response
 * mapper comes from a static getter that builds a new one on each read.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;
using System;

namespace Backend.UserApi.Parameters
{
    public class PurchaseParams
    {
        public PurchaseParams(string accessToken, string type, string token)
        {
            AccessToken = accessToken;
            Type = type;
            Token = token;
        }

        [StringifyIncluded(SecureLevel.Medium)]
        [ParamName("access_token")]
        public string AccessToken { get; }

        [StringifyIncluded]
        [ParamName("type")]
        public string Type { get; }

        [StringifyIncluded]
        [ParamName("token")]
        public string Token { get; }

        internal static PurchaseResponseMapper ResponseMapper => new PurchaseResponseMapper();

        public override string ToString() => this.AttributesToString();
    }
}
