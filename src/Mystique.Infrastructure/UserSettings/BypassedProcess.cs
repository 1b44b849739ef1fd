using System.Runtime.Serialization;

namespace Mystique.Infrastructure.UserSettings
{
    /// <summary>
    /// Contains the VPN bypass process info.
    /// </summary>
    [DataContract]
    public sealed class BypassedProcess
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
        /// Gets or sets a value indicating whether this process is excluded from VPN.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this process is excluded from VPN; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsBypassed { get; set; }
    }
}
