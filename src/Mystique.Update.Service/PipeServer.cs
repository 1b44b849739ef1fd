/*
 * Links the service to a desktop application through two named pipes. An inbound server pipe
 * raises each connection's full text as DataReceived. An outbound client pipe receives the
 * serialized updater events. The single instance subscribes to the updater in its constructor, so
 * each download, progress and install event becomes one message. StartServer builds the inbound
 * pipe on a long-running task and re-arms it after every client; if setup throws, the service
 * restarts itself. Sends are serialized by a one-slot semaphore and reconnect on demand.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using Mystique.Update.RemoteContracts;
using Mystique.Update.RemoteContracts.ServiceEvent;
using Mystique.Update.Service.EventArgs;

namespace Mystique.Update.Service;

internal class PipeServer : IDisposable
{
	private static PipeServer pipeServer;

	private NamedPipeClientStream namedPipeClientStream;

	private NamedPipeServerStream namedPipeServerStream;

	private StreamWriter writer;

	private PipeSecurity pipeSecurity;

	private readonly CancellationToken cancellationToken = new CancellationToken(canceled: false);

	/// <summary>
	/// With one slot, only one SendMessage writes at a time, so events from concurrent download
	/// callbacks cannot interleave on the pipe.
	/// </summary>
	private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);

	internal static PipeServer Instance => pipeServer ?? (pipeServer = new PipeServer());

	/// <summary>
	/// Must be set before Clean runs, because Path.Combine there sits outside the try and throws on
	/// null.
	/// </summary>
	internal string ServiceName { get; set; }

	private PipeServer()
	{
		Updater.Instance.DownloadCompleted += InstanceOnDownloadCompleted;
		Updater.Instance.UpdateProgressChanged += InstanceOnUpdateProgressChanged;
		Updater.Instance.UpdateStarted += InstanceOnUpdateStarted;
		Updater.Instance.DownloadFailed += InstanceOnDownloadFailed;
	}

	internal event EventHandler<DataReceivedEventArgs> DataReceived;

	public void Dispose()
	{
		writer.Dispose();
		namedPipeClientStream.Dispose();
		namedPipeServerStream.Dispose();
	}

	internal void Clean()
	{
		// The updater stores downloads under ProgramData\<applicationName>, so this removes them
		// only when that name equals the service name.
		string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ServiceName);
		try
		{
			if (Directory.Exists(path))
			{
				Directory.Delete(path, recursive: true);
			}
		}
		catch
		{
		}
	}

	internal void StartServer()
	{
		Task.Factory.StartNew(delegate
		{
			try
			{
				EnsurePipeSecurity();
				// The pipe is inbound only, allows a single instance, uses message mode and is
				// protected by the access rules built above.
				namedPipeServerStream = new NamedPipeServerStream(StartParameters.PipeServerName, PipeDirection.In, 1, PipeTransmissionMode.Message, PipeOptions.Asynchronous, 0, 0, pipeSecurity);
				namedPipeServerStream.BeginWaitForConnection(WaitForConnectionCallBack, namedPipeServerStream);
			}
			catch (Exception)
			{
				// A failure here restarts the whole service on a separate thread, which runs
				// OnStart again and retries.
				new Thread(RestartThread).Start();
			}
		}, cancellationToken, TaskCreationOptions.LongRunning, TaskScheduler.Default);
	}

	private static NamedPipeClientStream CreateNewPipeClientStream()
	{
		// Outbound-only connection to the application's pipe on the local machine.
		return new NamedPipeClientStream(".", StartParameters.ApplicationPipeServerName, PipeDirection.Out, PipeOptions.Asynchronous);
	}

	private async Task SendMessage(RemoteEvent remoteEvent)
	{
		// The lock is held across reconnect and write, so one send cannot replace the writer while
		// another is using it.
		await sendLock.WaitAsync().ConfigureAwait(continueOnCapturedContext: false);
		try
		{
			EnsureConnectToApplication();
			string data = RemoteSerializer.Serialize(remoteEvent);
			await writer.WriteAsync(data).ConfigureAwait(continueOnCapturedContext: false);
		}
		catch
		{
		}
		finally
		{
			sendLock.Release();
		}
	}

	private void WaitForConnectionCallBack(IAsyncResult iar)
	{
		try
		{
			namedPipeServerStream.EndWaitForConnection(iar);
			using (StreamReader streamReader = new StreamReader(namedPipeServerStream))
			{
				// ReadToEnd returns only when the client closes its end, so each connection
				// carries exactly one message.
				string data = streamReader.ReadToEnd();
				this.DataReceived?.Invoke(this, new DataReceivedEventArgs(data));
			}
		}
		catch
		{
		}
		try
		{
			// On success the reader has already closed the stream; closing again covers the
			// failure path.
			namedPipeServerStream.Close();
			// Re-create and re-arm the pipe so the server keeps accepting clients; each callback
			// schedules the next one.
			namedPipeServerStream = new NamedPipeServerStream(StartParameters.PipeServerName, PipeDirection.In, 1, PipeTransmissionMode.Message, PipeOptions.Asynchronous, 0, 0, pipeSecurity);
			namedPipeServerStream.BeginWaitForConnection(WaitForConnectionCallBack, namedPipeServerStream);
		}
		catch
		{
		}
	}

	/// <summary>
	/// SendMessage catches its own write errors, so nothing escapes these async void handlers.
	/// </summary>
	private async void InstanceOnDownloadCompleted(object sender, System.EventArgs e)
	{
		await SendMessage(new DownloadCompletedEvent()).ConfigureAwait(continueOnCapturedContext: false);
	}

	private async void InstanceOnUpdateStarted(object sender, System.EventArgs e)
	{
		await SendMessage(new UpdateStartedEvent()).ConfigureAwait(continueOnCapturedContext: false);
	}

	private async void InstanceOnUpdateProgressChanged(object sender, UpdateProgressChangedEventArgs e)
	{
		await SendMessage(new UpdateProgressChangedEvent
		{
			Percentage = e.Percentage
		}).ConfigureAwait(continueOnCapturedContext: false);
	}

	private async void InstanceOnDownloadFailed(object sender, System.EventArgs e)
	{
		await SendMessage(new DownloadFailedEvent()).ConfigureAwait(continueOnCapturedContext: false);
	}

	private void EnsurePipeSecurity()
	{
		if (pipeSecurity != null)
		{
			return;
		}
		pipeSecurity = new PipeSecurity();
		// Authenticated users may read and write data and attributes but cannot change the access
		// rules; LocalSystem gets full control.
		PipeAccessRule rule = new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null).Translate(typeof(NTAccount)), PipeAccessRights.ReadData | PipeAccessRights.WriteData | PipeAccessRights.ReadAttributes | PipeAccessRights.WriteAttributes | PipeAccessRights.ReadExtendedAttributes | PipeAccessRights.WriteExtendedAttributes | PipeAccessRights.ReadPermissions, AccessControlType.Allow);
		pipeSecurity.AddAccessRule(rule);
		pipeSecurity.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null), PipeAccessRights.FullControl, AccessControlType.Allow));
	}

	private void EnsureConnectToApplication()
	{
		namedPipeClientStream = namedPipeClientStream ?? CreateNewPipeClientStream();
		// A stream that never connected, or has since disconnected, is discarded and replaced.
		if (!namedPipeClientStream.IsConnected)
		{
			namedPipeClientStream.Close();
			namedPipeClientStream = CreateNewPipeClientStream();
			// Connect waits up to 1000 ms and throws if the application is not listening. The
			// writer is then left unchanged, and SendMessage swallows the error.
			namedPipeClientStream.Connect(1000);
			// AutoFlush pushes each message through at once, because nothing else flushes this
			// writer.
			writer = new StreamWriter(namedPipeClientStream)
			{
				AutoFlush = true
			};
		}
	}

	private void RestartThread()
	{
		using ServiceController serviceController = new ServiceController(ServiceName);
		try
		{
			// Stop and wait first, because Start fails on a running service; this wait has no
			// timeout.
			if (serviceController.Status == ServiceControllerStatus.Running)
			{
				serviceController.Stop();
				serviceController.WaitForStatus(ServiceControllerStatus.Stopped);
			}
			serviceController.Start();
		}
		catch
		{
		}
	}
}
