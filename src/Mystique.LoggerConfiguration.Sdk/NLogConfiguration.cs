/*
 * Builds NLog configuration in code. Each InitLoggerConfig overload creates a fresh configuration
 * holding one target, routes every level from every logger to it, and replaces the global
 * LogManager.Configuration. ConfigureTarget takes its target from one of two static NLogTarget
 * instances, so every call reconfigures and returns the same ConsoleTarget or FileTarget object
 * rather than a new one.
 */
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;
using System;
using System.IO;
using System.Reflection;
using Layout = NLog.Layouts.Layout;
using Path = System.IO.Path;

namespace Mystique.LoggerConfiguration.Sdk
{
    public static class NLogConfiguration
    {
        public static void InitLoggerConfig()
        {
            var nLogConfig = new LoggingConfiguration();
            // Defaults: a file per day named by date, archived once it passes 1048576 bytes (1
            // MiB), written through an async wrapper; the empty app name makes ConfigureTarget
            // fall back to the entry assembly name.
            var newNLogtarget = ConfigureTarget(NLogTarget.File, string.Empty, "ExampleCorp_Inc",
                "${shortdate}.log", "${time}|${uppercase:${level}}|${logger}|${message}", 1048576, true);
            nLogConfig.AddTarget(newNLogtarget.Name, newNLogtarget);

            nLogConfig.AddRuleForAllLevels(newNLogtarget.Name, "*");

            LogManager.Configuration = nLogConfig;
            // Logged after the assignment, so this message already goes through the new rule to
            // the new target.
            LogManager.GetCurrentClassLogger().Debug("Using programmatic config");
        }

        public static void InitLoggerConfig(string layout)
        {
            var nLogConfig = new LoggingConfiguration();
            // The file-only arguments are null or zero because the console branch of
            // ConfigureTarget never reads them.
            var newNLogtarget = ConfigureTarget(NLogTarget.Console, null, null, null, layout, 0, false);
            nLogConfig.AddTarget(newNLogtarget.Name, newNLogtarget);

            nLogConfig.AddRuleForAllLevels(newNLogtarget.Name, "*");

            LogManager.Configuration = nLogConfig;
            LogManager.GetCurrentClassLogger().Debug("Using programmatic config");
        }

        public static void InitLoggerConfig(string appName, string companyName, string fileName, string layout,
            long archiveAboveSize, bool isAsync)
        {
            var nLogConfig = new LoggingConfiguration();
            var newNLogtarget = ConfigureTarget(NLogTarget.File, appName, companyName, fileName, layout,
                archiveAboveSize, isAsync);
            nLogConfig.AddTarget(newNLogtarget.Name, newNLogtarget);

            nLogConfig.AddRuleForAllLevels(newNLogtarget.Name, "*");

            LogManager.Configuration = nLogConfig;
            LogManager.GetCurrentClassLogger().Debug("Using programmatic config");
        }

        /// <summary>
        /// Returns either the shared target itself or, for an async file target, a wrapper around
        /// it with the same name, so callers register and route by that name either way.
        /// </summary>
        private static Target ConfigureTarget(NLogTarget preferedTarget, string appName, string companyName,
            string fileName, string layout, long archiveAboveSize, bool isAsync)
        {
            // If there is no entry assembly, appName stays null and Path.Combine below throws
            // ArgumentNullException for a file target.
            if (string.IsNullOrEmpty(appName)) appName = Assembly.GetEntryAssembly()?.GetName().Name;

            if (preferedTarget.TargetType is FileTarget)
            {
                preferedTarget.TargetType.Name = preferedTarget.TargetName;
                ((TargetWithLayout)preferedTarget.TargetType).Layout = layout;
                ((FileTarget)preferedTarget.TargetType).ArchiveAboveSize = archiveAboveSize;
                ((FileTarget)preferedTarget.TargetType).FileName =
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        companyName, appName, "logs", fileName);

                if (isAsync) return new AsyncTargetWrapper(preferedTarget.TargetName, preferedTarget.TargetType);
            }
            else if (preferedTarget.TargetType is ConsoleTarget)
            {
                preferedTarget.TargetType.Name = preferedTarget.TargetName;
                ((TargetWithLayout)preferedTarget.TargetType).Layout = layout;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(preferedTarget), preferedTarget,
                    "Not supported in the Mystique platform");
            }

            return preferedTarget.TargetType;
        }
    }

    /// <summary>
    /// The private constructor limits instances to the two static ones below, each pairing one
    /// target object with the name it is registered under.
    /// </summary>
    public class NLogTarget
    {
        public static readonly NLogTarget Console = new NLogTarget(new ConsoleTarget(), "console");
        public static readonly NLogTarget File = new NLogTarget(new FileTarget(), "file");

        private NLogTarget(Target type, string name)
        {
            TargetType = type;
            TargetName = name;
        }

        public Target TargetType { get; }
        public string TargetName { get; }
    }
}
