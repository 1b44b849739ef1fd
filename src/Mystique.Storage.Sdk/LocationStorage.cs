/*
 * Rebuilds a list of VPN nodes from server locations paired by name with location details, and
 * tracks the selected node. UpdateLocations replaces the list, picks a selection, then raises
 * LocationsUpdated followed by SelectedLocationUpdated. UpdateSelectedLocation changes only the
 * selection and raises only the second event. The list object is created once and mutated in
 * place.
 */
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

            // Every check that can throw runs before Locations is cleared, so a refused refresh
            // keeps the old list and selection.
            if (vpnLocations.Count == 0 || locationInfos.Count == 0)
            {
                throw new LocationStorageException("No available vpn locations for the current user. Please contact support.");
            }

            // Keys by Name, so duplicate info names throw ArgumentException here, and a vpn
            // location without matching info throws KeyNotFoundException below.
            var locationInfoDict = locationInfos.ToDictionary(x => x.Name);

            // labels[i] belongs to vpnLocations[i]; the loop below relies on that index alignment.
            List<Label> labels = vpnLocations.Select(x => locationInfoDict[x.Location].Labels).ToList();

            Locations.Clear();

            // The optimal node sits at index 0, so three vpn locations give four entries, and
            // every fallback selection lands on it.
            OptimalLocationNode optimalLocationNode = new OptimalLocationNode();
            Locations.Add(optimalLocationNode);

            for (int i = 0; i < vpnLocations.Count; i++)
            {
                Locations.Add(new VpnCustomLocationInfo(vpnLocations[i], labels[i]));
            }

            if (keepSelectedLocation && SelectedLocation != null)
            {
                // Matches by ServerRepresentation because the rebuilt list holds only new objects.
                var newSelectedLocation = Locations
                    .Where(x => x.ServerRepresentation == SelectedLocation.ServerRepresentation)
                    .FirstOrDefault();

                SelectedLocation = newSelectedLocation ?? Locations.FirstOrDefault();
            }
            else
            {
                SelectedLocation = Locations.FirstOrDefault();
            }
            this.LocationsUpdated?.Invoke(this, EventArgs.Empty);
            this.SelectedLocationUpdated?.Invoke(this, EventArgs.Empty);
        }

        public void UpdateSelectedLocation(VpnNode vpnNode)
        {
            // Any non-null node is stored as given, without a lookup in Locations.
            Check.NotNull(vpnNode, nameof(vpnNode));
            SelectedLocation = vpnNode;
            this.SelectedLocationUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
