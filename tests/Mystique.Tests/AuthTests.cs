using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Mystique.Auth;
using Mystique.Auth.Credential;
using Mystique.Auth.Exception;
using Mystique.Auth.Parameter;
using Mystique.Auth.Request;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Xunit;

namespace Mystique.Tests
{
    public class AuthTests
    {
        [Theory]
        [InlineData(FirebaseProviderType.Google, "access_token=t&providerId=google.com")]
        [InlineData(FirebaseProviderType.Twitter, "access_token=t&providerId=twitter.com&oauth_token_secret=s")]
        [InlineData(FirebaseProviderType.Apple, "id_token=t&providerId=apple.com&nonce=n")]
        [InlineData(FirebaseProviderType.Anonymous, "access_token=t&providerId=Anonymous")]
        public void PostBodyFollowsTheProvider(FirebaseProviderType providerType, string expected)
        {
            var credential = new OAuthCredential(providerType) { Token = "t", Secret = "s", Nonce = "n" };

            Assert.Equal(expected, credential.GetPostBody());
        }

        [Fact]
        public void PostBodyRefusesNone()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new OAuthCredential(FirebaseProviderType.None).GetPostBody());
        }

        [Theory]
        [InlineData("{\"error\":{\"code\":400,\"message\":\"EMAIL_NOT_FOUND\"}}", AuthErrorReason.UnknownEmailAddress)]
        [InlineData("{\"error\":{\"code\":400,\"message\":\"WEAK_PASSWORD : Password should be at least 6 characters\"}}", AuthErrorReason.WeakPassword)]
        [InlineData("{\"error\":{\"code\":400,\"message\":\"API key not valid. Please pass a valid API key.\"}}", AuthErrorReason.InvalidApiKey)]
        [InlineData("{\"error\":{\"code\":400,\"message\":\"SOMETHING_NEW\"}}", AuthErrorReason.Unknown)]
        [InlineData("<html>bad gateway</html>", AuthErrorReason.Unknown)]
        [InlineData("", AuthErrorReason.Undefined)]
        public void FailureReasonIsReadFromTheReply(string reply, AuthErrorReason expected)
        {
            Assert.Equal(expected, FirebaseFailureParser.GetFailureReason(reply));
        }

        /// <summary>
        /// The example of Twitter's "Creating a signature" guide.
        /// </summary>
        [Fact]
        public void TwitterSignatureMatchesPublishedExample()
        {
            var parameters = new Dictionary<string, string>
            {
                ["status"] = "Hello Ladies + Gentlemen, a signed OAuth request!",
                ["include_entities"] = "true",
                ["oauth_consumer_key"] = "xvz1evFS4wEEPTGEFPHBog",
                ["oauth_nonce"] = "kYjzVBB8Y0ZFabxSWbWovY3uYSQ2pTgmZeNu2VS4cg",
                ["oauth_signature_method"] = "HMAC-SHA1",
                ["oauth_timestamp"] = "1318622958",
                ["oauth_token"] = "370773112-GmHxMAgYyLbNEtIKZeRNFsMKPR9EyMZeS9weJAEb",
                ["oauth_version"] = "1.0"
            };

            var signature = TwitterRequest.CreateSignature("POST", "https://api.twitter.com/1.1/statuses/update.json", parameters,
                "kAcSOqF21Fu85e7zjz7ZN2U4ZRhfV3WpwPAoE3Z7kBw", "LswwdoUaIvS8ltyTt5jkRh4J50vUPVVHtR2YPi5kE");

            Assert.Equal("hCtSmYh+iHYCEqBWrE7C7hYmtUk=", signature);
        }

        [Fact]
        public void TwitterRequestTokenHeaderCarriesCallbackAndItsSignature()
        {
            var request = new TwitterRequestToken(new Uri("http://localhost/callback"), "key", "secret", "nonce1");

            var header = request.CreateAuthorizationParameter("1318622958");

            var fields = header.Split(new[] { ", " }, StringSplitOptions.None)
                .Select(x => x.Split(new[] { '=' }, 2))
                .ToDictionary(x => x[0], x => Uri.UnescapeDataString(x[1].Trim('"')));
            var signed = fields.Where(x => x.Key != "oauth_signature");
            Assert.Equal("http://localhost/callback", fields["oauth_callback"]);
            Assert.Equal(TwitterRequest.CreateSignature("POST", "https://api.twitter.com/oauth/request_token", signed, "secret", null), fields["oauth_signature"]);
        }

        [Fact]
        public async Task AppleTokenFormCarriesSignedClientSecret()
        {
            var generator = new ECKeyPairGenerator();
            generator.Init(new ECKeyGenerationParameters(X9ObjectIdentifiers.Prime256v1, new SecureRandom()));
            var keys = generator.GenerateKeyPair();
            var pkcs8 = Convert.ToBase64String(PrivateKeyInfoFactory.CreatePrivateKeyInfo(keys.Private).GetDerEncoded());
            var pem = "-----BEGIN PRIVATE KEY-----\n" + pkcs8 + "\n-----END PRIVATE KEY-----";
            var parameters = new AppleAccessTokenParams(new Uri("https://app.test/callback"), "services.id", pem, "TEAM1", "KEY1", "code-1");

            var message = new AppleAccessToken().GenerateRequestMessage(parameters);
            // Parsed by hand: System.Web's HttpUtility would take over Mono's configuration system.
            var form = (await message.Content.ReadAsStringAsync()).Split('&')
                .Select(x => x.Split('='))
                .ToDictionary(x => x[0], x => Uri.UnescapeDataString(x[1].Replace('+', ' ')));

            Assert.Equal("https://appleid.apple.com/auth/token", message.RequestUri.ToString());
            Assert.Equal("services.id", form["client_id"]);
            Assert.Equal("authorization_code", form["grant_type"]);
            Assert.Equal("https://app.test/callback", form["redirect_uri"]);
            Assert.Equal("code-1", form["code"]);

            var parts = form["client_secret"].Split('.');
            var header = JObject.Parse(Encoding.UTF8.GetString(FromBase64Url(parts[0])));
            var payload = JObject.Parse(Encoding.UTF8.GetString(FromBase64Url(parts[1])));
            Assert.Equal("ES256", (string)header["alg"]);
            Assert.Equal("KEY1", (string)header["kid"]);
            Assert.Equal("TEAM1", (string)payload["iss"]);
            Assert.Equal("services.id", (string)payload["sub"]);
            Assert.True((long)payload["exp"] > (long)payload["iat"]);

            ISigner verifier = SignerUtilities.GetSigner("SHA-256withPLAIN-ECDSA");
            verifier.Init(false, keys.Public);
            var signed = Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]);
            verifier.BlockUpdate(signed, 0, signed.Length);
            Assert.True(verifier.VerifySignature(FromBase64Url(parts[2])));
        }

        private static byte[] FromBase64Url(string value)
        {
            var base64 = value.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '='));
        }
    }
}
