/*
 * Contract for a node list that is replaced wholesale, a separately settable current node, and a
 * notification when the list changes.
 */
using System.Collections.Generic;
using Backend.UserApi.Model.Nodes;

namespace Mystique.Storage.Sdk
{
    public interface INodeStorage
    {
        event System.EventHandler NodesUpdated;

        IList<VpnNode> Nodes { get; }
        VpnNode SelectedNode { get; }

        void UpdateNodes(IList<VpnServerCountry> vpnCountries);

        void UpdateSelectedNode(VpnNode vpnNode);
    }
}
