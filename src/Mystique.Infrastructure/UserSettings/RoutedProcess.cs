using System.Runtime.Serialization;

namespace Mystique.Infrastructure.UserSettings
{
    /// <summary>
    /// Contains the VPN routed process info.
    /// </summary>
    [DataContract]
    public sealed class RoutedProcess
    {
        /// <summary>
        /// Gets or sets the name of the process.
        /// </summary>
        /// <value>
        /// The name of the process.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the process icon.
        /// </summary>
        /// <value>
        /// The icon.
        /// </value>
        [DataMember]
        public byte[] Icon { get; set; }

        /// <summary>
        /// Gets or sets the path to the process file.
        /// </summary>
        /// <value>
        /// The process.
        /// </value>
        [DataMember]
        public string Process { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this process is routed through VPN.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this process is is routed through VPN; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsRouted { get; set; }
    }
}
