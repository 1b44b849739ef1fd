/*
 * Builds a VpnCustomLocation by copying Location, ProxyLocation and ProxyOptimal from an existing
 * one. It keeps a Label whose Country and City are read on each access.
 */
using Mystique.Shared;
using Backend.UserApi.Model.Locations;
using Backend.UserApi.Model.Nodes;

namespace Mystique.Parser.Sdk
{
    public class VpnCustomLocationInfo :  VpnCustomLocation
    {
        private readonly Label locationLabel;

        public VpnCustomLocationInfo(VpnCustomLocation vpnLocation, Label locationLabel)
        {
            // Only vpnLocation is checked for null.
            Check.NotNull(vpnLocation, nameof(vpnLocation));
            Location = vpnLocation.Location;
            ProxyLocation = vpnLocation.ProxyLocation;
            ProxyOptimal = vpnLocation.ProxyOptimal;
            this.locationLabel = locationLabel;
        }

        public string CountryCode { get { return locationLabel.Country; } }
        public string City { get { return locationLabel.City; } }
    }
}
