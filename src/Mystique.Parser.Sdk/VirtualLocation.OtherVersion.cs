/*
 * Immutable view model that pairs a VpnNode with its display name, flag image path and selectable
 * flag. Equality and hashing use only the node's ServerRepresentation and the DisplayName, both
 * compared ignoring case, so the image path and Selectable play no part.
 */
using System;
using UnifiedSDK.Core.Model;

namespace Mystique.Parser.Sdk
{
    public class VirtualLocation : IEquatable<VirtualLocation>
    {
        /// <summary>
        /// Selectable keeps its default of false here.
        /// </summary>
        public VirtualLocation(VpnNode serverModel, string displayName, string virtualLocationImagePath)
        {
            ServerModel = serverModel;
            DisplayName = displayName;
            VirtualLocationImagePath = virtualLocationImagePath;
        }

        public VirtualLocation(VpnNode serverModel, string displayName, string virtualLocationImagePath, bool selectable)
        {
            ServerModel = serverModel;
            DisplayName = displayName;
            VirtualLocationImagePath = virtualLocationImagePath;
            Selectable = selectable;
        }

        public VpnNode ServerModel { get; }
        public bool Selectable { get; }
        public string DisplayName { get; }
        public string VirtualLocationImagePath { get; }

        public bool Equals(VirtualLocation other)
        {
            return other != null && ServerModel.ServerRepresentation.Equals(other.ServerModel.ServerRepresentation, StringComparison.OrdinalIgnoreCase) &&
                   DisplayName.Equals(other.DisplayName, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as VirtualLocation);
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than ^, so only the DisplayName hash is scaled by 911
            // before the server-representation hash is mixed in. Both hashes ignore case, matching
            // Equals.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(DisplayName) * 911 ^ StringComparer.OrdinalIgnoreCase.GetHashCode(ServerModel.ServerRepresentation);
        }
    }
}
