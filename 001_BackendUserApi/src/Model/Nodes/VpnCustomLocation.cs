using System.Runtime.Serialization;

namespace Backend.UserApi.Model.Nodes
{
    [DataContract]
    public class VpnCustomLocation : VpnNode
    {
        [DataMember(Name = "location")]
        public string Location { get; internal set; }

        /// <summary>
        /// Null until "location" is deserialized.
        /// </summary>
        public override string ServerRepresentation => Location;
    }
}
