/*
 * Service that, on start, names its event log source and pipe server after its installed name,
 * deletes that name's ProgramData folder, and starts listening on the pipe. It also subscribes to
 * executed commands.
 */
using System.Diagnostics;
using Mystique.Update.RemoteContracts.Command;
using Mystique.Update.Service.Command;
using Mystique.Update.Service.EventArgs;

namespace Mystique.Update.Service;

public class ServiceEntity : BetterService
{
	public ServiceEntity()
	{
	}

	protected override void OnStart(string[] args)
	{
		base.OnStart(args);
		// RealName runs the WMI query once; the following uses share the cached value.
		EventLog.Source = RealName;
		// Must precede Clean, which builds its folder path from ServiceName.
		PipeServer.Instance.ServiceName = RealName;
		PipeServer.Instance.Clean();
		PipeServer.Instance.StartServer();
		CommandHandler.Instance.CommandExecuted += InstanceOnCommandExecuted;
	}

	private void InstanceOnCommandExecuted(object sender, CommandExecutedEventArgs e)
	{
	}
}
