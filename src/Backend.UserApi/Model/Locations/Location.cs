/*
 * Data-contract shape of one location: name, description and status strings, plus a nested Label
 * object read from "labels".
 */
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.Locations
{
    [DataContract]
    public class Location
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name = "status")]
        public string Status { get; set; }

        [DataMember(Name = "labels")]
        public Label Labels { get; set; }
    }
}
