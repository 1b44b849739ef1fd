using System.Collections.Generic;
using System.Linq;
using Backend.UserApi.Model.Locations;
using Backend.UserApi.Model.Nodes;
using Mystique.Parser.Sdk;
using Mystique.Storage.Sdk;
using Mystique.Storage.Sdk.Exceptions;
using Xunit;

namespace Mystique.Tests
{
    public class ParserStorageTests
    {
        private static readonly Carrier Carrier = new Carrier("carrier-1", "Carrier");

        private static VpnCustomLocation Custom(string location)
        {
            return new VpnCustomLocation { Location = location };
        }

        private static List<VpnServerCountry> Countries(params string[] codes)
        {
            return codes.Select(x => new VpnServerCountry(Carrier, x, 1)).ToList();
        }

        [Fact]
        public void NodeParserNamesCountryAndOptimal()
        {
            var country = new VpnServerCountry(Carrier, "de", 3).ToVpnNodeModel();
            var optimal = new OptimalLocationNode(Carrier).ToVpnNodeModel(false);

            Assert.Equal("Germany", country.DisplayName);
            Assert.Equal("/Mystique.Parser.Sdk;component/Asset/Flag/DE.png", country.VirtualLocationImagePath);
            Assert.True(country.Selectable);
            Assert.Equal("Optimal", optimal.DisplayName);
            Assert.EndsWith("/DEFAULT.png", optimal.VirtualLocationImagePath);
            Assert.False(optimal.Selectable);
        }

        [Fact]
        public void LocationParserNamesCustomLocationByLabel()
        {
            var info = new VpnCustomLocationInfo(Custom("de-berlin"), new Label { Country = "de", City = "Berlin" });

            var location = info.ToVpnLocationModel();
            var optimal = new OptimalLocationNode().ToVpnLocationModel();

            Assert.Equal(" Germany (Berlin)", location.DisplayName);
            Assert.Equal("/Mystique.Parser.Sdk;component/Asset/Flag/DE.png", location.VirtualLocationImagePath);
            Assert.Same(info, location.ServerModel);
            Assert.Equal("Optimal", optimal.DisplayName);
            Assert.EndsWith("/DEFAULT.png", optimal.VirtualLocationImagePath);
        }

        [Fact]
        public void EqualLocationsHashAlike()
        {
            var lower = new VirtualLocation(new VpnServerCountry(Carrier, "de", 1), "Germany", "a.png");
            var upper = new VirtualLocation(new VpnServerCountry(Carrier, "DE", 2), "GERMANY", "b.png", true);
            var otherCarrier = new VirtualLocation(new VpnServerCountry(new Carrier("carrier-2", "Other"), "de", 1), "Germany", "a.png");

            Assert.Equal(lower, upper);
            Assert.Equal(lower.GetHashCode(), upper.GetHashCode());
            Assert.NotEqual(lower, otherCarrier);
        }

        [Fact]
        public void NodeStoragePutsOptimalFirstAndSelectsIt()
        {
            var storage = new NodeStorage();
            var updates = 0;
            storage.NodesUpdated += (s, e) => updates++;

            storage.UpdateNodes(Countries("de", "us"));
            storage.UpdateSelectedNode(storage.Nodes[2]);
            storage.UpdateNodes(Countries("fr"));

            Assert.Equal(2, updates);
            Assert.IsType<OptimalLocationNode>(storage.Nodes[0]);
            Assert.True(storage.Nodes[0].IsAutomatic);
            Assert.Same(Carrier, storage.Nodes[0].Carrier);
            Assert.Equal("fr", storage.Nodes[1].ServerRepresentation);
            Assert.Same(storage.Nodes[0], storage.SelectedNode);
        }

        [Fact]
        public void LocationStorageKeepsSelectionThatIsStillListed()
        {
            var storage = new LocationStorage();
            var labels = new List<Location>
            {
                new Location { Name = "de-berlin", Labels = new Label { Country = "DE", City = "Berlin" } },
                new Location { Name = "fr-paris", Labels = new Label { Country = "FR", City = "Paris" } }
            };
            storage.UpdateLocations(new List<VpnCustomLocation> { Custom("de-berlin"), Custom("fr-paris") }, labels);
            storage.UpdateSelectedLocation(storage.Locations[2]);

            storage.UpdateLocations(new List<VpnCustomLocation> { Custom("fr-paris") }, labels, keepSelectedLocation: true);
            var kept = storage.SelectedLocation;
            storage.UpdateLocations(new List<VpnCustomLocation> { Custom("de-berlin") }, labels, keepSelectedLocation: true);

            Assert.Equal("fr-paris", kept.ServerRepresentation);
            Assert.Equal("Paris", ((VpnCustomLocationInfo)kept).City);
            Assert.IsType<OptimalLocationNode>(storage.SelectedLocation);
        }

        [Fact]
        public void LocationStorageRefusesEmptyList()
        {
            var storage = new LocationStorage();

            Assert.Throws<LocationStorageException>(() =>
                storage.UpdateLocations(new List<VpnCustomLocation>(), new List<Location> { new Location { Name = "x" } }));
            Assert.Empty(storage.Locations);
        }
    }
}
