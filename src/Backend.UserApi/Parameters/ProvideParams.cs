/*
 * Collects what a provide request needs: the target VPN node, access token, certificate flag,
 * protocol type, SDK and app versions, and optionally a config version. Most members carry
 * ParamName tags, but VpnNode has none. The response mapper is exposed through a static getter.
 */
using Backend.UserApi.Attributes;
using Backend.UserApi.Extensions;
using Backend.UserApi.Mappers;
using Backend.UserApi.Misc;
using Backend.UserApi.Model.Nodes;

namespace Backend.UserApi.Parameters
{
    public class ProvideParams
    {
        public ProvideParams(
            VpnNode vpnNode,
            string accessToken,
            bool withCertificate,
            ProtocolType type,
            string sdkVersion,
            string appVersion)
        {
            VpnNode = vpnNode;
            AccessToken = accessToken;
            WithCertificate = withCertificate;
            Type = type;
            SdkVersion = sdkVersion;
            AppVersion = appVersion;
        }

        public ProvideParams(
            VpnNode vpnNode,
            string accessToken,
            bool withCertificate,
            ProtocolType type,
            string sdkVersion,
            string appVersion,
            string configVersion
            ) : this(vpnNode, accessToken, withCertificate, type, sdkVersion, appVersion)
        {
            // Only this overload sets ConfigVersion; the shorter one leaves it null.
            ConfigVersion = configVersion;
        }

        /// <summary>
        /// Marked with SecureLevel.Medium, unlike the other members here.
        /// </summary>
        [StringifyIncluded(SecureLevel.Medium)]
        [ParamName("access_token")]
        public string AccessToken { get; }

        [StringifyIncluded]
        public VpnNode VpnNode { get; }

        [StringifyIncluded]
        [ParamName("type")]
        public ProtocolType Type { get; }

        /// <summary>
        /// The initializer runs before the constructor body, and the constructor then replaces it
        /// with its argument. This is the only member that can be set after construction.
        /// </summary>
        [StringifyIncluded]
        [ParamName("cert")]
        public bool WithCertificate { get; set; } = false;

        [StringifyIncluded]
        [ParamName("sdk_version")]
        public string SdkVersion { get; }

        [StringifyIncluded]
        [ParamName("app_version")]
        public string AppVersion { get; }

        [StringifyIncluded]
        [ParamName("config_version")]
        public string ConfigVersion { get; }

        internal static ProvideResponseMapper ResponseMapper => new ProvideResponseMapper();

        public override string ToString() => this.AttributesToString();
    }
}
