/*
 * Deserialized remote config section holding the list found under the "servers" key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.RemoteConfig
{
    [DataContract]
    internal class Section
    {
        [DataMember(Name = "servers")]
        internal List<Server> Servers { get; set; }
    }
}
