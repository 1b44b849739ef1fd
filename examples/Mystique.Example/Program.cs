using System;
using System.Threading.Tasks;
using Backend.UserApi;
using Backend.UserApi.Misc;
using Backend.UserApi.Model.Nodes;
using Backend.UserApi.Parameters;
using Mystique.Configuration;
using Mystique.LoggerConfiguration.Sdk;
using Mystique.Parser.Sdk;
using Mystique.Storage.Sdk;

namespace Mystique.Example
{
    /// <summary>
    /// Logs in anonymously at the configured backend, lists its countries and asks it for the
    /// servers of the selected (optimal) node.
    /// </summary>
    internal static class Program
    {
        private static async Task<int> Main()
        {
            NLogConfiguration.InitLoggerConfig("${time}|${logger}|${message}");
            SdkLogger.AddHandler(new LoggerListener());

            var service = new BackendService(new Uri(VpnSdkConfiguration.BackendAddress));
            var login = await service.LoginAsync(new LoginParams(VpnSdkConfiguration.CarrierId, Environment.MachineName));
            if (!login.IsSuccess)
            {
                Console.Error.WriteLine("Login failed: " + login.Error);
                return 1;
            }

            var carrier = new Carrier(login.CarrierId, login.CarrierName, login.AccessToken);
            var nodes = await service.NodesAsync(new NodesParams(carrier, ProtocolType.Hydra));
            var nodeStorage = new NodeStorage();
            nodeStorage.UpdateNodes(nodes.VpnCountries);
            foreach (var node in nodeStorage.Nodes)
            {
                var location = node.ToVpnNodeModel();
                Console.WriteLine("Location: " + location.DisplayName + " (" + location.VirtualLocationImagePath + ")");
            }

            var provide = await service.ProvideAsync(new ProvideParams(nodeStorage.SelectedNode, login.AccessToken, false, ProtocolType.Hydra, "1.0", "1.0"));
            if (!provide.IsSuccess)
            {
                Console.Error.WriteLine("Provide failed: " + provide.Error);
                return 1;
            }

            foreach (var server in provide.ProvidedServers)
            {
                Console.WriteLine("Server: " + server);
            }

            return 0;
        }
    }
}
