using Mystique.Application;
using Mystique.Configuration;
using Xunit;

namespace Mystique.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void SectionsAreReadFromAppConfig()
        {
            Assert.Equal("stand-in-project", PangoAuthConfiguration.XProject);
            Assert.Equal("http://127.0.0.1:1/", PangoAuthConfiguration.EnvironmentBaseUri.ToString());
            Assert.Equal("stand-in-carrier", VpnSdkConfiguration.CarrierId);
            Assert.Equal("mystique-deeplink", ApplicationConfiguration.DeepLinkPipeName);
            Assert.Equal("mystique-update-listener", UpdateServiceConfiguration.UpdateServiceListenerPipeName);
            Assert.Null(FirebaseConfiguration.AuthCallbackUrl);
        }

        [Fact]
        public void CarrierIdProviderRestoresDefault()
        {
            var provider = new CarrierIdProvider("carrier-a") { CurrentValue = "carrier-b" };

            Assert.False(provider.IsCurrentCarrierEqualToDefault());
            provider.RestoreCarrierIdToDefault();

            Assert.Equal("carrier-a", provider.CurrentValue);
            Assert.True(provider.IsCurrentCarrierEqualToDefault());
            Assert.Equal(PangoAuthConfiguration.XProject, CarrierIdProvider.CarrierIdPrivacyShield);
        }
    }
}
