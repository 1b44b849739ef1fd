using System;
using System.Reflection;
using System.Threading.Tasks;
using Mystique.Shared;

namespace Mystique.Infrastructure.Startup
{
    /// <summary>
    /// Manages launch at login through the current user's Run registry key, stored under the entry
    /// assembly's name.
    /// </summary>
    public class StartupProvider : IStartupProvider
    {
        private const string RunRegistryPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
        private readonly string applicationName;
        private readonly Assembly assembly;

        public StartupProvider()
        {
            // GetEntryAssembly can be null when called from unmanaged code; this throws instead of
            // failing later.
            this.assembly = Assembly.GetEntryAssembly();
            Check.NotNull(this.assembly, nameof(this.assembly));

            // ReSharper disable once PossibleNullReferenceException
            this.applicationName = this.assembly.GetName().Name;
        }

        /// <summary>
        /// A null assembly throws NullReferenceException here, because it is not checked.
        /// </summary>
        public StartupProvider(Assembly assembly)
        {
            this.assembly = assembly;

            // ReSharper disable once PossibleNullReferenceException
            this.applicationName = this.assembly.GetName().Name;
        }

        public void AddToStartup()
        {
            // quotes within the start-up key to insure that it will work under Microsoft 64-bit and x86 versions
            using var windowsRunKey = GetWindowsRunKey();
            windowsRunKey.SetValue(this.applicationName, @"""" + this.assembly.Location + @"""");
        }

        public Task AddToStartupAsync()
        {
            return Task.Run(this.AddToStartup);
        }

        public void RemoveFromStartup()
        {
            // false stops an exception when the value is missing, so removing it twice does
            // nothing.
            using var windowsRunKey = GetWindowsRunKey();
            windowsRunKey.DeleteValue(this.applicationName, false);
        }

        public Task RemoveFromStartupAsync()
        {
            return Task.Run(this.RemoveFromStartup);
        }

        public bool ReadStartupSetting()
        {
            using var windowsRunKey = GetWindowsRunKey();
            var registryValue = windowsRunKey.GetValue(this.applicationName);

            if (registryValue == null)
            {
                // key does not exist, user should launch the app manually at least the first time
                return false;
            }

            var registryValueStr = registryValue.ToString();

            // Only an entry starting with this quoted path counts, so an entry for a copy in
            // another folder returns false.
            return !string.IsNullOrEmpty(registryValueStr) && registryValueStr.StartsWith(@"""" + this.assembly.Location + @"""", StringComparison.OrdinalIgnoreCase);
        }

        public Task<bool> ReadStartupSettingAsync()
        {
            return Task.Run(this.ReadStartupSetting);
        }

        private static Microsoft.Win32.RegistryKey GetWindowsRunKey()
        {
            // Opens the key for writing; if it is missing, Check.NotNull throws. Callers dispose it.
            var windowsRunKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RunRegistryPath, true);
            Check.NotNull(windowsRunKey, nameof(windowsRunKey));
            return windowsRunKey;
        }
    }
}
