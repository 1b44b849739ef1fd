using System;
using Backend.UserApi.Model.Nodes;
using Mystique.Shared;

namespace Mystique.Parser.Sdk
{
    /// <summary>
    /// Represents the location of a VPN server.
    /// </summary>
    public class VirtualLocation : IEquatable<VirtualLocation>
    {
        /// <summary>
        /// Initializes a new instance of the VirtualLocation class.
        /// </summary>
        /// <param name="serverModel">The VPN node.</param>
        /// <param name="displayName">The name shown on the UI.</param>
        /// <param name="virtualLocationImagePath">The path of virtual location image.</param>
        public VirtualLocation(VpnNode serverModel, string displayName, string virtualLocationImagePath)
        {
            // This overload leaves Selectable false.
            this.ServerModel = serverModel;
            this.DisplayName = displayName;
            this.VirtualLocationImagePath = virtualLocationImagePath;
        }

        public VirtualLocation(VpnNode serverModel, string displayName, string virtualLocationImagePath, bool selectable)
        {
            this.ServerModel = serverModel;
            this.DisplayName = displayName;
            this.VirtualLocationImagePath = virtualLocationImagePath;
            this.Selectable = selectable;
        }

        /// <summary>
        /// Gets the VPN node.
        /// </summary>
        public VpnNode ServerModel { get; }

        /// <summary>
        /// Gets a value indicating whether the location can be selected.
        /// </summary>
        public bool Selectable { get; }

        /// <summary>
        /// Gets the name of the location.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// Gets the image path of virtual location.
        /// </summary>
        public string VirtualLocationImagePath { get; }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">The object compare to the current object.</param>
        /// <returns>true if objects's content are equal; otherwise, false.</returns>
        public bool Equals(VirtualLocation other)
        {
            // Selectable and VirtualLocationImagePath take no part in equality. Carrier ids must
            // match exactly, while server representation and display name ignore case, so "de" and
            // "DE" count as the same country. Both sides' ServerModel, Carrier, Carrier.Id and
            // ServerRepresentation are dereferenced, so none may be null.
            return
                other != null
                && ServerModel.Carrier.Id.Equals(other.ServerModel.Carrier.Id, StringComparison.Ordinal)
                && ServerModel.ServerRepresentation.Equals(other.ServerModel.ServerRepresentation, StringComparison.OrdinalIgnoreCase)
                && DisplayName.Equals(other.DisplayName, StringComparison.OrdinalIgnoreCase)
                ;
        }

        /// <summary>
        /// Determine whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // A null or an object of another type becomes null through as, so it compares unequal.
            return Equals(obj as VirtualLocation);
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // Multiplication binds tighter than ^, so only the carrier-id hash is scaled by 911
            // before the server-representation hash is mixed in. DisplayName is left out of the
            // hash. The server representation hashes with the case-insensitive comparer that
            // Equals uses, so "de" and "DE" hash alike.
            return this.ServerModel.Carrier.Id.GetHashCode() * 911 ^
                StringComparer.OrdinalIgnoreCase.GetHashCode(this.ServerModel.ServerRepresentation);
        }
    }
}
