/*
 * Maps VPN protocol strings to six shared ProtocolType instances, each pairing a protocol name
 * with a network type. Parse matches the network type first, then the protocol name, ignoring case
 * in both. It returns null when neither matches.
 */
using System;
using System.Linq;

namespace Backend.UserApi.Misc
{
    public class ProtocolType
    {
        public static readonly ProtocolType HydraTcp = new ProtocolType("hydra-tcp", "hydra-tcp");
        public static readonly ProtocolType Hydra = new ProtocolType("hydra", "hydra");
        /// <summary>
        /// Shares the network type "udp" with OpenVpnUdp, so Parse("udp") returns this instance and
        /// never OpenVpnUdp.
        /// </summary>
        public static readonly ProtocolType OpenVpn = new ProtocolType("openvpn", "udp");
        public static readonly ProtocolType OpenVpnTcp = new ProtocolType("openvpn-tcp", "tcp");
        public static readonly ProtocolType OpenVpnUdp = new ProtocolType("openvpn-udp", "udp");
        public static readonly ProtocolType IPSec = new ProtocolType("ipsec", "ipsec");

        /// <summary>
        /// Order matters to Parse: the first network-type match wins, so OpenVpn must come before
        /// OpenVpnUdp for "udp" to resolve to it.
        /// </summary>
        public static readonly ProtocolType[] Choices =
        {
            HydraTcp, Hydra, OpenVpn, OpenVpnTcp, OpenVpnUdp, IPSec
        };

        private ProtocolType(string vpnType, string networkType)
        {
            Type = vpnType;
            NetworkType = networkType;
        }

        public string Type { get; }

        public string NetworkType { get; }

        /// <summary>
        /// Parses the specified VPN protocol type.
        /// </summary>
        /// <param name="type">The type of VPN.</param>
        public static ProtocolType Parse(string type) =>
            Choices.FirstOrDefault(x => x.NetworkType.Equals(type, StringComparison.OrdinalIgnoreCase))
            ??
            Choices.FirstOrDefault(x => x.Type.Equals(type, StringComparison.OrdinalIgnoreCase));

        public override string ToString() => Type;
    }
}
