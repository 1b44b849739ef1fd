/*
 * Turns text arriving from the pipe server into remote commands and runs the first registered
 * management command that accepts each one, then raises CommandExecuted. Pipe data is only handled
 * once Instance has been read, since the subscription happens in the singleton's constructor.
 */
namespace Mystique.Update.Service.Command
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Mystique.Update.RemoteContracts;
    using Mystique.Update.RemoteContracts.Command;
    using Mystique.Update.Service.EventArgs;

    internal class CommandHandler
    {
        /// <summary>
        /// Searched in list order and the first CanHandle match wins, so order matters if commands
        /// overlap.
        /// </summary>
        private readonly List<ManagementCommand> managementCommands;

        private static CommandHandler commandHandler;

        private CommandHandler()
        {
            PipeServer.Instance.DataReceived += InstanceOnDataReceived;

            this.managementCommands = new List<ManagementCommand>
                                          {
                                              new InstallUpdateCommand()
                                          };
        }

        internal event EventHandler<CommandExecutedEventArgs> CommandExecuted;

        internal static CommandHandler Instance => commandHandler ?? (commandHandler = new CommandHandler());

        private void InstanceOnDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Empty or null payloads are ignored without raising CommandExecuted.
            if (string.IsNullOrEmpty(e.Data))
            {
                return;
            }

            RemoteCommand remoteCommand;

            try
            {
                remoteCommand = RemoteSerializer.Deserialize<RemoteCommand>(e.Data);
            }
            catch (System.Exception)
            {
                // Payloads that fail to deserialize are dropped silently, with no event.
                return;
            }

            var command = this.managementCommands.FirstOrDefault(x => x.CanHandle(remoteCommand));

            if (command == null)
            {
                return;
            }

            command.Handle(remoteCommand);

            // Raised only when Handle returns normally; an exception from Handle skips it.
            this.CommandExecuted?.Invoke(this, new CommandExecutedEventArgs(remoteCommand));
        }
    }
}
