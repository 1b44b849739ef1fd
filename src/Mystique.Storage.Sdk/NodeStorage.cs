/*
 * Rebuilds one reused node list from country data, putting a synthetic optimal-location entry
 * first, then resets the selection to that entry and notifies subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Backend.UserApi.Model.Nodes;
using Mystique.Shared;

namespace Mystique.Storage.Sdk
{
    public class NodeStorage : INodeStorage
    {
        public event EventHandler NodesUpdated;

        public IList<VpnNode> Nodes { get; }
        public VpnNode SelectedNode { get; private set; }

        public NodeStorage()
        {
            Nodes = new List<VpnNode>();
        }
        
        public void UpdateNodes(IList<VpnServerCountry> vpnCountries)
        {
            Check.NotNull(vpnCountries, nameof(vpnCountries));

            Nodes.Clear();
            var optimalNode = new OptimalLocationNode();
            // With an empty country list, FirstOrDefault yields null, so a null carrier is passed.
            optimalNode.UpdateCarrier(vpnCountries.FirstOrDefault()?.Carrier);
            Nodes.Add(optimalNode);

            foreach (var vpnServerCountry in vpnCountries)
            {
                Nodes.Add(vpnServerCountry);
            }
            
            // Nodes always holds the optimal entry here, so it becomes the selection before
            // subscribers are notified.
            SelectedNode = Nodes.FirstOrDefault();
            NodesUpdated?.Invoke(this, EventArgs.Empty);
        }

        public void UpdateSelectedNode(VpnNode vpnNode)
        {
            Check.NotNull(vpnNode, nameof(vpnNode));

            // Not checked against Nodes, and raises no event.
            SelectedNode = vpnNode;
        }
    }
}
