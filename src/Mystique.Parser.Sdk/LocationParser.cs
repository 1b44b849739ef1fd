/*
 * Extension methods turn a VpnNode into a VirtualLocation that carries a display name and a flag
 * image path. Both the name and the flag key start as the node's ServerRepresentation. An
 * OptimalLocationNode keeps the flag key but is shown as "Optimal". A VpnCustomLocationInfo takes
 * its flag key from its country code and its name from that country's English name plus the city.
 * The flag key is then turned into an image path.
 */
using System;
using System.Globalization;
using Backend.UserApi.Model.Nodes;

namespace Mystique.Parser.Sdk
{
    public static class LocationParser
    {
        private const string DefaultFlagKey = "DEFAULT";

        public static VirtualLocation ToVpnLocationModel(this VpnNode vpnNode)
        {
            // Without a flag, the location is built as selectable.
            return ToVpnLocationModel(vpnNode, true);
        }

        public static VirtualLocation ToVpnLocationModel(this VpnNode vpnNode, bool selectable) {
            if (vpnNode == null)
            {
                throw new ArgumentNullException(nameof(vpnNode));
            }

             string displayName = vpnNode.ServerRepresentation;
            string flagKey = vpnNode.ServerRepresentation;
            if (vpnNode is OptimalLocationNode)
            {
                displayName = "Optimal";
            }
            else if (vpnNode is VpnCustomLocationInfo vpnCustomLocation)
            {
                 flagKey = vpnCustomLocation.CountryCode;
                 // RegionInfo looks up the country's English name, so code "DE" with city "Berlin"
                 // gives " Germany (Berlin)", with a leading space.
                 displayName = " " + new RegionInfo( flagKey).EnglishName + " ("+vpnCustomLocation.City+ ")";
            }

            return new VirtualLocation(vpnNode, displayName, GetVirtualLocationImagePath(flagKey), selectable);
        }
        
        private static string GetVirtualLocationImagePath(string serverRepresentation)
        {
            // Upper-casing makes "de" and "DE" map to the same file, DE.png, and an empty key
            // falls back to DEFAULT.png.
            var imageKey = serverRepresentation.ToUpper(CultureInfo.InvariantCulture);
            imageKey = string.IsNullOrEmpty(imageKey) ? DefaultFlagKey :  imageKey;
            return "/Mystique.Parser.Sdk;component/Asset/Flag/" + $"{imageKey}.png";
        }
    }
}
