/*
 * Remote-config torrent section holding a list of Section objects from "sections".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.RemoteConfig
{
    [DataContract]
    internal class Torrent
    {
        [DataMember(Name = "sections")]
        internal List<Section> Sections { get; set; }
    }
}
