/*
 * Remote-config server section listing IP address strings from "ips".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.RemoteConfig
{
    [DataContract]
    internal class Server
    {
        [DataMember(Name = "ips")]
        internal List<string> Ips { get; set; }
    }
}
