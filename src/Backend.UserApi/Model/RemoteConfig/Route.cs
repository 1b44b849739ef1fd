/*
 * Remote-config route section holding one Torrent object read from "torrent".
 */
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.RemoteConfig
{
    [DataContract]
    internal class Route
    {
        [DataMember(Name = "torrent")]
        internal Torrent Torrent { get; set; }
    }
}
