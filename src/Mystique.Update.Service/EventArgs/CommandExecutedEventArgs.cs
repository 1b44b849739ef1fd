/*
 * Event data carrying the remote command that was executed, as raised through the command
 * handler's CommandExecuted event.
 */
using Mystique.Update.RemoteContracts.Command;

namespace Mystique.Update.Service.EventArgs;

internal class CommandExecutedEventArgs : System.EventArgs
{
	internal RemoteCommand Command { get; }

	internal CommandExecutedEventArgs(RemoteCommand command)
	{
		Command = command;
	}
}
