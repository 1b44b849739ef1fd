/*
 * Turns a VpnNode into a VirtualLocation, pairing it with an English country name and a flag image
 * path, both derived from the node's ServerRepresentation code.
 */
using System;
using System.Globalization;
using Backend.UserApi.Model.Nodes;
using Mystique.Shared;

namespace Mystique.Parser.Sdk
{
    public static class NodeParser
    {
        private const string DefaultFlagKey = "DEFAULT";

        public static VirtualLocation ToVpnNodeModel(this VpnNode vpnNode)
        {
            return ToVpnNodeModel(vpnNode, true);
        }

        public static VirtualLocation ToVpnNodeModel(this VpnNode vpnNode, bool selectable)
        {
            if (vpnNode is null) throw new ArgumentNullException(nameof(vpnNode));

            // A null or empty code shows "Optimal"; otherwise RegionInfo resolves the code, e.g.
            // "DE" to "Germany", and throws on an unrecognised code.
            string displayName = (!string.IsNullOrEmpty(vpnNode.ServerRepresentation))
                ? new RegionInfo(vpnNode.ServerRepresentation).EnglishName
                : "Optimal";

            return new VirtualLocation(vpnNode, displayName, GetVirtualLocationImagePath(vpnNode.ServerRepresentation), selectable);
        }

        private static string GetVirtualLocationImagePath(string serverRepresentation)
        {
            string flag = serverRepresentation?.ToUpper(CultureInfo.InvariantCulture);
            // Null or empty falls back to DEFAULT.png; "de" becomes DE.png.
            flag = string.IsNullOrEmpty(flag) ? DefaultFlagKey : flag;

            return $"/{typeof(NodeParser).Assembly.GetName().Name};component/Asset/Flag/{flag}.png";
        }
    }
}
