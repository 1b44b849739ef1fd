/*
 * Drives an update performed by a separate process over two named pipes: InstallUpdate serializes
 * a command and writes it to the pipe named updateServiceName, while StartUpdateServiceListener
 * runs a background server on updateServiceListenerName that deserializes incoming events and
 * re-raises them as .NET events. InitUpdateServiceProperties must run first, since both pipe names
 * and the application name come from it. Once an UpdateStartedEvent arrives, a timer polls the
 * machine's uninstall registry keys every 3 seconds for an entry matching the application name and
 * the version passed to InstallUpdate. When that entry appears, the timer stops and UpdateFinished
 * is raised five seconds later. Dispose releases only the timer.
 */
namespace Mystique.Update.Client
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.IO.Pipes;
	using System.Security.AccessControl;
	using System.Security.Principal;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Timers;
	using Microsoft.Win32;
	using Mystique.Update.Client.EventArgs;
	using Mystique.Update.RemoteContracts;
	using Mystique.Update.RemoteContracts.Command;
	using Mystique.Update.RemoteContracts.ServiceEvent;
	using Timer = System.Timers.Timer;

	public sealed class UpdateService : IUpdateService, IDisposable
	{
		/// <summary>
		/// Started only when an UpdateStartedEvent is processed, and stopped once the installed
		/// version shows up in the registry.
		/// </summary>
		private readonly Timer timer = new Timer();
		private readonly CancellationToken cancellationToken = new CancellationToken(false);
		/// <summary>
		/// Set by InstallUpdate and compared with each uninstall entry's DisplayVersion while the
		/// timer polls.
		/// </summary>
		private string version;
		private string applicationName;
		private string updateServiceName;
		private string updateServiceListenerName;

		public UpdateService()
		{
			// Interval is in milliseconds, so the registry is checked every 3 seconds while the
			// timer runs.
			this.timer.Interval = 3000;
			this.timer.Elapsed += this.TimerOnElapsed;
		}

		public event EventHandler<UpdateProgressChangedEventArgs> UpdateProgressChanged;

		public event EventHandler DownloadCompleted;

		public event EventHandler DownloadFailed;

		public event EventHandler UpdateStarted;

		public event EventHandler UpdateFinished;

		public void InitUpdateServiceProperties(string applicationName, string updateServiceName, string updateServiceListenerName)
		{
			this.applicationName = applicationName;
			this.updateServiceName = updateServiceName;
			this.updateServiceListenerName = updateServiceListenerName;
		}

		public void StartUpdateServiceListener()
		{
			try
			{
				// ListenUpdateService returns as soon as its task is scheduled, so pipe errors
				// raised later occur inside that task rather than here.
				this.ListenUpdateService();
			}
			catch (TimeoutException)
			{
			}
			catch (IOException)
			{
			}
		}

		public bool IsVersionHigher(string oldVersionString, string currentVersionString)
		{
			// A missing string counts as not higher instead of throwing; malformed non-empty
			// strings still make the Version constructor throw.
			if (string.IsNullOrEmpty(oldVersionString) || string.IsNullOrEmpty(currentVersionString))
			{
				return false;
			}

			var oldVersion = new Version(oldVersionString);

			var currentVersion = new Version(currentVersionString);

			// Version compares component by component as numbers: old "1.2.0" against current
			// "1.10.0" compares 2 with 10 and returns true, while equal versions return false.
			if (currentVersion > oldVersion)
			{
				return true;
			}

			return false;
		}

		public async Task InstallUpdate(string currentVersion, Uri downloadUrl)
		{
			// Stored before sending so that registry polling, started by a later
			// UpdateStartedEvent, knows which DisplayVersion to wait for.
			this.version = currentVersion;
			var command = new InstallUpdateRemoteCommand(this.applicationName, currentVersion, downloadUrl);
			await this.SendCommand(command).ConfigureAwait(false);
		}

		public void Dispose()
		{
			this.timer.Dispose();
		}

		[SuppressMessage("Major Bug", "S108:Nested blocks of code should not be left empty", Justification = "Nothingh to do")]
		[SuppressMessage("Critical Code Smell", "S2486:Generic exceptions should not be ignored", Justification = "Error with parsing json")]
		[SuppressMessage("Major Code Smell", "S2259:Null pointers should not be dereferenced", Justification = "False Negative")]
		private async Task SendCommand(RemoteCommand remoteCommand)
		{
			try
			{
				// The server name "." means the local machine, and this side of the pipe only
				// writes.
				using (var pipeClient = new NamedPipeClientStream(".", this.updateServiceName, PipeDirection.Out, PipeOptions.Asynchronous))
				{
					// Waits at most 1000 ms for the updater's pipe server; a timeout lands in the
					// catch below.
					pipeClient.Connect(1000);
					using (var writer = new StreamWriter(pipeClient))
					{
						// AutoFlush pushes the written text into the pipe without a separate flush
						// call before the writer and pipe are disposed.
						writer.AutoFlush = true;
						string data = RemoteSerializer.Serialize(remoteCommand);
						await writer.WriteAsync(data).ConfigureAwait(false);
					}
				}
			}
			catch (Exception)
			{
				// The command never reached the updater, so no event would follow.
				this.DownloadFailed?.Invoke(this, System.EventArgs.Empty);
			}
		}

		private bool IsNewVersionInstalled()
		{
			// Chooses the 64-bit view on 64-bit Windows, so the first path reads native entries
			// and the Wow6432Node path reads the 32-bit ones.
			var registryView = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
			using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
			{
				// Checks the native uninstall list first, then the 32-bit list; a match in either
				// one is enough.
				if (this.IsNewVersionFound(hklm, @"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall"))
				{
					return true;
				}

				if (this.IsNewVersionFound(hklm, @"SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall"))
				{
					return true;
				}
			}

			return false;
		}

		private bool IsNewVersionFound(RegistryKey hklm, string subKeyPath)
		{
			using (var uninstallKey = hklm.OpenSubKey(subKeyPath))
			{
				foreach (string subKeyName in uninstallKey.GetSubKeyNames())
				{
					using (RegistryKey uninstallKeyForApp = uninstallKey.OpenSubKey(subKeyName))
					{
						// OpenSubKey returns null for a subkey that no longer exists, so such an
						// entry is skipped rather than read.
						if (uninstallKeyForApp == null)
						{
							continue;
						}

						// Both the display name and the display version must match exactly; an
						// entry with the right name but another version does not count.
						if ((string)uninstallKeyForApp.GetValue("DisplayName") == this.applicationName &&
							(string)uninstallKeyForApp.GetValue("DisplayVersion") == this.version)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		[SuppressMessage("Major Code Smell", "S108:Nested blocks of code should not be left empty", Justification = "Nothingh to do")]
		private void ListenUpdateService()
		{
			// LongRunning asks for a dedicated thread, since the loop blocks on WaitForConnection
			// and on synchronous reads.
			Task.Factory.StartNew(
				() =>
				{
					try
					{
						var pipeSecurity = new PipeSecurity();
						var rule = new PipeAccessRule(
							new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null).Translate(typeof(NTAccount)),
							PipeAccessRights.ReadWrite | PipeAccessRights.CreateNewInstance,
							AccessControlType.Allow);
						pipeSecurity.AddAccessRule(rule);

						// Allows a single instance in message mode; after that one client
						// disconnects the loop ends and no further connection is accepted.
						using var pipeServer = new NamedPipeServerStream(
							this.updateServiceListenerName,
							PipeDirection.In,
							1,
							PipeTransmissionMode.Message,
							PipeOptions.Asynchronous);

						pipeServer.WaitForConnection();
						using var reader = new StreamReader(pipeServer);

						while (true)
						{
							char[] buff = new char[1000];
							// Read returns 0 once the client closes its end, and the resize then
							// yields an empty string that ends the loop.
							int numRead = reader.Read(buff, 0, 1000);
							Array.Resize(ref buff, numRead);

							// Each read of up to 1000 characters is handled as one serialized
							// event.
							string data = new string(buff);
							if (string.IsNullOrEmpty(data))
							{
								break;
							}

							this.ProcessEvent(data);
						}
					}
					catch (TimeoutException)
					{
					}
					catch (IOException)
					{
					}
				}, this.cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Default);
		}

		[SuppressMessage("Critical Code Smell", "S108:Nested blocks of code should not be left empty", Justification = "Nothing to do")]
		[SuppressMessage("Major Code Smell", "S2486:Generic exceptions should not be ignored", Justification = "Json eception")]
		private void ProcessEvent(string data)
		{
			if (string.IsNullOrEmpty(data))
			{
				return;
			}

			// Stays null when the payload cannot be deserialized, which sends it to the default
			// branch below.
			RemoteEvent @event = null;
			try
			{
				@event = RemoteSerializer.Deserialize<RemoteEvent>(data);
			}
			catch (Exception)
			{
			}

			switch (@event)
			{
				case UpdateProgressChangedEvent updateProgressChangedEvent:
					this.UpdateProgressChanged?.Invoke(this, new UpdateProgressChangedEventArgs(updateProgressChangedEvent.Percentage));
					return;
				case DownloadCompletedEvent _:
					this.DownloadCompleted?.Invoke(this, System.EventArgs.Empty);
					return;
				case DownloadFailedEvent _:
					this.DownloadFailed?.Invoke(this, System.EventArgs.Empty);
					return;
				case UpdateStartedEvent _:
					this.UpdateStarted?.Invoke(this, System.EventArgs.Empty);
				
					// Polling starts only here, so UpdateFinished can only follow an
					// UpdateStartedEvent.
					this.timer.Start();
					return;
				default:
					// Unrecognised event types, and payloads left null above, throw here.
					throw new ArgumentOutOfRangeException(nameof(data));
			}
		}

		private void TimerOnElapsed(object sender, ElapsedEventArgs e)
		{
			// Runs on each 3-second tick, checking the registry again until a match stops the
			// timer.
			if (this.IsNewVersionInstalled())
			{
				Task.Run(async () =>
				{
					// Stopping the timer here ends the registry polling for this update.
					this.timer.Stop();

					// We need to give access to the updated app to release files
					await Task.Delay(5000).ConfigureAwait(false);

					this.UpdateFinished?.Invoke(this, System.EventArgs.Empty);
				});
			}
		}
	}
}
