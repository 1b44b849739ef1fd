using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.RemoteConfig
{
    [DataContract]
    internal class Section
    {
        /// <summary>
        /// Despite the name, this holds Server entries from "servers".
        /// </summary>
        [DataMember(Name = "servers")]
        internal List<Server> Sections { get; set; }
    }
}
