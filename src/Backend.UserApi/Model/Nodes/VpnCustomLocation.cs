/*
 * A VpnNode filled by DataContract deserialization, whose server representation is its location
 * string.
 */
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.Nodes
{
    [DataContract]
    public class VpnCustomLocation : VpnNode
    {
        /// <summary>
        /// Setters are protected internal, so only subclasses or this assembly can set these three
        /// values.
        /// </summary>
        [DataMember(Name = "location")]
        public string Location { get; protected internal set; }

        [DataMember(Name = "proxy_location")]
        public string ProxyLocation { get; protected internal set; }

        [DataMember(Name = "proxy_optimal")]
        public bool ProxyOptimal { get; protected internal set; }

        /// <summary>
        /// Null until "location" is deserialized.
        /// </summary>
        public override string ServerRepresentation => Location;
    }
}
