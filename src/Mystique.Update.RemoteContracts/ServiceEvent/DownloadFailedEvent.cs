/*
 * Marks a failed download and carries no data beyond its type.
 */
using System.Runtime.Serialization;

namespace Mystique.Update.RemoteContracts.ServiceEvent
{
    [DataContract]
    public class DownloadFailedEvent : RemoteEvent
    {
    }
}
