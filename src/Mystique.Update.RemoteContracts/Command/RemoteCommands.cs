/*
 * Defines the JSON-serializable commands sent to a remote updater. Each command gets a fresh Guid
 * on construction, and the install command carries the application name, its current version and
 * the download location.
 */
using System;
using System.Runtime.Serialization;

namespace Mystique.Update.RemoteContracts.Command
{
    [DataContract]
    [KnownType(typeof(InstallUpdateRemoteCommand))]
    public abstract class RemoteCommand
    {
        protected RemoteCommand()
        {
            this.Id = Guid.NewGuid();
        }

        [DataMember]
        public Guid Id { get; set; }
    }

    [DataContract]
    public class InstallUpdateRemoteCommand : RemoteCommand
    {
        public InstallUpdateRemoteCommand(string applicationName, string currentVersion, Uri downloadUrl)
        {
            ApplicationName = applicationName;
            CurrentVersion = currentVersion;
            DownloadUrl = downloadUrl;
        }

        [DataMember]
        public string ApplicationName { get; private set; }

        [DataMember]
        public string CurrentVersion { get; private set; }

        [DataMember]
        public Uri DownloadUrl { get; private set; }
    }
}
