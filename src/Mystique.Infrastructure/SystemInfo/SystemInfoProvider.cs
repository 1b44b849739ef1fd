/*
 * Gathers device facts once, in the constructor, from WMI and the runtime environment; the
 * properties never change afterwards. A lookup that fails yields the text "Unknown" instead of
 * throwing. Hash combines the disk serial number, the machine name and the licensing offline
 * installation id, runs them through MD5 and prefixes the hex digest with "I". Because failed
 * lookups still contribute "Unknown", a hash is produced even when no hardware or licensing value
 * can be read.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace Mystique.Infrastructure.SystemInfo
{
    public class SystemInfoProvider : ISystemInfoProvider
    {
        private const string OsPropertiesPath = "Win32_OperatingSystem";
        private const string HdPropertiesPath = "Win32_PhysicalMedia";

        public SystemInfoProvider()
        {
            // GetHash depends on nothing that GetOsInfo sets, so the two calls could run in either
            // order.
            this.GetOsInfo();
            this.GetHash();
        }

        public string DeviceManufacturer { get; private set; }

        public string DeviceOs { get; private set; }

        public string DeviceLanguage { get; private set; }

        public string OsVersion { get; private set; }

        public string Hash { get; private set; }

        /// <summary>
        /// Formats each digest byte as two lowercase hex digits, so the 16-byte MD5 digest becomes
        /// 32 characters; for example, byte 0x0A becomes "0a".
        /// </summary>
        private static string GetStringHash(MD5 alg, byte[] value)
        {
            var hashData = alg.ComputeHash(value);
            var data = new StringBuilder();
            foreach (var b in hashData)
            {
                data.Append(b.ToString("x2", CultureInfo.InvariantCulture));
            }

            return data.ToString();
        }

        /// <summary>
        /// Reads the property from the first instance of the WMI class only. A null value, an empty
        /// instance set or a ManagementException all yield "Unknown".
        /// </summary>
        private static string GetSystemProperty(string searchPath, string propertyName)
        {
            using (var managementClass = new ManagementClass(searchPath))
            {
                try
                {
                    // The first instance's value is used; a missing value gives "Unknown". The
                    // collection and the instance read are disposed once the value is taken.
                    using var instances = managementClass.GetInstances();
                    return
                        instances.Cast<ManagementObject>()
                            .Select(x => { using (x) { return x.GetPropertyValue(propertyName); } }).FirstOrDefault()
                            ?.ToString() ?? "Unknown";
                }
                catch (ManagementException)
                {
                    return "Unknown";
                }
            }
        }

        /// <summary>
        /// Queries the local root\cimv2 namespace and returns the first non-null
        /// OfflineInstallationId among the licensing products. Any exception, or no match at all,
        /// gives "Unknown".
        /// </summary>
        private static string GetOfflineInstallId()
        {
            try
            {
                var scope = new ManagementScope("\\\\.\\" + "ROOT\\" + "cimv2");
                scope.Connect();
                var query = new ObjectQuery("SELECT OfflineInstallationId FROM SoftwareLicensingProduct");

                using (var searcher = new ManagementObjectSearcher(scope, query))
                {
                    foreach (var managementObject in searcher.Get())
                    {
                        if (managementObject["OfflineInstallationId"] != null)
                        {
                            return managementObject["OfflineInstallationId"].ToString();
                        }
                    }
                }
            }
            catch
            {
            }

            return "Unknown";
        }

        private void GetOsInfo()
        {
            var osInfo = Environment.OSVersion;
            this.DeviceOs = GetSystemProperty(OsPropertiesPath, "Caption");
            // Keeps only major, minor and build; for example, version 10.0.19045.0 gives
            // "10.0.19045".
            this.OsVersion = string.Format("{0}.{1}.{2}", osInfo.Version.Major, osInfo.Version.Minor, osInfo.Version.Build);
            this.DeviceManufacturer = GetSystemProperty(OsPropertiesPath, "Manufacturer");
            // Uses the UI culture's two-letter code, for example "en" for en-US.
            this.DeviceLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }

        private void GetHash()
        {
            var serialNumber = GetSystemProperty(HdPropertiesPath, "SerialNumber");
            var machineName = Environment.MachineName;
            var builder = new StringBuilder().Append(serialNumber).Append(machineName).Append(GetOfflineInstallId());
            using (var md5 = MD5.Create())
            {
                // The hex digest is lowercase, so the upper-casing yields "I" followed by 32
                // uppercase hex digits, 33 characters in all.
                this.Hash = ("I" + GetStringHash(md5, Encoding.UTF8.GetBytes(builder.ToString()))).ToUpperInvariant();
            }
        }
    }
}
