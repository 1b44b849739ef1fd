/*
 * A VPN node for a country that pairs a country code with a server count; the country code serves
 * as its server representation.
 */
using Backend.UserApi.Attributes;
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.Nodes
{
    [DataContract]
    public class VpnServerCountry : VpnNode
    {
        public VpnServerCountry(Carrier carrier, string countryCode, int servers)
        {
            // Set here through the internal setter because this constructor relies on the
            // parameterless base constructor.
            Carrier = carrier;
            CountryCode = countryCode;
            Servers = servers;
        }

        [DataMember(Name = "country")]
        public string CountryCode { get; internal set; }

        [StringifyIncluded]
        [DataMember(Name = "servers")]
        public int Servers { get; internal set; }

        public override string ServerRepresentation => CountryCode;
    }
}
