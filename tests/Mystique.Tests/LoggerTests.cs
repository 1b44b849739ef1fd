using System;
using System.IO;
using Backend.UserApi;
using Mystique.LoggerConfiguration.Sdk;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace Mystique.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void ConsoleSetupWritesWithLayout()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                NLogConfiguration.InitLoggerConfig("${logger}|${message}");
                LogManager.GetLogger("ConsoleTest").Info("hello console");
                LogManager.Flush();
            }
            finally
            {
                Console.SetOut(console);
                LogManager.Configuration = null;
            }

            Assert.Contains("ConsoleTest|hello console", output.ToString());
        }

        [Fact]
        public void FileSetupWritesUnderLocalApplicationData()
        {
            var company = "MystiqueTests-" + Guid.NewGuid().ToString("N");
            var companyFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), company);
            try
            {
                NLogConfiguration.InitLoggerConfig("App", company, "test.log", "${level}|${message}", 1048576, false);
                LogManager.GetLogger("FileTest").Warn("hello file");
                LogManager.Configuration = null;

                var text = File.ReadAllText(Path.Combine(companyFolder, "App", "logs", "test.log"));
                Assert.Contains("Warn|hello file", text);
            }
            finally
            {
                if (Directory.Exists(companyFolder))
                {
                    Directory.Delete(companyFolder, true);
                }
            }
        }

        [Fact]
        public void SdkLoggerReachesNLogThroughListener()
        {
            var memory = new MemoryTarget("memory") { Layout = "${logger}|${level}|${message}" };
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(memory, "HYDRA");
            LogManager.Configuration = config;
            SdkLogger.AddHandler(new LoggerListener());
            try
            {
                SdkLogger.Trace("connected on port {0}", 443);
                SdkLogger.Error("failed", new InvalidOperationException("boom"));
            }
            finally
            {
                SdkLogger.RemoveAllHandlers<LoggerListener>();
                LogManager.Configuration = null;
            }

            Assert.Equal("HYDRA|Trace|connected on port 443", memory.Logs[0]);
            Assert.StartsWith("HYDRA|Error|failed: System.InvalidOperationException: boom", memory.Logs[1]);
        }
    }
}
