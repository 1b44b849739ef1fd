using Newtonsoft.Json;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Mystique.Auth.Parameter
{
    /// <summary>
    /// What Apple's token endpoint takes. Apple's client secret is a JWT that the app signs
    /// itself, ES256, with its private key, team id and key id.
    /// </summary>
    internal class AppleAccessTokenParams
    {
        private const string Audience = "https://appleid.apple.com";
        private static readonly TimeSpan SecretLifetime = TimeSpan.FromMinutes(10);

        internal AppleAccessTokenParams(Uri redirectUri, string clientId, string privateKey, string teamId, string keyId, string code)
        {
            RedirectUri = redirectUri;
            ClientId = clientId;
            Code = code;
            ClientSecret = CreateClientSecret(clientId, privateKey, teamId, keyId);
        }

        public string ClientId { get; }

        public string ClientSecret { get; }

        public Uri RedirectUri { get; }

        public string Code { get; }

        /// <summary>
        /// The private key is the PKCS#8 key of Apple's .p8 file, with or without its PEM lines.
        /// </summary>
        private static string CreateClientSecret(string clientId, string privateKey, string teamId, string keyId)
        {
            var issuedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var header = JsonConvert.SerializeObject(new { alg = "ES256", kid = keyId });
            var payload = JsonConvert.SerializeObject(new
            {
                iss = teamId,
                iat = issuedAt,
                exp = issuedAt + (long)SecretLifetime.TotalSeconds,
                aud = Audience,
                sub = clientId
            });
            var unsignedToken = Base64Url(Encoding.UTF8.GetBytes(header)) + "." + Base64Url(Encoding.UTF8.GetBytes(payload));

            var keyBody = Regex.Replace(privateKey, "-----[A-Z ]+-----|\\s", string.Empty);
            var key = PrivateKeyFactory.CreateKey(Convert.FromBase64String(keyBody));
            // PLAIN-ECDSA gives r and s side by side, the signature form that JWS uses.
            ISigner signer = SignerUtilities.GetSigner("SHA-256withPLAIN-ECDSA");
            signer.Init(true, key);
            var data = Encoding.ASCII.GetBytes(unsignedToken);
            signer.BlockUpdate(data, 0, data.Length);

            return unsignedToken + "." + Base64Url(signer.GenerateSignature());
        }

        private static string Base64Url(byte[] data)
        {
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
