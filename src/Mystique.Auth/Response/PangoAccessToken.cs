/*
 * Each property is tied to a System.Text.Json key by its attribute, so a JSON object with "header"
 * and "payload" members deserializes into the nested classes. Keys are matched by exact name.
 * Unknown keys are ignored, and absent keys leave their property at its default.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Mystique.Auth.Response
{
    /// <summary>
    /// Decoded JWT of a Pango access token. Header and payload map to the standard claim names.
    /// </summary>
    public sealed class PangoAccessToken
    {
        [JsonPropertyName("header")]
        public HeaderData Header { get; set; }

        [JsonPropertyName("payload")]
        public PayloadData Payload { get; set; }

        public sealed class HeaderData
        {
            [JsonPropertyName("alg")]
            public string Algorithm { get; set; }

            [JsonPropertyName("kid")]
            public string KeyId { get; set; }

            [JsonPropertyName("typ")]
            public string Type { get; set; }
        }

        public sealed class PayloadData
        {
            [JsonPropertyName("iss")]
            public string Issuer { get; set; }

            [JsonPropertyName("sub")]
            public string Subject { get; set; }

            /// <summary>
            /// Audience binds only from a JSON array. A plain string "aud" value makes
            /// System.Text.Json throw during deserialization.
            /// </summary>
            [JsonPropertyName("aud")]
            public IEnumerable<string> Audience { get; set; }

            /// <summary>
            /// Expiration, NotBefore and IssuedAt are JWT numeric dates in seconds since the Unix
            /// epoch.
            /// </summary>
            [JsonPropertyName("exp")]
            public long Expiration { get; set; }

            /// <summary>
            /// A claim missing from the JSON leaves its long at 0, which reads as the epoch itself
            /// rather than as "not set".
            /// </summary>
            [JsonPropertyName("nbf")]
            public long NotBefore { get; set; }

            [JsonPropertyName("iat")]
            public long IssuedAt { get; set; }

            /// <summary>
            /// Entitlements stays null when the payload has no "entitlements" object, so callers
            /// must check it before reading any flag.
            /// </summary>
            [JsonPropertyName("entitlements")]
            public EntitlementsData Entitlements { get; set; }

            [JsonPropertyName("session_id")]
            public string SessionId { get; set; }

            [JsonPropertyName("project")]
            public string Project { get; set; }

            [JsonPropertyName("username")]
            public string Username { get; set; }
        }

        /// <summary>
        /// Vault is the only boolean entitlement. It defaults to false when its key is absent.
        /// </summary>
        public class EntitlementsData
        {
            /// <summary>
            /// The keys are namespaced claim names containing ':'. They must match exactly for the
            /// fields to bind.
            /// </summary>
            [JsonPropertyName("fl:vault")]
            public bool Vault { get; set; }

            /// <summary>
            /// Each of these lists stays null, not empty, when its key is missing from the
            /// entitlements object.
            /// </summary>
            [JsonPropertyName("itps:dark_web")]
            public IEnumerable<string> DarkWeb { get; set; }

            [JsonPropertyName("itps:password_manager_sp")]
            public IEnumerable<string> PasswordManagerSp { get; set; }

            [JsonPropertyName("itps:user_groups")]
            public IEnumerable<string> UserGroups { get; set; }

            [JsonPropertyName("prv:optout")]
            public IEnumerable<string> OptOut { get; set; }

            [JsonPropertyName("prv:search")]
            public IEnumerable<string> Search { get; set; }

            [JsonPropertyName("vpn:software")]
            public IEnumerable<string> VpnSoftware { get; set; }
        }
    }
}
