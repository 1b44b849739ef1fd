/*
 * Reports update progress through Percentage, its only serialized field.
 */
using System.Runtime.Serialization;

namespace Mystique.Update.RemoteContracts.ServiceEvent
{
    [DataContract]
    public class UpdateProgressChangedEvent : RemoteEvent
    {
        [DataMember]
        public int Percentage { get; set; }
    }
}
