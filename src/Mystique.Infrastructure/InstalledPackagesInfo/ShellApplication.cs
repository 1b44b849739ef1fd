using System;

namespace Mystique.Infrastructure.InstalledPackagesInfo
{
    /// <summary>
    /// A program the user can pick: its name, its executable and, for desktop programs, the
    /// shortcut it was found through, or for packaged apps, its logo.
    /// </summary>
    public class ShellApplication : IEquatable<ShellApplication>
    {
        public ShellApplication(string name, string filePath, string iconPath)
        {
            Name = name;
            FilePath = filePath;
            IconPath = iconPath;
        }

        public string Name { get; }

        public string FilePath { get; }

        public string IconPath { get; }

        /// <summary>
        /// Two entries for the same name and executable are equal, so a program found in both
        /// Start menus is listed once.
        /// </summary>
        public bool Equals(ShellApplication other)
        {
            return other != null
                && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase)
                && string.Equals(FilePath, other.FilePath, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ShellApplication);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name ?? string.Empty) * 397
                ^ StringComparer.OrdinalIgnoreCase.GetHashCode(FilePath ?? string.Empty);
        }
    }
}
