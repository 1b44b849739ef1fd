using System;
using System.Threading.Tasks;
using Microsoft.Win32;
using Mystique.Infrastructure.ApplicationInfo;
using Mystique.Infrastructure.DeepLink;
using Mystique.Infrastructure.Startup;
using Mystique.Infrastructure.UserInfo;
using Newtonsoft.Json;
using NLog;
using Xunit;

namespace Mystique.Tests
{
    public class InfrastructureTests
    {
        [Fact]
        public async Task UserInfoIsSavedReadBackAndErased()
        {
            var provider = new UserInfoProvider();

            await provider.SaveUserInfoToFile(new UserInformation("user@stand-in.test", "User", null, "firebase-1"));
            var saved = provider.GetUserInfoFromFile();
            provider.EraseUserInfo();
            var erased = provider.GetUserInfoFromFile();

            Assert.Equal("user@stand-in.test", saved.Email);
            Assert.Equal("firebase-1", saved.FirebaseUserId);
            Assert.Null(erased);
        }

        [Fact]
        public void TrafficLimitExceededFiresOnEachChangeToTrue()
        {
            var provider = new UserInfoProvider();
            var raised = 0;
            provider.TrafficLimitExceeded += (s, e) => raised++;

            provider.IsTrafficLimitExceeded = true;
            provider.IsTrafficLimitExceeded = true;
            provider.IsTrafficLimitExceeded = false;
            provider.IsTrafficLimitExceeded = true;

            Assert.Equal(2, raised);
        }

        [Fact]
        public void VersionSegmentsComeInTheOrderGiven()
        {
            var assembly = typeof(JsonConvert).Assembly;
            var provider = new ApplicationInfoProvider(assembly);
            var fileVersion = provider.GetFileVersionInfo();
            var productVersion = assembly.GetName().Version;

            Assert.Equal(fileVersion.FileBuildPart + "." + fileVersion.FileMajorPart, provider.GetVersion(FileVersion.Build, FileVersion.Major));
            Assert.Equal(productVersion.Minor + "." + productVersion.Major + "." + productVersion.Minor,
                provider.GetVersion(ProductVersion.Minor, ProductVersion.Major, ProductVersion.Minor));
            Assert.Equal(string.Empty, provider.GetVersion(new FileVersion[0]));
        }

        [Fact]
        public async Task StartupEntryIsAddedReadAndRemoved()
        {
            // Windows always has the Run key; Mono's registry gets it here.
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run")?.Dispose();
            var provider = new StartupProvider(typeof(StartupProvider).Assembly);

            provider.AddToStartup();
            var added = provider.ReadStartupSetting();
            var addedAsync = await provider.ReadStartupSettingAsync();
            provider.RemoveFromStartup();

            Assert.True(added);
            Assert.True(addedAsync);
            Assert.False(provider.ReadStartupSetting());
        }

        [Fact]
        public void DeepLinkListenerNeedsAPipeName()
        {
            using (var listener = new DeepLinkListener(LogManager.GetLogger("DeepLink")))
            {
                Assert.Throws<InvalidOperationException>(() => listener.StartListener());
                Assert.Throws<ArgumentException>(() => listener.Initialize(string.Empty));
            }
        }
    }
}
