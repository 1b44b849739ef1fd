using System.Runtime.Serialization;

namespace Mystique.Infrastructure.UserSettings
{
    /// <summary>
    /// Contains the VPN routed domain info.
    /// </summary>
    [DataContract]
    public sealed class RoutedDomain
    {
        /// <summary>
        /// Gets or sets the URL domain.
        /// </summary>
        /// <value>
        /// The domain.
        /// </value>
        [DataMember]
        public string Domain { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this domain is routed through VPN.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this domain to route through VPN; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsRouted { get; set; }

        /// <summary>
        /// Gets or sets the URL protocol (IP, TCP, SSL, UDP).
        /// </summary>
        /// <value>
        /// The protocol.
        /// </value>
        [DataMember]
        public string Protocol { get; set; }
    }
}
