using System.Runtime.Serialization;

namespace Mystique.Infrastructure.UserSettings
{
    /// <summary>
    /// Contains the VPN bypass domain info.
    /// </summary>
    [DataContract]
    public sealed class BypassedDomain
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BypassedDomain"/> class.
        /// </summary>
        public BypassedDomain()
        {
        }

        /// <summary>
        /// Copy constructor; copies all three data members, so a member added later must also be
        /// copied here.
        /// </summary>
        public BypassedDomain(BypassedDomain other)
        {
            // Throws ArgumentNullException when other is null instead of failing on the first
            // property read.
            Shared.Check.NotNull(other, nameof(other));
            Domain = other.Domain;
            IsBypassed = other.IsBypassed;
            Protocol = other.Protocol;
        }

        /// <summary>
        /// Gets or sets the URL domain.
        /// </summary>
        /// <value>
        /// The domain.
        /// </value>
        [DataMember]
        public string Domain { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this domain is bypassed from VPN.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this domain to bypass from VPN; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsBypassed { get; set; }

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
