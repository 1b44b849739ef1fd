using System;
using System.IO;
using System.Linq;

namespace Mystique.Infrastructure.InstalledPackagesInfo
{
    /// <summary>
    /// A packaged app's display name and logo file.
    /// </summary>
    public class AppPackage
    {
        private const string ResourcePrefix = "ms-resource:";

        public AppPackage(string fullName, string installLocation, AppManifest manifest)
        {
            // A display name kept in the package resources is not readable here, so the package
            // name from the full name (before the first '_') stands in for it.
            Name = string.IsNullOrEmpty(manifest.DisplayName) || manifest.DisplayName.StartsWith(ResourcePrefix, StringComparison.OrdinalIgnoreCase)
                ? fullName.Split('_')[0]
                : manifest.DisplayName;
            Logo = FindLogo(installLocation, manifest.Logo);
        }

        public string Name { get; }

        /// <summary>
        /// Full path of the logo, or null when no file is found.
        /// </summary>
        public string Logo { get; }

        /// <summary>
        /// Packages ship the logo with a scale qualifier, such as StoreLogo.scale-100.png for
        /// StoreLogo.png, so a qualified file is taken when the plain one is missing.
        /// </summary>
        private static string FindLogo(string installLocation, string logo)
        {
            if (string.IsNullOrEmpty(logo))
            {
                return null;
            }

            var path = Path.Combine(installLocation, logo);
            if (File.Exists(path))
            {
                return path;
            }

            var directory = Path.GetDirectoryName(path);
            if (!Directory.Exists(directory))
            {
                return null;
            }

            return Directory.EnumerateFiles(directory, Path.GetFileNameWithoutExtension(path) + ".*" + Path.GetExtension(path)).FirstOrDefault();
        }
    }
}
