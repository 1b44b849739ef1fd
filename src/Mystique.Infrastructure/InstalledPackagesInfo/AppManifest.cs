using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Mystique.Infrastructure.InstalledPackagesInfo
{
    /// <summary>
    /// The parts of a package's AppxManifest.xml that the program list needs.
    /// </summary>
    public class AppManifest
    {
        private const string ManifestFileName = "AppxManifest.xml";

        /// <summary>
        /// Throws InvalidOperationException when the install folder holds no manifest.
        /// </summary>
        public AppManifest(string installLocation)
        {
            var manifestPath = Path.Combine(installLocation, ManifestFileName);
            if (!File.Exists(manifestPath))
            {
                throw new InvalidOperationException("No package manifest in " + installLocation);
            }

            var root = XDocument.Load(manifestPath).Root;
            var properties = root.Elements().FirstOrDefault(x => x.Name.LocalName == "Properties");

            DisplayName = properties?.Elements().FirstOrDefault(x => x.Name.LocalName == "DisplayName")?.Value;
            Logo = properties?.Elements().FirstOrDefault(x => x.Name.LocalName == "Logo")?.Value;
            ExecutableRelativePath = root.Descendants().FirstOrDefault(x => x.Name.LocalName == "Application")
                ?.Attribute("Executable")?.Value;
            HasInternetCapability = root.Descendants()
                .Where(x => x.Name.LocalName == "Capability")
                .Any(x => ((string)x.Attribute("Name") ?? string.Empty).StartsWith("internetClient", StringComparison.OrdinalIgnoreCase));
        }

        public string DisplayName { get; }

        /// <summary>
        /// The logo path relative to the install folder, as the manifest gives it.
        /// </summary>
        public string Logo { get; }

        public string ExecutableRelativePath { get; }

        /// <summary>
        /// True when the package declares internetClient or internetClientServer.
        /// </summary>
        public bool HasInternetCapability { get; }
    }
}
