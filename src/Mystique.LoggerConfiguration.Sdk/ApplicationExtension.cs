/*
 * Hooks three unhandled-exception sources of a WPF application (the app domain, the UI dispatcher
 * and unobserved tasks) to one routine that logs each exception to NLog at Error level. Each entry
 * is tagged with the application's assembly name, its version and the source it came from. Each
 * call to SetupExceptionHandling adds another set of handlers, so calling it twice logs every
 * exception twice.
 */
using NLog;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;

[assembly: InternalsVisibleTo("Mystique.LoggerConfiguration.Sdk.Tests.UnitTests")]
namespace Mystique.LoggerConfiguration.Sdk
{
    public static class ApplicationExtension
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public static void SetupExceptionHandling(this System.Windows.Application app)
        {
            if (app == null) throw new ArgumentNullException(nameof(app), "Application already does not exist");


            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
                LogUnhandledException((Exception)e.ExceptionObject,
                    "UnhandledException", app);

            // The handler leaves e.Handled unset, so the dispatcher exception takes its normal
            // course after being logged.
            app.DispatcherUnhandledException += (s, e) =>
            {
                LogUnhandledException(e.Exception, "DispatcherUnhandledException", app);
            };

            TaskScheduler.UnobservedTaskException += (s, e) =>
            {
                LogUnhandledException(e.Exception, "UnobservedTaskException", app);
            };
        }

        private static void LogUnhandledException(Exception exception, string source, Application app)
        {
            try
            {
                var assemblyName = app.GetType().Assembly.GetName();
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    "Unhandled exception: {0} v.{1} in {2}{3}{4}{3}{5}", assemblyName.Name,
                    assemblyName.Version, source, Environment.NewLine, exception.Message, exception.StackTrace);
                Logger.Error(errorMessage);
            }
            catch (Exception ex)
            {
                // Reached only if building or writing the first message throws; the logging
                // failure is recorded in place of the original exception.
                var errorMessage = "LogUnhandledException:" + Environment.NewLine +
                                   ex.Message + Environment.NewLine + ex.StackTrace;
                Logger.Error(errorMessage);
            }
        }
    }
}
