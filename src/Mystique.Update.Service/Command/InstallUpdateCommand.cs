using Mystique.Update.RemoteContracts.Command;

namespace Mystique.Update.Service.Command;

internal class InstallUpdateCommand : ManagementCommand
{
	internal override bool CanHandle(RemoteCommand command)
	{
		return command.GetType() == typeof(InstallUpdateRemoteCommand);
	}

	internal override void Handle(RemoteCommand command)
	{
		InstallUpdateRemoteCommand installUpdateRemoteCommand = (InstallUpdateRemoteCommand)command;
		string applicationName = installUpdateRemoteCommand.ApplicationName;
		string currentVersion = installUpdateRemoteCommand.CurrentVersion;
		System.Uri downloadUrl = installUpdateRemoteCommand.DownloadUrl;
		Updater.Instance.InstallUpdate(applicationName, currentVersion, downloadUrl);
	}
}
