/*
 * Marks a finished download and carries no data beyond its type.
 */
using System.Runtime.Serialization;
namespace Mystique.Update.RemoteContracts.ServiceEvent
{
    [DataContract]
    public class DownloadCompletedEvent : RemoteEvent
    {
    }
}
