/*
 * Data-contract shape of a location's labels, binding city, country and subdivision from their
 * lower-case field names.
 */
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.Locations
{
    [DataContract]
    public class Label
    {
        [DataMember(Name = "city")]
        public string City { get; set; }

        [DataMember(Name = "country")]
        public string Country { get; set; }

        [DataMember(Name = "subdivision")]
        public string Subdivision { get; set; }
    }
}
