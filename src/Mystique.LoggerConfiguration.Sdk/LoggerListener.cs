/*
 * Forwards BaseLoggerListener calls to an NLog logger named "HYDRA": Trace calls log at Trace
 * level and Fault calls at Error level, with format arguments rendered in the invariant culture.
 */
using Backend.UserApi;
using NLog;
using System;
using System.Globalization;

namespace Mystique.LoggerConfiguration.Sdk
{
    public class LoggerListener : BaseLoggerListener
    {
        private static readonly ILogger Logger = LogManager.GetLogger("HYDRA");

        public override void Trace(string message)
        {
            Logger.Trace(message);
        }

        public override void Trace(string message, params object[] args)
        {
            Logger.Trace(CultureInfo.InvariantCulture, message, args);
        }

        public override void Fault(string message, params object[] args)
        {
            Logger.Error(CultureInfo.InvariantCulture, message, args);
        }

        public override void Fault(string message, Exception exception)
        {
            // The exception fills {1}, so its ToString text, not just its message, follows the
            // caller's text.
            Logger.Error(CultureInfo.InvariantCulture, "{0}: {1}", message, exception);
        }
    }
}
