/*
 * Contract for a store holding the selectable VPN nodes and the current selection, with an event
 * for changes to each.
 */
using System;
using System.Collections.Generic;
using Backend.UserApi.Model.Locations;
using Backend.UserApi.Model.Nodes;

namespace Mystique.Storage.Sdk
{
    public interface ILocationStorage
    {
        event EventHandler LocationsUpdated;
        event EventHandler SelectedLocationUpdated;

        IList<VpnNode> Locations { get; }

        VpnNode SelectedLocation { get; }

        /// <summary>
        /// keepSelectedLocation asks the store to carry the current selection over into the rebuilt
        /// list.
        /// </summary>
        void UpdateLocations(
            IList<VpnCustomLocation> vpnLocations,
            IList<Location> locationInfos,
            bool keepSelectedLocation = false);

        void UpdateSelectedLocation(VpnNode vpnNode);
    }
}
