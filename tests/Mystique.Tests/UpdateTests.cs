using System;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;
using Mystique.Update.Client;
using Mystique.Update.RemoteContracts;
using Mystique.Update.RemoteContracts.Command;
using Mystique.Update.RemoteContracts.ServiceEvent;
using Xunit;

namespace Mystique.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void CommandTravelsAsRemoteCommand()
        {
            RemoteCommand sent = new InstallUpdateRemoteCommand("Mystique", "2.0.0", new Uri("http://127.0.0.1/setup.msi"));

            var received = (InstallUpdateRemoteCommand)RemoteSerializer.Deserialize<RemoteCommand>(RemoteSerializer.Serialize(sent));

            Assert.Equal(sent.Id, received.Id);
            Assert.Equal("2.0.0", received.CurrentVersion);
            Assert.Equal(new Uri("http://127.0.0.1/setup.msi"), received.DownloadUrl);
        }

        [Theory]
        [InlineData(typeof(DownloadCompletedEvent))]
        [InlineData(typeof(DownloadFailedEvent))]
        [InlineData(typeof(UpdateStartedEvent))]
        public void EachEventTravelsAsRemoteEvent(Type eventType)
        {
            var sent = (RemoteEvent)Activator.CreateInstance(eventType);

            Assert.IsType(eventType, RemoteSerializer.Deserialize<RemoteEvent>(RemoteSerializer.Serialize(sent)));
        }

        [Fact]
        public void ProgressEventKeepsPercentage()
        {
            RemoteEvent sent = new UpdateProgressChangedEvent { Percentage = 42 };

            var received = RemoteSerializer.Deserialize<RemoteEvent>(RemoteSerializer.Serialize(sent));

            Assert.Equal(42, ((UpdateProgressChangedEvent)received).Percentage);
        }

        [Fact]
        public async Task InstallUpdateDeliversCommandOnPipe()
        {
            var pipeName = "mystique-tests-" + Guid.NewGuid().ToString("N");
            using (var server = new NamedPipeServerStream(pipeName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            using (var service = new UpdateService())
            {
                var connected = server.WaitForConnectionAsync();
                service.InitUpdateServiceProperties("Mystique", pipeName, pipeName + "-listener");

                await service.InstallUpdate("2.1.0", new Uri("http://127.0.0.1/mystique.msi"));
                await connected;
                var data = await new StreamReader(server).ReadToEndAsync();

                var command = Assert.IsType<InstallUpdateRemoteCommand>(RemoteSerializer.Deserialize<RemoteCommand>(data));
                Assert.Equal("Mystique", command.ApplicationName);
                Assert.Equal("2.1.0", command.CurrentVersion);
            }
        }

        [Fact]
        public async Task InstallUpdateWithoutServiceRaisesDownloadFailed()
        {
            using (var service = new UpdateService())
            {
                var failed = false;
                service.DownloadFailed += (s, e) => failed = true;
                service.InitUpdateServiceProperties("Mystique", "mystique-tests-" + Guid.NewGuid().ToString("N"), "unused-listener");

                await service.InstallUpdate("2.1.0", new Uri("http://127.0.0.1/mystique.msi"));

                Assert.True(failed);
            }
        }

        [Theory]
        [InlineData("1.9", "1.10", true)]
        [InlineData("2.0.1", "2.0.1", false)]
        [InlineData("2.0", "1.9.9", false)]
        [InlineData("", "1.0", false)]
        public void VersionIsComparedNumerically(string oldVersion, string currentVersion, bool expected)
        {
            using (var service = new UpdateService())
            {
                Assert.Equal(expected, service.IsVersionHigher(oldVersion, currentVersion));
            }
        }
    }
}
