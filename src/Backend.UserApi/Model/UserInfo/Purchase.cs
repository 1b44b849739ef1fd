/*
 * One purchase record: id, type, a check time kept as a raw string, and whether the purchase is
 * active.
 */
using System.Runtime.Serialization;

namespace Backend.UserApi.Model.UserInfo
{
    [DataContract]
    public class Purchase
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "check_time")]
        public string CheckTime { get; set; }

        [DataMember(Name = "active_purchase")]
        public bool ActivePurchase { get; set; }
    }
}
