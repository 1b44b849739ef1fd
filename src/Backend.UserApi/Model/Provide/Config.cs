/*
 * Data-contract shape holding a version string and a data string, read from "version" and "data".
 */
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.Provide
{
    [DataContract]
    public class Config
    {
        [DataMember(Name = "version")]
        public string Version { get; set; }

        [DataMember(Name = "data")]
        public string Data { get; set; }
    }
}
