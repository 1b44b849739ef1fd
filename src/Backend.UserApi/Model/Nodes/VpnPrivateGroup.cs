/*
 * A VPN node for a named private group; its server representation is the group name, read from
 * "name".
 */
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.Nodes
{
    [DataContract]
    public class VpnPrivateGroup : VpnNode
    {
        public VpnPrivateGroup()
        {
        }

        public VpnPrivateGroup(Carrier carrier, string name) : base(carrier)
        {
            Name = name;
        }

        [DataMember(Name = "name")]
        public string Name { get; internal set; }

        public override string ServerRepresentation => Name;
    }
}
