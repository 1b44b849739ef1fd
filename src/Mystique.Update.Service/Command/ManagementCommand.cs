/*
 * Base for command handlers: a caller asks CanHandle first, then calls Handle with the same
 * command.
 */
using Mystique.Update.RemoteContracts.Command;

namespace Mystique.Update.Service.Command;

internal abstract class ManagementCommand
{
	/// <summary>
	/// For example, InstallUpdateCommand yields INSTALLUPDATE.
	/// </summary>
	protected string CommandName => GetType().Name.ToUpperInvariant().Replace("COMMAND", string.Empty);

	internal abstract bool CanHandle(RemoteCommand command);

	internal abstract void Handle(RemoteCommand command);
}
