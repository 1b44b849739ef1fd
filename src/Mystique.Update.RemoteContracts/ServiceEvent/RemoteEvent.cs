/*
 * Base of the update service's events; the KnownType entries let each listed subclass serialize
 * wherever RemoteEvent is declared.
 */
using System.Runtime.Serialization;

namespace Mystique.Update.RemoteContracts.ServiceEvent
{
    [DataContract]
    [KnownType(typeof(DownloadCompletedEvent))]
    [KnownType(typeof(UpdateStartedEvent))]
    [KnownType(typeof(DownloadFailedEvent))]
    [KnownType(typeof(UpdateProgressChangedEvent))]
    public abstract class RemoteEvent
    {
    }
}
