/*
 * Handles the install-update remote command by passing its application name, current version and
 * download URL straight to the shared updater, which starts the download.
 */
using Mystique.Update.RemoteContracts.Command;

namespace Mystique.Update.Service.Command;

internal class InstallUpdateCommand : ManagementCommand
{
	internal override bool CanHandle(RemoteCommand command)
	{
		// This is an exact type match, so a subclass of the remote command is not claimed here.
		return command.GetType() == typeof(InstallUpdateRemoteCommand);
	}

	internal override void Handle(RemoteCommand command)
	{
		InstallUpdateRemoteCommand installUpdateRemoteCommand = (InstallUpdateRemoteCommand)command;
		Updater.Instance.InstallUpdate(installUpdateRemoteCommand.ApplicationName, installUpdateRemoteCommand.CurrentVersion, installUpdateRemoteCommand.DownloadUrl);
	}
}
