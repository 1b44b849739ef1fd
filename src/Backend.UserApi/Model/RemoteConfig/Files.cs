/*
 * Remote-config files section with a test string and two hashes, read from the short keys "cnl"
 * and "bpl".
 */
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.RemoteConfig
{
    [DataContract]
    internal class Files
    {
        [DataMember(Name = "test")]
        internal string Test { get; set; }

        [DataMember(Name = "cnl")]
        internal string ClientNetworkListHash { get; set; }

        [DataMember(Name = "bpl")]
        internal string ByPassListHash { get; set; }
    }
}
