using System;
using System.IO;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Text;
using System.Threading.Tasks;

using NLog;
using Mystique.Shared;

namespace Mystique.Infrastructure.DeepLink
{
    /// <summary>
    /// Define that the <see cref="DeepLinkListener" /> class provides all functionalities to handle the named pipe connection between the <see cref="DeepLinkListener" /> and the <see cref="DeepLinkClient" /> to retrieve 
    /// the deep link uri from deep link call and trigger the event for it to be handled.
    /// </summary>
    public class DeepLinkListener : IDeepLinkListener
    {
        #region fields

        private readonly ILogger logger;
        private string? deepLinkPipeName;
        private bool listenerRunning;
        private NamedPipeServerStream? server;
        private bool disposedValue;

        #endregion

        #region ctors

        /// <summary>
        /// Create a new instance of <see cref="DeepLinkListener" />.
        /// </summary>
        /// <param name="logger">A logger instance to write logs to a target.</param>
        public DeepLinkListener(ILogger logger)
        {
            this.logger = logger;
        }

        #endregion

        #region events

        /// <summary>
        /// Occur when a deep link with a uri is received.
        /// </summary>
        public event EventHandler<DeepLinkEventArgs>? DeepLinkArrived;

        #endregion

        #region Public methods

        /// <summary>
        /// Init listener.
        /// </summary>
        /// <param name="deepLinkPipeName">Name of pipe server stream.</param>
        public void Initialize(string deepLinkPipeName)
        {
            Check.IsNullOrEmpty(deepLinkPipeName, nameof(deepLinkPipeName));
            this.deepLinkPipeName = deepLinkPipeName;
        }

        /// <summary>
        /// Start listener to named pipe.
        /// </summary>
        public bool StartListener()
        {
            if (listenerRunning)
                return true;
            if (string.IsNullOrEmpty(deepLinkPipeName))
                throw new InvalidOperationException("DeepLinkListener must be initialized first befire it can be started.");
            try
            {
                CreateServer();
            }
            catch (Exception e)
            {
                logger.Error(e, $"[{nameof(DeepLinkListener)}] Error occured while starting {nameof(DeepLinkListener)}.");
                // The flag stays false, so a later call can retry.
                return false;
            }
            // Set before the loop starts, since the loop runs only while this is true.
            listenerRunning = true;
            Task.Run(() => StartListening());
            return true;
        }

        /// <summary>
        /// Stop listener to named pipe.
        /// </summary>
        public void StopListener()
        {
            try
            {
                // Cleared before closing so the loop does not recreate the server after this
                // close.
                listenerRunning = false;
                CloseServer();
            }
            catch (Exception e)
            {
                logger.Error(e, $"[{nameof(DeepLinkListener)}] Error occured while stopping {nameof(DeepLinkListener)}.");
            }
        }

        #endregion

        #region IDispose Support

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose instance of <see cref="DeepLinkListener" />.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    StopListener();
                }

                disposedValue = true;
            }
        }

        #endregion

        #region Private methods

        private void CreateServer()
        {
            PipeSecurity pipeSecurity = new PipeSecurity();
            // Any account may open this pipe to read and write, so the client process does not
            // need to run under the same user.
            pipeSecurity.AddAccessRule(new PipeAccessRule("Everyone", PipeAccessRights.ReadWrite, AccessControlType.Allow));
            // Allows one server instance at a time, so one client is served per instance; buffer
            // sizes of 0 leave buffering to the system.
            server = new NamedPipeServerStream(deepLinkPipeName!, PipeDirection.InOut, 1,
                PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 0, 0, pipeSecurity);
        }

        private void CloseServer()
        {
            if (server == null)
                return;
            if (server.IsConnected)
                server.Disconnect();
            server.Close();
            server.Dispose();
            server = null;
        }

        private async Task StartListening()
        {
            try
            {
                while (listenerRunning && server != null)
                {
                    logger.Info($"[{nameof(DeepLinkListener)}] Waiting for Named Pipe client connection...");
                    await server.WaitForConnectionAsync().ConfigureAwait(false);
                    logger.Info($"[{nameof(DeepLinkListener)}] Named Pipe client connected.");
                    // Only the first line is read; anything the client sends after it is ignored.
                    using var reader = new StreamReader(server, Encoding.UTF8);
                    var message = await reader.ReadLineAsync().ConfigureAwait(false);
                    logger.Info($"[{nameof(DeepLinkListener)}] Deep link Uri received: {message}");
                    DeepLinkArrived?.Invoke(this, new DeepLinkEventArgs(message!));
                    // An instance serves a single connection, and with the instance limit of 1 the
                    // old one must be closed before a replacement can be created.
                    CloseServer();
                    // Skipped when StopListener ran while the message was being handled, so no
                    // pipe is left open after stopping.
                    if (listenerRunning)
                        CreateServer();
                }
            }
            catch (ObjectDisposedException)
            {
                // StopListener disposing the server during a pending wait ends up here; this is
                // the normal way the loop stops.
                logger.Debug($"[{nameof(DeepLinkListener)}] Listener has been stopped by pipe dispose.");
            }
            catch (Exception e)
            {
                logger.Error(e, $"[{nameof(DeepLinkListener)}] Error occured while listening.");
                // Any other error ends listening; the flag is cleared so StartListener can start
                // again.
                listenerRunning = false;
                CloseServer();
            }
        }

        #endregion
    }
}
