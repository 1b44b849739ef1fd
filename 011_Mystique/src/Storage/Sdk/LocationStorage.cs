using Mystique.Shared;
using Mystique.Parser.Sdk;
using Mystique.Storage.Sdk.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using Backend.UserApi.Model.Locations;
using Backend.UserApi.Model.Nodes;

namespace Mystique.Storage.Sdk
{
    public class LocationStorage : ILocationStorage
    {
        public event EventHandler LocationsUpdated;
        public event EventHandler SelectedLocationUpdated;

        public IList<VpnNode> Locations { get; }

        public VpnNode SelectedLocation { get; private set; }

        public LocationStorage()
        {
            Locations = new List<VpnNode>();
        }

        public void UpdateLocations(
            IList<VpnCustomLocation> vpnLocations,
            IList<Location> locationInfos,
            bool keepSelectedLocation = false)
        {
            Check.NotNull(vpnLocations, nameof(vpnLocations));
            Check.NotNull(locationInfos, nameof(locationInfos));

            // Clearing happens before the empty check, so a throw below leaves Locations empty
            // while SelectedLocation still points at the old node.
            Locations.Clear();

            if (vpnLocations.Count == 0 || locationInfos.Count == 0)
            {
                throw new LocationStorageException("No available vpn locations for the current user. Please contact support.");
            }

            // The optimal entry always sits at index 0, so FirstOrDefault below picks it as the
            // default.
            OptimalLocationNode optimalLocationNode = new OptimalLocationNode();
            Locations.Add(optimalLocationNode);

            // ToDictionary throws if two infos share a Name.
            var locationInfoDict = locationInfos.ToDictionary(x => x.Name);

            foreach (var vpnLocation in vpnLocations)
            {
                // Throws KeyNotFoundException when a vpn location has no matching info by name.
                Label label = locationInfoDict[vpnLocation.Location].Labels;
                Locations.Add(new VpnCustomLocationInfo(vpnLocation, label));
            }

            if (keepSelectedLocation && SelectedLocation != null)
            {
                // Matching is by ServerRepresentation, since the old node instance is gone after
                // the rebuild; a vanished location falls back to the optimal entry.
                var newSelectedLocation = Locations
                    .Where(x => x.ServerRepresentation == SelectedLocation.ServerRepresentation)
                    .FirstOrDefault();

                SelectedLocation = newSelectedLocation ?? Locations.FirstOrDefault();
            }
            else
            {
                SelectedLocation = Locations.FirstOrDefault();
            }
            // Both events fire on every successful refresh, even if the selection did not change.
            this.LocationsUpdated?.Invoke(this, EventArgs.Empty);
            this.SelectedLocationUpdated?.Invoke(this, EventArgs.Empty);
        }

        public void UpdateSelectedLocation(VpnNode vpnNode)
        {
            Check.NotNull(vpnNode, nameof(vpnNode));
            SelectedLocation = vpnNode;
            this.SelectedLocationUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
