/*
 * Marks the start of an update and carries no data beyond its type.
 */
using System.Runtime.Serialization;

namespace Mystique.Update.RemoteContracts.ServiceEvent
{
    [DataContract]
    public class UpdateStartedEvent : RemoteEvent
    {
    }
}
